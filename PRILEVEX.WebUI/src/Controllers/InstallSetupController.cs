/*
 * Drives first-run setup on each request. A finished setup redirects to the inbox; otherwise the
 * completion flags are re-evaluated and saved, and the first unmet step decides the response. A
 * GET gets an explanatory message page, while a POST is redirected onward: to the inbox when setup
 * has just completed, or to SMTP settings when SMTP is missing. A missing admin question redirects
 * to the account page for either method.
 */
using System;
using System.Web.Mvc;
using PRILEVEX.DataLayer.Schema.Configs;

namespace PRILEVEX.WebUI.Controllers
{
    [CustomAuthorize]
    public class InstallSetupController : ControllerWithUser
    {
        public ActionResult Index()
        {
            InstallSetup installSetup = Provider.ConfigProvider.GetInstallSetupConfig().Properties;
            if (installSetup.IsSetupComplete)
            {
                return RedirectToMftRoute("Inbox", "Index");
            }
            // Saving the re-evaluated flags lets later requests take the early inbox redirect
            // above.
            installSetup.ReevaluateIsSetupComplete();
            ((IConfig<InstallSetup>)installSetup).Update();

            if (installSetup.IsSetupComplete)
            {
                if (Request.HttpMethod == "GET")
                {
                    ViewBag.Title = Localization.Setup.SetupCompleteTitle;
                    ViewBag.Message = @"{SetupCompleteLine1} 
<br/><br/>{SetupCompleteLine2}
<br/><br/>•	{SetupCompleteMembers1}
<br/>•	{SetupCompleteMembers2}
<br/>•	{SetupCompleteMembers3}

<br/><br/>{SetupCompleteLine3}
";

                    ViewBag.ButtonText = Localization.Setup.EnterPortal;
                    return View("Message");
                }
                else
                    return RedirectToMftRoute("Inbox", "Index");
            }

            if (!installSetup.IsSmtpSet)
            {
                if (Request.HttpMethod == "GET")
                {
                    ViewBag.Title = Localization.Setup.SetupTitle;
                    ViewBag.Message = Localization.Setup.ConfigureRequired + @"
                                        <br/><br/>" + Localization.Setup.ClickNext;
                    ViewBag.ButtonText = Localization.Button.Next;
                    return View("Message");
                }
                else
                    return RedirectToMftRoute("Settings", "Smtp");
            }

            if (!installSetup.IsAdminQuestionSet)
            {
                return RedirectToMftRoute("Account", "MyAccount");
            }

            // When no step is missing but setup is still incomplete, null is returned, which MVC
            // treats as an empty result.
            return null;
        }
    }
}
