/*
 * Stores one known mail user as an EmailAddress plus a VersionGuid, and Rule.MftUsers collects
 * these addresses.
 */
namespace PRILEVEX.AgentCommunication.Schema
{
    using PRILEVEX.Agent;
    using System;

    [Serializable]
    public class User : Schema<User>
    {
        public EmailAddress EmailAddress;

        public string VersionGuid;

        public User()
        {
        }

        /// <summary>
        /// Passes the string as both arguments of EmailAddress.
        /// </summary>
        public User(string emailAddress, string versionGuid = null)
            : this(new EmailAddress(emailAddress, emailAddress), versionGuid)
        { }

        public User(EmailAddress emailAddress, string versionGuid = null)
        {
            this.EmailAddress = emailAddress;
            // A null versionGuid is replaced by a new 32-digit hex GUID.
            this.VersionGuid = versionGuid ?? System.Guid.NewGuid().ToString("N");
        }
    }
}
