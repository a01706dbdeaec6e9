/*
 * Declares the read-only queries a license checker exposes (validity and the reason it failed,
 * expiry, license kind, licensed component and per-component counts), together with the enums
 * those queries return.
 */
namespace PRILEVEX.Licensing
{
    using System;

    public interface ILicenser
    {
        ComponentType Component { get; }
        bool IsValid { get; }
        ValidationErrorType ValidationError { get; }
        bool IsUnlimitedTime { get; }
        DateTime ExpireDate { get; }
        bool IsObjectCountLimit { get; }
        int ObjectCountLimit { get; }
        LicenseType LicenseType { get; }
        string LicenseNumber { get; }

        /// <summary>
        /// Each Unlimited flag pairs with the Licensed count of the same component kind below.
        /// </summary>
        bool IsUnlimitedUsers { get; }
        bool IsUnlimitedAgents { get; }
        bool IsUnlimitedWidgets { get; }

        int LicensedUserCount { get; }
        int LicensedAgentCount { get; }
        int LicensedWidgetCount { get; }
    }

    public enum ComponentType
    {
        /// <summary>
        /// Unknown is 0, so it is also the enum's default value.
        /// </summary>
        Unknown=0,
        User=1,
        ExchangeAgent=2,
        Widget=3
    }

    public enum ValidationErrorType
    {
        NoError,
        InvalidLicense,
        WrongApplication,
        WrongApplicationVersion,
        ExpiredLicense
    }

    public enum LicenseType
    {
        Unknown=0,
        Trial=1,
        Production=2,
        NotForResale=3
    }
}
