using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using System.Xml.Linq;
using Microsoft.Samples.GZipEncoder;
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.WebUI;
using PRILEVEX.WebUI.Controllers;
using PRILEVEX.WebUI.Models;
using Xunit;

namespace PRILEVEX.Tests
{
    public class WebUiControllerTests
    {
        [Fact]
        public void CustomAuthorizeSendsRequestsWithoutATenantUserSessionAway()
        {
            var web = new WebUi();
            Assert.Equal("Login/LogOn /Inbox/Index", web.Authorize(null, "Inbox", "Index", true, null));
            Assert.Equal("Login/LogOn /Inbox/Index", web.Authorize(null, "Inbox", "Index", false, 5L));
            Assert.Equal("PageNotFound", web.Authorize(null, "Inbox", "Index", true, 1, true));
            Assert.Equal("allowed", web.Authorize(null, "Inbox", "Index", true, 5L));
        }

        [Theory]
        [InlineData("InstallSetup", "Index", true)]
        [InlineData("settings", "SMTP", true)]
        [InlineData("Account", "MyAccount", true)]
        [InlineData("Settings", "ActiveDirectory", false)]
        [InlineData("Inbox", "Index", false)]
        public void OnlyTheSetupPagesAreOpenBeforeSetupIsComplete(string controller, string action, bool allowed)
        {
            Assert.Equal(allowed, new InstallSetup().IsWebPageAllowed(controller, action));
        }
    }

    public class WebUiTenantTests : IClassFixture<WebUiFixture>
    {
        readonly WebUiFixture web;

        public WebUiTenantTests(WebUiFixture web)
        {
            this.web = web;
        }

        [Fact]
        public void CustomAuthorizeKeepsToTheSetupPagesUntilSetupIsComplete()
        {
            web.SetSetupComplete(false);
            Assert.Equal("InstallSetup/Index", web.WebUi.Authorize(WebUiFixture.Alias, "Inbox", "Index", true, web.AdminId));
            Assert.Equal("allowed", web.WebUi.Authorize(WebUiFixture.Alias, "Settings", "Smtp", true, web.AdminId));
        }

        // The fresh tenant has no licence: its admin is unlicensed and reaches only the areas marked N.
        [Fact]
        public void CustomAuthorizeFollowsThePermissionRowsOnceSetupIsComplete()
        {
            web.SetSetupComplete(true);
            Assert.Equal("allowed", web.WebUi.Authorize(WebUiFixture.Alias, "License", "Index", true, web.AdminId));
            Assert.Equal("PageNotFound", web.WebUi.Authorize(WebUiFixture.Alias, "Inbox", "Index", true, web.AdminId));
            Assert.Equal("PageNotFound", web.WebUi.Authorize(WebUiFixture.Alias, "Inbox", "NoSuchPage", true, web.AdminId));
            Assert.Equal("allowed", web.WebUi.Authorize(WebUiFixture.Alias, "Login", "LogOn", false, null));
            Assert.Equal("Login/LogOn /Inbox/Index", web.WebUi.Authorize(WebUiFixture.Alias, "Inbox", "Index", false, null));
        }

        [Fact]
        public void LogOnSignsTheUserInAndRefusesAWrongPassword()
        {
            Assert.Equal("Inbox/Index " + web.AdminId + " webtest cookie", web.WebUi.LogOn(WebUiFixture.Alias, "admin", "secret"));
            Assert.Equal("Inbox/Index " + web.AdminId + " webtest cookie", web.WebUi.LogOn(WebUiFixture.Alias, "admin@dbtest.example", "secret"));
            Assert.Equal("The username or password provided is incorrect", web.WebUi.LogOn(WebUiFixture.Alias, "admin", "wrong"));
            Assert.Equal("The username or password provided is incorrect", web.WebUi.LogOn("nosuchtenant", "admin", "secret"));
        }

        // The hosting admin portal's user, made by the installer start with the codata database.
        [Fact]
        public void TheInstalledPortalUserSignsInAtMftLogin()
        {
            Assert.Equal("MftAdmin/Index portal", web.WebUi.MftLogIn("portal", "portal-secret"));
            Assert.Equal("Wrong username or password", web.WebUi.MftLogIn("portal", "wrong"));
        }
    }

    /// <summary>
    /// A tenant of its own, installed by the installer start, and an application domain whose settings are the web
    /// UI's Web.config pointed at it.
    /// </summary>
    public class WebUiFixture : IDisposable
    {
        public const string Alias = "webtest", CodataDb = "codata_webtest";
        public readonly DataLayerProvider Tenant;
        public readonly long AdminId;
        public readonly AppDomain Domain;
        public readonly WebUi WebUi;

