/*
 * Signs an MFT admin in. The POST rejects missing input, hashes the password and looks up a user
 * with that name and hash. On a match it builds a new admin context and records the user in
 * session and a forms-auth cookie, then redirects to the admin index.
 */
using System.Linq;
using System.Web.Mvc;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.Logging;
using Microsoft.Samples.GZipEncoder;
using System.Web.Security;

namespace PRILEVEX.WebUI.Controllers
{
    public class MftLoginController : ControllerWithUser
    {
        // GET: /MftLogin/

        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Index(string username, string password)
        {
            // A whitespace-only username is rejected, but the password is only checked for being
            // empty.
            if (string.IsNullOrWhiteSpace(username) || string.IsNullOrEmpty(password))
            {
                ModelState.AddModelError("usernamePassword", (string)MftContext.ForWebUi.UsernameAndPasswordRequired());
                return View();
            }

            // The lookup compares hashes, so stored password hashes must be made the same way.
            var passwordHash = ContentEncryption.HashMd5(password);
            var findUser = CodataProvider.CUserProvider.GetByUserNameAndPasswordHash(username, passwordHash).FirstOrDefault();

            if (findUser == null)
            {
                ModelState.AddModelError("usernamePassword", "Wrong username or password");
                return View();
            }

            // A new admin context replaces any earlier one before the user is attached.
            contextData = ContextData.CreateAdminContext();

            contextData.CurrentMftAdmin = findUser;
            LoginUser(contextData.CurrentMftAdmin);

            return RedirectToMftRoute("MftAdmin", "Index");
        }

        private void LoginUser(CUser user)
        {
            Session["user"] = user.UserName;
            Session["userId"] = user.Id;
            Session[AdminContext] = true;
            // The true argument makes the auth cookie persistent across browser sessions.
            FormsAuthentication.SetAuthCookie(user.UserName, true);
        }
    }
}
