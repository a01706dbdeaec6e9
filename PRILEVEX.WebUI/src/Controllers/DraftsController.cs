/*
 * Serves the drafts page and a search page through the same Index view, and feeds that view's grid
 * with draft transfers looked up by the search term through an Ajax endpoint.
 */
using System;
using System.Web.Mvc;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.UiDataViews;
using ObdeRen.Util;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.Localization;
using PRILEVEX.Conditions;
using System.Web;
using PRILEVEX.Logging;
using Telerik.Web.Mvc;
using PRILEVEX.Util;

namespace PRILEVEX.WebUI.Controllers
{
    [CustomAuthorize]
    public partial class DraftsController : ControllerWithUser
    {
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
            
            // This runs before every action in this controller, so each view gets the flag; it is
            // true only for users whose type is at least InternalUser.
            ViewData["showFullView"] = CurrentUser.Type.IsAtLeast(UserType.InternalUser);
        }
        
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Search(string term)
        {
            ViewData["term"] = term;
            ViewData["isSearch"] = true;
            // Search renders the Index view too, so it differs from Index only by these two
            // ViewData entries.
            return View("Index");
        }

        [GridAction]
        public ActionResult FilesTransferAjax(string page, string size, string orderBy, string groupBy, string filter, string term)
        {
            // The term is passed on to the lookup; the other grid arguments are not read in this
            // method.
            var drafts = GetDraftTransfers(term);
            return View(new GridModel(drafts));
        }
    }
}
