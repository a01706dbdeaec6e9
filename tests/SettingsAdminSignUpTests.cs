using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using Microsoft.Samples.GZipEncoder;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Licensing;
using PRILEVEX.Localization;
using PRILEVEX.UploadManager;
using PRILEVEX.WebUI;
using Xunit;

namespace PRILEVEX.Tests
{
    /// <summary>
    /// A set-up, licensed tenant (setup flags, a licence row and its admin licensed, as data) on the web server. Its alias
    /// is "localhost" so that a base URL naming it, http://localhost:port/, resolves on any machine, as ChangeUrl checks.
    /// </summary>
    public class SettingsTenant : WebServerTenant
    {
        public const string Serial = "SETTINGSTESTLICENCE000000";

        public SettingsTenant() : base("localhost")
        {
            CompleteSetup();
            Tenant.LicenseProvider.Create(Serial, LicenseType.Production, YesNoByte.No, DateTime.Now, 5, 2, 0, YesNoByte.No, YesNoByte.No, YesNoByte.No).Insert();
            Tenant.UnderlyingDataAccessProvider.PrepareTextCommand("UPDATE mftUser SET status = @l_status WHERE userName = 'admin'")
                .AddParam("status", DbType.Int32, (int)UserStatus.Enabled).ExecuteNonQuery();
        }

        public static string ViewData(string json)
        {
            return (string)new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(json)["viewData"];
        }

        public static string Grid(Browser browser, string path)
        {
            return browser.Post(path, "page=1&size=20&X-Requested-With=XMLHttpRequest");
        }

        public DataAccessProvider Server(string database)
        {
            return DataAccessProvider.NewProvider("server=127.0.0.1;database=" + database + ";uid=root;password=" + DatabaseFixture.Password, DataAccessConnectorType.MySQLConnector);
        }
    }

    public class SettingsAdminSignUpTests : IClassFixture<SettingsTenant>
    {
        static readonly LocalizationEn En = new LocalizationEn();
        readonly SettingsTenant web;

        public SettingsAdminSignUpTests(SettingsTenant web)
        {
            this.web = web;
        }

        // The policy saved is the one the upload manager's daily job reads; an invalid value saves nothing.
        [Fact]
        public void RetentionPolicyIsSavedForTheUploadManagersJob()
        {
            var browser = web.SignIn();
            Assert.Contains(En.RetentionPolicy.OptionsDescription, browser.Get("/Settings/RetentionPolicy"));
            browser.Post("/Settings/RetentionPolicy", "IsActive=True&Value=3&TimeUnit=Months&DesiredHourOfExecution=4");
            Assert.Contains("is not valid", SettingsTenant.ViewData(browser.Post("/Settings/RetentionPolicy", "IsActive=True&Value=x&TimeUnit=Days&DesiredHourOfExecution=4")));
            var policy = web.Tenant.ConfigProvider.GetRetentionPolicyConfig().Properties;
            Assert.Equal(new[] { 0, 3, 0 }, new[] { policy.Years, policy.Months, policy.Days });
            policy.LastExecuted = DateTime.MinValue;
            Assert.True(ApplyRetentionPolicy.ShouldApplyRetentionPolicy(policy, DateTime.Today.AddHours(4.5)));
            Assert.False(ApplyRetentionPolicy.ShouldApplyRetentionPolicy(policy, DateTime.Today.AddHours(5.5)));

            browser.Post("/Settings/RetentionPolicy", "IsActive=False&Value=3&TimeUnit=Months&DesiredHourOfExecution=4");
            Assert.False(ApplyRetentionPolicy.ShouldApplyRetentionPolicy(web.Tenant.ConfigProvider.GetRetentionPolicyConfig().Properties, DateTime.Today.AddHours(4.5)));
        }

