using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Samples.GZipEncoder;
using ObdeRen.DataAccess;
using ObdeRen.FileSystem;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Installer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using Xunit;
using File = System.IO.File;

namespace PRILEVEX.Tests
{
    /// <summary>
    /// A tenant of the web server with two more internal users (bea, dan), SMTP to the stand-in and its licensed state
    /// as data; and the upload manager's workers, run in an application domain whose settings are PRILEVEX.UploadManager's App.config
    /// pointed at a codata database that registers this tenant alone and at the web UI's search index folder.
    /// </summary>
    public class TransferTenant : WebServerTenant
    {
        public const string Carl = "carl@contacts.test";
        readonly UploadManagerRun uploadManager;

        public TransferTenant() : base("uixfer")
        {
            var install = new DbInstall("127.0.0.1", "root", DatabaseFixture.Password, null, "codata", Alias);
            install.CreateTenantAdmin("bea@inside.test", "Bea User", "bea", "beapass", "Bea", "User", "Inside", false);
            install.CreateTenantAdmin("dan@inside.test", "Dan User", "dan", "danpass", "Dan", "User", "Inside", false);
            Sql("UPDATE mftUser SET type = @l_type WHERE userName <> 'admin'", "type", (int)UserType.User);
            CompleteSetup(mail: true);
            Licensed();

            const string codata = "codata_uixfer";
            string server = "server=127.0.0.1;uid=root;password=" + DatabaseFixture.Password + ";";
            DataAccessProvider.NewProvider(server, DataAccessConnectorType.MySQLConnector).PrepareTextCommand("DROP DATABASE IF EXISTS " + codata).ExecuteNonQuery();
            new DbInstall("127.0.0.1", "root", DatabaseFixture.Password, null, codata, Alias).CreateCodataDb();
            DataAccessProvider.NewProvider(server, DataAccessConnectorType.MySQLConnector)
                .PrepareTextCommand("INSERT INTO " + codata + ".mftCompany SELECT * FROM codata.mftCompany WHERE alias = @l_alias").AddParam("alias", DbType.String, Alias).ExecuteNonQuery();
            var web = XDocument.Load(Path.Combine(Root, "PRILEVEX.WebUI", "Web.config")).Descendants("add").FirstOrDefault(a => (string)a.Attribute("key") == "luceneIndexFolder");
            var config = XDocument.Load(Path.Combine(Root, "PRILEVEX.UploadManager", "App.config"));
            config.Descendants("add").Single(a => (string)a.Attribute("key") == "codataConnectionString")
                .SetAttributeValue("value", (server + "database=" + codata + ";Allow User Variables=True;Convert Zero Datetime=true;").EncryptToBase64());
            config.Root.Element("appSettings").Add(new XElement("add", new XAttribute("key", "luceneIndexFolder"),
                new XAttribute("value", Path.GetFullPath(Path.Combine(Root, "PRILEVEX.WebUI", web != null ? (string)web.Attribute("value") : "LuceneIndex")))));
            string configFile = Path.Combine(Path.GetTempPath(), "mft-" + Alias, "uploadmanager.config");
            config.Save(configFile);
            var domain = AppDomain.CreateDomain(Alias, null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile });
            uploadManager = (UploadManagerRun)domain.CreateInstanceAndUnwrap(typeof(UploadManagerRun).Assembly.FullName, typeof(UploadManagerRun).FullName);
        }

        void Sql(string sql, string name, object value)
        {
            Tenant.UnderlyingDataAccessProvider.PrepareTextCommand(sql).AddParam(name, DbType.Int32, value).ExecuteNonQuery();
        }

        /// <summary>
        /// The licensed state as data: the users enabled and no user licence used. A download and the upload manager's
        /// licence worker recompute the totals from the serials (none is valid, so 0), which leaves that state licensed;
        /// a user written also counts the licences used, after which it is set again.
        /// </summary>
        public void Licensed()
        {
            Sql("UPDATE mftUser SET status = @l_status WHERE type >= 64", "status", (int)UserStatus.Enabled);
            var licence = Tenant.ConfigProvider.GetLicenseConfig<UserLicense>();
            licence.Properties.Used = 0;
            licence.Update();
        }

