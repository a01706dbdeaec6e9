using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Foolproof;

namespace PRILEVEX.WebUI.Models  {
	/// <summary>
	/// Data object used to reset the password for a user's account.
	/// </summary>
	public class PasswordReset  {

		/// <summary>
		/// The user's new password.
		/// </summary>
		[DisplayName( "[NewPassword]" )]
		[Required( ErrorMessage = "[PasswordRequired]" )]
		[StringLength(50, MinimumLength = 5, ErrorMessage = "[PasswordTooShort]")]
		public string NewPassword { get; set; }

		/// <summary>
		/// Confirmation of the user's new password.
		/// </summary>
		[Required( ErrorMessage = "[PasswordConfirmationRequired]" )]
		[EqualTo( "NewPassword", ErrorMessage = "[PasswordMismatch]" )]
		[DisplayName( "[ConfirmPassword]" )]
		public string ConfirmPassword { get; set; }

		/// <summary>
		/// The user's old password.
		/// </summary>
		[DisplayName( "[OldPassword]" )]
		[Required( ErrorMessage = "[OldPasswordRequired]" )]
		public string OldPassword { get; set; }
	}
}
