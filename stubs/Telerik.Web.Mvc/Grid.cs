// Stand-in for the grid and navigation builders of the outside Telerik.Web.Mvc assembly (Telerik Extensions for
// ASP.NET MVC), which is not served: Html.Telerik().Grid<T>() and the fluent calls PRILEVEX.WebUI makes on it, rendered in
// plainest working form by GridCore.cs (an HTML table filled by the Ajax "Select" action of a [GridAction]).
// Client events name global JavaScript functions, called with the table as "this".
namespace Telerik.Web.Mvc.UI
{
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Routing;
    using GridStandIn;
    using Telerik.Web.Mvc.UI.Fluent;

    public static class HtmlHelperExtension
    {
        public static ViewComponentFactory Telerik(this HtmlHelper helper)
        {
            return new ViewComponentFactory(helper.ViewContext);
        }
    }

    public class ViewComponentFactory
    {
        readonly ViewContext context;

        public ViewComponentFactory(ViewContext viewContext)
        {
            context = viewContext;
        }

        public GridBuilder<T> Grid<T>() where T : class
        {
            return new GridBuilder<T>(context);
        }
    }

    public abstract class NavigationItem<TItem> where TItem : NavigationItem<TItem>
    {
        readonly IDictionary<string, object> htmlAttributes = new RouteValueDictionary();

        public IDictionary<string, object> HtmlAttributes { get { return htmlAttributes; } }
    }

    public class NavigationItemBuilder<TItem, TBuilder> : IHideObjectMembers
        where TItem : NavigationItem<TItem> where TBuilder : NavigationItemBuilder<TItem, TBuilder>
    {
        readonly TItem item;
        public NavigationItemBuilder(TItem item) { this.item = item; }

        public TBuilder HtmlAttributes(object attributes) { GridSettings.Merge(item.HtmlAttributes, attributes); return (TBuilder)this; }
    }
}

namespace Telerik.Web.Mvc.UI.Fluent
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Mvc;
    using GridStandIn;

    public class GridBuilder<T> : IHtmlString where T : class
    {
        readonly GridSettings grid;

        public GridBuilder(ViewContext viewContext)
        {
            grid = new GridSettings { Context = viewContext, Fields = new[] { "page", "size", "orderBy" } };
        }

        public GridBuilder<T> Name(string name) { grid.Name = name; return this; }
        public GridBuilder<T> Localizable(string culture) { grid.Culture = culture; return this; }
        public GridBuilder<T> Columns(Action<GridColumnFactory<T>> configurator) { configurator(new GridColumnFactory<T>(grid)); return this; }
        public GridBuilder<T> DataKeys(Action<GridDataKeyFactory<T>> configurator) { configurator(new GridDataKeyFactory<T>(grid)); return this; }
        public GridBuilder<T> ClientEvents(Action<GridClientEventsBuilder> configurator) { configurator(new GridClientEventsBuilder(grid)); return this; }
        public GridBuilder<T> Pageable(Action<GridPagerSettingsBuilder> configurator) { configurator(new GridPagerSettingsBuilder(grid)); return this; }
        public GridBuilder<T> DataBinding(Action<GridDataBindingConfigurationBuilder> configurator) { configurator(new GridDataBindingConfigurationBuilder(grid)); return this; }
        public GridBuilder<T> TableHtmlAttributes(object attributes) { GridSettings.Merge(grid.TableAttributes, attributes); return this; }
        public GridBuilder<T> Sortable() { grid.Sortable = true; return this; }
        public string ToHtmlString() { return grid.ToHtml(); }
        public override string ToString() { return ToHtmlString(); }
    }

    public class GridColumnFactory<T> where T : class
    {
        readonly GridSettings grid;
        internal GridColumnFactory(GridSettings grid) { this.grid = grid; }

        public GridBoundColumnBuilder<T> Bound<TValue>(Expression<Func<T, TValue>> expression)
        {
            var column = new GridColumn { Member = ExpressionHelper.GetExpressionText(expression) };
            grid.Columns.Add(column);
            return new GridBoundColumnBuilder<T>(column);
        }
    }

    public class GridBoundColumnBuilder<T> where T : class
    {
        readonly GridColumn column;
        internal GridBoundColumnBuilder(GridColumn column) { this.column = column; }

        public GridBoundColumnBuilder<T> HtmlAttributes(object attributes) { GridSettings.Merge(column.Attributes, attributes); return this; }
        public GridBoundColumnBuilder<T> HtmlAttributes(IDictionary<string, object> attributes) { GridSettings.Merge(column.Attributes, attributes); return this; }
    }

    // a key that is a property (path) of the row marks each drawn row with data-key
    public class GridDataKeyFactory<T> where T : class
    {
        readonly GridSettings grid;
        internal GridDataKeyFactory(GridSettings grid) { this.grid = grid; }

        public GridDataKeyFactory<T> Add<TValue>(Expression<Func<T, TValue>> expression) { grid.Key = ExpressionHelper.GetExpressionText(expression); return this; }
    }

    public class GridClientEventsBuilder
    {
        readonly GridSettings grid;
        internal GridClientEventsBuilder(GridSettings grid) { this.grid = grid; }

        public GridClientEventsBuilder OnLoad(string handler) { grid.Events["load"] = handler; return this; }
        public GridClientEventsBuilder OnDataBound(string handler) { grid.Events["dataBound"] = handler; return this; }
        public GridClientEventsBuilder OnComplete(string handler) { grid.Events["complete"] = handler; return this; }
        public GridClientEventsBuilder OnError(string handler) { grid.Events["error"] = handler; return this; }
    }

    public class GridPagerSettingsBuilder
    {
        readonly GridSettings grid;
        internal GridPagerSettingsBuilder(GridSettings grid) { this.grid = grid; }

        public GridPagerSettingsBuilder PageSize(int pageSize) { grid.PageSize = pageSize; return this; }
    }

    public class GridDataBindingConfigurationBuilder
    {
        readonly GridSettings grid;
        internal GridDataBindingConfigurationBuilder(GridSettings grid) { this.grid = grid; }

        public GridAjaxBindingSettingsBuilder Ajax() { return new GridAjaxBindingSettingsBuilder(grid); }
    }

    public class GridAjaxBindingSettingsBuilder
    {
        readonly GridSettings grid;
        internal GridAjaxBindingSettingsBuilder(GridSettings grid) { this.grid = grid; }

        public GridAjaxBindingSettingsBuilder Select(string actionName, string controllerName, object routeValues) { grid.SetUrl(actionName, controllerName, routeValues); return this; }
    }

    public class GridToolBarCustomCommandBuilder<T> where T : class
    {
        readonly IDictionary<string, object> htmlAttributes = new System.Web.Routing.RouteValueDictionary();

        public IDictionary<string, object> Attributes { get { return htmlAttributes; } }
        public GridToolBarCustomCommandBuilder<T> HtmlAttributes(object attributes) { GridSettings.Merge(htmlAttributes, attributes); return this; }
    }
}
