/*
 * Serves admin portal pages for listing tenant companies and editing subscription plans in Selling
 * mode. Before each action, OnActionExecuting puts the admin's user name and the controller name
 * into ViewBag. The SubscriptionEdit GET loads a plan by id or falls back to a dummy plan. The
 * POST copies the form onto an existing or new plan, updates or inserts it by its Id, then
 * redirects to the listing. The two Ajax actions feed grid models.
 */
using System.Linq;
using System.Web.Mvc;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using Telerik.Web.Mvc;

namespace PRILEVEX.WebUI.Controllers
{
    [CustomAuthorizePortal]
    public class MftAdminController : ControllerWithUser
    {
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // The base call runs first, then the ViewBag values are set for every view of this
            // controller.
            base.OnActionExecuting(filterContext);
            ViewBag.UserName = contextData.CurrentMftAdmin.UserName;
            ViewBag.ControllerName = "MftAdmin";
        }

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult TenantListing()
        {
            return View();
        }

        public ActionResult SubscriptionListing()
        {
            return View();
        }

        public ActionResult SubscriptionEdit(int? id)
        {
            TenantSubscription tenantSubscription = null;

            if (id != null)
            {
                tenantSubscription = CodataProvider.TenantSubscriptionProvider
                    .GetByIdAndMode(id.Value, SubscriptionMode.Selling).FirstOrDefault();
            }
            // With no id, or no Selling-mode plan for that id, the form opens on a dummy plan.
            return View(tenantSubscription??CodataProvider.TenantSubscriptionProvider.CreateDummyPlan());
        }

        [HttpPost]
        public ActionResult SubscriptionEdit(int? id,TenantSubscription tenantSubscription)
        {
            // An invalid form is shown again with the posted values, and nothing is saved.
            if (!ModelState.IsValid)
            {
                return View(tenantSubscription);
            }
            // A new plan's form posts id 0.
            var plan = id > 0 ? CodataProvider.TenantSubscriptionProvider.GetById(id.Value)
                : CodataProvider.TenantSubscriptionProvider.Create().SetMode(SubscriptionMode.Selling);
            // Each editable field is copied here, so a field missing from this chain is not saved.
            plan.SetName(tenantSubscription.Name).SetFreeDaysCount(tenantSubscription.FreeDaysCount)
                .SetMinUsers(tenantSubscription.MinUsers).SetMaxUsers(tenantSubscription.MaxUsers)
                .SetIncludedWidgets(tenantSubscription.IncludedWidgets).SetMaxWidgets(tenantSubscription.MaxWidgets)
                .SetIncludedAgents(tenantSubscription.IncludedAgents).SetMaxAgents(tenantSubscription.MaxAgents)
                .SetUserPrice(tenantSubscription.UserPrice).SetWidgetPrice(tenantSubscription.WidgetPrice).SetAgentPrice(tenantSubscription.AgentPrice);
            // A null id compares false against 0, so it also yields a new plan. Positive Ids are
            // updated and any other Id is inserted.
            if (plan.Id > 0)
                plan.Update();
            else
                plan.Insert();
            return RedirectToMftRoute("SubscriptionListing");
        }

        [GridAction]
        public ActionResult TenantListingAjax()
        {
            var companyList = CodataProvider.CompanyProvider.GetAll();
            return View(new GridModel<Company>(companyList));
        }

        [GridAction]
        public ActionResult SubscriptionListingAjax()
        {
            // Lists only Selling-mode plans, the same mode the edit actions load and create.
            var tenantSubscriptionList = CodataProvider.TenantSubscriptionProvider.GetByMode(SubscriptionMode.Selling);
            return View(new GridModel<TenantSubscription>(tenantSubscriptionList));
        }
    }
}
