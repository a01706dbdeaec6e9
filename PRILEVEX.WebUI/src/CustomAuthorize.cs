/*
 * Authorizes MVC actions in one of two modes, chosen by the route. When the route has a company
 * value and a data-layer provider exists for it, the filter checks the user's permissions for that
 * company. While install setup is incomplete, it also limits requests to the pages the setup
 * config allows and sends everything else to the setup wizard; this mode then exits before the
 * session checks. Otherwise a session userId is required and admin sessions are rejected. Any
 * exception during these checks is logged and becomes the PageNotFound view, and every outcome is
 * expressed through filterContext.Result.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.UiDataViews;
using PRILEVEX.Logging;
using PRILEVEX.WebUI.Controllers;

namespace PRILEVEX.WebUI
{
    public class CustomAuthorize : AuthorizeAttribute
    {
        /// <summary>
        /// base.OnAuthorization runs AuthorizeCore first; when that returns false, it leaves an
        /// HttpUnauthorizedResult in filterContext.Result, which the steps below read and may
        /// replace.
        /// </summary>
        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            base.OnAuthorization(filterContext);
            try
            {
                if (filterContext.RouteData.Values["company"] != null)
                {
                    string company = filterContext.RouteData.Values["company"].ToString();
                    var provider = CodataProviderForUi.GetCompanyProvider(company);
                    if (provider != null)
                    {
                        // The || short-circuits: while setup is incomplete, CheckUserPermissions
                        // is skipped and only the wizard rule applies. Once setup is complete, the
                        // permission check runs and its changes to Result decide the outcome, and
                        // the wizard call then returns at once.
                        if (!provider.ConfigProvider.GetInstallSetupConfig().Properties.IsSetupComplete || CheckUserPermissions(filterContext, provider))
                        {
                            EnforceInstallSetupWizard(filterContext, provider);
                        }


                        // An HttpUnauthorizedResult still present here came from
                        // base.OnAuthorization and was not cleared by CheckUserPermissions, so the
                        // user is sent to Login/LogOn without a ReturnUrl.
                        if (filterContext.Result is HttpUnauthorizedResult)
                        {
                            MftContext.ForWebUi.GenericContext("Authorization Unauthorized exit").Log();
                            filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary{
                                                                                {"controller", "Login"},
                                                                                {"action", "LogOn"}
                                                                            });
                        }
                        // Company-scoped requests stop here, so the session and admin checks below
                        // apply only when there is no company route value or no provider for it.
                        return;
                    }
                }
                // If session is not exist
                var isAdmin = filterContext.RequestContext.HttpContext.Session[ControllerWithUser.AdminContext] != null &&
                              (bool) filterContext.RequestContext.HttpContext.Session[ControllerWithUser.AdminContext];
                // isAdmin casts the session value to bool, so a non-bool value throws and ends in
                // PageNotFound through the catch. On these routes a session with the admin flag
                // gets PageNotFound, while a missing userId or a failed base check leads to the
                // login redirect.
                if (filterContext.Result is HttpUnauthorizedResult ||
                    filterContext.RequestContext.HttpContext.Session["userId"] == null ||
                    isAdmin)
                {
                    MftContext.ForWebUi.GenericContext("Authorization Unauthorized").Log();
                    if (!isAdmin)
                    {
                        RedirectToLogin(filterContext);
                    }
                    else
                    {
                        filterContext.Result = new ViewResult { ViewName = "PageNotFound" };
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors such as a missing controller or action route value, an unparsable userId
                // or an empty GetByArea result end here and show PageNotFound instead of
                // propagating.
                MftContext.ForWebUi.UnexpectedErrorIn("Controller.OnAuthorization", ex).Log();
                filterContext.Result = new ViewResult { ViewName = "PageNotFound" };
            }
        }

        /// <summary>
        /// Grants access exactly when the request's principal is authenticated; a null context
        /// throws ArgumentNullException.
        /// </summary>
        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            if (httpContext == null)
            {
                throw new ArgumentNullException("httpContext");
            }

            var user = httpContext.User;
            if (!user.Identity.IsAuthenticated)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing once setup is complete or when the setup config allows the current
        /// controller/action pair; every other request is redirected to InstallSetup/Index. A
        /// missing controller or action route value throws on ToString.
        /// </summary>
        private void EnforceInstallSetupWizard(AuthorizationContext filterContext, DataLayerProviderForUi provider)
        {
            var setup = provider.ConfigProvider.GetInstallSetupConfig().Properties;
            if (setup.IsSetupComplete)
            {
                return;
            }

            if (setup.IsWebPageAllowed(
                filterContext.RouteData.Values["controller"].ToString(),
                filterContext.RouteData.Values["action"].ToString())) return;

            filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary{
                                                                                {"controller", "InstallSetup"},
                                                                                {"action", "Index"}
                                                                            });
        }

        /// <summary>
        /// Returns true only for a session user whom PermissionProvider admits to the current
        /// controller and action; Result is then left untouched. A session user without access gets
        /// PageNotFound. Without a session user, the first permission entry for the area
        /// "Controller.Action" decides: if it admits an active MftWorker, Result is cleared to null
        /// so the request proceeds; otherwise the request goes to the login page.
        /// </summary>
        private bool CheckUserPermissions(AuthorizationContext filterContext, DataLayerProviderForUi provider)
        {
            bool userIsLoggedIn = false;
            string actionName = filterContext.ActionDescriptor.ActionName;
            string controllerName = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName;

            if (filterContext.RequestContext.HttpContext.Session["userId"] != null)
            {
                // Convert.ToInt64 accepts a stored number or a numeric string; any other value
                // throws.
                long userId = Convert.ToInt64(filterContext.RequestContext.HttpContext.Session["userId"]);
                var user = provider.UserProvider.GetById(userId);

                if (!provider.PermissionProvider.UserCanAccess(user, controllerName, actionName))
                {
                    filterContext.Result = new ViewResult { ViewName = "PageNotFound" };
                }
                else
                {
                    userIsLoggedIn = true;
                }
            }
            else if (!provider.PermissionProvider
                                     .GetByArea(controllerName + "." + actionName)[0]
                                     .AllowsUserType(UserType.MftWorker, UserStatus.Active))
            {
                // RawUrl is trimmed of slashes and backslashes to tell the site root from a real
                // page: "/" trims to empty and gets no ReturnUrl, while "/Reports/List" is passed
                // as ReturnUrl so login can return there.
                if (filterContext.HttpContext.Request.RawUrl.Trim("/\\".ToCharArray()).Length > 0)
                {
                    filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary{
                        {"controller", "Login"},
                        {"action", "LogOn"},
                        {"ReturnUrl",filterContext.HttpContext.Request.RawUrl }
                    });
                }
                else
                {
                    filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary{
                        {"controller", "Login"},
                        {"action", "LogOn"}
                    });
                }
            }
            else
            {
                filterContext.Result = null;
            }
            return userIsLoggedIn;
        }

        /// <summary>
        /// Uses the same ReturnUrl rule as CheckUserPermissions: the raw URL is attached only when
        /// it contains more than slashes.
        /// </summary>
        private void RedirectToLogin(AuthorizationContext filterContext)
        {
            if (filterContext.HttpContext.Request.RawUrl.Trim("/\\".ToCharArray()).Length > 0)
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary{
                {"controller", "Login"},
                {"action", "LogOn"},
                {"ReturnUrl",filterContext.HttpContext.Request.RawUrl }
            });
            }
            else
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary{
                {"controller", "Login"},
                {"action", "LogOn"}
            });
            }
        }
    }
}
