/*
 * Manages embeddable widgets through Ajax modal actions for creating, editing, deleting and
 * listing them. Saving first checks that every recipient is the email of a licensed internal user.
 * Creating a widget copies a template folder under the widget's public GUID, creates a widget-type
 * agent, gives that agent a storage taken from the pickup-folders agent, and finally inserts the
 * widget linked to the agent. Deleting either disables the agent or removes it with its transfers
 * and storages, depending on whether any transfer has left the composing state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PRILEVEX.AdSync;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Localization;
using PRILEVEX.UiDataViews;
using PRILEVEX.DataLayer.Schema;
using ObdeRen.Util;
using PRILEVEX.WebUI.Models;
using Telerik.Web.Mvc;
using System.IO;
using ObdeRen.LoggingAndExceptions;
using System.Security.Principal;
using PRILEVEX.Util;

namespace PRILEVEX.WebUI.Controllers
{
    [CustomAuthorize]
    public class WidgetManagerController : ControllerWithUser
    {
        public ActionResult Index()
        {
            ViewData["license"] = Provider.ConfigProvider.GetLicenseConfig<WidgetLicense>().Properties;
            return AjaxResult("Index");
        }
        
        [HttpPost]
        public ActionResult CreateGet()
        {
            return AjaxResult("create", Provider.WidgetProvider.CreateBlankWidget());
        }

        [ValidateInput(false)]
        [HttpPost]
        public ActionResult Create(Widget widget, ModalButtonType action)
        {
            return SafeAction(() =>
            {
                // Any button other than Save skips saving and goes straight back to the index.
                if (action == ModalButtonType.Save)
                {
                    // Because of short-circuiting, recipient errors are collected only when the
                    // rest of the model is valid; a non-null result means a recipient failed and
                    // its model error was added.
                    if (!ModelState.IsValid || GetRecipientValidation(widget) != null)
                        return AjaxResult("create", widget);

                    CreateWidgetAndDependencies(widget);    
                }
                return AjaxResult("NavigateToIndex");
            });
        }

        [HttpPost]
        public ActionResult EditGet(int id)
        {
            return SafeAction(() =>
            {
                return AjaxResult("edit", Provider.WidgetProvider.GetById(id));
            });
        }

        [ValidateInput(false)]
        [HttpPost]
        public ActionResult Edit(int id, Widget editedWidget, ModalButtonType action)
        {
            return SafeAction(() =>
            {
                if (action == ModalButtonType.Save)
                {
                    if (!ModelState.IsValid || GetRecipientValidation(editedWidget) != null)
                        return AjaxResult("edit", editedWidget);

                    // The stored widget is loaded and only its editable fields are overwritten
                    // from the posted one, instead of saving the posted object itself.
                    var widget = Provider.WidgetProvider.GetById(id);

                    widget.LoadEditableFieldsFrom(editedWidget);
                    widget.DenullifyForInsert();
                    widget.Update();  
                }
                return AjaxResult("NavigateToIndex");
            });
        }

        /// <summary>
        /// Returns the first failing recipient, or null when all pass. FirstOrDefault stops at the
        /// first failure, so only one recipient error is reported. For example, with recipients a
        /// and b where a has no email record, 'a' gets NotInternalUserEmail and b is never checked.
        /// </summary>
        private string GetRecipientValidation(Widget editedWidget)
        {
            return editedWidget.SplitRecipients().FirstOrDefault(item =>
            {
                var baseKey = "RecipientUi";
                // Only the first email record that matches the address is used.
                var user = Provider.EmailProvider.GetByEmailAddress(item).FirstOrDefault();
                if (user == null)
                {
                    ModelState.AddModelError(baseKey, "'" + item + "' {NotInternalUserEmail}");
                    return true;
                }
                var userEmail = user.User;
                if (userEmail == null || !userEmail.Type.IsAtLeast(UserType.InternalUser))
                {
                    ModelState.AddModelError(baseKey, "'" + item + "' {NotInternalUserEmail}");
                    return true;
                }
                if (!userEmail.Status.IsLicensed())
                {
                    ModelState.AddModelError(baseKey, "'" + item + "' {NotLicensedUserEmail}");
                    return true;
                }
                return false;
            }
            );
        }

        [HttpPost]
        public ActionResult Delete(int id, FormCollection collection)
        {
            return SafeAction(() =>
            {
                var widget = Provider.WidgetProvider.GetById(id);

                var allFilesTransfers = widget.Agent.GetAllFilesTransfers();

                // Once any transfer has been sent, the agent is kept but disabled and only the
                // widget is deleted. Otherwise storages, transfers with their files, the agent and
                // the widget are all removed, in that order.
                if (WasAtLeastOneTransferSent(allFilesTransfers))
                {
                    var agent = widget.Agent;
                    agent.AgentState = AgentState.Disabled;
                    agent.Update();
                    widget.Delete();
                }
                else
                {
                    widget.Agent.DeleteAllStorages();
                    allFilesTransfers.ForEach(transfer => transfer.DeleteWithFiles());

                    widget.Agent.Delete();
                    widget.Delete();
                }

                return AjaxResultEmpty();
            });
        }

        [GridAction]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult ListingAjax(string company, string page, string size, string orderBy, string groupBy, string filter)
        {
            // Every widget is loaded and turned into a localized snapshot for the grid.
            List<Widget> allWidgets = Provider.WidgetProvider.GetAll();

            return View(new GridModel(
                UiDataViews.LocalizedDataSnapshot.LocalizedObjectFactory<UiDataViews.LocalizedDataSnapshot.LocalizedWidget>.TakeLocalizedSnapshotFrom(allWidgets, Localization)));
        }

        /// <summary>
        /// The steps run in this order because each insert needs the id of the one before it. The
        /// agent must exist before the storage and the widget can point at it.
        /// </summary>
        private void CreateWidgetAndDependencies(Widget widget)
        {
            Logger.Log("User " + WindowsIdentity.GetCurrent().Name + " is trying to create a widget...");

            widget.CreationDate = DateTime.Now;
            // The "N" format gives 32 hex digits with no hyphens. The same value names the script
            // URL and the content folder.
            widget.PublicGuid = Guid.NewGuid().ToString("N");

            widget.ForceProvider(Provider);
            widget.DenullifyForInsert();

            var url = Request.Url.NiceDomain();
            var disabledJavascriptMessage = "{JavascriptDisabledMessage}";
            // The script source becomes the page's domain, then widget/js/, then the public GUID.
            widget.HtmlSnippet = "<script src=\"" + url + "widget/js/" + widget.PublicGuid + "\" type=\"text/javascript\"></script><noscript>"
                                 + disabledJavascriptMessage + "</noscript>";
            // Each widget gets its own copy of the template folder, named by its public GUID.
            CopyDirectory(Request.MapPath("/Content/Widget/template"), Request.MapPath("/Content/Widget/" + widget.PublicGuid));
            var agent = Provider.AgentProvider.Create(Guid.NewGuid().ToString("N"), "", DateTime.Now, AgentType.Widget, AgentState.Active, "widget", CommunicationState.Outbound, "");
            agent.Insert(keepOldId: false);
            // This takes the first storage of the first pickup-folders agent and fails if there is
            // none. The storage is then pointed at the new agent and inserted with keepOldId set
            // to false.
            var storage = Provider.AgentProvider.GetByType(AgentType.PickupFolders)[0].GetFirstStorage();
            storage.AgentId = agent.Id;
            storage.Insert(keepOldId: false);
            widget.AgentId = agent.Id;
            widget.Insert(keepOldId: false);
        }

        private bool WasAtLeastOneTransferSent(List<FilesTransfer> allFilesTransfers)
        {
            return allFilesTransfers.Any(transfer => transfer.AvailabilityState != AvailabilityState.ComposingButNotSaved);
        }

        /// <summary>
        /// Copies the folder recursively, creating missing target folders and overwriting files
        /// that already exist. For example, Src/a/b.js is copied to Dst/a/b.js.
        /// </summary>
        internal static void CopyDirectory(string Src, string Dst)
        {
            // A trailing separator is added so that file names can be joined to the path by plain
            // concatenation.
            if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar)
                Dst += Path.DirectorySeparatorChar;

            if (!Directory.Exists(Dst)) 
                Directory.CreateDirectory(Dst);

            string[] possibleFiles = Directory.GetFileSystemEntries(Src);
            foreach (string possibleFile in possibleFiles)
            {
                if (Directory.Exists(possibleFile))
                    CopyDirectory(possibleFile, Dst + Path.GetFileName(possibleFile));
                else
                    System.IO.File.Copy(possibleFile, Dst + Path.GetFileName(possibleFile), true);
            }
        }
	}
}
