/*
 * Holds the sign-up form fields, a company alias and an email address, which are checked by data
 * annotations, and turns them into a new tenant. NextDefaultCompany fills in a missing alias,
 * CompanyAlreadyExists checks it against existing aliases, and CreateTenantAndSendInvitation
 * installs the tenant. All three need CodataProvider, which the two-argument constructor sets.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;
using PRILEVEX.DataLayer;
using PRILEVEX.WebUI.Helpers;

namespace PRILEVEX.WebUI.Models  {
	/// <summary>
	/// Holds data to request for an account.
	/// </summary>
    public class SignUp {
        /// <summary>
        /// Default company name
        /// </summary>
        [Required(ErrorMessage = "Company name is required")]
        [StringLength(10, ErrorMessage = "You should keep your company name short, because you will have to type it at each login.")]
        public string DefaultCompany { get; set; }

		/// <summary>
		/// Email address
		/// </summary>
        [Foolproof.Email(ErrorMessage = "Invalid email address")]
        [DisplayName("Email address")]
        [Required(ErrorMessage = "Email address is required")]
        [StringLength(255, ErrorMessage = "Email address is too long")]
        public string Email { get; set; }


		public CodataProvider CodataProvider { get; set; }

		public HttpSessionStateBase session;

		/// <summary>
		/// Constructor
		/// </summary>
        public SignUp()  {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public SignUp(CodataProvider codataProvider, HttpSessionStateBase session) {
			CodataProvider = codataProvider;
			this.session = session;
		}

        /// <summary>
        /// Returns the next default company
        /// </summary>
        public string NextDefaultCompany() {
            // A non-blank alias typed by the user is kept, so only null, empty or whitespace-only
            // values get a generated alias.
            if (!string.IsNullOrWhiteSpace(DefaultCompany))
                return DefaultCompany;

			var nextId = CodataProvider.NextGuestId();

			// For example, a next id of 42 gives the alias "guest42".
			DefaultCompany = string.Format("guest{0}", nextId);
            
            return DefaultCompany;
        }

        public bool CompanyAlreadyExists()  {
            // Both sides are lower-cased and trimmed, so " Acme " matches an existing alias
            // "acme".
            return CodataProvider.CompanyProvider.GetAll().Exists(c => c.Alias.ToLowerInvariant().Trim().Equals(DefaultCompany.ToLowerInvariant().Trim()));
        }

		internal void CreateTenantAndSendInvitation() {
			// The email and alias are lower-cased and trimmed before the tenant is installed.
			CreateTenant.InstallTenant(CodataProvider, Email.ToLower().Trim(), DefaultCompany.ToLower().Trim(), string.Empty, string.Empty);
		}
	}
}
