/*
 * Authorizes portal actions by requiring both a session userId and a true admin flag in the
 * session. Requests without a userId are redirected to MftLogin/Index. Requests that have a userId
 * but lack the admin flag, or that failed the base authentication check, get the PageNotFound
 * view. Exceptions, such as a non-bool admin flag value, are logged and also yield PageNotFound.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using PRILEVEX.Logging;
using PRILEVEX.WebUI.Controllers;

namespace PRILEVEX.WebUI
{
    public class CustomAuthorizePortal : AuthorizeAttribute
    {
        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            base.OnAuthorization(filterContext);
            try
            {

                // If session is not exist
                var isAdmin = filterContext.RequestContext.HttpContext.Session[ControllerWithUser.AdminContext] != null &&
                              (bool)filterContext.RequestContext.HttpContext.Session[ControllerWithUser.AdminContext];
                // Unlike CustomAuthorize, this filter requires the admin flag instead of rejecting
                // it; the userId check alone chooses between the login redirect and PageNotFound.
                if (filterContext.Result is HttpUnauthorizedResult ||
                    filterContext.RequestContext.HttpContext.Session["userId"] == null ||
                    !isAdmin)
                {
                    if (filterContext.RequestContext.HttpContext.Session["userId"] == null)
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
                MftContext.ForWebUi.UnexpectedErrorIn("Controller.OnAuthorization",ex).Log();
                filterContext.Result = new ViewResult { ViewName = "PageNotFound" };
            }
        }
        /// <summary>
        /// Portal logins go to MftLogin/Index and never carry a ReturnUrl.
        /// </summary>
        private void RedirectToLogin(AuthorizationContext filterContext)
        {
            filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary{
                {"controller", "MftLogin"},
                {"action", "Index"}
            });


        }
    }

}
