// Stands in for the mail server (Exchange) and its transport sink, which can't be had here: it reads a .eml file,
// hands it to the agent's named pipe as ClientDataEmailProcessing (sender and recipients from the From, To and Cc
// headers) and writes each fork of the reply as <out>/<n>.eml, where the mail server would resubmit it.
// Usage: mono MailServerExample.exe <message.eml> <out folder> [pipe name, default PRILEVEX.Agent]
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using MimeKit;
using PRILEVEX.Agent;
using PRILEVEX.AgentPipes;

static class MailServerExample
{
    static int Main(string[] args)
    {
        var content = File.ReadAllBytes(args[0]);
        var message = MimeMessage.Load(new MemoryStream(content));
        var recipients = new RecipientList();
        recipients.AddRange(message.To.Mailboxes.Concat(message.Cc.Mailboxes).Select(m => (IEmailAddress)new EmailAddress(m.Name, m.Address)));
        var request = new ClientDataEmailProcessing(TransportAgentTypeEnum.Exchange2007,
            new EmailAddress(message.From.Mailboxes.First().Address), recipients, DateTime.Now, content);
        Directory.CreateDirectory(args[1]);
        // The sink's on/off switch (registry AgentEnabled), which the agent's ConnectToMailServer turns on.
        if (AgentTransportControlLoader.LoadAgentTransportController(request.Origin).Status != AgentTransportStatusEnum.Started)
            return Unchanged(args[1], content, "The agent is not connected");
        var reply = new PipeClientRequest(".", args.Length > 2 ? args[2] : "PRILEVEX.Agent").RequestAsync(request.Serialize(), TimeSpan.FromSeconds(60));
        if (reply == null)
        {
            Console.WriteLine("Client response is null");
            return 1;
        }
        var result = (IClientDataEmailProcessing)new BinaryFormatter().Deserialize(new MemoryStream(reply));
        if (result.Result == RuleProcessorResultEnum.NoModifications)
            return Unchanged(args[1], content, "No email message modifications");
        var n = 0;
        foreach (var fork in result.Forks)
        {
            File.WriteAllBytes(Path.Combine(args[1], ++n + ".eml"), fork.Content);
            Console.WriteLine(n + ".eml (" + fork.Type + ") to " + fork.Recipients.Format(RecipientListFormatTypeEnum.EmailAddressOnly));
        }
        return 0;
    }

    static int Unchanged(string folder, byte[] content, string why)
    {
        File.WriteAllBytes(Path.Combine(folder, "1.eml"), content);
        Console.WriteLine(why + ": 1.eml unchanged");
        return 0;
    }
}
