using System;
using System.Web;
using System.Web.Routing;
using PRILEVEX.WebUI;
using Xunit;

namespace PRILEVEX.Tests
{
    public class WebUiStartTests
    {
        class Request : HttpRequestBase
        {
            readonly Uri url;
            public Request(string url) { this.url = new Uri(url); }
            public override Uri Url { get { return url; } }
            public override string AppRelativeCurrentExecutionFilePath { get { return "~" + url.AbsolutePath; } }
            public override string PathInfo { get { return ""; } }
        }

        class Context : HttpContextBase
        {
            readonly HttpRequestBase request;
            public Context(string url) { request = new Request(url); }
            public override HttpRequestBase Request { get { return request; } }
        }

        // The links of the mails and the widget reach their actions, with the tenant from the URL or else the host name.
        [Theory]
        [InlineData("http://acme.localhost:8080/", "Inbox", "Index", "acme", "id", null)]
        [InlineData("http://acme.localhost:8080/FileDownload/other/0a1b", "FileDownload", "Index", "other", "guid", "0a1b")]
        [InlineData("http://acme.mft.example/widget/Iframe/0c2d", "Widget", "Iframe", "acme", "guid", "0c2d")]
        [InlineData("http://127.0.0.1:8080/Account/Activate/0e3f", "Account", "Activate", null, "id", "0e3f")]
        [InlineData("http://localhost/Login/LogOn", "Login", "LogOn", null, "id", null)]
        public void RoutesGiveControllerActionAndCompany(string url, string controller, string action, string company, string key, string value)
        {
            var routes = new RouteCollection();
            MvcApplication.RegisterRoutes(routes);
            var data = routes.GetRouteData(new Context(url));
            Assert.Equal(controller, data.Values["controller"]);
            Assert.Equal(action, data.Values["action"]);
            Assert.Equal(company, data.Values["company"]);
            Assert.Equal(value, data.Values[key] as string);
        }
    }
}
