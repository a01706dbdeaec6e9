/*
 * Extension methods that give Telerik and Kendo grids one shared setup: a name, 20 rows per page,
 * Ajax loading from the given action and controller, a table CSS class and optional sorting. Both
 * versions call the client function PrepareAjaxGridForm after data binds. The Telerik version also
 * wires up error, complete and load events and applies a culture.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using PRILEVEX.DataLayer;
using Telerik.Web.Mvc.UI;
using Telerik.Web.Mvc.UI.Fluent;

namespace PRILEVEX.WebUI
{
	public static class TelerikExtensions
    {
        public static GridBuilder<T> MftGrid<T>(this GridBuilder<T> gridBuilder, string selectAction, string selectController, string culture, string classQa = null, bool sortable = true, object routeValues = null, string name = null) where T : class, IdAble
        {
            var builder = gridBuilder
                .Name(name ?? Guid.NewGuid().ToString("N"))
                .Localizable(culture)
                .DataKeys(keys => keys.Add(contact => contact.GetId()))
                .ClientEvents(events => events
                    .OnError("TelerikGridError")
                    .OnComplete("PrepareAjaxGridForm")
                    .OnDataBound("PrepareAjaxGridForm")
                    .OnLoad("PrepareAjaxGridForm"))
                .Pageable(paging => paging.PageSize(20))
                .DataBinding(dataBinding => dataBinding.Ajax().Select(selectAction, selectController, routeValues))
                .TableHtmlAttributes(new { @class = classQa ?? "" });
            // Sorting is enabled only on request, and the same builder is returned either way.
            if (sortable)
            {
                builder.Sortable();
            }
            return builder;
        }

	    public static Kendo.Mvc.UI.Fluent.GridBuilder<T> MftGrid<T>(this Kendo.Mvc.UI.Fluent.GridBuilder<T> gridBuilder, string selectAction, string selectController, string classQa = null, bool sortable = true, object routeValues = null, string name = null) where T : class, IdAble
	    {
		    var builder = gridBuilder
				    .Name(name ?? Guid.NewGuid().ToString("N"))
					.Events(events => events
						.DataBound("PrepareAjaxGridForm"))
					.Pageable(paging => paging.PageSizes(new []{20,}))
					.DataSource(dataBinding => dataBinding.Ajax().Read(selectAction, selectController, routeValues))
				    .TableHtmlAttributes(new { @class = classQa ?? "" });
		    if (sortable)
		    {
			    builder.Sortable();
		    }
		    return builder;
	    }
	}
}
