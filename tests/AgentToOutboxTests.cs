using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Samples.GZipEncoder;
using ObdeRen.FileSystem;
using PRILEVEX.Agent;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.UiDataViews;
using Xunit;

namespace PRILEVEX.Tests
{
    public class AgentToOutboxTests : IClassFixture<ServicesFixture>, IClassFixture<AgentRunFixture>
    {
        readonly ServicesFixture fx;
        readonly AgentRunFixture agent;

        public AgentToOutboxTests(ServicesFixture fx, AgentRunFixture agent)
        {
            this.fx = fx;
            this.agent = agent;
        }

        /// <summary>
        /// The upload manager pulls the agent's transfer and files into permanent storage, and the transfer is in the sender's outbox.
        /// </summary>
        [Fact]
        public void AProcessedMessageIsPulledByTheUploadManagerAndListedInTheSendersOutbox()
        {
            var t = fx.Tenant;
            var key = t.ConfigProvider.GetByPropertyName(ConfigEntries.ServerKey);
            key.PropertyValue = AgentRunFixture.ServerKey;
            key.Update();
            // The agent row as its announce and the web UI's registration leave it.
            string address = XDocument.Load(Path.Combine(agent.Dir, "PRILEVEX.AgentCommunication.exe.config")).Descendants("add")
                .Single(a => (string)a.Attribute("key") == "agentAddress").Attribute("value").Value;
            t.AgentProvider.Create(agent.AgentKey, address, DateTime.Now, AgentType.ExchangeAgent, AgentState.Active, "agent", CommunicationState.Success, "").Insert(false);
            Assert.Equal(RuleProcessorResultEnum.ProcessForks, agent.Process("a@x.com", AgentRunTests.Message("a@x.com", "a.txt", "b.pdf")).Result);

            Func<DataLayer.Schema.FilesTransfer> transfer = () => t.FilesTransferProvider.GetAll().SingleOrDefault(ft => ft.SourceAgent.Guid == agent.AgentKey);
            fx.Run(() => transfer() != null && transfer().AvailabilityState == AvailabilityState.Available);

            var files = transfer().GetAllFiles().OrderBy(f => f.FileName).ToList();
            Assert.Equal(new[] { "a.txt", "b.pdf" }, files.Select(f => f.FileName));
            Assert.All(files, f =>
            {
                Assert.Equal(new object[] { ProcessingState.UploadToPermanentStorageCompleted, AvailabilityState.Available }, new object[] { f.ProcessingState, f.AvailabilityState });
                Assert.Equal(f.EncHash, Checksum.CalculateFileChecksum(fx.Permanent + f.RelativePath));
                Assert.Equal("content of " + f.FileName, Encoding.UTF8.GetString(ContentEncryption.Decrypt(File.ReadAllBytes(fx.Permanent + f.RelativePath))));
            });
            Assert.Empty(agent.Client.GetNewTransferData(agent.Key(AgentRunFixture.ServerKey)).Messages);
            var sender = t.EmailProvider.GetByEmailAddress("a@x.com").Single();
            Assert.Equal(new[] { transfer().Id }, DataLayerProviderForUi.FromDataLayerProvider(t).FilesTransferViewProvider.GetOutboxFor(sender, null).Select(v => v.Id));
        }
    }
}