        public WebUiFixture()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "scripts", "mariadb.sh"))) root = root.Parent;
            Process.Start(new ProcessStartInfo("bash", "scripts/mariadb.sh start") { WorkingDirectory = root.FullName, UseShellExecute = false }).WaitForExit();
            string server = "server=127.0.0.1;uid=root;password=" + DatabaseFixture.Password + ";";
            DataAccessProvider.NewProvider(server, DataAccessConnectorType.MySQLConnector)
                .PrepareTextCommand("DROP DATABASE IF EXISTS " + CodataDb + "; DROP DATABASE IF EXISTS " + Alias).ExecuteNonQuery();
            var args = DatabaseFixture.Arguments();
            args["alias"] = Alias; args["codataDb"] = CodataDb; args["storage"] = Path.Combine(Path.GetTempPath(), "mft-webtest");
            args["portalUser"] = "portal"; args["portalPassword"] = "portal-secret";
            Tenant = DataLayer.Installer.Program.Install(args).GetTenantProvider();
            AdminId = Tenant.UserProvider.GetByType(UserType.Administrator).Single().Id;

            var config = XDocument.Load(Path.Combine(root.FullName, "PRILEVEX.WebUI", "Web.config"));
            config.Descendants("add").Single(a => (string)a.Attribute("key") == "codataConnectionString")
                .SetAttributeValue("value", (server + "database=" + CodataDb + ";Allow User Variables=True;Convert Zero Datetime=true;").EncryptToBase64());
            string configFile = Path.Combine(Path.GetTempPath(), "mft-webtest", "web.config");
            config.Save(configFile);
            Domain = AppDomain.CreateDomain(Alias, null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile });
            Domain.SetData(".appVPath", "/"); // the site root, which the forms cookie path comes from
            WebUi = (WebUi)Domain.CreateInstanceAndUnwrap(typeof(WebUi).Assembly.FullName, typeof(WebUi).FullName);
        }

        public void SetSetupComplete(bool complete)
        {
            var setup = Tenant.ConfigProvider.GetInstallSetupConfig().Properties;
            setup.IsSetupComplete = complete;
            setup.Update();
        }

        public void Dispose()
        {
            AppDomain.Unload(Domain);
        }
    }

    /// <summary>
    /// Requests to the web UI's code as MVC makes them, without a web server; the answers are told as text.
    /// </summary>
    public class WebUi : MarshalByRefObject
    {
        public string Authorize(string company, string controller, string action, bool signedIn, object userId, bool isAdmin = false)
        {
            var http = new Http("/" + controller + "/" + action, signedIn);
            http.Session["userId"] = userId;
            http.Session["isAdminContext"] = isAdmin;
            var routeData = new RouteData();
            routeData.Values["controller"] = controller;
            routeData.Values["action"] = action;
            if (company != null)
                routeData.Values["company"] = company;
            var type = typeof(InboxController).Assembly.GetType("PRILEVEX.WebUI.Controllers." + controller + "Controller");
            var context = new AuthorizationContext(new ControllerContext(http, routeData, new InboxController()),
                new ReflectedActionDescriptor(typeof(InboxController).GetMethod("Index"), action, new ReflectedControllerDescriptor(type)));
            new CustomAuthorize().OnAuthorization(context);
            return Describe(context.Result);
        }

        public string LogOn(string company, string userName, string password)
        {
            var http = new Http("/Login/LogOn", false);
            var controller = new LoginController();
            controller.ControllerContext = new ControllerContext(http, new RouteData(), controller);
            controller.Url = new UrlHelper(controller.ControllerContext.RequestContext);
            var result = controller.LogOn(new Login.LogonViewModel { Company = company, UserName = userName, Password = password });
            var view = result as ViewResult;
            return view != null ? ((Login.LogonViewModel)view.Model).ErrorMessage
                : Describe(result) + " " + http.Session["userId"] + " " + http.Session["company"] + (http.Response.Cookies[FormsAuthentication.FormsCookieName] != null ? " cookie" : "");
        }

        public string MftLogIn(string userName, string password)
        {
            // The codata settings are read before HttpContext.Current is set: Mono reads a web app's config then.
            GC.KeepAlive(DataLayer.CodataProvider.Instance);
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/MftLogin", ""), new HttpResponse(TextWriter.Null));
            var controller = new MftLoginController();
            controller.ControllerContext = new ControllerContext(new Http("/MftLogin", false), new RouteData(), controller);
            var result = controller.Index(userName, password);
            return result is ViewResult ? controller.ModelState["usernamePassword"].Errors[0].ErrorMessage : Describe(result) + " " + controller.Session["user"];
        }

        static string Describe(ActionResult result)
        {
            var redirect = result as RedirectToRouteResult;
            if (redirect != null)
                return redirect.RouteValues["controller"] + "/" + redirect.RouteValues["action"] + (redirect.RouteValues.ContainsKey("ReturnUrl") ? " " + redirect.RouteValues["ReturnUrl"] : "");
            return result == null ? "allowed" : result is ViewResult ? ((ViewResult)result).ViewName : result.GetType().Name;
        }

        class Http : HttpContextBase
        {
            readonly Req request;
            readonly Resp response = new Resp();
            readonly Sess session = new Sess();
            readonly IPrincipal user;

            public Http(string rawUrl, bool signedIn)
            {
                request = new Req(rawUrl);
                user = new GenericPrincipal(new GenericIdentity(signedIn ? "user" : ""), new string[0]);
            }

            public override HttpRequestBase Request { get { return request; } }
            public override HttpResponseBase Response { get { return response; } }
            public override HttpSessionStateBase Session { get { return session; } }
            public override IPrincipal User { get { return user; } set { } }
            public override System.Collections.IDictionary Items { get; } = new Dictionary<object, object>();
        }

        class Req : HttpRequestBase
        {
            readonly string rawUrl;
            public Req(string rawUrl) { this.rawUrl = rawUrl; }
            public override string RawUrl { get { return rawUrl; } }
            public override Uri Url { get { return new Uri("http://localhost" + rawUrl); } }
        }

        class Resp : HttpResponseBase
        {
            readonly HttpCookieCollection cookies = new HttpCookieCollection();
            readonly CachePolicy cache = new CachePolicy();
            public override HttpCookieCollection Cookies { get { return cookies; } }
            public override HttpCachePolicyBase Cache { get { return cache; } }
        }

        class CachePolicy : HttpCachePolicyBase
        {
            public override void SetProxyMaxAge(TimeSpan delta) { }
            public override void AddValidationCallback(HttpCacheValidateHandler handler, object data) { }
        }

        class Sess : HttpSessionStateBase
        {
            readonly Dictionary<string, object> values = new Dictionary<string, object>();
            public override object this[string name]
            {
                get { object value; return values.TryGetValue(name, out value) ? value : null; }
                set { values[name] = value; }
            }
        }
    }
}
