using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Licensing;
using PRILEVEX.Localization;
using Xunit;

namespace PRILEVEX.Tests
{
    /// <summary>
    /// A fresh tenant of its own, installed by the installer start into the codata database of the web server of
    /// scripts/web.sh (started when it is not running) and reached there as http://{alias}.localhost:{WEB_PORT}/.
    /// </summary>
    public abstract class WebServerTenant
    {
        public static readonly string Port = Environment.GetEnvironmentVariable("WEB_PORT") ?? "8080";
        public static readonly string SmtpPort = Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525";
        public readonly string Alias, Email, Root;
        public readonly DataLayerProvider Tenant;
        static readonly object Start = new object();

        protected WebServerTenant(string alias)
        {
            Alias = alias;
            Email = "admin@" + alias + ".localhost";
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "scripts", "web.sh"))) root = root.Parent;
            Root = root.FullName;
            lock (Start)
            {
                if (Bash("scripts/web.sh status") != 0)
                    Assert.True(Bash("scripts/web.sh start") == 0, "scripts/web.sh start failed, see .data/web-test.log");
            }
            new DbInstall("127.0.0.1", "root", DatabaseFixture.Password, null, "codata", alias).UnregisterTenantInCodata(alias);
            DataAccessProvider.NewProvider("server=127.0.0.1;uid=root;password=" + DatabaseFixture.Password, DataAccessConnectorType.MySQLConnector)
                .PrepareTextCommand("DROP DATABASE IF EXISTS " + alias).ExecuteNonQuery();
            var args = DatabaseFixture.Arguments();
            args["alias"] = alias; args["codataDb"] = "codata"; args["email"] = Email; args["baseUrl"] = "http://" + alias + ".localhost:" + Port + "/";
            args["storage"] = Path.Combine(Path.GetTempPath(), "mft-" + alias);
            Tenant = DataLayer.Installer.Program.Install(args).GetTenantProvider();
        }

        /// <summary>The setup wizard done as data; with mail, the tenant's mails go to the SMTP stand-in.</summary>
        public void CompleteSetup(bool mail = false)
        {
            var setup = Tenant.ConfigProvider.GetInstallSetupConfig().Properties;
            setup.IsSmtpSet = setup.IsAdminQuestionSet = setup.IsSetupComplete = true;
            setup.Update();
            if (!mail) return;
            var smtp = Tenant.ConfigProvider.GetSmtpConfig();
            smtp.Properties.Host = "127.0.0.1";
            smtp.Properties.Port = SmtpPort;
            smtp.Update();
        }

        int Bash(string command)
        {
            var process = Process.Start(new ProcessStartInfo("bash", "-c 'mkdir -p .data; " + command + " </dev/null >>.data/web-test.log 2>&1'")
                { WorkingDirectory = Root, UseShellExecute = false });
            process.WaitForExit();
            return process.ExitCode;
        }

        public Browser SignIn()
        {
            var browser = new Browser(Alias);
            browser.Post("/Login/LogOn", "Company=" + Alias + "&UserName=admin&Password=" + DatabaseFixture.Arguments()["adminPassword"]);
            return browser;
        }
    }

    public class SetupTenant : WebServerTenant
    {
        public SetupTenant() : base("uisetup") { }
    }

    public class LicenceTenant : WebServerTenant
    {
        public LicenceTenant() : base("uilicence") { }
    }

    /// <summary>A browser's part: the cookies, forms posted, redirects followed; Path is where the last one ended.</summary>
    public class Browser
    {
        readonly CookieContainer cookies = new CookieContainer();
        readonly string host;
        public string Path;

        public Browser(string alias)
        {
            host = alias + ".localhost:" + WebServerTenant.Port;
        }

        public string Get(string path)
        {
            return Send("GET", path, null);
        }

        public string Post(string path, string form)
        {
            return Send("POST", path, form);
        }

        string Send(string method, string path, string form)
        {
            // The host name names the tenant; the connection goes to this machine.
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + WebServerTenant.Port + path);
            request.Host = host;
            request.Method = method;
            request.CookieContainer = cookies;
            request.AllowAutoRedirect = false;
            if (form != null)
            {
                var bytes = Encoding.UTF8.GetBytes(form);
                request.ContentType = "application/x-www-form-urlencoded";
                using (var stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
            }
            string location, body;
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                Path = path;
                location = response.Headers["Location"];
                body = new StreamReader(response.GetResponseStream()).ReadToEnd();
            }
            return location != null ? Get(new Uri(new Uri("http://" + host + path), location).PathAndQuery) : body;
        }
    }

    public class WebServerSignInAndSetupTests : IClassFixture<SetupTenant>
    {
        static readonly LocalizationEn En = new LocalizationEn();
        readonly SetupTenant web;

        public WebServerSignInAndSetupTests(SetupTenant web)
        {
            this.web = web;
        }

        [Fact]
        public void TheTenantAdminSignsInAndAWrongPasswordIsRefused()
        {
            var browser = new Browser(web.Alias);
            browser.Get("/");
            Assert.Equal("/Login/LogOn", browser.Path);
            Assert.Contains("The username or password provided is incorrect",
                browser.Post("/Login/LogOn", "Company=" + web.Alias + "&UserName=admin&Password=wrong"));
            Assert.Equal("/Login/LogOn", browser.Path);
            Assert.Contains("/Login/LogOff", web.SignIn().Get("/"));
        }

        [Fact]
        public void TheSetupWizardRedirectsUntilSmtpAndTheSecurityQuestionAreSetAndSendsTheTestMail()
        {
            var browser = web.SignIn();
            Assert.Equal("/InstallSetup", browser.Path);
            Assert.Contains(En.Setup.ConfigureRequired, browser.Get("/Inbox"));
            Assert.Equal("/InstallSetup", browser.Path);
            browser.Post("/InstallSetup", "");
            Assert.Equal("/Settings/Smtp", browser.Path);

            // The settings are kept only when their test mail to the admin went out.
            Assert.Contains(En.Smtp.UnableToConnect, browser.Post("/Settings/Smtp", "Host=127.0.0.1&Port=1"));
            Assert.Equal("/Settings/Smtp", browser.Path);
            var sent = DateTime.UtcNow.AddSeconds(-2);
            browser.Post("/Settings/Smtp", "Host=127.0.0.1&Port=" + WebServerTenant.SmtpPort);
            Assert.Equal("/Account/MyAccount", browser.Path);
            Assert.Contains(Directory.GetFiles(Path.Combine(web.Root, ".data", "mail")), file =>
                File.GetLastWriteTimeUtc(file) >= sent && File.ReadAllText(file).Contains("To: " + web.Email));
            browser.Get("/Inbox");
            Assert.Equal("/Account/MyAccount", browser.Path);

            Assert.Contains(En.Account.QuestionAndAnswerRequired,
                browser.Post("/Account/MyAccount", "FirstName=Ada&Surname=Admin&Company=Ada&Question=FavoritePetName&Answer="));
            Assert.Contains(En.Setup.SetupCompleteTitle,
                browser.Post("/Account/MyAccount", "FirstName=Ada&Surname=Admin&Company=Ada&Question=FavoritePetName&Answer=Rex"));
            Assert.Equal("/InstallSetup", browser.Path);
            var admin = web.Tenant.UserProvider.GetByType(UserType.Administrator).Single();
            Assert.True(admin.IsAnswerCorrect("Rex"));
            Assert.Equal(SecurityQuestion.FavoritePetName, admin.Question);
        }
    }

    public class WebServerLicenceTests : IClassFixture<LicenceTenant>
    {
        static readonly LocalizationEn En = new LocalizationEn();
        readonly LicenceTenant web;

        public WebServerLicenceTests(LicenceTenant web)
        {
            this.web = web;
        }

        [Fact]
        public void OnceSetUpTheAdminReachesTheInboxWithALicenceAndOnlyTheLicencePageWithout()
        {
            web.CompleteSetup();
            var browser = web.SignIn();
            Assert.Contains(En.PageNotFoundTitle, browser.Get("/Inbox"));
            Assert.Contains(En.License.AvailableLicensesTitle, browser.Get("/License"));

            // The licensed state as data: a licence row (a serial of 25 characters; its totals go to the tenant's config)
            // and the admin licensed.
            web.Tenant.LicenseProvider.Create("WEBSERVERTESTLICENCE00001", LicenseType.Production, YesNoByte.No, DateTime.Now, 5, 0, 0,
                YesNoByte.No, YesNoByte.No, YesNoByte.No).Insert();
            web.Tenant.UnderlyingDataAccessProvider.PrepareTextCommand("UPDATE mftUser SET status = @l_status WHERE userName = @l_name")
                .AddParam("status", DbType.Int32, (int)UserStatus.Enabled).AddParam("name", DbType.String, "admin").ExecuteNonQuery();
            var inbox = browser.Get("/Inbox");
            Assert.DoesNotContain(En.PageNotFoundTitle, inbox);
            Assert.Contains("/Inbox/FilesTransferAjax", inbox);
        }
    }
}
