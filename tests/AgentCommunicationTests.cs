namespace PRILEVEX.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Microsoft.Isam.Esent.Interop;
    using Microsoft.Samples.GZipEncoder;
    using PRILEVEX.Agent;
    using PRILEVEX.AgentCommunication.Schema;
    using PRILEVEX.AgentCommunication.WCF;
    using PRILEVEX.AgentStorage;
    using PRILEVEX.Conditions;
    using PRILEVEX.Conditions.Types;
    using PRILEVEX.DataLayer.Schema.Types;
    using PRILEVEX.FileServer.Server;
    using Xunit;

    public class AgentCommunicationTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "agentcomm-" + Guid.NewGuid().ToString("N"));
        private readonly Instance _instance = new Instance("agent");
        private readonly IDataSessionManager _sessions;
        private readonly IDataSession _ds;

        // The agent's store, as its start opens it: an ESENT instance on a database file in the data path.
        public AgentCommunicationTests()
        {
            Directory.CreateDirectory(_dir);
            _instance.Init();
            _sessions = new DataSessionManager(_instance, Path.Combine(_dir, "agent.edb"));
            _ds = _sessions.GetSession();
        }

        public void Dispose()
        {
            _ds.Dispose();
            _instance.Dispose();
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void AMessageAndItsFilesAreStoredFoundByGuidAndFkAndDeletedWithTheirContent()
        {
            var message = MessageData.Create("Report", "a@x.com", new List<string> { "b@y.com" }, "body", null, _ds);
            message.AttachFile("a.txt", new byte[] { 1, 2, 3 });

            Assert.Equal("Report", MessageData.Get(message.Guid, _ds).Subject);
            var meta = FileMetaData.GetByFk(message.Guid, _ds).Single();
            Assert.Equal("a.txt", meta.FileName);
            using (var stream = FileContent.GetStream(meta.FileContentGuid, _ds))
            {
                var stored = new byte[stream.Length];
                stream.Read(stored, 0, stored.Length);
                Assert.Equal(new byte[] { 1, 2, 3 }, ContentEncryption.Decrypt(stored));
            }

            message.DeleteWithFilesAndContent();
            Assert.Null(MessageData.Get(message.Guid, _ds));
            Assert.Empty(FileMetaData.GetByFk(message.Guid, _ds));
            Assert.False(FileContent.Exists(meta.FileContentGuid, _ds));
        }

        [Fact]
        public void TheFileListLinksEachFileUnderTheFileAccessAddress()
        {
            SecurityEntries.FileAccessAddress.SetRecord("http://127.0.0.1/f", _ds);
            var message = MessageData.Create("Report", "a@x.com", new List<string> { "b@y.com" }, "body", null, _ds);
            var a = message.AttachFile("a.txt", new byte[3]);
            var b = message.AttachFile("b&c.txt", new byte[2048]);
            const string intro = "To ensure secure and instant delivery, Policy Patrol MFT has replaced the original attachment(s) with the following link(s):";

            Assert.Equal(intro + "\na.txt (3.00 B) http://127.0.0.1/f/" + a.Guid + "\nb&c.txt (2.00 KB) http://127.0.0.1/f/" + b.Guid + "\nOriginal message:\n\n",
                message.RenderFileList(EmailBodyTypeEnum.Plain));
            Assert.Equal(intro + "<br/><a href=\"http://127.0.0.1/f/" + a.Guid + "\">a.txt</a> (3.00 B)<br /><a href=\"http://127.0.0.1/f/" + b.Guid + "\">b&amp;c.txt</a> (2.00 KB)<br/>Original message:<br/><br/>",
                message.RenderFileList(EmailBodyTypeEnum.Html));
        }

        [Fact]
        public void TheAgentServerAnswersTheAgentKeyAndAfterRegistrationOnlyTheServerKey()
        {
            var assembly = typeof(AgentServerContract).Assembly;
            assembly.GetType("PRILEVEX.AgentCommunication.WCF.DataSessionProvider").GetProperty("DataSessionManager").SetValue(null, _sessions);
            var server = (AgentServerContract)Activator.CreateInstance(assembly.GetType("PRILEVEX.AgentCommunication.WCF.AgentServer"), true);
            SecurityEntries.AgentKey.SetRecord("agent", _ds);

            Assert.True(server.IsAlive(new AuthKey(null, null, "agent")));
            Assert.False(server.IsAlive(new AuthKey(null, null, "other")));
            Assert.True(server.RegisterAgent(new AuthKey(null, "server", "agent")));
            Assert.True(server.IsAlive(new AuthKey(null, "server", "agent")));
            Assert.False(server.IsAlive(new AuthKey(null, "wrong", "agent")));
        }

        // A rule for the included user a@x.com with neither conditions nor exceptions; MFT users are a@x.com and b@x.com.
        private Rule NewRule(int order, bool enabled, RuleDirection direction)
        {
            if (!User.GetAll(_ds).Any())
            {
                new User("a@x.com") { DataSession = _ds }.Insert();
                new User("b@x.com") { DataSession = _ds }.Insert();
            }
            return new Rule(order, new[] { new EmailAddress("a@x.com") }, enabled, "r" + order, "", direction, false, LogicOperator.All, false, LogicOperator.All,
                default(DownloadAuthenticationMode), false, false, default(DownloadNotice), 1, 1, RuleAttachmentType.AllAttachments, dataSession: _ds);
        }

        [Fact]
        public void TheFirstEnabledRuleWhoseUsersMatchApplies()
        {
            NewRule(1, false, RuleDirection.Sender).Insert();
            NewRule(3, true, RuleDirection.Sender).Insert();
            NewRule(2, true, RuleDirection.InternalSender).Insert();

            Assert.Equal("r3", Rule.GetFirstMatchingRule("a@x.com", "b@x.com", null, _ds).Name);
            Assert.Equal("r2", Rule.GetFirstMatchingRule("A@x.com", "c@y.com", null, _ds).Name);
            Assert.Null(Rule.GetFirstMatchingRule("b@x.com", "a@x.com", null, _ds));
        }

        [Fact]
        public void ARuleAppliesWhenItsConditionsHoldAndNoExceptionMatches()
        {
            var lowOnly = NewRule(1, true, RuleDirection.Sender);
            lowOnly.HasCondition = true;
            lowOnly.Conditions = new ConditionBase[] { new PriorityCondition { Priority = Priority.Low } };
            lowOnly.Insert();
            var exceptHigh = NewRule(2, true, RuleDirection.Sender);
            exceptHigh.HasException = true;
            exceptHigh.Exceptions = new ConditionBase[] { new PriorityCondition { Priority = Priority.High } };
            exceptHigh.Insert();

            // Message priorities: 0 normal, 1 high, 2 low.
            Assert.Equal("r1", Rule.GetFirstMatchingRule("a@x.com", "b@x.com", new ConditionsTests.Message { Priority = 2 }, _ds).Name);
            Assert.Equal("r2", Rule.GetFirstMatchingRule("a@x.com", "b@x.com", new ConditionsTests.Message { Priority = 0 }, _ds).Name);
            Assert.Null(Rule.GetFirstMatchingRule("a@x.com", "b@x.com", new ConditionsTests.Message { Priority = 1 }, _ds));
        }
    }
}