        /// <summary>Runs the upload manager until the condition holds (at most a minute).</summary>
        public void RunUploadManager(Func<bool> until)
        {
            uploadManager.Start();
            try
            {
                var clock = Stopwatch.StartNew();
                while (!until() && clock.Elapsed.TotalSeconds < 60)
                    Thread.Sleep(250);
            }
            finally
            {
                uploadManager.Stop();
                Licensed();
            }
        }

        public FilesTransfer Transfer(long id)
        {
            return Tenant.FilesTransferProvider.GetById(id);
        }

        public TransferSession SignIn(string user, string password)
        {
            var session = new TransferSession(Alias);
            Assert.Equal("/", session.Post("/Login/LogOn", "Company=" + Alias + "&UserName=" + user + "&Password=" + password).Location);
            return session;
        }

        public static byte[] Content(string name)
        {
            var content = new byte[name.EndsWith(".bin") ? 200 * 1024 : 100];
            new Random(name.Length).NextBytes(content);
            return content;
        }

        /// <summary>A new transfer from the upload form: its files uploaded, the form (defaults, then options) sent; its id.</summary>
        public long Send(TransferSession session, string to, string subject, string options, params string[] files)
        {
            long id = long.Parse(session.Get("/Upload").Location.Split('/').Last());
            foreach (var name in files)
                Assert.Contains("\"fileId\"", session.Upload("/Upload/UploadFile/" + id, name, Content(name)).Text);
            var form = new Dictionary<string, string> { { "userAction", "Send" }, { "To", Uri.EscapeDataString(to) }, { "Subject", subject }, { "Message", "Hello" },
                { "ExpireAfter", "7" }, { "MaxDownloadsPerRecipient", "2" }, { "DownloadNotice", "FirstDownload" }, { "AuthenticationMode", "0" } };
            foreach (var option in options.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                form[option.Split('=')[0]] = option.Split('=')[1];
            Assert.Equal("/Outbox", session.Post("/Upload/Submit/" + id, string.Join("&", form.Select(f => f.Key + "=" + f.Value))).Location);
            return id;
        }

        /// <summary>A mail that the SMTP stand-in wrote since the given time.</summary>
        public string Mail(DateTime since, string to, string subject)
        {
            return Directory.GetFiles(Path.Combine(Root, ".data", "mail")).Where(f => File.GetLastWriteTimeUtc(f) >= since).Select(File.ReadAllText)
                .FirstOrDefault(m => Regex.IsMatch(m, "^To: .*" + Regex.Escape(to), RegexOptions.Multiline) && m.Contains("Subject: " + subject));
        }
    }

    /// <summary>The upload manager's workers (PRILEVEX.UploadManager), started and stopped inside the fixture's domain.</summary>
    public class UploadManagerRun : MarshalByRefObject
    {
        UploadManager.UploadManager manager;

        public void Start()
        {
            manager = new UploadManager.UploadManager();
            new Thread(manager.Start).Start();
        }

        public void Stop()
        {
            manager.Stop();
        }
    }

    /// <summary>A browser's requests with its cookies; answers are not followed: status, redirect target and body.</summary>
    public class TransferSession
    {
        readonly CookieContainer cookies = new CookieContainer();
        readonly string host;

        public TransferSession(string alias)
        {
            host = alias + ".localhost:" + WebServerTenant.Port;
        }

        public class Answer
        {
            public HttpStatusCode Status;
            public string Location, FileName;
            public byte[] Bytes;
            public string Text { get { return Encoding.UTF8.GetString(Bytes); } }
        }

        public Answer Get(string path, bool ajax = false)
        {
            return Send("GET", path, null, null, ajax);
        }

        public Answer Post(string path, string form, bool ajax = false)
        {
            return Send("POST", path, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(form), ajax);
        }

        public Answer Upload(string path, string fileName, byte[] content)
        {
            var head = Encoding.UTF8.GetBytes("--b\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            return Send("POST", path, "multipart/form-data; boundary=b", head.Concat(content).Concat(Encoding.UTF8.GetBytes("\r\n--b--\r\n")).ToArray(), false);
        }

        Answer Send(string method, string path, string type, byte[] body, bool ajax)
        {
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + WebServerTenant.Port + path);
            request.Host = host;
            request.Method = method;
            request.CookieContainer = cookies;
            request.AllowAutoRedirect = false;
            if (ajax)
                request.Headers["X-Requested-With"] = "XMLHttpRequest";
            if (body != null)
            {
                request.ContentType = type;
                using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var content = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(content);
                var location = response.Headers["Location"];
                var disposition = response.Headers["Content-Disposition"];
                return new Answer
                {
                    Status = response.StatusCode, Bytes = content.ToArray(),
                    Location = location == null ? null : new Uri(new Uri("http://" + host + path), location).PathAndQuery,
                    FileName = disposition == null ? null : disposition.Substring(disposition.IndexOf("filename=") + 9)
                };
            }
        }
    }