        // The settings saved are the defaults of the next transfer; an invalid one saves nothing.
        [Fact]
        public void TransferSettingsAreTheDefaultsOfNewTransfers()
        {
            var browser = web.SignIn();
            Assert.Contains(En.TransferSettings.TransferSettingsDescription, browser.Get("/Settings/TransferSettings"));
            Assert.Contains(En.TransferSettings.SettingsUpdated, SettingsTenant.ViewData(browser.Post("/Settings/TransferSettings",
                "ExpireAfter=10&MaxDownloadsPerRecipient=4&AuthenticationMode=AdvancedAuthentication&DownloadNotice=EveryDownload&UploadSuccess=true")));
            Assert.Contains("field-validation-error", SettingsTenant.ViewData(browser.Post("/Settings/TransferSettings", "ExpireAfter=10&MaxDownloadsPerRecipient=0")));
            var transfer = web.Tenant.FilesTransferProvider.CreateDefault(1, 1);
            Assert.Equal(10.0, transfer.DraftExpirationDays);
            Assert.Equal(4, transfer.DraftMaxDownloads);
            Assert.Equal(DownloadAuthenticationMode.AdvancedAuthentication, transfer.DownloadAuthenticationMode);
            Assert.Equal(DownloadNotice.EveryDownload, transfer.DownloadNotice);
            Assert.Equal(new[] { YesNoByte.Yes, YesNoByte.No }, new[] { transfer.UploadSuccess, transfer.UploadFailure });
        }

        // A URL of another tenant or that does not answer is refused with its message; one that answers becomes the base URL.
        [Fact]
        public void ChangeUrlChecksTheUrlAndSavesItAsTheBaseUrl()
        {
            var browser = web.SignIn();
            Assert.Contains("value=\"http://localhost.localhost:" + WebServerTenant.Port, browser.Get("/Settings/ChangeUrl"));
            Assert.Contains(HttpUtility.HtmlEncode(En.ApplicationUrl.TenantUrlHasFixedFormat), SettingsTenant.ViewData(browser.Post("/Settings/ChangeUrl", "BaseUrl=http://other.localhost/")));
            Assert.Contains(En.ApplicationUrl.NameResolutionFailure, SettingsTenant.ViewData(browser.Post("/Settings/ChangeUrl", "BaseUrl=http://localhost.invalid/")));
            string url = "http://localhost:" + WebServerTenant.Port + "/";
            Assert.Contains(En.ApplicationUrl.UrlUpdated, SettingsTenant.ViewData(browser.Post("/Settings/ChangeUrl", "BaseUrl=" + url)));
            Assert.Equal(url, web.Tenant.ConfigProvider.GetBaseFileUrl());
        }

        [Fact]
        public void TheReplacedImageIsSavedWhereTheAgentSyncReadsIt()
        {
            var browser = web.SignIn();
            browser.Post("/Settings/EmailReplacedImage", "imageUrl=http://localhost/logo.png");
            Assert.Equal("http://localhost/logo.png", web.Tenant.ConfigProvider.GetByPropertyName(ConfigEntries.ReplacedImageURL).PropertyValue);
            Assert.Contains("src=\"http://localhost/logo.png\"", SettingsTenant.ViewData(browser.Get("/Settings/EmailReplacedImage")));
        }

        [Fact]
        public void ActiveDirectoryAtAWrongAddressIsRefusedAndNotSaved()
        {
            var browser = web.SignIn();
            Assert.Contains(En.ActiveDirectory.NotCorrectlyConfigured, browser.Get("/Settings/ActiveDirectory"));
            Assert.Contains(En.ActiveDirectory.UnableToConnect, SettingsTenant.ViewData(browser.Post("/Settings/ActiveDirectory",
                "Address=nosuchhost.invalid&UserName=Administrator&Password=secret&IsEnabled=true")));
            var ad = web.Tenant.ConfigProvider.GetAdConfig().Properties;
            Assert.False(ad.IsCorrectlyConfigured || ad.IsEnabled);
            Assert.Equal("", ad.Address ?? "");
        }

