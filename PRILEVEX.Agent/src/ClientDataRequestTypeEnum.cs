namespace PRILEVEX.Agent
{
    /// <summary>
    /// Kind of request sent to the data service.
    /// </summary>
    public enum ClientDataRequestTypeEnum
    {
        Select,
        Add,
        Update,
        Delete,
        StreamRead,
        StreamLength,
        EmailProcessing
    }
}
