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
            return View(tenantSubscription??CodataProvider.TenantSubscriptionProvider.CreateDummyPlan());
        }

        [HttpPost]
        public ActionResult SubscriptionEdit(int? id,TenantSubscription tenantSubscription)
        {
            return View(tenantSubscription);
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
            var tenantSubscriptionList = CodataProvider.TenantSubscriptionProvider.GetByMode(SubscriptionMode.Selling);
            return View(new GridModel<TenantSubscription>(tenantSubscriptionList));
        }
    }
}
