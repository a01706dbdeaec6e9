/*
 * Shows the password-changed page to an authorized user.
 */
using System.Web.Mvc;

namespace PRILEVEX.WebUI.Controllers
{
    [CustomAuthorize]
    public class LoggedOnController : ControllerWithUser
    {
        public ActionResult PasswordChanged()
        {
            return View();
        }
    }
}