    public class TransferJobsTests : IClassFixture<TransferTenant>
    {
        const string AdminPassword = "secret";
        readonly TransferTenant web;

        public TransferJobsTests(TransferTenant web)
        {
            this.web = web;
        }

        string Link(DataLayer.Schema.File file)
        {
            return "/FileDownload/" + web.Alias + "/" + file.Guid;
        }

        [Fact]
        public void SendingStoresTheFilesEncryptedAndMakesTheTransferItsRecipientsAndDownloads()
        {
            var since = DateTime.UtcNow.AddSeconds(-1);
            var ada = web.SignIn("admin", AdminPassword);
            long id = long.Parse(ada.Get("/Upload").Location.Split('/').Last());
            var guids = new[] { "a.bin", "b.txt", "c.bin" }.Select(name => Regex.Match(ada.Upload("/Upload/UploadFile/" + id, name, TransferTenant.Content(name)).Text,
                "\"fileId\":\"(\\w+)\"").Groups[1].Value).ToList();
            string webUi = web.Tenant.AgentProvider.GetByType(AgentType.WebUi).Single().GetFirstStorage().BasePath;
            Assert.Contains("removed", ada.Post("/Upload/RemoveFile/" + id, "deleteId=" + guids[2]).Text);
            Assert.False(File.Exists(webUi + guids[2]));

            var form = ada.Post("/Upload/Submit/" + id, "userAction=Send&To=&Subject=Plans&ExpireAfter=7&MaxDownloadsPerRecipient=3&AuthenticationMode=0");
            Assert.Contains("Recipient required", form.Text);
            Assert.Contains("a.bin", form.Text);
            Assert.Equal("/Outbox", ada.Post("/Upload/Submit/" + id, "userAction=Send&To=bea@inside.test, " + TransferTenant.Carl
                + "&Subject=Plans&Message=Hi&ExpireAfter=7&MaxDownloadsPerRecipient=3&AuthenticationMode=0&DownloadNotice=None").Location);

            var transfer = web.Transfer(id);
            Assert.Equal(new object[] { "Plans", AvailabilityState.QueuedForProcessing, 2 },
                new object[] { transfer.Subject, transfer.AvailabilityState, transfer.GetAllRecipients().Count });
            var files = transfer.GetAllFiles();
            Assert.Equal(new[] { "a.bin", "b.txt" }, files.Select(f => f.FileName).OrderBy(n => n));
            foreach (var file in files)
            {
                // Without sign-in the recipients share the downloads: 2 recipients x 3.
                Assert.Equal(new object[] { 6, ProcessingState.Initializing, 2 }, new object[] { file.MaxDownloads, file.ProcessingState, file.GetAllDownloads().Count });
                Assert.InRange(file.ExpirationDate, DateTime.Now.AddDays(7).AddMinutes(-1), DateTime.Now.AddDays(7));
                var content = TransferTenant.Content(file.FileName);
                var stored = File.ReadAllBytes(webUi + file.RelativePath);
                Assert.NotEqual(content, stored);
                Assert.Equal(content, ContentEncryption.Decrypt(stored));
                Assert.Equal(new[] { Checksum.CalculateChecksum(content), ContentEncryption.HashMd5(stored) }, new[] { file.Checksum, file.EncHash });
            }
            Assert.NotNull(web.Mail(since, TransferTenant.Carl, "Plans"));
        }

        [Fact]
        public void TheContactDownloadsEachFileByItsLinkUntilItsLimitAndTheSenderHearsOfIt()
        {
            var since = DateTime.UtcNow.AddSeconds(-1);
            var ada = web.SignIn("admin", AdminPassword);
            long id = web.Send(ada, TransferTenant.Carl, "Contract", "MaxDownloadsPerRecipient=1", "contract.bin", "terms.txt");
            web.RunUploadManager(() => web.Transfer(id).AvailabilityState == AvailabilityState.Available);
            Assert.NotNull(web.Mail(since, TransferTenant.Carl, "Contract"));

            var carl = new TransferSession(web.Alias);
            foreach (var file in web.Transfer(id).GetAllFiles())
            {
                var answer = carl.Get(Link(file));
                Assert.Equal(file.FileName, answer.FileName);
                Assert.Equal(TransferTenant.Content(file.FileName), answer.Bytes);
                file.Reload();
                Assert.Equal(1, file.UsedDirectDownloads);
                Assert.Contains("The file is expired", carl.Get(Link(file)).Text);
            }
            Assert.NotNull(web.Mail(since, web.Email, "File contract.bin downloaded"));
            Assert.Contains("\"Id\":" + id + ",", ada.Post("/Outbox/FilesTransferAjax", "page=1&size=20", true).Text);
        }

