using System;
using PRILEVEX.Localization;
using ObdeRen.LoggingAndExceptions;
using System.Web.Mvc;
using System.Web.Routing;

namespace PRILEVEX.WebUI.Controllers
{
    public class MftControllerBase : Controller
    {
        protected override void OnException(ExceptionContext filterContext)
        {
            base.OnException(filterContext);

            // Show error page to end-user. This is important; otherwise, the
            // exception will be sent to Application_Error in Global.asax.cs,
            // which shows an error GIF, which should *never* be seen by any
            // end-user.
            TryDo(() =>
            {
                // These are set before anything is logged, so the not-found page is still returned
                // if building the log message throws and TryDo swallows that.
                filterContext.ExceptionHandled = true;
                filterContext.Result = PageNotFoundView;

                // if something goes wrong when getting the controller name, is
                // not a reason to mask the original problem, so we swallow it.
                // Similarly, null the entire log, since if this data is broken,
                // code maintenance is required and using defaults will not
                // cause a problem
                string controllerName = TryGetString(
                              () => ControllerName(filterContext));// don't save
                // stacks

                string action = TryGetString(() =>
                                            ActionName(filterContext));
                // again, don't save stack tracees

                Logger.E("Unexpected exception in controller " + controllerName
                       + ", action " + action + " with message "
                       + filterContext.Exception + ", and stack trace " +
                         filterContext.Exception.StackTrace,
                     filterContext.Exception, false);
            });
        }

        /// <summary>Return an ActionResult containing the PageNotFound view;
        /// never a partialview.</summary>
        protected ActionResult PageNotFoundView { get { return View("PageNotFound"); } }


        private static string ControllerName(ExceptionContext filterContext)
        {
            // This is the runtime type, so a derived controller reports its own class name.
            return filterContext.Controller.GetType().Name;
        }

        private static string ActionName(ExceptionContext filterContext)
        {
            // A route without an "action" value throws here; the caller's TryGetString absorbs it.
            return /* This *is* the documented way to get action name */
                       filterContext.RequestContext.RouteData.Values["action"].ToString();
        }


        private static string TryGetString(Func<string> action, bool logException = false)
        {
            // A failed or null lookup becomes an empty string, so the log message can still be
            // concatenated.
            return TryGet(action) ?? "";
        }

        protected static T TryGet<T>(Func<T> action, bool logException = false)
        {
            try
            {
                return action();
            }
            catch (Exception ex)
            {
                // Failures are logged only when asked for; by default they are silent.
                if (logException)
                    Logger.E("TryGet failed", ex, true);
            }
            // Any exception yields default(T), which is null for references and zero for numbers.
            // Callers cannot tell a failure from a real default value.
            return default(T);
        }

        protected static void TryDo(Action action, bool logException = false)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                if (logException)
                    Logger.E("TryDo failed", ex, true);
            }
        }

        protected override void Execute(RequestContext requestContext)
        {
            base.Execute(requestContext);
        }

        protected ILocalization Localization
        {
            // The culture is read from the current thread on every access, so each request gets
            // its own language.
            get { return LocalizationFactory<ILocalization>.GetLocalization(LanguageUtil.FromCultureString(System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.CultureName)); }
        }
    }
}
