using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;

namespace PRILEVEX.WebUI
{
    /// <summary>
    /// Starts the web UI: the routes and the view engine. Binding needs no registration: Kendo's
    /// [DataSourceRequest] names its own binder and the Telerik grid parameters bind by default.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RegisterRoutes(RouteTable.Routes);
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(new CaseInsensitiveRazorViewEngine());
        }

        /// <summary>
        /// A host that names no tenant (localhost, an IP address) takes the signed-in company, so that CustomAuthorize
        /// applies the setup, permission and licence rules of that company as it does on the tenant's host name.
        /// </summary>
        protected void Application_PostAcquireRequestState()
        {
            var values = Request.RequestContext.RouteData.Values;
            if (values["company"] == null && Context.Session != null && Session["company"] != null)
            {
                values["company"] = Session["company"];
            }
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // The download link of the mails: FileDownload/Index(company, guid, isLogoffAfterDownload).
            routes.Add("FileDownload", new TenantRoute("FileDownload/{company}/{guid}", new { controller = "FileDownload", action = "Index" }));
            // The file links of the mails and of the mail agent: the tenant's base URL followed by the file's guid.
            routes.Add("FileLink", new TenantRoute("{guid}", new { controller = "FileDownload", action = "Index" }) { Constraints = new RouteValueDictionary(new { guid = "[0-9a-fA-F-]{32,36}" }) });
            // The upload widget embedded on customer pages: <script src=".../widget/js/{guid}">, Iframe, Submit, Thanks...
            routes.Add("Widget", new TenantRoute("widget/{action}/{guid}", new { controller = "Widget" }));
            // Also Account/Create/{guid} and Account/Activate/{guid} of the invitation mails.
            routes.Add("Default", new TenantRoute("{controller}/{action}/{id}", new { controller = "Inbox", action = "Index", id = UrlParameter.Optional }));
        }
    }

    /// <summary>
    /// A route that gives the tenant ("company" route value) of a host name http://{company}.{domain}/, as the tenants'
    /// base URLs have it (Models/ChangeUrl), unless the URL names it. A host without a dot or an IP address names none:
    /// then the company comes from the session or the sign-in form.
    /// </summary>
    public class TenantRoute : Route
    {
        public TenantRoute(string url, object defaults) : base(url, new RouteValueDictionary(defaults), new MvcRouteHandler())
        {
        }

        public override RouteData GetRouteData(HttpContextBase httpContext)
        {
            var data = base.GetRouteData(httpContext);
            var host = httpContext.Request.Url.Host;
            IPAddress address;
            if (data != null && data.Values["company"] == null && host.Contains(".") && !IPAddress.TryParse(host, out address))
            {
                data.Values["company"] = host.Substring(0, host.IndexOf('.'));
            }
            return data;
        }
    }

    /// <summary>
    /// Finds views whatever the case of the names that the controllers pass ("smtp", "create", "edit") or the URL gives
    /// (/settings/smtp), as on Windows, where the original ran: Mono's file system is case-sensitive.
    /// </summary>
    public class CaseInsensitiveRazorViewEngine : RazorViewEngine
    {
        protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
        {
            return Resolve(virtualPath) != null;
        }

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
        {
            return base.CreateView(controllerContext, Resolve(viewPath), string.IsNullOrEmpty(masterPath) ? masterPath : Resolve(masterPath));
        }

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
        {
            return base.CreatePartialView(controllerContext, Resolve(partialPath));
        }

        /// <summary>~/Views/settings/smtp.cshtml gives ~/Views/Settings/Smtp.cshtml, or null where no such file exists.</summary>
        private static string Resolve(string virtualPath)
        {
            string physical = HostingEnvironment.ApplicationPhysicalPath, resolved = "~";
            foreach (var part in virtualPath.TrimStart('~', '/').Split('/'))
            {
                var name = Directory.Exists(physical)
                    ? Directory.EnumerateFileSystemEntries(physical).Select(Path.GetFileName).OrderBy(n => n != part)
                        .FirstOrDefault(n => string.Equals(n, part, StringComparison.OrdinalIgnoreCase))
                    : null;
                if (name == null)
                {
                    return null;
                }
                physical = Path.Combine(physical, name);
                resolved += "/" + name;
            }
            return File.Exists(physical) ? resolved : null;
        }
    }
}
