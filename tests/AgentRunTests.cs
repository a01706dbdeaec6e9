using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using MimeKit;
using PRILEVEX.Agent;
using PRILEVEX.AgentClient;
using PRILEVEX.AgentCommunication.Schema;
using PRILEVEX.AgentCommunication.WCF;
using PRILEVEX.AgentPipes;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.FileServer.Server;
using Xunit;

namespace PRILEVEX.Tests
{
    /// <summary>
    /// The agent (PRILEVEX.AgentCommunication) started as scripts/agent.sh starts it, from a copy of its build folder with its own port, pipe
    /// and registry store, then registered, connected and given a rule as the web UI and the upload manager do it.
    /// </summary>
    public class AgentRunFixture : IDisposable
    {
        public const string ServerKey = "server-key";
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "agentrun-" + Guid.NewGuid().ToString("N")), Pipe, AgentKey;
        public readonly AgentServerContractClient Client;
        private readonly Process agent;

        public AgentRunFixture()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "scripts", "agent.sh"))) root = root.Parent;
            Directory.CreateDirectory(Dir);
            foreach (var file in Directory.GetFiles(Path.Combine(root.FullName, "PRILEVEX.AgentCommunication", "bin", "Debug")))
                File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));
            var configFile = Path.Combine(Dir, "PRILEVEX.AgentCommunication.exe.config");
            var config = XDocument.Load(configFile);
            Func<string, XElement> setting = key => config.Descendants("add").Single(a => (string)a.Attribute("key") == key);
            // A free port, so that test runs side by side do not meet.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/MftAgent";
            listener.Stop();
            setting("agentAddress").SetAttributeValue("value", address);
            Client = new AgentServerContractClient(address + "/ep1");
            setting("serverAddress").SetAttributeValue("value", "http://127.0.0.1:9/MftUploadManager");
            Pipe = "PRILEVEX.Agent." + Path.GetFileName(Dir);
            setting("pipeName").SetAttributeValue("value", Pipe);
            AgentKey = (string)setting("agentKey").Attribute("value");
            config.Save(configFile);

            var start = new ProcessStartInfo("mono", "PRILEVEX.AgentCommunication.exe") { WorkingDirectory = Dir, UseShellExecute = false };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Dir, "registry");
            agent = System.Diagnostics.Process.Start(start);
            for (int i = 0; i < 120 && !Try(() => Client.IsAlive(Key(null))); i++) Thread.Sleep(500);

            Assert.True(Client.RegisterAgent(Key(ServerKey)));
            Assert.True(Client.ConnectToMailServer(Key(ServerKey), "demo", "http://127.0.0.1:8080/d"));
            var rule = new Rule(1, new[] { new EmailAddress("a@x.com") }, true, "links", "", RuleDirection.All, false, LogicOperator.All, false,
                LogicOperator.All, default(DownloadAuthenticationMode), false, false, default(DownloadNotice), 7, 3, RuleAttachmentType.AllAttachments);
            Assert.True(Client.SyncSettings(Key(ServerKey), new SettingsTransferPackage { Rules = new[] { rule }, MftUsers = new[] { new User("a@x.com") } }));
        }

        public AuthKey Key(string serverKey)
        {
            return new AuthKey("demo", serverKey, AgentKey);
        }

        private static bool Try(Func<bool> call)
        {
            try { return call(); } catch (Exception) { return false; }
        }

        /// <summary>
        /// What the mail server's sink does: the message goes to the agent's pipe and the reply comes back.
        /// </summary>
        public IClientDataEmailProcessing Process(string from, byte[] content)
        {
            var request = new ClientDataEmailProcessing(TransportAgentTypeEnum.Exchange2007, new EmailAddress(from), new RecipientList("c@y.com"), DateTime.Now, content);
            var reply = new PipeClientRequest(".", Pipe).Request(request.Serialize());
            return (IClientDataEmailProcessing)new BinaryFormatter().Deserialize(new MemoryStream(reply));
        }

        public void Dispose()
        {
            agent.Kill();
            agent.WaitForExit();
            Directory.Delete(Dir, true);
            File.Delete(Path.Combine(Path.GetTempPath(), "CoreFxPipe_" + Pipe));
        }
    }

    public class AgentRunTests : IClassFixture<AgentRunFixture>
    {
        private readonly AgentRunFixture agent;

        public AgentRunTests(AgentRunFixture agent)
        {
            this.agent = agent;
        }

        internal static byte[] Message(string from, params string[] attachments)
        {
            var body = new BodyBuilder { TextBody = "Hello", HtmlBody = "<html><body><p>Hello</p></body></html>" };
            foreach (var name in attachments) body.Attachments.Add(name, Encoding.UTF8.GetBytes("content of " + name));
            var message = new MimeMessage(new[] { MailboxAddress.Parse(from) }, new[] { MailboxAddress.Parse("c@y.com") }, "Report", body.ToMessageBody());
            using (var stream = new MemoryStream())
            {
                message.WriteTo(stream);
                return stream.ToArray();
            }
        }

        [Fact]
        public void AMessageWithAttachmentsFromALicensedUserMatchingARuleComesBackWithLinksInPlaceOfTheAttachments()
        {
            var reply = agent.Process("a@x.com", Message("a@x.com", "a.txt", "b.pdf"));

            Assert.Equal(RuleProcessorResultEnum.ProcessForks, reply.Result);
            var fork = reply.Forks.Single();
            Assert.Equal(EmailMessageForkTypeEnum.Rule, fork.Type);
            var message = MimeMessage.Load(new MemoryStream(fork.Content));
            Assert.Empty(message.Attachments);
            var files = agent.Client.GetNewTransferData(agent.Key(AgentRunFixture.ServerKey)).Files;
            Assert.Equal(new[] { "a.txt", "b.pdf" }, files.Select(f => f.FileName).OrderBy(n => n));
            Assert.All(files, f => Assert.Contains("http://127.0.0.1:8080/d/" + f.Guid, message.TextBody));
            Assert.All(files, f => Assert.Contains("<a href=\"http://127.0.0.1:8080/d/" + f.Guid + "\">" + f.FileName + "</a>", message.HtmlBody));
            Assert.StartsWith("<html><body>To ensure secure and instant delivery", message.HtmlBody);
        }

        [Fact]
        public void AMessageMatchingNoRuleComesBackUnchanged()
        {
            var content = Message("z@x.com", "a.txt");
            var reply = agent.Process("z@x.com", content);

            Assert.Equal(RuleProcessorResultEnum.NoModifications, reply.Result);
            Assert.Equal(content, reply.Forks.Single().Content);
        }

        [Fact]
        public void AnUnregisteredServerKeyIsRefused()
        {
            Assert.False(agent.Client.IsAlive(agent.Key("other")));
            Assert.Null(agent.Client.GetNewTransferData(agent.Key("other")));
            Assert.False(agent.Client.SyncSettings(agent.Key("other"), new SettingsTransferPackage()));
        }
    }
}
