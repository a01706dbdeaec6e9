using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Microsoft.Samples.GZipEncoder;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using PRILEVEX.UiDataViews;
using PRILEVEX.WebUI.Models;
using QuariTo.DirectoryServices;

namespace PRILEVEX.WebUI.Controllers
{
    /// <summary>
    /// Signs tenant users in and out. A user is found by user name or e-mail address in the
    /// company's database and checked by the stored hash of the password, as MftLoginController
    /// does for admins.
    /// </summary>
    public class LoginController : ControllerWithUser
    {
        public ActionResult LogOn(string returnUrl, bool isLogoffAfterDownload = false)
        {
            ViewBag.IsLoginLayout = true;
            return View(new Login.LogonViewModel { Company = Company, ReturnUrl = returnUrl, IsLogoffAfterDownload = isLogoffAfterDownload });
        }

        [HttpPost]
        public ActionResult LogOn(Login.LogonViewModel model)
        {
            ViewBag.IsLoginLayout = true;
            if (string.IsNullOrWhiteSpace(model.UserName) || string.IsNullOrEmpty(model.Password))
            {
                model.ErrorMessage = MftContext.ForWebUi.UsernameAndPasswordRequired().ToString();
                return View(model);
            }

            var company = string.IsNullOrEmpty(model.Company) ? Company : model.Company;
            var provider = CodataProviderForUi.GetCompanyProvider(company);
            var user = provider == null ? null : provider.UserProvider.GetByUsernameOrEmail(model.UserName);
            // A directory user signs in by binding to the tenant's directory server with its logon name (set by the sync).
            bool passwordOk = user != null && (user.AuthenticationMode == AuthenticationMode.ActiveDirectory
                ? new LdapServer(provider.ConfigProvider.GetAdConfig().Properties.Address, new LdapCredentials(user.AdLogonName, model.Password)).CheckConnection() == ConnectionCheckResultEnum.Success
                : user.PasswordHash == ContentEncryption.HashMd5(model.Password));
            if (!passwordOk || !user.CanLogin())
            {
                MftContext.ForWebUi.LoginFailed().Log();
                model.ErrorMessage = MftContext.ForWebUi.LoginFailedNiceMessage().ToString();
                return View(model);
            }

            LogOnUser(company, user);
            MftContext.ForWebUi.LogOn().Log();
            if (Url.IsLocalUrl(model.ReturnUrl))
            {
                // FileDownload signs the user out again after the file when asked to.
                return Redirect(model.IsLogoffAfterDownload
                    ? model.ReturnUrl + (model.ReturnUrl.Contains("?") ? "&" : "?") + "isLogoffAfterDownload=true"
                    : model.ReturnUrl);
            }
            return RedirectToMftRoute("Inbox", "Index");
        }

        public ActionResult LogOff()
        {
            LogOffUser(Response, Session);
            MftContext.ForWebUi.LogOff().Log();
            return RedirectToMftRoute("LogOn");
        }

        private void LogOnUser(string company, User user)
        {
            // A tenant user's id is stored as a long (an admin's as an int, with the admin flag).
            Session["company"] = company;
            Session["userId"] = user.Id;
            Session["user"] = user.UserName;
            Session[AdminContext] = false;
            Response.Cookies.Add(FormsAuthentication.GetAuthCookie(user.UserName, false));
        }

        public static void LogOffUser(HttpResponseBase response, HttpSessionStateBase session)
        {
            session.Clear();
            session.Abandon();
            response.Cookies.Add(new HttpCookie(FormsAuthentication.FormsCookieName, "") { Expires = DateTime.Now.AddYears(-1) });
        }
    }
}