        [Fact]
        public void TheRecipientReadsTheTransferInTheInboxAndDeletesItForHerself()
        {
            long id = web.Send(web.SignIn("admin", AdminPassword), "bea@inside.test", "Minutes", "", "minutes.txt", "slides.bin");
            web.RunUploadManager(() => web.Transfer(id).AvailabilityState == AvailabilityState.Available);
            var bea = web.SignIn("bea", "beapass");
            Assert.Contains("/Inbox/FilesTransferAjax", bea.Get("/Inbox").Text);
            Assert.Contains("\"Subject\":\"Minutes\"", bea.Post("/Inbox/FilesTransferAjax", "page=1&size=20", true).Text);
            Assert.Contains("\"TransferIdsToBold\":[" + id + "]", bea.Get("/Inbox/Bold/" + id).Text);

            var details = bea.Post("/Inbox/TransferDetailsAjax", "filesTransferId=" + id, true).Text;
            Assert.Contains("minutes.txt", details);
            Assert.DoesNotContain("\"TransferIdsToBold\":[" + id, bea.Get("/Inbox/Bold/" + id).Text);

            var file = web.Transfer(id).GetAllFiles().Single(f => f.FileName == "minutes.txt");
            Assert.Equal("/", bea.Post("/Inbox/Delete", "selectedFs=" + file.Id).Location);
            Assert.DoesNotContain("minutes.txt", bea.Post("/Inbox/TransferDetailsAjax", "filesTransferId=" + id, true).Text);
            Assert.Equal("/", bea.Post("/Inbox/Delete", "selectedFTs=" + id).Location);
            Assert.DoesNotContain("\"Id\":" + id + ",", bea.Post("/Inbox/FilesTransferAjax", "page=1&size=20", true).Text);
            Assert.Contains("\"Id\":" + id + ",", web.SignIn("admin", AdminPassword).Post("/Outbox/FilesTransferAjax", "page=1&size=20", true).Text);
        }

        [Fact]
        public void TheSearchBoxesFindATransferBySubjectOnceTheIndexerRan()
        {
            string word = "zebra" + DateTime.Now.Ticks;
            long id = web.Send(web.SignIn("admin", AdminPassword), "bea@inside.test", "Stripes " + word, "", "stripes.txt");
            web.RunUploadManager(() => web.Tenant.UnderlyingDataAccessProvider.PrepareTextCommand("SELECT COUNT(*) FROM mftSearch WHERE filesTransferId = @l_id AND state = ''")
                .AddParam("id", DbType.Int64, id).ExecuteScalarToInt() == 1);
            var bea = web.SignIn("bea", "beapass");
            Func<string> found = () => bea.Post("/Inbox/FilesTransferAjax?term=" + word, "page=1&size=20", true).Text;
            Assert.Contains("\"Id\":" + id + ",", found());
            Assert.Contains("Search results for " + word, bea.Get("/Inbox/Search?term=" + word).Text);
            Assert.Contains(word, web.SignIn("admin", AdminPassword).Post("/Outbox/FilesTransferAjax?term=" + word, "page=1&size=20", true).Text);
            Assert.Contains("\"total\":0", bea.Post("/Inbox/FilesTransferAjax?term=nosuchword", "page=1&size=20", true).Text);
        }

