namespace PRILEVEX.Agent
{
    /// <summary>
    /// Read-only view of one attachment.
    /// </summary>
    public interface IEmailAttachment
    {
        string ContentType { get; }
        string DisplayName { get; }
        string ShortName { get; }
        bool IsInline { get; }
        bool IsEmbedded { get; }
        bool IsEmailMessage { get; }
        byte[] Content { get; }
        string ContentId { get; }
    }
}
