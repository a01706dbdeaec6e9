/*
 * Holds a required sender and recipient pair; each value is also checked by the static UploadBase
 * method named in its CustomValidation attribute.
 */
using PRILEVEX.WebUI.Models;
using System.ComponentModel.DataAnnotations;

namespace PRILEVEX.WebUI.Controllers
{
    public class SenderRecipient
    {
        [Required(ErrorMessage = "[SenderRequired]")]
		
        [CustomValidation(typeof(UploadBase), "ValidateSender")]
		public string From { get; set; }

        [CustomValidation(typeof(UploadBase), "ValidateRecipient")]
        [Required(ErrorMessage = "[RecipientRequired]")]
        public string To { get; set; }

    }
}
