namespace PRILEVEX.Agent
{
    /// <summary>
    /// Address parts and case-insensitive hashes.
    /// </summary>
    public interface IEmailAddress
    {
        string DisplayName { get; }
        string Address { get; }
        string EmailLocalPart { get; }
        string EmailDomain { get; }

        int AddressHash { get; }
        int DomainHash { get; }

        bool IsPostmaster { get; }
    }
}