        [Fact]
        public void TheSenderChangesExpiryAndDownloadLimitForTheTransferOrAFile()
        {
            var ada = web.SignIn("admin", AdminPassword);
            long id = web.Send(ada, TransferTenant.Carl, "Offer", "", "offer.txt", "price.bin");
            var files = web.Transfer(id).GetAllFiles().OrderBy(f => f.FileName).ToList();
            string all = "selectedFiles=" + files[0].Id + "+" + files[1].Id + "&ftId=" + id, one = "selectedFiles=" + files[0].Id + "&fileId=" + files[0].Id;
            Assert.Contains("Offer", ada.Post("/Outbox/FtWindow/" + id, "").Text);
            Assert.Contains("Apply", ada.Post("/Outbox/FileWindow/" + files[0].Id, "").Text);

            ada.Post("/Outbox/ChangeExpirationDate", all + "&expirationDropDownList=ExpireDateExtendBy&extendByDays=2");
            files.ForEach(f => Assert.Equal(f.ExpirationDate.AddDays(2), web.Tenant.FileProvider.GetById(f.Id).ExpirationDate));
            ada.Post("/Outbox/ChangeExpirationDate", one + "&expirationDropDownList=ExpireDateOn&expireOn=24/12/2030");
            Assert.Equal(new DateTime(2030, 12, 24, 23, 59, 0), web.Tenant.FileProvider.GetById(files[0].Id).ExpirationDate);
            Assert.Contains("Invalid number of days", ada.Post("/Outbox/ChangeExpirationDate", one + "&expirationDropDownList=ExpireDateIn&expireInDays=soon").Text);

            // Without sign-in the added downloads count for each recipient (1 here); the other file keeps its limit.
            ada.Post("/Outbox/ChangeDownloadLimit", all + "&downloadDropDownList=DownloadChangeAdd&downloadBox=3");
            ada.Post("/Outbox/ChangeDownloadLimit", one + "&downloadDropDownList=DownloadChangeAdd&downloadBox=1");
            Assert.Equal(new[] { 6, 5 }, files.Select(f => web.Tenant.FileProvider.GetById(f.Id).MaxDownloads));
            Assert.Contains("Invalid number of downloads", ada.Post("/Outbox/ChangeDownloadLimit", one + "&downloadDropDownList=DownloadChangeAdd&downloadBox=x").Text);

            // Another user's posts leave the sender's files as they are.
            var bea = web.SignIn("bea", "beapass");
            bea.Post("/Outbox/ChangeExpirationDate", one + "&expirationDropDownList=ExpireDateOn&expireOn=24/12/2031");
            bea.Post("/Outbox/ChangeDownloadLimit", one + "&downloadDropDownList=DownloadChangeAdd&downloadBox=1");
            Assert.Equal(new object[] { new DateTime(2030, 12, 24, 23, 59, 0), 6 },
                new object[] { web.Tenant.FileProvider.GetById(files[0].Id).ExpirationDate, web.Tenant.FileProvider.GetById(files[0].Id).MaxDownloads });
        }

        [Fact]
        public void DeletedTransfersAreRestoredOrRemovedPhysically()
        {
            var ada = web.SignIn("admin", AdminPassword);
            long id = web.Send(ada, TransferTenant.Carl, "Archive", "", "archive.bin");
            web.RunUploadManager(() => web.Transfer(id).AvailabilityState == AvailabilityState.Available);
            var file = web.Transfer(id).GetAllFiles().Single();
            string stored = file.DestinationStorage.BasePath + file.RelativePath;
            Func<string, string> list = box => ada.Post("/" + box + "/FilesTransferAjax", "page=1&size=20", true).Text;

            web.SignIn("bea", "beapass").Post("/Outbox/Delete", "selectedFTs=" + id + "&selectedFs=" + file.Id);
            Assert.Contains("\"Id\":" + id + ",", list("Outbox"));
            Assert.NotEqual(AvailabilityState.MarkedForDeletion, web.Tenant.FileProvider.GetById(file.Id).AvailabilityState);

            ada.Post("/Outbox/Delete", "selectedFTs=" + id + "&selectedFs=");
            Assert.Contains("\"Id\":" + id + ",", list("Deleted"));
            Assert.DoesNotContain("\"Id\":" + id + ",", list("Outbox"));
            Assert.Contains("archive.bin", ada.Post("/Deleted/TransferDetailsAjax", "filesTransferId=" + id, true).Text + ada.Get("/Deleted").Text);
            Assert.Equal("/Deleted", ada.Post("/Deleted/Restore", "selectedFTs=" + id).Location);
            Assert.Contains("\"Id\":" + id + ",", list("Outbox"));
            Assert.Equal(TransferTenant.Content("archive.bin"), new TransferSession(web.Alias).Get(Link(file)).Bytes);

            ada.Post("/Outbox/Delete", "selectedFs=" + file.Id);
            ada.Post("/Deleted/PhysicallyRemove", "selectedFTs=" + id);
            Assert.Null(web.Transfer(id));
            Assert.False(File.Exists(stored));
            Assert.Contains("File not available", new TransferSession(web.Alias).Get(Link(file)).Text);
        }

