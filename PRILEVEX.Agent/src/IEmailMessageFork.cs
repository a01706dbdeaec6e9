namespace PRILEVEX.Agent
{
    /// <summary>
    /// One copy of the message content with its own recipients. Forking moves recipients; it does
    /// not copy them.
    /// </summary>
    public interface IEmailMessageFork
    {
        EmailMessageForkTypeEnum Type { get; }
        string Key { get; }
        IRecipientList Recipients { get; }
        byte[] Content { get; set; }
        object Rule { get; set; }
        IEmailMessageForkList Parent { get;}
        IEmailMessageFork Fork(string key, IRecipientList recipientList, EmailMessageForkTypeEnum type);
        IEmailMessageFork Fork(string key, IEmailAddress emailAddress, EmailMessageForkTypeEnum type);
        IEmailMessageParser GetParser(TransportAgentTypeEnum origin);
    }
}