        // The feed of scripts/updates.xml: only its first notice is for this product, component, type and version range.
        [Fact]
        public void UpdatesShowTheFeedsNoticesForThisProductComponentAndVersion()
        {
            var page = web.SignIn().Get("/Settings/Updates");
            Assert.Contains(En.Updates.ApplicationVersion + ": ", page);
            Assert.Contains("Managed File Transfer 1.5 is available", page);
            Assert.Contains("<p>Version 1.5 brings faster uploads.</p>", page);
            foreach (var other in new[] { "Other product", "Outlook add-in", "Server component", "Managed File Transfer 2.1" })
                Assert.DoesNotContain(other, page);
        }

        // Licenser refuses a malformed or invalid serial with its message and nothing is stored; a removed licence leaves the totals.
        [Fact]
        public void LicencesAreListedRefusedWhenInvalidAndRemoved()
        {
            var browser = web.SignIn();
            Assert.Contains("LicenseRows", browser.Get("/License"));
            Assert.Contains(SettingsTenant.Serial, SettingsTenant.Grid(browser, "/License/LicenseListingAjax"));
            foreach (var serial in new[] { "abc", "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY" })
                Assert.Contains(En.License.InvalidLicense, SettingsTenant.ViewData(browser.Post("/License", "serial=" + serial)));
            Assert.Contains(En.License.AlreadyInstalled, SettingsTenant.ViewData(browser.Post("/License", "serial=" + SettingsTenant.Serial.ToLower())));
            Assert.Single(web.Tenant.LicenseProvider.GetAll());

            long id = web.Tenant.LicenseProvider.Create("SETTINGSTESTREMOVED000000", LicenseType.Production, YesNoByte.No, DateTime.Now, 3, 0, 0,
                YesNoByte.No, YesNoByte.No, YesNoByte.No).Insert();
            Assert.Equal(8, web.Tenant.ConfigProvider.GetLicenseConfig<DataLayer.Schema.Configs.UserLicense>().Properties.Total);
            Assert.Contains("\"postUrl\":\"License\"", browser.Post("/License/Delete/" + id, ""));
            Assert.Equal(SettingsTenant.Serial, web.Tenant.LicenseProvider.GetAll().Single().Serial);
            Assert.Equal(5, web.Tenant.ConfigProvider.GetLicenseConfig<DataLayer.Schema.Configs.UserLicense>().Properties.Total);
        }

