using System;

namespace PRILEVEX.DataLayer.Schema.Types
{
    // In a group of aliases the numbered name must be the one Enum.ToString() returns under Mono
    // (names are stored and localized); that depends on the whole list, so recheck after a change.

    /// <summary>
    /// The roles of a user row (mftUser.type, INT). The single flags are numbered by rank, so
    /// IsAtLeast/IsAtMost compare the highest flag. Several callers name the same role
    /// differently; those names are aliases of one value, so a row written under one name is
    /// read under the other.
    /// </summary>
    [Flags]
    public enum UserType
    {
        None = 0,
        Group = 1,
        // Anonymous visitors (PRILEVEX.WebUI checks pages for strangers and for the anonymous MftWorker).
        Stranger = Public, MftWorker = Public, Public = 2,
        // A sender known only by address, e.g. a widget uploader.
        Recipient = SimpleRecipient, SimpleRecipient = 4,
        // A user who is invited but not registered yet (PRILEVEX.UploadManager and PRILEVEX.WebUI send automated invitations
        // to anyone at most RegisteringUnverified/Member).
        Member = Invitation, RegisteringUnverified = Invitation, Invitation = 8,
        // External contact. An automated invitation (Member+Licensed, RegisteringUnverified+
        // Automated) becomes a contact once accepted; a new AD user (AdSynced) starts as the
        // lowest AD role, which the group sync maps from the Contacts group (ArchiveManager).
        CustomerContact = Contact, ArchiveManager = Contact, AdSynced = Contact, Licensed = Contact, Automated = Contact, Contact = 16,
        Billing = 32,
        InternalUser = User, MyCompanyUser = User, Investigator = User, User = 64,
        MyCompanyUserInvitation = Invitation | User,
        Admin = Administrator, DirectReport = Administrator, Administrator = 128,
        DirectReportInvitation = Invitation | Administrator,
        // Compliance officers see every transfer and download any file (Maintainer).
        CompanyAdministrator = ComplianceOfficer, Maintainer = ComplianceOfficer, ComplianceOfficer = 256,
        // Any role of an internal (non-contact) user.
        SystemUser = Billing | User | Administrator | ComplianceOfficer
    }

    public static class UserTypeExtensions
    {
        public static UserType Add(this UserType type, UserType flags)
        {
            return type | flags;
        }

        public static UserType Remove(this UserType type, UserType flags)
        {
            return type & ~flags;
        }

        /// <summary>
        /// True when the type holds every flag of <paramref name="flags"/>.
        /// </summary>
        public static bool IsEqualTo(this UserType type, UserType flags)
        {
            return (type & flags) == flags;
        }

        /// <summary>
        /// True when the type holds any flag of <paramref name="flags"/>.
        /// </summary>
        public static bool Is(this UserType type, UserType flags)
        {
            return (type & flags) != 0;
        }

        public static bool IsInvitation(this UserType type)
        {
            return type.Is(UserType.Invitation);
        }

        public static bool IsGroup(this UserType type)
        {
            return type.Is(UserType.Group);
        }

        public static bool IsAdMftGroup(this UserType type)
        {
            return type.IsGroup();
        }

        /// <summary>
        /// The highest single flag of the type, or None.
        /// </summary>
        public static UserType HighestPermissions(this UserType type)
        {
            int bits = (int)type, flag = 1;
            while (bits > 1)
            {
                bits >>= 1;
                flag <<= 1;
            }
            return bits == 0 ? UserType.None : (UserType)flag;
        }

        public static bool IsAtLeast(this UserType type, UserType rank)
        {
            return type.HighestPermissions() >= rank;
        }

        public static bool IsAtMost(this UserType type, UserType rank)
        {
            return type.HighestPermissions() <= rank;
        }
    }

    /// <summary>
    /// mftUser.status (INT).
    /// </summary>
    public enum UserStatus
    {
        None = 0,
        Enabled = 1, Active = Enabled, Licensed = Enabled,
        Disabled = 2,
        // Can log in but reaches only the pages open to unlicensed users.
        Unlicensed = 3, ReadOnly = Unlicensed,
        // Registered from an invitation, waiting for the activation link.
        PendingRegistration = 4, Invited = PendingRegistration, Entre = PendingRegistration
    }

    public static class UserStatusExtensions
    {
        public static bool IsLicensed(this UserStatus status)
        {
            return status == UserStatus.Enabled;
        }
    }

    /// <summary>
    /// How a user logs in (mftUser.authenticationMode, INT): by the password hash in the
    /// database or against Active Directory.
    /// </summary>
    public enum AuthenticationMode
    {
        Providence = Database, SqlServer = Database, DatabaseAuthentication = Database, Database = 0,
        Ad = ActiveDirectory, ActiveDirectory = 1, Windows = ActiveDirectory, ActiveDirectoryAuthentication = ActiveDirectory
    }

    /// <summary>
    /// mftUser.question (INT); the texts are the PRILEVEX.Localization keys SecurityQuestion&lt;name&gt;.
    /// </summary>
    public enum SecurityQuestion
    {
        CityNameWhereSpouseWasMet,
        FavoritePetName,
        OldestChildMiddleName,
        BestHighSchoolFriendName,
        OldestSiblingMiddleName,
        MotherMaidenName,
        CityNameOfFirstJob,
        SpouseMotherMaidenName,
        FavoriteTeacherName,
        FirstCarMakeAndModel
    }

    public static class SecurityQuestionExtensions
    {
        public const SecurityQuestion Default = SecurityQuestion.CityNameWhereSpouseWasMet;
    }

    /// <summary>
    /// What an email address belongs to (mftEmail.type, INT).
    /// </summary>
    public enum EntityType
    {
        None = 0, Unknown = None,
        User = 1,
        Site = 2,
        Server = 3
    }

    /// <summary>
    /// mftUserRelation.type (TINYINT): the parent manages the child, or the child is a member of
    /// the parent group.
    /// </summary>
    public enum UserRelationType : byte
    {
        Manager = 1,
        UserGroup = 2, IsMemberOf = UserGroup
    }
}
