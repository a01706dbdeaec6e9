using System.Web.Mvc;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.WebUI.Helpers;

namespace PRILEVEX.WebUI
{
    /// <summary>
    /// Shows a title and a message in the shared "Message" view (ViewBag Title and Message, as
    /// InstallSetup fills them), inside the page frame the Wrapper names: the portal, the login
    /// page, no frame (widget iframe) or a partial for an Ajax call.
    /// </summary>
    public class MessageResult : ActionResult
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public WrapperMode Wrapper { get; set; }

        public User CurrentUser { get; set; }

        public override void ExecuteResult(ControllerContext context)
        {
            // The controller's view data (company, domain, permissions, flags) stays available.
            var viewData = new ViewDataDictionary(context.Controller.ViewData);
            viewData["Title"] = Title;
            viewData["Message"] = Message;
            viewData["Wrapper"] = Wrapper;
            viewData["IsLoginLayout"] = Wrapper == WrapperMode.Login || (Wrapper == WrapperMode.Main && CurrentUser == null);

            ViewResultBase view = Wrapper == WrapperMode.Ajax ? (ViewResultBase)new PartialViewResult() : new ViewResult();
            view.ViewName = "Message";
            view.ViewData = viewData;
            view.TempData = context.Controller.TempData;
            view.ExecuteResult(context);
        }
    }
}
