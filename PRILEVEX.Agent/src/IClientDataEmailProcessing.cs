namespace PRILEVEX.Agent
{
    /// <summary>
    /// One message sent for processing; the forks and result are filled in by the reply.
    /// </summary>
    public interface IClientDataEmailProcessing:IClientDataRequest
    {
        TransportAgentTypeEnum Origin { get; }
        IEmailAddress Sender { get; }
        IRecipientList Recipients { get; }
        System.DateTime DateArrived { get; }
        byte[] Content { get; }
        IEmailMessageForkList Forks { get; set; }
        RuleProcessorResultEnum Result { get; set; }
    }
}
