/*
 * Serves an embeddable upload widget for a company. It renders the widget script and iframe, keeps
 * one files transfer per visitor through a cookie-backed WidgetSession, and lets the visitor add
 * and remove files before sending or discarding. Iframe must run first for a visitor: it creates
 * the draft email and transfer and opens the session that UploadFile, RemoveFile and Submit look
 * up by company and guid, and without that session those actions answer with a redirect to
 * SessionExpired. Sending takes the recipient from the widget, forces the widget's locked
 * defaults, resolves the sender's email record and then closes the session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using ObdeRen.Util;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.Logging;
using PRILEVEX.UiDataViews;
using PRILEVEX.WebUI.Helpers;
using PRILEVEX.WebUI.Models;
using Types = PRILEVEX.DataLayer.Schema.Types;
using Ext = ObdeRen.Util.Extensions;

namespace PRILEVEX.WebUI.Controllers
{
    public class WidgetController : ControllerWithUser
    {
        /// <summary>
        /// Renders the expired-session page with company and guid in ViewData. Iframe also returns
        /// this view when the cookie matches no live session.
        /// </summary>
        public ActionResult SessionExpired(string company, string guid)
        {
            ViewData["company"] = company;
            ViewData["guid"] = guid;
            return View();
        }

        public ActionResult Js(string company, string guid)
        {
            // The skin folder is ensured before the provider lookup, so it exists even when the
            // rest of the action fails.
            EnforceSkinExists(guid);
            return SafeAction(() =>
                              {
                                  DataLayerProviderForUi provider = CodataProviderForUi.GetCompanyProvider(company);
                                  // An unknown company yields an empty Widget and no lookup.
                                  // Otherwise the first widget with this public guid is rendered;
                                  // with no match, indexing [0] throws inside the lambda handed to
                                  // SafeAction together with the unavailable-widget message.
                                  Widget widget = provider == null ? new Widget() : CodataProviderForUi.GetCompanyProvider(company).WidgetProvider.GetByPublicGuid(guid)[0];
                                  ViewData["company"] = company;
                                  return View(widget);
                              },
                              new MessageResult
                              {
                                  Title = "{WidgetUnavaliableTitle}",
                                  Message = "{WidgetUnavaliableMessage}",
                                  Wrapper = WrapperMode.None
                              }
                );
        }

        /// <summary>
        /// Gives each widget guid its own copy of the skin template under
        /// /Content/Widget/&lt;guid&gt;. The copy is made only when that folder is missing, so an
        /// existing folder is never overwritten.
        /// </summary>
        private void EnforceSkinExists(string guid)
        {
            var widgetRoot = Request.MapPath(@"/Content/Widget");
            var template = Request.MapPath(@"/Content/Widget/template");
            // guid comes straight from the route, so its mapped path is checked against the widget
            // root before any copy. A guid resolving outside that root, for example one containing
            // "..", is ignored and nothing is copied.
            var uniqueSessionFolder = Request.MapPath(@"/Content/Widget/" + guid);
            if (!IsInsideFolder(widgetRoot, uniqueSessionFolder))
            {
                return;
            }
            if (!Directory.Exists(uniqueSessionFolder))
            {
                WidgetManagerController.CopyDirectory(template, uniqueSessionFolder);
            }
        }

        /// <summary>
        /// Normalizes both paths with Path.GetFullPath and then does a case-insensitive prefix
        /// test. The base gets exactly one trailing separator, so for base ...\Widget the path
        /// ...\Widget\abc is inside, but a sibling ...\WidgetX is not taken as inside. The base
        /// folder itself gives false, because its full path lacks the trailing separator.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            var root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Main widget page. It rejects an unknown company, and any widget denied for this request,
        /// with a message. It then either starts a new session with a fresh transfer seeded from
        /// the widget's defaults or resumes the transfer of the visitor's existing session, and
        /// renders the form with that transfer's files.
        /// </summary>
        public ActionResult Iframe(string company, string guid)
        {
            EnforceSkinExists(guid);

            return SafeAction(() =>
                              {
                                  DataLayerProviderForUi provider = CodataProviderForUi.GetCompanyProvider(company);
                                  if (provider == null)
                                  {
                                      return new MessageResult
                                             {
                                                 Title = "{WidgetUnavaliableTitle}",
                                                 Message = "{WidgetInvalidCompany}",
                                                 Wrapper = WrapperMode.None
                                             };
                                  }
                                  Widget widget = provider.WidgetProvider.GetByPublicGuid(guid)[0];
                                  string reason;
                                  // reason holds the message key chosen by the first failing
                                  // check, and it is shown as the message body.
                                  if (IsWidgetDeniedForThisRequest(widget, out reason))
                                  {
                                      return new MessageResult
                                             {
                                                 Title = "{WidgetUnavaliableTitle}",
                                                 Message = reason,
                                                 Wrapper = WrapperMode.None
                                             };
                                  }

                                  FilesTransfer filesTransfer;
                                  // IsNewSession receives both the request and the response cookie
                                  // collections. For a new session the transfer is already
                                  // inserted when it comes back, so the widget's default expiry,
                                  // notices and download limit copied onto it must be saved again
                                  // with Update.
                                  if (WidgetSession.IsNewSession(company, guid, Request.Cookies, Response.Cookies))
                                  {
                                      filesTransfer = CreateNewSessionWithEmptyEmailAndFilesTransfer(company, guid, widget);
                                      filesTransfer.DraftExpirationDays = widget.DefaultExpireDuration;
                                      filesTransfer.UploadSuccess = widget.DefaultUploadSuccess;
                                      filesTransfer.UploadFailure = widget.DefaultUploadFailure;
                                      filesTransfer.DownloadNotice = widget.DefaultDownloadNotice;
                                      filesTransfer.DraftMaxDownloads = widget.DefaultMaxDownloads;
                                      filesTransfer.Update();
                                  }
                                  else
                                  {
                                      var currentSession = WidgetSession.GetCurrentSession(company, guid, Request.Cookies);
                                      // A cookie that matches no live session shows the
                                      // SessionExpired view instead of creating a transfer.
                                      if (currentSession == null) return View("SessionExpired");
                                      filesTransfer = currentSession.FilesTransfer;
                                  }

                                  ViewData["guid"] = guid;
                                  ViewData["company"] = company;

                                  // The model lists the transfer's current files, so a reloaded
                                  // iframe shows the files uploaded earlier in the same session.
                                  var model = GetUploadedFiles(widget, filesTransfer);
                                  return View(model);
                              },
                              new MessageResult
                              {
                                  Title = "{WidgetUnavaliableTitle}",
                                  Message = "{WidgetUnavaliableMessage}",
                                  Wrapper = WrapperMode.None
                              }
                );
        }

        /// <summary>
        /// Handles the widget form's two buttons. Discard drops the transfer, closes the session
        /// and redirects back to Iframe. Send validates, sends, closes the session and redirects to
        /// Thanks. Every outcome is JSON for the client, except that any exception is logged and
        /// answered with the PageNotFound view.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)] //Null suppression applied in form values at d.submit in widget.js
        public ActionResult Submit(WidgetUpload upload, string company, string guid, UserAction userAction)
        {
            try
            {
                // The upload receives the base controller's contextData before any of its methods
                // run.
                upload.Context = contextData;
                var currentWidgetSession = WidgetSession.GetCurrentSession(company, guid, Request.Cookies);
                // Without a live session the client gets a JSON redirect to SessionExpired and
                // nothing is changed.
                if (currentWidgetSession == null) return AjaxRedirect(company, "SessionExpired", guid);

                var currentTransfer = currentWidgetSession.FilesTransfer;

                switch (userAction)
                {
                    case UserAction.Discard:
                        // The transfer is discarded by id before the session is closed, while its
                        // id is still reachable through the session.
                        upload.DiscardTransfer(currentTransfer.Id);
                        WidgetSession.CloseSession(company, guid, Request.Cookies, Response.Cookies);
                        return AjaxRedirect(company, "Iframe", guid);

                    case UserAction.Send:
                        //Set the server's recipient, not the client recipient
                        //also this allows us to suppress client validation of the 'To' field for widgets
                        upload.To = currentWidgetSession.Widget.Recipient;
                        // With the To entry removed, only the remaining fields decide validity. On
                        // failure the widget is reattached for the partial view, and the form
                        // fields are re-rendered with their messages.
                        ModelState.Remove("To");
                        if (!ModelState.IsValid)
                        {
                            upload.Widget = currentWidgetSession.Widget;
                            return AjaxFormWithValidationMessages(upload);
                        }
                        ViewData["guid"] = guid;
                        ViewData["company"] = company;
                        // ViewData["widget"] gets the public guid of the session's widget, read
                        // through a second GetCurrentSession call.
                        ViewData["widget"] = WidgetSession.GetCurrentSession(company, guid, Request.Cookies).Widget.PublicGuid;

                        // The steps run in order: the sender email is resolved, the display name
                        // override is set, and then the transfer is sent. The session closes only
                        // after SendTransfer returns, so a throw leaves the session open and the
                        // client gets PageNotFound.
                        UpdateSenderEmail(currentTransfer, upload, company);
                        currentTransfer.SenderNameOverride = upload.FromName;
                        SendTransfer(currentTransfer, upload, currentWidgetSession.Widget, company);
                        WidgetSession.CloseSession(company, guid, Request.Cookies, Response.Cookies);
                        return AjaxRedirect(company, "Thanks", guid);

                    default:
                        // Any other UserAction value throws, and the catch below logs it and
                        // answers with PageNotFound.
                        throw new NotImplementedException("Unknown");
                }
            }
            catch (Exception ex)
            {
                MftContext.ForWebUi.UnexpectedErrorInAction("Submit", "Widget", ex).Log();
                return View("PageNotFound");
            }
        }

        public ActionResult Thanks(string company, string guid)
        {
            ViewData["company"] = company;
            ViewData["guid"] = guid;
            return View();
        }

        /// <summary>
        /// Adds one posted file to the session's transfer and answers with a FileUploadJsonResult.
        /// On success it carries a message, the stored file id and the display name. An absent or
        /// nameless file, a failed add or an exception falls through to the error reply with Status
        /// true; errorMessage there stays empty unless TryAddFile set it.
        /// </summary>
        [HttpPost]
        public ActionResult UploadFile(HttpPostedFileBase file, string guid, string company)
        {
            string errorMessage = "";
            try
            {
                var currentWidgetSession = WidgetSession.GetCurrentSession(company, guid, Request.Cookies);
                if (currentWidgetSession == null) return AjaxRedirect(company, "SessionExpired", guid);

                var currentFilesTransfer = currentWidgetSession.FilesTransfer;

                string fileName;

                if (file != null && file.FileName.Length > 0)
                {
                    // Strips everything up to the last backslash, slash or colon, because the
                    // pattern is greedy. For example, C:\docs\a.txt becomes a.txt, and only that
                    // short name is used in the reply.
                    var basicFileName = RegexHelper.ReplaceOnce(@"^(.*(\\|/|:))", file.FileName, "");
                    if (TryAddFile(company, file, currentFilesTransfer, out fileName, out errorMessage))
                        return new FileUploadJsonResult()
                        {
                            Data = new
                            {
                                message = Path.GetFileName(basicFileName) + " added successfully",
                                fileId = fileName,
                                name = Path.GetFileName(basicFileName)
                            }
                        };
                }
            }
            catch (Exception e)
            {
                MftContext.ForWebUi.UnexpectedErrorInAction("UploadFile", "Widget", e).Log();
            }

            return new FileUploadJsonResult()
            {
                Data = new {error = errorMessage, Status = true}
            };
        }

        /// <summary>
        /// Deletes a file from the session's transfer only when exactly one file has the given guid
        /// and that file belongs to this transfer. A guid from another transfer therefore cannot be
        /// removed through this session. Every failure path, including exceptions, returns the same
        /// FileRemoveFail error.
        /// </summary>
        [HttpPost]
        public ActionResult RemoveFile(string deleteId, string guid, string company)
        {
            try
            {
                var currentWidgetSession = WidgetSession.GetCurrentSession(company, guid, Request.Cookies);
                if (currentWidgetSession == null) return AjaxRedirect(company, "SessionExpired", guid);

                var currentFilesTransfer = currentWidgetSession.FilesTransfer;

                string fileName;


                var filesFound = CodataProviderForUi.GetCompanyProvider(company).FileProvider.GetByGuid(deleteId);
                if (filesFound.Count != 1)
                {
                    return new FileUploadJsonResult
                    {
                        Data = new
                        {
                            error = MftContext.ForWebUi.FileRemoveFail().ToString()
                        }
                    };
                }
                if (filesFound[0].FilesTransferId != currentFilesTransfer.Id)
                {
                    return new FileUploadJsonResult
                    {
                        Data = new
                        {
                            error = MftContext.ForWebUi.FileRemoveFail().ToString()
                        }
                    };
                }

                if (TryRemoveFile(company, deleteId, currentFilesTransfer, out fileName))
                {
                    return new FileUploadJsonResult
                    {
                        Data = new
                        {
                            message = MftContext.ForWebUi.FileRemoveSuccess(fileName).ToString()
                        }
                    };
                }
            }
            catch (Exception e)
            {
                MftContext.ForWebUi.UnexpectedErrorInAction("RemoveFile", "Widget", e).Log();
            }
            return new FileUploadJsonResult
            {
                Data = new {error = MftContext.ForWebUi.FileRemoveFail().ToString()}
            };
        }

        /// <summary>
        /// Returns Status false with the FormFields partial rendered from the upload, so the
        /// messages held in ModelState appear in the returned markup.
        /// </summary>
        private ActionResult AjaxFormWithValidationMessages(WidgetUpload upload)
        {
            return new JsonResult()
                {
                    Data = new {Status = false, Content = this.RenderPartialView("FormFields", upload)},
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
        }

        /// <summary>
        /// Both wrappers resolve the company's provider on each call and hand the work to
        /// UploadCommon, passing its boolean result and out values straight through.
        /// </summary>
        private bool TryRemoveFile(string company, string deleteId, FilesTransfer currentFilesTransfer, out string fileName)
        {
            return UploadCommon.DeletePhysicalFileAndRemoveFromDb(
                CodataProviderForUi.GetCompanyProvider(company), 
                currentFilesTransfer, 
                deleteId, 
                out fileName);
        }

        private bool TryAddFile(string company, HttpPostedFileBase file, FilesTransfer currentFilesTransfer, out string guid, out string errorMessage)
        {
            return UploadCommon.SavePhysicalFileAndAddItToTransfer(
                CodataProviderForUi.GetCompanyProvider(company), 
                currentFilesTransfer, 
                file, 
                out guid, 
                out errorMessage);
        }

        /// <summary>
        /// Returns the target as JSON with Status true instead of an HTTP redirect. The URL is
        /// built as /widget/&lt;action&gt;/&lt;guid&gt;, for example /widget/Thanks/abc; company is
        /// not part of it.
        /// </summary>
        private ActionResult AjaxRedirect(string company, string action, string guid)
        {
            return new FileUploadJsonResult()
                {
                    Data = new {Status = true, Url = "/widget/" + action + "/" + guid},
                    JsonRequestBehavior = JsonRequestBehavior.DenyGet
                };
        }

        /// <summary>
        /// Locked widget settings are written onto both the transfer and the upload before
        /// UploadCommon.SendTransfer runs, so posted form values cannot override them. The domain
        /// passed on comes from Request.Url.NiceDomain().
        /// </summary>
        private void SendTransfer(FilesTransfer currentTransfer, WidgetUpload upload, Widget widget, string company)
        {
            EnforceReadonlyFieldsForTransfer(currentTransfer, upload, widget);
            UploadCommon.SendTransfer(upload, currentTransfer, CodataProviderForUi.GetCompanyProvider(company), Request.Url.NiceDomain(), company, false, null);
        }

        /// <summary>
        /// For each setting the widget does not let the visitor change, the widget's default
        /// overwrites the value on both the transfer and the posted upload. The numeric success and
        /// failure defaults become booleans on the upload, where any non-zero value means true, so
        /// 2 gives true. The download authentication mode is taken from the widget regardless of
        /// any flag.
        /// </summary>
        private void EnforceReadonlyFieldsForTransfer(FilesTransfer currentTransfer, WidgetUpload upload, Widget widget)
        {
            if (!widget.CanChangeExpireDurationBool)
            {
                currentTransfer.DraftExpirationDays = widget.DefaultExpireDuration;
                upload.ExpireAfter = widget.DefaultExpireDuration;
            }

            if (!widget.CanChangeMaxDownloadsBool)
            {
                currentTransfer.DraftMaxDownloads = widget.DefaultMaxDownloads;
                upload.MaxDownloadsPerRecipient = widget.DefaultMaxDownloads;
            }

            if (!widget.CanChangeUploadSuccessBool)
            {
                currentTransfer.UploadSuccess = widget.DefaultUploadSuccess;
                upload.UploadSuccess = widget.DefaultUploadSuccess != 0;
            }

            if (!widget.CanChangeUploadFailureBool)
            {
                currentTransfer.UploadFailure = widget.DefaultUploadFailure;
                upload.UploadFailure = widget.DefaultUploadFailure != 0;
            }

            if (!widget.CanChangeDownloadNoticeBool)
            {
                currentTransfer.DownloadNotice = widget.DefaultDownloadNotice;
                upload.DownloadNotice = widget.DefaultDownloadNotice;
            }

            currentTransfer.DownloadAuthenticationMode = widget.DownloadAuthenticationMode;
            upload.AuthenticationMode = widget.DownloadAuthenticationMode;
        }

        /// <summary>
        /// Builds the view model in three steps: a map from file guid to file name for every file
        /// in the transfer, then the transfer's own settings through LoadFrom, then the widget for
        /// the view.
        /// </summary>
        private WidgetUpload GetUploadedFiles(Widget widget, FilesTransfer filesTransfer)
        {
            var upload = new WidgetUpload(contextData);
            filesTransfer.GetAllFiles().ForEach(file => upload.Files.Add(file.Guid, file.FileName));

            upload.LoadFrom(filesTransfer);
            upload.Widget = widget;

            return upload;
        }


        /// <summary>
        /// Inserts a placeholder email first, then a default transfer that points to it with the
        /// widget's agent and no download authentication. Only after that is the session cookie
        /// written, because the session is created from the inserted transfer. UpdateSenderEmail
        /// later replaces or fills in the placeholder when the visitor sends.
        /// </summary>
        private FilesTransfer CreateNewSessionWithEmptyEmailAndFilesTransfer(string company, string guid,
                                                                             Widget widget)
        {
            var dp = CodataProviderForUi.GetCompanyProvider(company);
            var email = dp.EmailProvider.Create("WidgetEmail", "WidgetEmail", Types.EntityType.Server, -1);
            email.Insert();

            var currentTransfer = dp.FilesTransferProvider.CreateDefault(
                email.Id, widget.AgentId,
                Types.DownloadAuthenticationMode.None);
            currentTransfer.Insert();

            WidgetSession.CreateSession(company, guid, Response.Cookies, currentTransfer);

            return currentTransfer;
        }

        /// <summary>
        /// The checks run in order and the first failure wins: the widget is not Enabled, then the
        /// referer is outside the widget's domains, then the company's widget license reports
        /// over-licensing. The reason is a bracketed message key, and it is null when the widget is
        /// allowed.
        /// </summary>
        private bool IsWidgetDeniedForThisRequest(Widget widget, out string reason)
        {
            if (widget.AvailabilityState != Types.WidgetAvailabilityState.Enabled)
            {
                reason = "{WidgetDisabled}";
                return true;
            }

            if (WidgetIsNotForThisDomain(widget))
            {
                reason = "{WidgetUnavailableForDomain}";
                return true;
            }

            if (widget.Provider.ConfigProvider.GetLicenseConfig<WidgetLicense>().Properties.IsOverlicensed)
            {
                reason = "{WidgetNotLicensed}";
                return true;
            }

            reason = null;
            return false;
        }

        /// <summary>
        /// Widget.Domain holds one allowed prefix per line. The referer and each entry are
        /// lowercased, trimmed and given exactly one trailing slash, and a prefix test decides; a
        /// line of * allows any referer. An entry ending in a host name lets pages under that host
        /// through, but the added slash refuses a longer host that merely starts with the same
        /// characters. A missing referer becomes "/", which no entry containing a host matches.
        /// Errors, such as a null Domain, are logged and count as denied.
        /// </summary>
        private bool WidgetIsNotForThisDomain(Widget widget)
        {
            try
            {
                var allowedDomains = widget.Domain.Split("\n\r".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                var actualReferer = (Request.ServerVariables["HTTP_REFERER"] ?? "").ToLower().Trim().TrimEnd(@"/".ToCharArray()) + "/";

                foreach(string allowedDomain in allowedDomains)
                {
                    if (allowedDomain.Trim() == "*") return false;

                    //ensure the domain is like http://something/
                    var suffixedExpectedDomain = allowedDomain.Trim().TrimEnd(@"/".ToCharArray()).ToLower() + "/";
                    if (actualReferer.StartsWith(suffixedExpectedDomain))
                        return false;
                }

                return true;
            }
            catch (Exception e)
            {
                MftContext.ForWebUi.UnexpectedErrorIn("Widget.WidgetIsNotForThisDomain", e).Log();
            }

            return true;
        }

        /// <summary>
        /// When the sender's address already has an email record, the transfer is pointed at it and
        /// the placeholder email is deleted, unless the placeholder already is that record.
        /// Otherwise the placeholder itself takes the address and name, and a new enabled Recipient
        /// user is created for it and linked through UserId.
        /// </summary>
        private void UpdateSenderEmail(FilesTransfer currentTransfer, WidgetUpload upload, string company)
        {
            DataLayerProviderForUi dataLayerProviderForUi = CodataProviderForUi.GetCompanyProvider(company);

            //Sender email address and friendly name are part of the Email class
            //We need to force an update on this otherwise it will use the email determined at creation time
            string sendersEmailAddress = upload.From;
            var foundEmails = dataLayerProviderForUi.EmailProvider.GetByEmailAddress(sendersEmailAddress);
            if (foundEmails.Count > 0)
            {                
                // When several records share the address, only the first one returned is used.
                Email senderEmail = foundEmails[0];
                Email transferSenderEmail = currentTransfer.SenderEmail;
                if (senderEmail.Id != transferSenderEmail.Id)
                {
                    currentTransfer.SenderEmailId = senderEmail.Id;
                    currentTransfer.Update();
                    // The transfer is saved with the new sender before the placeholder is deleted,
                    // so it no longer refers to the placeholder when it is removed.
                    transferSenderEmail.Delete();
                }
            }
            else
            {
                Email transferSenderEmail = currentTransfer.SenderEmail;
                transferSenderEmail.EmailAddress = upload.From;
                transferSenderEmail.Alias = upload.FromName ?? "";
                transferSenderEmail.Update();

                long userId = dataLayerProviderForUi.UserProvider.Create(
                    Types.AuthenticationMode.SqlServer, 
                    sendersEmailAddress, 
                    string.Empty, 
                    Types.UserType.Recipient, 
                    Types.UserStatus.Enabled, 
                    transferSenderEmail.Id, 
                    DateTime.Now, 
                    Guid.NewGuid().ToString("N"), 
                    upload.FromName ?? string.Empty, 
                    string.Empty, 
                    string.Empty, 
                    string.Empty, 
                    Types.SecurityQuestionExtensions.Default, 
                    string.Empty, 
                    string.Empty, 
                    DateTime.Now, 
                    0, 
                    "",
                    DateTime.MinValue,
                    "",
                    string.Empty).Insert(false);

                // Insert(false) returns the new user's id, which is linked to the email and saved
                // with a second Update.
                transferSenderEmail.UserId = userId;
                transferSenderEmail.Update();
            }
        }
        #region //action filters
        /// <summary>
        /// Rejects a request whose Content-Length header parses to more than 2147483648 bytes (2
        /// GiB) before any action runs. It closes the input stream, sets status 501, closes the
        /// response and throws. A missing or unparsable header passes, because TryParse then
        /// returns false.
        /// </summary>
        protected override void Initialize(System.Web.Routing.RequestContext requestContext)
        {
            base.Initialize(requestContext);

            long contentLength = 0;
            
            var contentLengthString = Request.Headers["Content-Length"];
            if (Int64.TryParse(contentLengthString, out contentLength) && contentLength > 2147483648L)
            {
                Request.InputStream.Close();
                Response.StatusCode = 501;
                Response.Close();
                throw new Exception();
            }
        }

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
        }

        /// <summary>
        /// Wraps the whole request, Initialize included, since base.Execute runs it. An
        /// out-of-memory error is logged as such, any other exception is logged as unexpected, and
        /// both set status 500 instead of propagating.
        /// </summary>
        protected override void Execute(System.Web.Routing.RequestContext requestContext)
        {
            try
            {
                var request = requestContext.HttpContext.Request;
                var contentLength = request.ContentLength;
                base.Execute(requestContext);
            }
            catch (OutOfMemoryException ex)
            {
                MftContext.ForWebUi.OutOfMemoryIn("Widget.Execute", ex).Log();
                Response.StatusCode = 500;
            }
            catch(Exception ex)
            {
                MftContext.ForWebUi.UnexpectedErrorIn("Widget.Execute", ex).Log();
                Response.StatusCode = 500;
            }
        }

        #endregion
    }
}
