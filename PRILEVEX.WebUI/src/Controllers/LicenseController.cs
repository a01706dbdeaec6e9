/*
 * Shows per-component license totals, installs a license from a posted serial code, and deletes or
 * lists installed licenses. A posted serial is normalized and checked for duplicates through the
 * license provider. It is then validated by a Licenser built with the fixed application name and
 * version, and stored only if valid. The page and the add response carry the same totals
 * dictionary, rebuilt from config on each request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Licensing;
using PRILEVEX.UiDataViews.LocalizedDataSnapshot;
using Telerik.Web.Mvc;

namespace PRILEVEX.WebUI.Controllers
{
    [CustomAuthorize]
    public class LicenseController : ControllerWithUser
    {
        /// <summary>
        /// Passed to the Licenser constructor together with every posted serial.
        /// </summary>
        private const short applicationVersion = 1;
        private const string applicationName = "PP_ManagedFileTransfer";

        public ActionResult Index()
        {
            return SafeAction(() => View(UpdateViewDataTotals()), null);
        }

        /// <summary>
        /// Builds a new dictionary on each call, with one entry each for User, ExchangeAgent and
        /// Widget, holding the Properties of that type's license config; both Index actions use it.
        /// </summary>
        private Dictionary<ComponentType, LicenseConfig> UpdateViewDataTotals()
        {
            return new Dictionary<ComponentType, LicenseConfig>
                       {
                           {ComponentType.User, Provider.ConfigProvider.GetLicenseConfig<UserLicense>().Properties},
                           {ComponentType.ExchangeAgent, Provider.ConfigProvider.GetLicenseConfig<AgentLicense>().Properties},
                           {ComponentType.Widget,Provider.ConfigProvider.GetLicenseConfig<WidgetLicense>().Properties}
                       };
               }

        [HttpPost]
        public ActionResult Index(string serial)
        {
            return SafeAction(() =>
                               {
                                   // Normalizes the serial before use, e.g. " abcd-1234 " becomes
                                   // "ABCD-1234" after ToUpper and Trim, then "ABCD1234" once
                                   // dashes are removed.
                                   string serialCode = serial.ToUpper().Trim().Replace("-", "");

                                   // Runs on the normalized code, so dashed and undashed spellings
                                   // of one serial count as the same license; any match stops the
                                   // install.
                                   if (Provider.LicenseProvider.GetBySerial(serialCode).Count > 0)
                                   {
                                       ViewBag.ErrorMessage = "{AlreadyInstalled}";
                                       // Keeps the raw input rather than the normalized code, so
                                       // the form shows back what the user typed.
                                       ViewBag.Serial = serial;
                                   }
                                   else
                                   {
                                       var licenser = new Licenser(serialCode, applicationName, applicationVersion);

                                       if (licenser.IsValid)
                                       {
                                           RegisterLicense(licenser);
                                       }
                                       else
                                       {
                                           // Wraps the Licenser's error in braces, the same form
                                           // as the AlreadyInstalled message.
                                           ViewBag.ErrorMessage = "{" + licenser.ValidationError + "}";
                                           ViewBag.Serial = serial;
                                       }
                                   }

                                   // Returns the "Add" result with freshly read totals on both the
                                   // success and error paths, so totals include a license just
                                   // inserted.
                                   return this.AjaxResult("Add", UpdateViewDataTotals());
                               },
                              null);
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            return SafeAction(() =>
                                  {
                                      Provider.LicenseProvider.Delete(id);
                                      return AjaxGetResult("License");
                                  },
                              null);
        }

        private void RegisterLicense(ILicenser licenser)
        {
            // Counts go in user, agent, widget order but the unlimited flags in widget, agent,
            // user order; keep both matched to Create's parameters.
            Provider.LicenseProvider.Create(licenser.LicenseNumber, licenser.LicenseType,
                                            licenser.IsUnlimitedTime ? YesNoByte.No : YesNoByte.Yes,
                                            licenser.ExpireDate,
                                            licenser.LicensedUserCount, licenser.LicensedAgentCount,
                                            licenser.LicensedWidgetCount,
                                            licenser.IsUnlimitedWidgets.ToYesNoByte(),
                                            licenser.IsUnlimitedAgents.ToYesNoByte(),
                                            licenser.IsUnlimitedUsers.ToYesNoByte()).Insert();
        }

        [GridAction]
        public ActionResult LicenseListingAjax(string page, string size, string orderBy, string groupBy, string filter, string term)
        {
            // Loads every license and turns it into a localized snapshot for the grid.
            List<License> allLicenses = Provider.LicenseProvider.GetAll().ToList();
            IList<LocalizedLicense> localizedLicenses = LocalizedObjectFactory <LocalizedLicense>.TakeLocalizedSnapshotFrom(allLicenses, Localization);
            return View(new GridModel(localizedLicenses));
        }
    }
}
