/*
 * Serves static pages; QuickStart loads the invite-user permission inside SafeAction before it
 * renders its view.
 */
using System;
using System.Web.Mvc;
using PRILEVEX.DataLayer;

namespace PRILEVEX.WebUI.Controllers
{
	public class StaticController : ControllerWithUser
    {
		public ActionResult Index()
		{
			return View();
		}

		public ActionResult QuickStart()
		{
			return SafeAction(() =>
			{
				LoadPermission(PermissionArea.Account.InviteUser);
				return View();
			});
		}
	}
}
