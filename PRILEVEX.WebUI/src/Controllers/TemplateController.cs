/*
 * Lets an authorized user edit custom email templates. Edit dispatches on actionu to switch
 * template type, save, reset to the stored default, or preview unsaved text. A save first checks
 * the sender and field lengths into ModelState. A failed save stores nothing and shows the entered
 * values in a temporary template. Exceptions in Edit are logged and answered with the not-found
 * view, as is any action no case handles.
 */
using System;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using System.Web.Mvc;
using PRILEVEX.WebUI.Models;
using System.Linq;

namespace PRILEVEX.WebUI.Controllers
{
    [CustomAuthorize]
    public class TemplateController : ControllerWithUser
    {
        /// <summary>
        /// Upper character counts per field, used in CheckFieldLengthLimits; a longer value adds a
        /// model error and is not truncated.
        /// </summary>
        private const int MaxBodyLength = 8000;
        private const int MaxTextBodyLength = 8000;
        private const int MaxSubjectLength = 4000;
        private const int MaxSenderLength = 500;

        public ActionResult Index()
        {
            ViewBag.RenderTelerikScript = true;
            var template = Provider.TemplatesProvider.GetByTypeAndMode(TemplateType.NewTransferDelivered, TemplateMode.Custom).FirstOrDefault();
            ViewBag.TemplateId = template.Id;
            return AjaxResult("Edit", template);
        }

        /// <summary>
        /// With request validation off, HTML markup in the posted body reaches the action. A null
        /// actionu matches no case and ends at the not-found view.
        /// </summary>
        [ValidateInput(false)]
        public ActionResult Edit(string body, int id, TemplateAction? actionu, string subject, string sender, TemplateType type, string textBody)
        {
            try
            {
                // Changing type ignores id and the posted text and opens the custom template of
                // the chosen type; if none exists, the not-found view is returned.
                if (actionu == TemplateAction.ChangeTemplate)
                {
                    var templateDefault = Provider.TemplatesProvider.GetByTypeAndMode(type, TemplateMode.Custom).FirstOrDefault();
                    if (templateDefault == null)
                        return PageNotFoundView;
                    ViewBag.TemplateId = templateDefault.Id;
                    ViewBag.RenderTelerikScript = true;
                    return AjaxResult("Edit", templateDefault);
                }
                var template = Provider.TemplatesProvider.GetById(id);
                ViewBag.TemplateId = id;
                ViewBag.RenderTelerikScript = true;
                switch (actionu)
                {
                    case TemplateAction.Save:
                        return ExecuteSaveAction(body, textBody, subject, sender, template);
                    case TemplateAction.Reset:
                        return ExecuteResetToDefaultAction(id, template);
                    // Preview renders a template built by Create from the posted values, not the
                    // stored one.
                    case TemplateAction.Preview:
                        ViewBag.ShowPreview = true;
                        return AjaxResult("Edit", Provider.TemplatesProvider.Create(type, body, TemplateMode.Custom, subject, sender, textBody));
                }
            }
            catch (Exception ex)
            {
                MftContext.ForWebUi.UnexpectedErrorInAction("Edit", "Template", ex).Log();

            }

            return PageNotFoundView;
        }

        /// <summary>
        /// Copies body, text body, subject and sender from the Default-mode template of the same
        /// type, stores the result and renders it reloaded. With no default, nothing changes and
        /// the missing template is logged under the requested id.
        /// </summary>
        private ActionResult ExecuteResetToDefaultAction(int id, DataLayer.Schema.Templates template)
        {
            var defaultTemplate = Provider.TemplatesProvider.GetByTypeAndMode(template.Type, TemplateMode.Default).FirstOrDefault();
            if (defaultTemplate != null)
            {
                template.Body = defaultTemplate.Body;
                template.TextBody = defaultTemplate.TextBody;
                template.Subject = defaultTemplate.Subject;
                template.Sender = defaultTemplate.Sender;
                template.Update();
                ViewData["message"] = "{WasResetToDefault}";
                template.Reload();
                ViewData.Model = template;

                return AjaxResult("Edit", template);
            }

            MftContext.ForWebUi.TemplateDoesNotExist(id.ToString(), null).Log();
            return PageNotFoundView;
        }

        private ActionResult ExecuteSaveAction(string body, string textBody, string subject, string sender, DataLayer.Schema.Templates template)
        {
            if (template.Type == TemplateType.DownloadLinkExpired)
                sender = template.Sender; //it doesn't need to be validated, but preserving its content to be passed to the view
            ValidateFields(body, subject, textBody, sender, template.IsSenderEditable);
            if (ModelState.IsValid)
            {
                template.Body = body;
                template.TextBody = textBody;
                template.Subject = subject;
                if (template.IsSenderEditable)
                    template.Sender = sender;
                template.Update();
                ViewData["message"] = "{WasSaved}";

                return AjaxResult("Edit", template);
            }

            // The temporary template keeps the original id and the rejected input, so the form can
            // show it again with the errors.
            var tempTemplate = Provider.TemplatesProvider.CreateTemporary(template.Id, template.Type, body, TemplateMode.Custom, subject, sender, textBody);
            return AjaxResult("Edit", tempTemplate);
        }

        /// <summary>
        /// Sender rules apply only when the sender is editable: a blank value gives SenderRequired,
        /// otherwise ValidateEmail decides. Length limits are checked for all fields regardless, so
        /// 600 spaces as sender collect both SenderRequired and SenderTooLong.
        /// </summary>
        private void ValidateFields(string body, string subject, string textBody, string sender, bool isSenderEditable)
        {
            if (isSenderEditable)
            {
                if (string.IsNullOrWhiteSpace(sender))
                {
                    ModelState.AddModelError("Sender", "{SenderRequired}");
                }
                else
                {

                    var result = UploadBase.ValidateEmail(sender, "{Sender}");
                    // ValidationResult.Success is null, so any result returned here counts as an
                    // error.
                    if (result != System.ComponentModel.DataAnnotations.ValidationResult.Success)
                    {
                        ModelState.AddModelError("Sender", result.ErrorMessage);
                    }
                }
            }

            CheckFieldLengthLimits(body, subject, sender, textBody);
        }

        /// <summary>
        /// An empty field arrives as null (MVC binds "" so) and counts as empty.
        /// </summary>
        private void CheckFieldLengthLimits(string body, string subject, string sender, string textBody)
        {
            // The test is strictly greater: 8000 characters pass and 8001 add BodyTooLong. Each
            // field is checked on its own, so several errors can be added at once.
            if ((body ?? "").Length > MaxBodyLength)
            {
                ModelState.AddModelError("Body", "{BodyTooLong}");
            }

            if ((subject ?? "").Length > MaxSubjectLength)
            {
                ModelState.AddModelError("Subject", "{SubjectTooLong}");
            }

            if ((sender ?? "").Length > MaxSenderLength)
            {
                ModelState.AddModelError("Sender", "{SenderTooLong}");
            }

            if ((textBody ?? "").Length > MaxTextBodyLength)
            {
                ModelState.AddModelError("TextBody", "{TextBodyTooLong}");
            }
        }
    }
}
