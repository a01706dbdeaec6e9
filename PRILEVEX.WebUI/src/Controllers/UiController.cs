/*
 * Serves two views, Original and Master, that take no model. Before every action it seeds ViewBag
 * with Inbox as the current box and fixed counts per box (Inbox 1, Outbox 2, Drafts 3) for the
 * views to render.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace PRILEVEX.WebUI.Controllers
{
    public class UiController : Controller
    {
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);

            ViewBag.currentBox = UiBox.Inbox;

            ViewBag.boxCounts = new Dictionary<UiBox, int>
            {
                {UiBox.Inbox, 1},
                {UiBox.Outbox, 2},
                {UiBox.Drafts, 3}
            };
        }

        public ActionResult Original()
        {
            return View();
        }

		public ActionResult Master()
		{
		    return View();
		}
	}
}
