using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace PRILEVEX.WebUI
{
    /// <summary>
    /// Sends the visitor to Login/LogOn, which brings them back to the requested page once signed
    /// in and, when asked, signs them out again after the download.
    /// </summary>
    public class RedirectToLoginResult : RedirectToRouteResult
    {
        public RedirectToLoginResult(HttpRequestBase request, string logoffAfterDownload)
            : base(new RouteValueDictionary
                {
                    { "controller", "Login" },
                    { "action", "LogOn" },
                    { "ReturnUrl", request.RawUrl },
                    { "IsLogoffAfterDownload", logoffAfterDownload }
                })
        {
        }
    }
}
