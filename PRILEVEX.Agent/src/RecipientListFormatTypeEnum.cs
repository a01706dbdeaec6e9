namespace PRILEVEX.Agent
{
    /// <summary>
    /// Output forms for Format.
    /// </summary>
    public enum RecipientListFormatTypeEnum
    {
        DisplayNameAndEmailAddress,
        EmailAddressOnly
    }
}
