// Stand-in for GridModel and GridActionAttribute of the outside Telerik.Web.Mvc assembly (Telerik Extensions for
// ASP.NET MVC), which is not served. A grid action returns View(new GridModel(rows)); on the grid's Ajax request the
// filter filters, sorts and pages the rows by the request fields page, size, orderBy and filter (GridCore.cs) and
// answers JSON {data, total} instead of the view.
namespace Telerik.Web.Mvc
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using GridStandIn;

    public class GridModel
    {
        public GridModel(IEnumerable data)
        {
            Data = data;
            Total = data.Cast<object>().Count();
        }

        public IEnumerable Data { get; set; }
        public int Total { get; set; }
    }

    public class GridModel<T> : GridModel
    {
        public GridModel(IEnumerable<T> data) : base(data)
        {
        }
    }

    public class GridActionAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            var view = filterContext.Result as ViewResultBase;
            var model = view == null ? null : view.ViewData.Model as GridModel;
            var request = filterContext.HttpContext.Request;
            if (model == null || !request.IsAjaxRequest())
                return;
            int page, size, total;
            int.TryParse(request["page"], out page);
            int.TryParse(request["size"], out size);
            var data = GridQuery.Apply(model.Data, request["orderBy"], request["filter"], page, size, out total);
            filterContext.Result = new JsonResult { Data = new { data, total } };
        }
    }

    public interface IHideObjectMembers
    {
    }
}
