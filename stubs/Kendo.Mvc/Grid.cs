// Stand-in for the grid and navigation builders of the outside Kendo.Mvc assembly (Kendo UI for ASP.NET MVC), which
// is not served: Html.Kendo().Grid<T>() and the fluent calls PRILEVEX.WebUI makes on it, rendered in plainest working form by
// GridCore.cs (an HTML table filled by an Ajax "Read" action that returns ToDataSourceResult as JSON).
namespace Kendo.Mvc
{
    public interface IHideObjectMembers
    {
    }
}

namespace Kendo.Mvc.UI
{
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Routing;
    using Kendo.Mvc.UI.Fluent;

    public static class HtmlHelperExtension
    {
        public static WidgetFactory Kendo(this HtmlHelper helper)
        {
            return new WidgetFactory(helper.ViewContext);
        }
    }

    public class WidgetFactory
    {
        readonly ViewContext context;

        public WidgetFactory(ViewContext viewContext)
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
}

namespace Kendo.Mvc.UI.Fluent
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
            grid = new GridSettings { Context = viewContext, Fields = new[] { "page", "pageSize", "sort" } };
        }

        public GridBuilder<T> Name(string name) { grid.Name = name; return this; }
        public GridBuilder<T> Columns(Action<GridColumnFactory<T>> configurator) { configurator(new GridColumnFactory<T>(grid)); return this; }
        public GridBuilder<T> Events(Action<GridEventBuilder> configurator) { configurator(new GridEventBuilder(grid)); return this; }
        public GridBuilder<T> Pageable(Action<PageableBuilder> configurator) { configurator(new PageableBuilder(grid)); return this; }
        public GridBuilder<T> DataSource(Action<DataSourceBuilder<T>> configurator) { configurator(new DataSourceBuilder<T>(grid)); return this; }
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

    public class GridEventBuilder
    {
        readonly GridSettings grid;
        internal GridEventBuilder(GridSettings grid) { this.grid = grid; }

        public GridEventBuilder DataBound(string handler) { grid.Events["dataBound"] = handler; return this; }
    }

    public class PageableBuilder
    {
        readonly GridSettings grid;
        internal PageableBuilder(GridSettings grid) { this.grid = grid; }

        // the first size is the grid's page size
        public PageableBuilder PageSizes(int[] pageSizes) { grid.PageSize = pageSizes[0]; return this; }
    }

    public class DataSourceBuilder<T> where T : class
    {
        readonly GridSettings grid;
        internal DataSourceBuilder(GridSettings grid) { this.grid = grid; }

        public AjaxDataSourceBuilder<T> Ajax() { return new AjaxDataSourceBuilder<T>(grid); }
    }

    public class AjaxDataSourceBuilder<T> where T : class
    {
        readonly GridSettings grid;
        internal AjaxDataSourceBuilder(GridSettings grid) { this.grid = grid; }

        public AjaxDataSourceBuilder<T> Read(string actionName, string controllerName, object routeValues) { grid.SetUrl(actionName, controllerName, routeValues); return this; }
    }

    public class GridToolBarCustomCommandBuilder<T> where T : class
    {
        readonly IDictionary<string, object> htmlAttributes = new System.Web.Routing.RouteValueDictionary();

        public IDictionary<string, object> Attributes { get { return htmlAttributes; } }
        public GridToolBarCustomCommandBuilder<T> HtmlAttributes(object attributes) { GridSettings.Merge(htmlAttributes, attributes); return this; }
    }

    public class NavigationItemBuilder<TItem, TBuilder> : IHideObjectMembers
        where TItem : NavigationItem<TItem> where TBuilder : NavigationItemBuilder<TItem, TBuilder>
    {
        readonly TItem item;
        public NavigationItemBuilder(TItem item) { this.item = item; }

        public TBuilder HtmlAttributes(object attributes) { GridSettings.Merge(item.HtmlAttributes, attributes); return (TBuilder)this; }
    }
}
