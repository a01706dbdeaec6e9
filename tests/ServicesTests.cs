using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Samples.GZipEncoder;
using ObdeRen.DataAccess;
using ObdeRen.FileSystem;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.FileServer.Server;
using PRILEVEX.Search;
using Xunit;

namespace PRILEVEX.Tests
{
    /// <summary>
    /// Runs the services' code in an application domain whose settings are the upload manager's App.config
    /// pointed at its own tenant, installed by the installer start: SMTP to the stand-in (started here when none
    /// runs), the upload manager storage in Web UI access mode (the web UI's folder, fetched through the file
    /// server). The file server's port 8001 is fixed and taken on every address,
    /// so no UI service may run meanwhile. The domain is never unloaded: Mono 6.8 aborts the process when a
    /// thread-pool thread is aborted in a domain being unloaded.
    /// </summary>
    public class ServicesFixture : IDisposable
    {
        public const string Alias = "svctest", CodataDb = "codata_svctest";
        public readonly string Storage = Path.Combine(Path.GetTempPath(), "mft-svctest"), MailFolder, Web, Permanent;
        public readonly DataLayerProvider Tenant;
        public readonly AppDomain Domain;
        public readonly Services Services;
        readonly Process smtp;

        public ServicesFixture()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "scripts", "mariadb.sh"))) root = root.Parent;
            Process.Start(new ProcessStartInfo("bash", "scripts/mariadb.sh start") { WorkingDirectory = root.FullName, UseShellExecute = false }).WaitForExit();
            string server = "server=127.0.0.1;uid=root;password=" + DatabaseFixture.Password + ";";
            DataAccessProvider.NewProvider(server, DataAccessConnectorType.MySQLConnector)
                .PrepareTextCommand("DROP DATABASE IF EXISTS " + CodataDb + "; DROP DATABASE IF EXISTS " + Alias).ExecuteNonQuery();
            if (Directory.Exists(Storage)) Directory.Delete(Storage, true);
            var args = DatabaseFixture.Arguments();
            args["alias"] = Alias; args["codataDb"] = CodataDb; args["storage"] = Storage;
            var install = DataLayer.Installer.Program.Install(args);
            install.SetUmFileAccessMode(StorageAccessMode.WebUi);
            Tenant = install.GetTenantProvider();
            var mail = Tenant.ConfigProvider.GetSmtpConfig();
            mail.Properties.Host = "127.0.0.1";
            mail.Properties.Port = WebServerTenant.SmtpPort;
            mail.Update();
            MailFolder = Path.Combine(root.FullName, ".data", "mail");
            try { new TcpClient("127.0.0.1", int.Parse(WebServerTenant.SmtpPort)).Close(); }
            catch (SocketException) { smtp = Process.Start(new ProcessStartInfo("python3", "scripts/smtp-sink.py " + WebServerTenant.SmtpPort + " " + MailFolder) { WorkingDirectory = root.FullName, UseShellExecute = false }); }
            Web = Tenant.AgentProvider.GetByType(AgentType.WebUi).Single().GetFirstStorage().BasePath;
            Permanent = Tenant.AgentProvider.GetByType(AgentType.PermanentStorage).Single().GetFirstStorage().BasePath;

            var config = XDocument.Load(Path.Combine(root.FullName, "PRILEVEX.UploadManager", "App.config"));
            config.Descendants("add").Single(a => (string)a.Attribute("key") == "codataConnectionString")
                .SetAttributeValue("value", (server + "database=" + CodataDb + ";Allow User Variables=True;Convert Zero Datetime=true;").EncryptToBase64());
            config.Descendants("add").Single(a => (string)a.Attribute("key") == "luceneIndexFolder").SetAttributeValue("value", Path.Combine(Storage, "index"));
            string configFile = Path.Combine(Storage, "services.config");
            config.Save(configFile);
            Domain = AppDomain.CreateDomain(Alias, null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile });
            Services = (Services)Domain.CreateInstanceAndUnwrap(typeof(Services).Assembly.FullName, typeof(Services).FullName);
        }

        /// <summary>A new transfer from the tenant's admin, sent from the web UI, with one file of the content in the web UI's storage.</summary>
        public DataLayer.Schema.File Upload(string subject, byte[] content, string checksum, YesNoByte uploadSuccess = YesNoByte.No, DataLayerProvider tenant = null)
        {
            var t = tenant ?? Tenant;
            var ft = t.FilesTransferProvider.Create(subject, "", t.AgentProvider.GetByType(AgentType.WebUi).Single().Id, t.UserProvider.GetByType(UserType.Administrator).Single().DefaultEmailId,
                0, DownloadAuthenticationMode.StandardAuthentication, uploadSuccess, YesNoByte.No, DownloadNotice.None, DateTime.Now, AvailabilityState.Incomplete, "", 7, 5, "p", "", 1);
            ft.Insert(false);
            string name = Guid.NewGuid().ToString("N");
            File.WriteAllBytes(Web + name, content);
            // Uploaded two minutes ago, so a failed attempt is retried on the next pass.
            var file = t.FileProvider.Create(ft.Id, DateTime.Now, "f.bin", name, content.Length, DateTime.Now.AddDays(7), ProcessingState.Initializing,
                AvailabilityState.Incomplete, 0, 0, name, 5, "", 0, DateTime.Now.AddMinutes(-2), checksum, YesNoByte.No, DateTime.Now);
            file.Insert(false);
            return file;
        }

        /// <summary>Runs the file server and the upload manager until the condition holds (at most a minute).</summary>
        public void Run(Func<bool> until)
        {
            try { new TcpClient("127.0.0.1", 8001).Close(); throw new InvalidOperationException("Port 8001 is taken: stop the UI service (scripts/services.sh stop)"); }
            catch (SocketException) { }
            Services.Start(Web, "localhost");
            try
            {
                var clock = Stopwatch.StartNew();
                while (!until() && clock.Elapsed.TotalSeconds < 60)
                    Thread.Sleep(100);
            }
            finally
            {
                Services.Stop();
            }
        }

        /// <summary>The mails that the SMTP stand-in wrote with the subject.</summary>
        public string[] Mails(string subject)
        {
            return Directory.GetFiles(MailFolder, "*.eml").Select(File.ReadAllText).Where(m => m.Contains("Subject: " + subject)).ToArray();
        }

        public void Dispose()
        {
            if (smtp != null) smtp.Kill();
        }
    }

    /// <summary>
    /// The programs' starts, called inside the fixture's domain.
    /// </summary>
    public class Services : MarshalByRefObject
    {
        UploadManager.UploadManager manager;
        Thread supervisor;

        public bool FileExists(string root, AuthKey key, string path)
        {
            FileServer.Server.FileServer.BasePath = root;
            return new FileServer.Server.FileServer().FileExists(key, path);
        }

        public void Start(string fileServerRoot, string host)
        {
            FileServerRunner.StartService(fileServerRoot, host);
            manager = new UploadManager.UploadManager();
            supervisor = new Thread(manager.Start);
            supervisor.Start();
        }

        /// <summary>Returns once the upload manager has stopped its workers.</summary>
        public void Stop()
        {
            manager.Stop();
            supervisor.Join();
            FileServerRunner.StopService();
        }

        public string[] Search(string subject)
        {
            return LuceneSearch.Search(subject, "Subject").Select(hit => hit.FileTransferId).ToArray();
        }
    }

    public class ServicesTests : IClassFixture<ServicesFixture>
    {
        readonly ServicesFixture fx;

        public ServicesTests(ServicesFixture fx)
        {
            this.fx = fx;
        }

        string AgentGuid(AgentType type)
        {
            return fx.Tenant.AgentProvider.GetByType(type).Single().Guid;
        }

        [Fact]
        public void FileServerServesOnlyTheTenantWithItsUploadManagerKey()
        {
            var root = Directory.CreateDirectory(Path.Combine(fx.Storage, "served")).FullName + "/";
            File.WriteAllText(root + "a.txt", "a");
            Assert.True(fx.Services.FileExists(root, new AuthKey(ServicesFixture.Alias, AgentGuid(AgentType.UploadManager), null), "a.txt"));
            Assert.False(fx.Services.FileExists(root, new AuthKey(ServicesFixture.Alias, AgentGuid(AgentType.WebUi), null), "a.txt"));
            Assert.False(fx.Services.FileExists(root, new AuthKey("nosuchtenant", AgentGuid(AgentType.UploadManager), null), "a.txt"));
        }

        /// <summary>
        /// A web upload (Initializing, Incomplete) is checked, fetched through the web UI's file server into the upload
        /// manager's storage (the same folder), scanned and moved to permanent storage; its transfer becomes Available
        /// and the sender gets the success notice.
        /// </summary>
        [Fact]
        public void UploadedFileGoesThroughEveryStageToPermanentStorage()
        {
            var content = new byte[700 * 1024];
            new Random(1).NextBytes(content);
            string subject = "Pipeline " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var file = fx.Upload(subject, content, Checksum.CalculateChecksum(content), YesNoByte.Yes);
            var ft = file.FilesTransfer;
            fx.Run(() => ft.Reload().AvailabilityState == AvailabilityState.Available && fx.Mails(subject + " uploaded successfully").Length > 0);

            file.Reload();
            Assert.Equal(new object[] { ProcessingState.UploadToPermanentStorageCompleted, AvailabilityState.Available, AvailabilityState.Available },
                new object[] { file.ProcessingState, file.AvailabilityState, ft.AvailabilityState });
            Assert.Equal(content, File.ReadAllBytes(fx.Permanent + file.RelativePath));
            Assert.False(File.Exists(fx.Web + file.RelativePath));
            Assert.Contains("To: admin@dbtest.example", fx.Mails(subject + " uploaded successfully").Single());
        }

        /// <summary>
        /// A file whose bytes do not give its checksum fails the fetch and is retried; after the third failure it is given
        /// up and the sender gets one failure notice.
        /// </summary>
        [Fact]
        public void AFileWithAnotherChecksumFailsThreeTimesAndTheSenderIsTold()
        {
            string subject = "Corrupt " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var file = fx.Upload(subject, new byte[] { 1, 2, 3 }, Checksum.CalculateChecksum(new byte[] { 1, 2, 4 }));
            fx.Run(() => fx.Mails("Upload failed for " + subject).Length > 0);

            file.Reload();
            Assert.Equal(new object[] { ProcessingState.UploadFromAgentFailed, (byte)3, AvailabilityState.BeingProcessed },
                new object[] { file.ProcessingState, file.FailedAttempts, file.AvailabilityState });
            Assert.Single(fx.Mails("Upload failed for " + subject));
        }

        /// <summary>
        /// At its hour each tenant's retention policy (here 1 day, and 1 year for a second tenant) deletes the stored files
        /// of sent transfers that expired longer ago than its span and keeps the others, a saved draft's file among them.
        /// </summary>
        [Fact]
        public void RetentionPolicyRemovesAnExpiredFileAtItsHour()
        {
            var codata = DataAccessProvider.NewProvider("server=127.0.0.1;uid=root;password=" + DatabaseFixture.Password + ";database=" + ServicesFixture.CodataDb + ";",
                DataAccessConnectorType.MySQLConnector);
            codata.PrepareTextCommand("DROP DATABASE IF EXISTS svcother").ExecuteNonQuery();
            var args = DatabaseFixture.Arguments();
            args["alias"] = "svcother"; args["codataDb"] = ServicesFixture.CodataDb; args["storage"] = Path.Combine(fx.Storage, "other");
            var other = DataLayer.Installer.Program.Install(args).GetTenantProvider();
            try
            {
                foreach (var tenant in new[] { fx.Tenant, other })
                {
                    var policy = tenant.ConfigProvider.GetRetentionPolicyConfig();
                    policy.Properties.IsActive = true;
                    policy.Properties.DesiredHourOfExecution = DateTime.Now.Hour;
                    policy.Properties.LastExecuted = DateTime.Now.AddDays(-1);
                    policy.Properties.Years = tenant == other ? 1 : 0;
                    policy.Properties.Months = 0;
                    policy.Properties.Days = tenant == other ? 0 : 1;
                    policy.Update();
                }
                var stored = new[] { fx.Tenant, fx.Tenant, fx.Tenant, other }.Select((tenant, i) =>
                {
                    var file = fx.Upload("Kept " + i, new byte[] { 1 }, "", tenant: tenant);
                    var permanent = tenant.AgentProvider.GetByType(AgentType.PermanentStorage).Single().GetFirstStorage();
                    File.Move(fx.Web + file.RelativePath, permanent.BasePath + file.RelativePath);
                    file.ExpirationDate = DateTime.Now.AddDays(i == 1 ? 1 : -2);
                    file.DestinationStorageId = permanent.Id;
                    file.ProcessingState = ProcessingState.UploadToPermanentStorageCompleted;
                    file.AvailabilityState = AvailabilityState.Available;
                    file.Update();
                    if (i == 2)
                        file.FilesTransfer.SetAvailabilityState(AvailabilityState.Normal).Update();
                    return file;
                }).ToList();
                fx.Run(() => stored[0].Reload().IsPhysicallyDeleted == YesNoByte.Yes);

                Assert.Equal(new[] { false, true, true, true }, stored.Select(f => File.Exists(f.DestinationStorage.BasePath + f.RelativePath)));
                Assert.Equal(new[] { YesNoByte.Yes, YesNoByte.No, YesNoByte.No, YesNoByte.No }, stored.Select(f => f.Reload().IsPhysicallyDeleted).ToArray());
            }
            finally
            {
                codata.PrepareTextCommand("DELETE FROM mftCompany WHERE alias = @l_alias").AddParam("alias", System.Data.DbType.String, "svcother").ExecuteNonQuery();
            }
        }

        [Fact]
        public void SearchIndexFindsATransferBySubject()
        {
            string word = "Needle" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var file = fx.Upload("Report " + word, new byte[] { 1 }, Checksum.CalculateChecksum(new byte[] { 1 }));
            fx.Run(() => fx.Services.Search(word).Length > 0);

            Assert.Equal(new[] { file.FilesTransferId.ToString() }, fx.Services.Search(word));
        }
    }
}
