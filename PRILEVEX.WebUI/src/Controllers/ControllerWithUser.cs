/*
 * Base MVC controller that, before any action runs, builds a per-request ContextData from the
 * session and route, then fills ViewData with the current user's permission flags. Every public
 * property reads that context, so Initialize must complete before Company, Provider, CurrentUser
 * or CurrentEmail are used. Derived controllers get helpers for route redirects, exception-guarded
 * actions, and JSON payloads whose isError field tells the client script to either show a rendered
 * partial view or use a redirectUrl/postUrl. Further helpers return sorted transfer and contact
 * lists for the signed-in user. OnResultExecuting adds company, domain and login state to ViewData
 * for every result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.Util;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using PRILEVEX.UiDataViews;
using PRILEVEX.Util;

namespace PRILEVEX.WebUI.Controllers {

    /// <summary>
    /// Request validation is switched off for every action of derived controllers, so posted values
    /// containing markup are not rejected by ASP.NET.
    /// </summary>
    [ValidateInput(false)]
    public class ControllerWithUser : MftControllerBase {
        /// <summary>
        /// Session key whose boxed bool value chooses the admin context in LoadCurrentUserDetails.
        /// </summary>
        internal static readonly string AdminContext = "isAdminContext";

        /// <summary>
        /// Static, so one provider instance is shared by all controller instances and requests.
        /// </summary>
        protected static CodataProvider CodataProvider = CodataProvider.Instance;

        /// <summary>
        /// Assigned once per request in LoadCurrentUserDetails; it stays null until Initialize has
        /// run.
        /// </summary>
        protected ContextData contextData;

        /// <summary>
        /// Order matters: the base call makes Request, Session and RouteData available, and user
        /// details must load before permissions because permissions read Provider and CurrentUser
        /// from contextData.
        /// </summary>
        protected override void Initialize(RequestContext requestContext) {
            base.Initialize(requestContext);
            Logger.D("Request.RawUrl:" + Request.RawUrl);
            LoadCurrentUserDetails();
            LoadCurrentUserPermissions();
            InitializeDebuggingCode();
        }

        private void LoadCurrentUserPermissions() 
        {
            // When the context carries no provider, no permission flags are written at all.
            if (Provider != null) {
                var permissions = Provider.PermissionProvider.GetAll();
                // Every area the provider knows gets one ViewData flag; CurrentUser may be null
                // for anonymous visitors and is passed through as is.
                permissions.ForEach(permission =>
                    ViewData.Permissions().Set(new PermissionArea(permission.Area), 
                        Provider.PermissionProvider.UserCanAccess(CurrentUser, permission.Area)));
            }
        }

        private void InitializeDebuggingCode() {
        }

        private void LoadCurrentUserDetails() {
            // The session value must be a boxed bool when present; unboxing any other type throws
            // InvalidCastException here.
            bool isAdmin = Session[AdminContext] != null && (bool)Session[AdminContext] == true;
            if (isAdmin) {
                contextData = ContextData.CreateAdminContext();
                // Admin ids are stored as int and user ids as long; either is converted, not unboxed.
                contextData.CurrentMftAdmin = Session["userId"] != null ? CodataProvider.CUserProvider.GetById(Convert.ToInt32(Session["userId"])) : null;
            } else {
                // Non-admin requests take the company from session or route and the domain from
                // the request URL.
                contextData = new ContextData(GetCompany(), Request.Url.NiceDomain());
                // A user is loaded only when the session id converts to a positive long; 0 or a
                // negative id leaves CurrentUser null.
                contextData.CurrentUser = Session["userId"] != null && Convert.ToInt64(Session["userId"]) > 0 ? Provider.UserProvider.GetById(Convert.ToInt64(Session["userId"])) : null;
                contextData.CurrentEmail = contextData.CurrentUser != null ? contextData.CurrentUser.DefaultEmail : null;
            }

        }

        protected ControllerWithUser() {
        }

        public string Company {
            get { return contextData.Company; }
        }

        public string Domain {
            get { return contextData.Domain; }
        }

        public DataLayerProviderForUi Provider {
            get { return contextData.Provider; }
        }

        public User CurrentUser {
            get { return contextData.CurrentUser; }
        }

        public Email CurrentEmail {
            get { return contextData.CurrentEmail; }
        }


        

        public string ControllerName {
            get {
                // RouteValueDictionary keys are case-insensitive, so this finds the usual
                // lowercase "controller" value.
                return (string)RouteData.Values["Controller"];
            }
        }

        /// <summary>
        /// The session value wins over the route value; with neither, the result is an empty
        /// string, and whitespace is trimmed, so " x " becomes "x".
        /// </summary>
        private String GetCompany() {
            string company = "";
            if (Session["company"] != null) {
                company = Session["company"].ToString();
            } else if (RouteData.Values["company"] != null) {
                company = RouteData.Values["company"].ToString();
            }
            return company.Trim();
        }

        /// <summary>
        /// Sets IsLoginLayout before returning the base view, so anonymous visitors see the
        /// not-found page with the login layout.
        /// </summary>
        protected ActionResult PageNotFoundView {
            get {
                ViewBag.IsLoginLayout = CurrentUser == null;
                return base.PageNotFoundView;
            }
        }

        protected ActionResult Code404 {
            get { return PageNotFoundView; }
        }


        protected bool CurrentUserCan(PermissionArea area) {
            // Anonymous visitors are checked as a freshly created user of type Stranger, so they
            // get only stranger rights.
            User user = CurrentUser ?? Provider.UserProvider.Create().SetType(UserType.Stranger);
            return user.CanAccess(area);
        }


        /// <summary>
        /// Writes flags only for the given areas; an empty argument list writes none.
        /// </summary>
        protected void LoadPermission(params PermissionArea[] area) {
            area.ForEach(ar => {
                ViewData.Permissions().Set(ar, Provider.PermissionProvider.UserCanAccess(CurrentUser, ar));
            });
        }

        /// <summary>
        /// Builds the area key from the concrete class name, so "FilesController" with action
        /// "Index" and section "Top" checks "Files.Index.Top"; only the first permission returned
        /// for that key is used.
        /// </summary>
        private bool CurrentUserCan(String action, String section) {
            string controller = GetType().Name;
            if (!controller.EndsWith("Controller")) {
                return false;
            }
            String controllerWithoutSuffix = controller.Substring(0, controller.Length - "Controller".Length);
            MftContext.GenericContext("Checking section permissions").Log();

            // Anonymous visitors are matched as Stranger with status None.
            if (contextData.CurrentUser == null) {
                return Provider.PermissionProvider.GetByArea(controllerWithoutSuffix + "." + action + "." + section)[0].AllowsUserType(UserType.Stranger , UserStatus.None);
            }
            else {
                return Provider.PermissionProvider.GetByArea(controllerWithoutSuffix + "." + action + "." + section)[0].AllowsUser(CurrentUser);
            }

        }


        /// <summary>
        /// Walks the current call stack from the innermost frame outward and returns the name of
        /// the first public method whose return type is named ActionResult, or null when none is
        /// found.
        /// </summary>
        private string GetActionOrNull(string longControllerString) {
            String action = null;
            var stackTrace = new StackTrace();
            StackFrame[] stackFrames = stackTrace.GetFrames();
            foreach (StackFrame t in stackFrames) {
                Type type = t.GetMethod().DeclaringType;
                // Frames whose method has no declaring type are skipped.
                bool isClosure = type == null;
                try {
                    if (!isClosure && type.Name != null) {
                        // The cast throws for frames that are constructors; the catch below logs
                        // it and the walk goes on to the next frame.
                        if (((System.Reflection.MethodInfo)t.GetMethod()).ReturnType.Name.Equals("ActionResult")) {
                            if(t.GetMethod().IsPublic) {
                                action = t.GetMethod().Name;
                                // A name wrapped in angle brackets, such as "<Index>b__0", is cut
                                // to the text between '<' and '>', giving "Index".
                                if (action.StartsWith("<")) {
                                    action = action.Substring(1, action.IndexOf('>') - 1);
                                }
                                break;
                            } 
                        }
                    }
                } catch (Exception x) {
                    MftContext.GenericContext("stackframe crazy catch " + x).Log();
                }
            }
            return action;
        }

        protected RedirectToRouteResult RedirectToMftIndexRoute() {
            return RedirectToMftRoute("Index");
        }


        protected RedirectToRouteResult RedirectToMftRoute(string action) {
            // Redirects within the controller that handled the current request.
            return RedirectToMftRoute((string)RouteData.Values["Controller"], action);
        }


        protected RedirectToRouteResult RedirectToMftRoute(string controller, string action) {
            return new RedirectToRouteResult(new RouteValueDictionary { { "action", action }, { "controller", controller } });
        }


        /// <summary>
        /// Adds id and step as route values, so the target route must define or accept them.
        /// </summary>
        protected RedirectToRouteResult RedirectToMftRoute(string controller, string action, long id, int step) {
            return new RedirectToRouteResult(new RouteValueDictionary { { "action", action }, { "controller", controller }, { "id", id }, { "step", step } });
        }


        protected RedirectToRouteResult RedirectToMftRoute(string action, long id) {
            // Delegates to the long-id overload, which turns the id into a string.
            return RedirectToMftRoute(ControllerName, action, id);
        }


        protected RedirectToRouteResult RedirectToMftRoute(string action, long id, string customFieldName, string customFieldData) {
            // If customFieldName is "action", "controller" or "id", the collection initializer
            // adds a duplicate key and throws ArgumentException.
            return new RedirectToRouteResult(new RouteValueDictionary { { "action", action }, { "controller", ControllerName }, { "id", id }, { customFieldName, customFieldData } });
        }


        protected RedirectToRouteResult RedirectToMftRoute(string controller, string action, long id) {
            return RedirectToMftRoute(controller, action, id.ToString());
        }


        protected RedirectToRouteResult RedirectToMftRoute(string controller, string action, string id) {
            return new RedirectToRouteResult(new RouteValueDictionary { { "action", action }, { "controller", controller }, { "id", id } });
        }


        /// <summary>
        /// creates the url for Redirecting...
        /// </summary>
        /// <param name="controller">the name of the controller to redirect to</param>
        /// <param name="action">the name of the action to redirect to (optional)</param>
        /// <param name="id">the url paraneter 'id' if exists</param>
        protected string CreateUrl(string controller, string action = null, string id = null) {
            // Domain is joined directly to the controller name; for "Files", "View", "7" this
            // gives Domain + "Files/View/7", and id is dropped when action is null.
            return Domain + controller + (action == null ? "" : "/" + action + (id == null ? "" : "/" + id));
        }

        /// <summary>
        /// Runs the delegate; on any exception it reports the controller and action names and
        /// returns failResult, or the not-found view when none is given.
        /// </summary>
        protected ActionResult SafeAction(Func<ActionResult> action, ActionResult failResult = null) {
            try {
                return action();

            } catch (Exception exc) {
                try {
                    String controller = this.GetType().Name;
                    String actionStr = null;
                    if (controller.EndsWith("Controller")) {
                        // The action name comes from the call stack, so it is the first public
                        // ActionResult method above this call.
                        actionStr = GetActionOrNull(controller);
                    } else {
                        controller = null; // it seems we are not in a controller class
                    }
                    MftContext.ForWebUi.UnexpectedErrorInAction(actionStr ?? "[unknown]", controller ?? "[unknown]", exc).ToException();
                } catch (Exception) {
                    // If anything in the reporting step throws, the original exception is logged
                    // with an unknown action instead, and the fail result is still returned.
                    MftContext.ForWebUi.UnexpectedErrorInAction("[unknown]", exc).Log(Severity.Error);
                }
                return failResult ?? PageNotFoundView;
            }
        }


        /// <summary>
        /// Renders a partial view as a string with the current viewdata
        /// </summary>
        protected ActionResult AjaxGenericMessage(string title, string message, bool enableHtmlTags = false, bool hasLink = false, string linkController = null, string linkAction = null,
            string linkCaption = null) {
            // A blank or whitespace title is replaced by "Title"; the other fields pass through
            // unchanged.
            var viewData = new {
                Title = string.IsNullOrWhiteSpace(title) ? "Title" : title,
                Message = message,
                EnableHtmlTags = enableHtmlTags,
                HasLink = hasLink,
                LinkController = linkController,
                LinkAction = linkAction,
                LinkCaption = linkCaption
            }.ToExpando();
            // The partial view receives the converted object as its model.
            return AjaxResult("GenericMessageNoLayout", viewData);
        }


        /// <summary>
        /// Renders a partial view as a string with the current viewdata
        /// </summary>
        protected ActionResult AjaxDoneMessage(string doneMessage, string details = null) {
            // Details may be null; the view gets it unchanged.
            var viewData = new {
                DoneMessage = doneMessage,
                Details = details
            }.ToExpando();
            return AjaxResult("DoneMessage", viewData);
        }


        /// <summary>
        /// Renders a partial view as a string with the current viewdata
        /// </summary>
        protected ActionResult AjaxResult<T>(string view, T viewData, Boolean doAjaxReload = false, String ajaxErrorMessage = null, String ajaxDoneMessage = null) {
            // Calls with a typed viewData bind to this generic overload rather than the object
            // one, since inferring T gives an exact match; the partial view is rendered to a
            // string before serialization.
            return new JsonWrapResult {
                Data = new {
                    isError = false,//the isError determines if an error wiil be rendered instead of the partial view
                    viewData = this.RenderPartialView(view, viewData),
                    doAjaxReload = doAjaxReload,
                    ajaxErrorMessage = ajaxErrorMessage,
                    ajaxDoneMessage = ajaxDoneMessage
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                ContentType = "text/plain"
            };
        }

        
        /// <summary>
        /// Same payload as the generic overload but wrapped in a plain JsonResult; viewData may be
        /// null.
        /// </summary>
        protected ActionResult AjaxResult(string view, object viewData = null, Boolean doAjaxReload = false, String ajaxErrorMessage = null, String ajaxDoneMessage = null) {
            return new JsonResult {
                Data = new {
                    isError = false,
                    viewData = this.RenderPartialView(view, viewData),
                    doAjaxReload = doAjaxReload,
                    ajaxErrorMessage = ajaxErrorMessage,
                    ajaxDoneMessage = ajaxDoneMessage
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                ContentType = "text/plain"
            };
        }

        /// <summary>
        /// Sends flags and messages with no rendered view, for example to trigger a reload or show
        /// a message only.
        /// </summary>
        protected ActionResult AjaxResultEmpty(Boolean isAjaxReload = false, String ajaxErrorMessage = null, String ajaxDoneMessage = null) {
            return new JsonResult {
                Data = new {
                    isError = false,
                    viewData = "",
                    doAjaxReload = isAjaxReload,
                    ajaxErrorMessage = ajaxErrorMessage,
                    ajaxDoneMessage = ajaxDoneMessage
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                ContentType = "text/plain"
            };
        }


        /// <summary>
        /// when ajax calls return this result the javasctipt on the client will redirect to the url...
        /// </summary>
        protected ActionResult AjaxRedirectResult(string redirectUrl) {
            // isError is true here so the client script takes redirectUrl instead of rendering
            // viewData.
            return new JsonResult {
                Data = new {
                    isError = true,
                    redirectUrl = redirectUrl
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                ContentType = "text/plain"
            };
        }


        /// <summary>
        /// when ajax calls return this result the javasctipt on the client will redirect to the url...
        /// </summary>
        protected ActionResult AjaxGetResult(string url) {
            // Uses the postUrl field rather than redirectUrl, so the client script must handle
            // both keys.
            return new JsonResult {
                Data = new {
                    isError = true,
                    postUrl = url,
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                ContentType = "text/plain"
            };

        }


        /// <summary>
        /// this method closes AJAX modal dialogs
        /// </summary>
        protected ActionResult AjaxCloseModalResult() {
            // The empty redirectUrl is what distinguishes this payload from AjaxRedirectResult.
            return new JsonResult {
                Data = new {
                    isError = true,
                    redirectUrl = ""
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                ContentType = "text/plain"
            };
        }
        
        /// <summary>
        /// Anonymous visitors get an empty list; compliance officers see every inbox, others only
        /// their own email's inbox.
        /// </summary>
        public List<FilesTransferView> GetUnreadTransfers(string term = null) {
            if (CurrentUser == null) {
                return new List<FilesTransferView>();
            }

            List<FilesTransferView> inbox;

            if (CurrentUser.Type.IsEqualTo(UserType.ComplianceOfficer)) {
                inbox = Provider.FilesTransferViewProvider.GetInboxForEveryone(term).OrderByDescending(ft => ft.Received).ToList();
            } else {
                inbox = Provider.FilesTransferViewProvider.GetInboxFor(CurrentEmail, term).OrderByDescending(ft => ft.Received).ToList();
            }
            // Where keeps the newest-first order set above, so the result is unread items sorted
            // by Received descending.
            inbox = inbox.Where(t => t.IsUnread).ToList();
            return inbox;

        }




        /// <summary>
        /// Callers need a signed-in user, because CurrentUser is dereferenced without a null check.
        /// </summary>
        protected List<FilesTransferView> GetOutboxTransfers(string term = null) {
            List<FilesTransferView> outbox;

			if (CurrentUser.Type.IsEqualTo(UserType.ComplianceOfficer))
			{
				outbox = Provider.FilesTransferViewProvider.GetOutboxForComplianceOfficer(term)
				.OrderByDescending(ft => ft.Received).ToList();
			} else {
				outbox = Provider.FilesTransferViewProvider.GetOutboxFor(CurrentEmail, term)
				.OrderByDescending(ft => ft.Received).ToList();
			}

            return outbox;
        }


        protected List<FilesTransferView> GetDeletedTransfers(string term = null) {
            // No user or email is passed, so the list depends only on the search term.
            return Provider.FilesTransferViewProvider.GetAllDeleted(term).OrderByDescending(ft => ft.Received).ToList();
        }


        protected List<FilesTransferView> GetDraftTransfers(string term = null) {
            return Provider.FilesTransferViewProvider.GetComposingFor(CurrentEmail, term).OrderByDescending(ft => ft.Received).ToList();
        }

        /// <summary>
        /// Same query as GetDraftTransfers, narrowed to unread drafts while keeping the
        /// newest-first order.
        /// </summary>
        protected List<FilesTransferView> GetUnreadDrafts(string term = null) {
            List<FilesTransferView> drafts = Provider.FilesTransferViewProvider.GetComposingFor(CurrentEmail, term).OrderByDescending(ft => ft.Received).ToList();
            drafts = drafts.Where(t => t.IsUnread).ToList();
            return drafts;
        }


        /// <summary>
        /// Contacts whose user type counts as an invitation are left out; GetContactInvitations
        /// returns those.
        /// </summary>
        protected List<ContactListingView> GetContacts() {
            return Provider
                .ContactListingViewProvider
                .GetContactsByUserIdWithCommunication(CurrentUser)
                .Where(contact => !contact.UserType.IsInvitation()).ToList();
        }

        protected List<ContactListingView> GetContactInvitations() {
            var invitations = Provider.ContactListingViewProvider.GetInvitationsByUserId(CurrentUser);
            // Every contact with status Entre is appended, whichever user it belongs to, and
            // entries already in the invitation list are not removed, so duplicates can occur.
            var entraneteInvitations = Provider.ContactListingViewProvider.GetAllContacts().Where(c => c.UserStatus == UserStatus.Entre).ToList();
            // AddRange changes the list object returned by the provider rather than a copy made
            // here.
            invitations.AddRange(entraneteInvitations);
            return invitations;
        }

        protected override void OnResultExecuting(ResultExecutingContext filterContext) {
            // Values an action has already put in ViewData are kept; only missing ones are filled.
            ViewData["company"] = ViewData["company"] ?? Company;
            ViewData["domain"] = ViewData["domain"] ?? Request.Url.NiceDomain();
            // Login state depends only on the session key being present, so an admin session with
            // a userId also counts as logged in.
            ViewData["isUserLoggedIn"] = (Session["userId"] != null) ? true : false;

            try {
                // Both count dictionaries start empty for every result; the catch reports any
                // failure while setting them up.
                ViewBag.BoxCounts = new Dictionary<UiBox, int>();
                ViewBag.UserCounts = new Dictionary<UiUserCount, int>();
                var user = CurrentUser;
            } catch (Exception readingUiCounts) {
                MftContext.ForWebUi.GenericContext("Error computing UI counts ", readingUiCounts).ToException();
            }

            // The base handler runs last, after ViewData and ViewBag are filled.
            base.OnResultExecuting(filterContext);
        }
    }
}
