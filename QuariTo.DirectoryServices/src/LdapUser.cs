/*
 * Wraps a directory user as an LdapObject and reads its first name, last name and e-mail address
 * through GetAttributeString on each property access.
 */
using System;
using QuariTo.DirectoryServices;
using System.DirectoryServices;

namespace QuariTo.DirectoryServices
{
    [Serializable]	
    public class LdapUser : LdapObject, ILdapUser
    {

        #region Constructors
        public LdapUser(ILdapServer server, string path)
            : base(server, path)
        {

        }
        /// <summary>
        /// Takes only the server and path of the given object.
        /// </summary>
        public LdapUser(ILdapObject user)
            : base(user.Server, user.Path)
        {

        }
        #endregion

        #region ILdapUser Members
        public string FirstName
        {
            get { return GetAttributeString(LdapCommonAttributeEnum.FirstName); }
        }

        public string LastName
        {
            get { return GetAttributeString(LdapCommonAttributeEnum.LastName); }
        }

        public Common.IEmailAddress EmailAddress
        {
            // Builds a new EmailAddress from the attribute string on every read.
            get { return new Common.EmailAddress(GetAttributeString(LdapCommonAttributeEnum.EmailAddress)); }
        }

        #endregion
    }
}
