/*
 * Stores in Session["IsUsersTabActive"] whether the users tab (true) or the contacts tab (false)
 * is active, and replies with an empty Ajax result.
 */
using System.Web.Mvc;

namespace PRILEVEX.WebUI.Controllers
{
    public class UiStateController : ControllerWithUser
    {
        public ActionResult ActivateContactsTab()
        {
            Session["IsUsersTabActive"] = false;
            return AjaxResultEmpty();
        }

        public ActionResult ActivateUsersTab()
        {
            Session["IsUsersTabActive"] = true;
            return AjaxResultEmpty();
        }
    }
}
