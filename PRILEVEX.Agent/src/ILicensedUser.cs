namespace PRILEVEX.Agent
{
    /// <summary>
    /// Address tied to a licensed user id.
    /// </summary>
    public interface ILicensedUser:IEmailAddress
    {
        int LicensedUserId { get; }
    }
}