        [Fact]
        public void ADraftIsSavedListedReopenedAndDiscarded()
        {
            var ada = web.SignIn("admin", AdminPassword);
            long id = long.Parse(ada.Get("/Upload").Location.Split('/').Last());
            ada.Upload("/Upload/UploadFile/" + id, "draft.txt", TransferTenant.Content("draft.txt"));
            Assert.Equal("/Drafts", ada.Post("/Upload/Submit/" + id, "userAction=Save&To=bea@inside.test&Subject=Unfinished&ExpireAfter=3&MaxDownloadsPerRecipient=1&AuthenticationMode=1").Location);
            Assert.Contains("\"Id\":" + id + ",", ada.Post("/Drafts/FilesTransferAjax", "page=1&size=20", true).Text);
            var page = ada.Get("/Upload/Index/" + id).Text;
            Assert.Contains("value=\"Unfinished\"", page);
            Assert.Contains("draft.txt", page);
            Assert.Contains("<option value=\"1\" selected", page);

            var file = web.Transfer(id).GetAllFiles().Single();
            string stored = web.Tenant.AgentProvider.GetByType(AgentType.WebUi).Single().GetFirstStorage().BasePath + file.RelativePath;
            Assert.True(File.Exists(stored));
            Assert.Equal("/", ada.Post("/Upload/Discard/" + id, "").Location);
            Assert.Null(web.Transfer(id));
            Assert.False(File.Exists(stored));
            Assert.DoesNotContain("\"Id\":" + id + ",", ada.Post("/Drafts/FilesTransferAjax", "page=1&size=20", true).Text);
        }

        /// <summary>
        /// With sign-in required, unknown recipients are invited; only a signed-in recipient downloads, within her own
        /// limit; another user of the tenant cannot.
        /// </summary>
        [Fact]
        public void AdvancedAuthenticationInvitesUnknownRecipientsAndServesOnlySignedInRecipients()
        {
            var since = DateTime.UtcNow.AddSeconds(-1);
            long id = web.Send(web.SignIn("admin", AdminPassword), "bea@inside.test, erin@contacts.test", "Secret", "AuthenticationMode=1&MaxDownloadsPerRecipient=1", "secret.txt");
            web.RunUploadManager(() => web.Transfer(id).AvailabilityState == AvailabilityState.Available);
            Assert.NotNull(web.Mail(since, "erin@contacts.test", "Invitation from"));
            Assert.True(web.Tenant.EmailProvider.GetByEmailAddress("erin@contacts.test").Single().User.Type.Is(UserType.Invitation));
            var file = web.Transfer(id).GetAllFiles().Single();

            var anonymous = new TransferSession(web.Alias).Get(Link(file));
            Assert.Equal("/Login/LogOn?ReturnUrl=" + Uri.EscapeDataString(Link(file)) + "&IsLogoffAfterDownload=true", anonymous.Location);
            Assert.Contains("Page Not Found", web.SignIn("dan", "danpass").Get(Link(file)).Text);
            var bea = web.SignIn("bea", "beapass");
            Assert.Equal(TransferTenant.Content("secret.txt"), bea.Get(Link(file)).Bytes);
            Assert.Contains("The file is expired", bea.Get(Link(file)).Text);
        }

        [Fact]
        public void TheDownloadLinkTellsUnknownNotYetAvailableAndPurgedFilesApart()
        {
            long id = web.Send(web.SignIn("admin", AdminPassword), TransferTenant.Carl, "States", "", "state.txt");
            var file = web.Transfer(id).GetAllFiles().Single();
            var carl = new TransferSession(web.Alias);
            Assert.Contains("File not available", carl.Get("/FileDownload/" + web.Alias + "/0123456789abcdef0123456789abcdef").Text);
            file.AvailabilityState = AvailabilityState.Removing;
            file.Update();
            Assert.Contains("The file you are trying to access is not available yet", carl.Get(Link(file)).Text);
            file.IsPhysicallyDeleted = YesNoByte.Yes;
            file.Update();
            Assert.Contains("The file is no longer available", carl.Get(Link(file)).Text);
        }
    }
}
