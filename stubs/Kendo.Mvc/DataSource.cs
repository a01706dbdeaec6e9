// Stand-in for the data source side of the outside Kendo.Mvc assembly (Kendo UI for ASP.NET MVC), which is not
// served: DataSourceRequest bound by [DataSourceRequest] from the grid's request fields page, pageSize, sort and
// filter, and ToDataSourceResult, which filters, sorts and pages a list by it into {Data, Total}.
namespace Kendo.Mvc.UI
{
    using System.Collections;
    using System.Web.Mvc;

    public class DataSourceRequest
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public string Sort { get; set; }
        public string Filter { get; set; }
    }

    public class DataSourceResult
    {
        public IEnumerable Data { get; set; }
        public int Total { get; set; }
    }

    public class DataSourceRequestAttribute : CustomModelBinderAttribute
    {
        public override IModelBinder GetBinder()
        {
            return new DataSourceRequestModelBinder();
        }
    }

    public class DataSourceRequestModelBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            int page, pageSize;
            int.TryParse(Get(bindingContext, "page"), out page);
            int.TryParse(Get(bindingContext, "pageSize"), out pageSize);
            return new DataSourceRequest { Page = page, PageSize = pageSize, Sort = Get(bindingContext, "sort"), Filter = Get(bindingContext, "filter") };
        }

        static string Get(ModelBindingContext bindingContext, string name)
        {
            var value = bindingContext.ValueProvider.GetValue(name);
            return value == null ? null : value.AttemptedValue;
        }
    }
}

namespace Kendo.Mvc.Extensions
{
    using System.Collections;
    using GridStandIn;
    using Kendo.Mvc.UI;

    public static class QueryableExtensions
    {
        public static DataSourceResult ToDataSourceResult(this IEnumerable enumerable, DataSourceRequest request)
        {
            int total;
            var data = GridQuery.Apply(enumerable, request.Sort, request.Filter, request.Page, request.PageSize, out total);
            return new DataSourceResult { Data = data, Total = total };
        }
    }
}
