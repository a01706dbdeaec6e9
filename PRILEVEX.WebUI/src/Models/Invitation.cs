/*
 * Form model for inviting a person, with length and required checks whose messages are bracketed
 * keys, plus role flags. It also derives a lowercase display name. EmailAttribute validates the
 * address against a regular expression.
 */
using PRILEVEX.DataLayer.Schema.Types;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace PRILEVEX.WebUI.Models
{
    public class Invitation
    {
        [StringLength(50, ErrorMessage = "[FirstNameTooLong]")]
        public String FirstName { get; set; }

        [StringLength(50, ErrorMessage = "[SurnameTooLong]")]
        public String Surname { get; set; }

        [StringLength(255, ErrorMessage = "[EmailAddressTooLong]")]
        [Email(ErrorMessage = "[EmailAddressInvalid]")]
        [Required(ErrorMessage = "[EmailAddressRequired]")]
        public String EmailAddress { get; set; }

        [StringLength(255, ErrorMessage = "[UserNameTooLong]")]
        [DisplayName("[SuggestedUsername]")]
        public String UserName { get; set; }

        [StringLength(200, ErrorMessage = "[CompanyTooLong]")]
        public String CompanyName { get; set; }

        public String CustomMessage { get; set; }

        [Required(ErrorMessage = "[SubjectRequired]")]
        public String Subject { get; set; }

        public String Preview { get; set; }

        public UserType InvitationType { get; set; }

        [DefaultValue(false)]
        public bool IsBilling { get; set; }

        [DisplayName("[User]")]
        public bool IsUser { get; set; }

        [DisplayName("[Administrator]")]
        public bool IsAdmin { get; set; }
        [DisplayName("[Complicance Officer]")]
        public bool IsCompliance { get; set; }

        public Invitation()
        {
            // Subject starts non-empty, so a fresh Invitation passes its Required check until the
            // posted form clears it.
            Subject = "Invitation to create an account";
        }

        public string GetNiceName()
        {
            return GetNiceName(FirstName, Surname, EmailAddress);
        }

        public static string GetNiceName(string firstName, string surname, string emailAddress)
        {
            var txt = "";

            if (!string.IsNullOrWhiteSpace(firstName))
            {
                txt = firstName.ToLower();
            }

            if (!string.IsNullOrWhiteSpace(surname))
            {
                // The dot appears only when a first name is present: "Ann","Lee" gives "ann.lee",
                // and surname "Lee" alone gives "lee".
                if (txt.Length > 0) { txt += "."; }

                txt += surname.ToLower();
            }

            if (txt.Length == 0)
            {
                // If both names are blank or whitespace, the lowercased email is returned; a null
                // email then throws NullReferenceException.
                return emailAddress.ToLower();
            }

            return txt;
        }
    }

    public class EmailAttribute : RegularExpressionAttribute
    {
        /// <summary>
        /// RegularExpressionAttribute passes null or empty values, which is why EmailAddress also
        /// carries Required. The pattern must match the whole string and ends in a dot plus 2 to 6
        /// letters.
        /// </summary>
        public EmailAttribute() :
            base(@"^(([A-Za-z0-9]+_+)|([A-Za-z0-9]+\-+)|([A-Za-z0-9]+\.+)|([A-Za-z0-9]+\++))*[A-Za-z0-9]+@((\w+\-+)|(\w+\.))*\w{1,63}\.[a-zA-Z]{2,6}$")
        {
        }
    }

}
