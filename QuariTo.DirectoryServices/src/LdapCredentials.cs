/*
 * Holds a user name, password and authentication type that are set once in a constructor and only
 * read afterwards through ILdapCredentials. The two-argument constructor supplies
 * AuthenticationTypes.Secure.
 */
using System;
using System.DirectoryServices;

namespace QuariTo.DirectoryServices
{
    [System.Serializable]
    public class LdapCredentials : ILdapCredentials
    {
        private string _userName;
        private string _password;
        private AuthenticationTypes _auth;

        /// <summary>
        /// Secure is DirectoryEntry's own default when credentials are given (Mono binds simply anyway).
        /// </summary>
        public LdapCredentials(string userName, string password)
            : this(userName, password, AuthenticationTypes.Secure)
        {
        }

        /// <summary>
        /// Stores the values as given without checking them, so null or empty names and passwords
        /// pass through unchanged to whatever binds with them.
        /// </summary>
        public LdapCredentials(string userName, string password, AuthenticationTypes authentication)
        {
            _userName = userName;
            _password = password;
            _auth = authentication;
        }

        #region ILdapCredentials Members

        public string UserName
        {
            get { return _userName; }
        }

        public string Password
        {
            get { return _password; }
        }

        public AuthenticationTypes Authentication
        {
            get { return _auth; }
        }

        #endregion
    }
}