        // The mail agent (PRILEVEX.AgentCommunication) started from a copy of its build folder, known to the tenant as the upload manager's
        // AgentAnnounce records it, then registered, connected, disconnected, reconnected, unregistered and contacted.
        [Fact]
        public void AgentsAreRegisteredConnectedAndContactedFromTheAgentPage()
        {
            const string address = "http://127.0.0.1:8094/MftAgent";
            string dir = Path.Combine(Path.GetTempPath(), "h11agent-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (var file in Directory.GetFiles(Path.Combine(web.Root, "PRILEVEX.AgentCommunication", "bin", "Debug")))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            var config = XDocument.Load(Path.Combine(dir, "PRILEVEX.AgentCommunication.exe.config"));
            Func<string, XElement> setting = key => config.Descendants("add").Single(a => (string)a.Attribute("key") == key);
            setting("agentAddress").SetAttributeValue("value", address);
            setting("serverAddress").SetAttributeValue("value", "http://127.0.0.1:9/MftUploadManager");
            setting("pipeName").SetAttributeValue("value", "PRILEVEX.Agent." + Path.GetFileName(dir));
            config.Save(Path.Combine(dir, "PRILEVEX.AgentCommunication.exe.config"));
            var agentProcess = StartAgent(dir, address);
            try
            {
                var agent = web.Tenant.AgentProvider.Create((string)setting("agentKey").Attribute("value"), address, DateTime.Now, AgentType.MailArchiva,
                    AgentState.Pending, "agent", CommunicationState.Succeeded, "");
                int id = agent.Insert();
                var browser = web.SignIn();
                Assert.Contains(En.Agent.KnownAgents, browser.Get("/Agent"));
                Assert.Contains("\"CanRegister\":true", SettingsTenant.Grid(browser, "/Agent/KnownListingAjax"));
                Func<string, string> command = name => (string)new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(
                    browser.Post("/Agent/" + name + "/" + id, ""))["ajaxErrorMessage"];
                Func<AgentState> state = () => web.Tenant.AgentProvider.GetById(id).AgentState;
                foreach (var step in new[] { "Register", "Unregister", "Register" })
                    Assert.Null(command(step));
                Assert.Contains("\"Id\":" + id, SettingsTenant.Grid(browser, "/Agent/RegisteredListingAjax"));
                Assert.Null(command("Connect"));
                Assert.Equal(AgentState.Connected, state());
                Assert.Equal(1, web.Tenant.ConfigProvider.GetLicenseConfig<DataLayer.Schema.Configs.AgentLicense>().Properties.Used);
                Assert.Null(command("Disconnect"));
                Assert.Equal(AgentState.Disconnected, state());
                Assert.Null(command("Reconnect"));
                Assert.Equal(AgentState.Connected, state());

                agentProcess.Kill();
                agentProcess.WaitForExit();
                Assert.Equal(En.Agent.UnableToContact, command("Disconnect"));
                Assert.Equal(CommunicationState.Unavailable, web.Tenant.AgentProvider.GetById(id).CommunicationState);
                agentProcess = StartAgent(dir, address);
                Assert.Null(command("Contact"));
                Assert.Equal(CommunicationState.Available, web.Tenant.AgentProvider.GetById(id).CommunicationState);
                Assert.Equal(AgentState.Connected, state());
            }
            finally
            {
                if (!agentProcess.HasExited) agentProcess.Kill();
                agentProcess.WaitForExit();
                Directory.Delete(dir, true);
            }
        }

        static Process StartAgent(string dir, string address)
        {
            var start = new ProcessStartInfo("mono", "PRILEVEX.AgentCommunication.exe") { WorkingDirectory = dir, UseShellExecute = false };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
            var process = Process.Start(start);
            for (int i = 0; i < 120; i++, Thread.Sleep(500))
            {
                try { WebRequest.Create(address + "/ep1").GetResponse().Close(); break; }
                catch (WebException e) { if (e.Response != null) break; }
            }
            return process;
        }

        // The help pages, the layout test pages and the users/contacts tab that UiState keeps in the session.
        [Fact]
        public void HelpLayoutTestAndTabStatePages()
        {
            var browser = web.SignIn();
            Assert.Contains("/Static/QuickStart", browser.Get("/Static"));
            Assert.Contains(En.QuickStart.InviteUsers, browser.Get("/Static/QuickStart"));
            Assert.DoesNotContain(En.QuickStart.InviteUsers, new Browser(web.Alias).Get("/Static/QuickStart"));
            Assert.Contains("<li class=\"current\">" + En.Master.UiBoxInbox + " (1)</li>", new Browser(web.Alias).Get("/Ui/Original"));
            var master = browser.Get("/Ui/Master");
            Assert.Contains(En.Master.UiBoxOutbox + " (2)", master);
            Assert.Contains("<ul id=\"menu\">", master);

            browser.Post("/UiState/ActivateContactsTab", "");
            Assert.Contains("class=\"active " + Qa.Menu.ContactManage, browser.Get("/Account/UserList"));
            browser.Post("/UiState/ActivateUsersTab", "");
            Assert.Contains("class=\"active " + Qa.Menu.UserManage, browser.Get("/Account/UserList"));
        }

        // The hosting operator signs in with a codata user (data here), saves a plan and puts a new one on sale.
        [Fact]
        public void TheHostingAdminSignsInAndSeesTenantsAndPlans()
        {
            var codata = web.Server("codata");
            codata.PrepareTextCommand("DELETE FROM mftCUser WHERE userName = @l_name").AddParam("name", DbType.String, "uiportal").ExecuteNonQuery();
            codata.PrepareTextCommand("INSERT INTO mftCUser (userName, passwordHash) VALUES (@l_name, @l_hash)")
                .AddParam("name", DbType.String, "uiportal").AddParam("hash", DbType.String, "portal-secret".HashMd5()).ExecuteNonQuery();
            var browser = new Browser(web.Alias);
            browser.Get("/MftAdmin/TenantListing");
            Assert.Equal("/MftLogin", browser.Path);
            Assert.Contains("Wrong username or password", browser.Post("/MftLogin", "username=uiportal&password=wrong"));
            Assert.Contains("/MftAdmin/SubscriptionListing", browser.Post("/MftLogin", "username=uiportal&password=portal-secret"));
            Assert.Equal("/MftAdmin", browser.Path);
            Assert.Contains("\"Alias\":\"" + web.Alias + "\"", SettingsTenant.Grid(browser, "/MftAdmin/TenantListingAjax"));
            Assert.Contains("\"Name\":\"Trial\"", SettingsTenant.Grid(browser, "/MftAdmin/SubscriptionListingAjax"));
            Assert.Contains("value=\"Trial\"", browser.Get("/MftAdmin/SubscriptionEdit/1"));
            Assert.Contains("is not valid", browser.Post("/MftAdmin/SubscriptionEdit/1", "Name=Trial&FreeDaysCount=x"));
            int days = new Random().Next(100, 10000);
            browser.Post("/MftAdmin/SubscriptionEdit/0", "Name=Plan+" + days + "&FreeDaysCount=1");
            browser.Post("/MftAdmin/SubscriptionEdit/1", "Name=Trial&FreeDaysCount=" + days);
            Assert.Equal("/MftAdmin/SubscriptionListing", browser.Path);
            var plans = SettingsTenant.Grid(browser, "/MftAdmin/SubscriptionListingAjax");
            Assert.Contains("\"Name\":\"Trial\",\"FreeDaysCount\":" + days, plans);
            Assert.Contains("\"Name\":\"Plan " + days + "\"", plans);
        }

        // The invitation carries the admin's password; the admin signs in and is led to the setup wizard.
        [Fact]
        public void SignUpRefusesATakenNameAndCreatesATenantWhoseAdminSignsIn()
        {
            const string alias = "uisignup", email = "owner@uisignup.example";
            new DbInstall("127.0.0.1", "root", DatabaseFixture.Password, null, "codata", alias).UnregisterTenantInCodata(alias);
            web.Server("mysql").PrepareTextCommand("DROP DATABASE IF EXISTS " + alias).ExecuteNonQuery();
            var browser = new Browser(web.Alias);
            Assert.Contains("value=\"guest", browser.Get("/SignUp/EvaluationUser"));
            Assert.Contains("already taken", browser.Post("/SignUp/EvaluationUser", "DefaultCompany=" + web.Alias.ToUpper() + "&Email=" + email));
            var sent = DateTime.UtcNow.AddSeconds(-2);
            Assert.Contains("An invitation link was sent", browser.Post("/SignUp/EvaluationUser", "DefaultCompany=" + alias + "&Email=" + email));
            Assert.Equal("/SignUp/TenantCreated", browser.Path);

            var mail = Directory.GetFiles(Path.Combine(web.Root, ".data", "mail")).Where(f => File.GetLastWriteTimeUtc(f) >= sent)
                .Select(File.ReadAllText).Single(m => m.Contains("To: " + email));
            Assert.Contains("http://" + alias + ".", mail);
            string password = Regex.Match(mail, "password: (\\w{12})").Groups[1].Value;
            var admin = new Browser(alias);
            Assert.Contains(En.Setup.ConfigureRequired, admin.Post("/Login/LogOn", "Company=" + alias + "&UserName=" + email + "&Password=" + password));
            Assert.Equal("/InstallSetup", admin.Path);
        }
    }
}
