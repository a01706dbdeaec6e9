/*
 * Extension helpers for MVC controllers and views. They render attribute strings and partial views
 * to text, build localized select lists from enum values, convert anonymous objects to expandos,
 * and read the current user and a permissions dictionary kept per ViewData. The select-list
 * helpers take display text from ILocalization.FromKey and use the enum member name as the value.
 * The permission helpers share one PermissionsDictionary cached in ViewData, so calls against the
 * same ViewData see the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Text;
using PRILEVEX.UiDataViews;
using ObdeRen.Util;
using PRILEVEX.Localization;
using System.IO;
using System.Dynamic;
using PRILEVEX.WebUI.Controllers;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;


namespace PRILEVEX.WebUI
{
    public static class Extensions
    {
        /// <summary>
        /// Formats each pair as key="value", separated by single spaces, and removes the trailing
        /// space: {id:1, name:"a"} gives id="1" name="a". An empty sequence gives an empty string,
        /// and every value must be non-null because ToString is called on it.
        /// </summary>
        public static string ToAttributeString(this IEnumerable<KeyValuePair<string, Object>> me)
        {
            var result = new StringBuilder();
            var enumerator = me.GetEnumerator();
            while (enumerator.MoveNext())
            {
                result.AppendFormat("{0}=\"{1}\" ", enumerator.Current.Key, enumerator.Current.Value.ToString());
            }
            if (result.Length > 0)
            {
                result.Remove(result.Length - 1, 1);
            }
            return result.ToString();
        }
       /// <summary>
       /// Renders a partial view to a string, using the current action's name when viewName is
       /// empty. The model is written into the controller's own ViewData and stays set after the
       /// call. If no partial view is found, viewResult.View is null and Render throws.
       /// </summary>
       public static string RenderPartialView(this ControllerBase controller, string viewName, object model)
        {
            if (string.IsNullOrEmpty(viewName))
                viewName = controller.ControllerContext.RouteData.GetRequiredString("action");

            controller.ViewData.Model = model;
            using (var sw = new StringWriter())
            {
                ViewEngineResult viewResult = ViewEngines.Engines.FindPartialView(controller.ControllerContext, viewName);
                var viewContext = new ViewContext(controller.ControllerContext, viewResult.View, controller.ViewData, controller.TempData, sw);
                viewResult.View.Render(viewContext, sw);

                return sw.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// Always returns two items, Unavailable then Available, with the one equal to widgetState
        /// selected.
        /// </summary>
        public static IEnumerable<SelectListItem> ToSelectList(this WidgetAvailabilityState widgetState, ILocalization localization)
        {
            var selection =
                new List<SelectListItem>(2)
                    {
                        new SelectListItem()
                        {
                            Selected = widgetState == WidgetAvailabilityState.Unavailable,
                            Text = localization.FromKey(WidgetAvailabilityState.Unavailable),
                            Value = WidgetAvailabilityState.Unavailable.ToString()
                        },
                        new SelectListItem()
                        {
                            Selected = widgetState == WidgetAvailabilityState.Available,
                            Text = localization.FromKey(WidgetAvailabilityState.Available),
                            Value = WidgetAvailabilityState.Available.ToString()
                        }
                    };

            return selection;
        }

        public static IEnumerable<SelectListItem> ToSelectList(this DownloadNotice downloadNotice,
            ILocalization localization)
        {
            // Produces one item per option that EnumToList yields and selects the option equal to
            // downloadNotice.
            return downloadNotice.EnumToList().Select(option => new SelectListItem()
            {
                Selected = downloadNotice == option,
                Text = localization.FromKey(option),
                Value = option.ToString()
            }).ToList();
        }

        public static List<SelectListItem> ToSelectList(this Enum @enum, ILocalization localization,
            bool isFlag = false)
        {
            var type = @enum.GetType();

            var result =
                Enum.GetValues(type)
                        .Cast<Enum>()
                        .Select(
                        item =>
                            new SelectListItem()
                            {
                                Selected = isFlag && !item.Equals(Enum.ToObject(type, 0)) ? @enum.HasFlag(item) : @enum.Equals(item),
                                Text = localization.FromKey(item),
                                Value = item.ToString()
                            })
                        .ToList();
            return result;
        }

        public static ExpandoObject ToExpando(this object anonymousObject)
        {
            // AnonymousObjectToHtmlAttributes turns underscores in property names into hyphens, so
            // new { data_id = 5 } becomes the expando key "data-id".
            var anonymousDictionary = HtmlHelper.AnonymousObjectToHtmlAttributes(anonymousObject);
            IDictionary<string, object> expando = new ExpandoObject();
            foreach (var item in anonymousDictionary)
                expando.Add(item);
            return (ExpandoObject)expando;
        }

        /// <summary>
        /// Returns the controller's user only when its status is Active or ReadOnly. In every other
        /// case, including a controller that is not a ControllerWithUser, a new empty User is
        /// returned, so views never receive null.
        /// </summary>
        public static User CurrentUser(this ViewContext viewContext)
        {
            var controller = viewContext.Controller as ControllerWithUser;
            if (controller != null)
            {
                var user = controller.CurrentUser;


                if (user != null && (user.Status == UserStatus.Active || user.Status == UserStatus.ReadOnly))
                {
                    return user;
                }
            }
            return new User();
        }

        public static bool CanAccess(this ViewContext  viewContext, PermissionArea area)
        {
            return Permissions(viewContext).CanAccess(area);
        }

        public static PermissionsDictionary Permissions(this ViewContext viewContext)
        {

            return Permissions(viewContext.ViewData);
        }

        /// <summary>
        /// Creates the dictionary on first use under "view-permissions" and returns that same
        /// instance afterwards; any other type stored under that key makes the cast throw.
        /// </summary>
        public static PermissionsDictionary Permissions(this ViewDataDictionary viewDataDictionary)
        {
            const string key = "view-permissions";
            if (!viewDataDictionary.ContainsKey(key))
            {
                viewDataDictionary[key] = new PermissionsDictionary();
            }
            return (PermissionsDictionary)viewDataDictionary[key];
        }
    }
}
