using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Samples.GZipEncoder;
using ObdeRen.DataAccess;
using ObdeRen.FileSystem;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.FileServer.Server;
using Xunit;

namespace PRILEVEX.Tests
{
    /// <summary>
    /// Runs the services' code in an application domain whose settings are the upload manager's App.config
    /// pointed at its own tenant, installed by the installer start. The domain is never unloaded: Mono 6.8 may abort
    /// the process when a domain that ran WCF is unloaded.
    /// </summary>
    public class ServicesFixture
    {
        public const string Alias = "svctest", CodataDb = "codata_svctest";
        public readonly string Storage = Path.Combine(Path.GetTempPath(), "mft-svctest");
        public readonly DataLayerProvider Tenant;
        public readonly AppDomain Domain;
        public readonly Services Services;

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
            Tenant = DataLayer.Installer.Program.Install(args).GetTenantProvider();

            var config = XDocument.Load(Path.Combine(root.FullName, "023_PRILEVEXUploadManager", "App.config"));
            config.Descendants("add").Single(a => (string)a.Attribute("key") == "codataConnectionString")
                .SetAttributeValue("value", (server + "database=" + CodataDb + ";Allow User Variables=True;Convert Zero Datetime=true;").EncryptToBase64());
            config.Root.Element("appSettings").Add(new XElement("add", new XAttribute("key", "luceneIndexFolder"), new XAttribute("value", Path.Combine(Storage, "index"))));
            string configFile = Path.Combine(Storage, "services.config");
            config.Save(configFile);
            Domain = AppDomain.CreateDomain(Alias, null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile });
            Services = (Services)Domain.CreateInstanceAndUnwrap(typeof(Services).Assembly.FullName, typeof(Services).FullName);
        }
    }

    /// <summary>
    /// The programs' starts, called inside the fixture's domain.
    /// </summary>
    public class Services : MarshalByRefObject
    {
        UploadManager.UploadManager manager;

        public bool FileExists(string root, AuthKey key, string path)
        {
            FileServer.Server.FileServer.BasePath = root;
            return new FileServer.Server.FileServer().FileExists(key, path);
        }

        public void Start(string fileServerRoot)
        {
            FileServerRunner.StartService(fileServerRoot);
            manager = new UploadManager.UploadManager();
            new Thread(manager.Start).Start();
        }

        public void Stop()
        {
            manager.Stop();
            FileServerRunner.StopService();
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
        /// A web upload (Initializing, Incomplete) is checked, fetched from the web UI's file server into the upload
        /// manager's own folder, scanned and moved to permanent storage, and its transfer becomes Available.
        /// </summary>
        [Fact]
        public void UploadedFileGoesThroughEveryStageToPermanentStorage()
        {
            var t = fx.Tenant;
            string web = t.AgentProvider.GetByType(AgentType.WebUi).Single().GetFirstStorage().BasePath;
            var um = t.AgentProvider.GetByType(AgentType.UploadManager).Single().GetFirstStorage();
            um.BasePath = Directory.CreateDirectory(Path.Combine(fx.Storage, "um")).FullName + "/";
            um.AccessMode = StorageAccessMode.WebUi;
            um.Update();
            var content = new byte[700 * 1024];
            new Random(1).NextBytes(content);
            File.WriteAllBytes(web + "f.bin", content);
            var sender = t.UserProvider.GetByType(UserType.Administrator).Single();
            var ft = t.FilesTransferProvider.Create("Pipeline", "", t.AgentProvider.GetByType(AgentType.WebUi).Single().Id, sender.DefaultEmailId, 0,
                DownloadAuthenticationMode.StandardAuthentication, YesNoByte.No, YesNoByte.No, DownloadNotice.None, DateTime.Now, AvailabilityState.Incomplete, "", 7, 5, "p", "", 1);
            ft.Insert(false);
            var file = t.FileProvider.Create(ft.Id, DateTime.Now, "f.bin", "f", content.Length, DateTime.Now.AddDays(7), ProcessingState.Initializing,
                AvailabilityState.Incomplete, 0, 0, "f.bin", 5, "", 0, DateTime.Now, Checksum.CalculateChecksum(content), YesNoByte.No, DateTime.Now);
            file.Insert(false);

            fx.Services.Start(web);
            try
            {
                var clock = Stopwatch.StartNew();
                while (file.ProcessingState != ProcessingState.UploadToPermanentStorageCompleted && clock.Elapsed.TotalSeconds < 60)
                {
                    Thread.Sleep(100);
                    file.Reload();
                }
            }
            finally
            {
                fx.Services.Stop();
            }

            ft.Reload();
            Assert.Equal(new object[] { ProcessingState.UploadToPermanentStorageCompleted, AvailabilityState.Available, AvailabilityState.Available },
                new object[] { file.ProcessingState, file.AvailabilityState, ft.AvailabilityState });
            string permanent = t.AgentProvider.GetByType(AgentType.PermanentStorage).Single().GetFirstStorage().BasePath;
            Assert.Equal(content, File.ReadAllBytes(permanent + "f.bin"));
            Assert.False(File.Exists(web + "f.bin") || File.Exists(um.BasePath + "f.bin"));
        }
    }
}
