// Shared by the stand-ins for the outside Telerik.Web.Mvc and Kendo.Mvc grids (compiled into both, internal):
// the server side of their Ajax grids (filter, sort and page a list by the request's text, in their format
// "Member-asc~Other-desc" and "Member~op~value~and~(Other~op~value~or~...)") and the grid's markup in plainest
// working form: an HTML table whose script posts to the data URL for a page of rows and draws them, with a pager
// and sorting by a click on a column head. The JSON answer is {data,total} (Telerik) or {Data,Total} (Kendo).
namespace GridStandIn
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web.Mvc;
    using System.Web.Routing;
    using System.Web.Script.Serialization;

    internal static class GridQuery
    {
        public static IList Apply(IEnumerable source, string sort, string filter, int page, int pageSize, out int total)
        {
            var items = source.Cast<object>();
            if (!string.IsNullOrEmpty(filter))
            {
                var position = 0;
                items = items.Where(Parse(Regex.Matches(filter, @"[()]|(?:datetime)?'(?:[^']|'')*'|[^~()]+").Cast<Match>().Select(m => m.Value).ToList(), ref position));
            }
            IOrderedEnumerable<object> sorted = null;
            foreach (var part in (sort ?? "").Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var dash = part.LastIndexOf('-');
                var member = dash < 0 ? part : part.Substring(0, dash);
                var descending = part.EndsWith("-desc", StringComparison.OrdinalIgnoreCase);
                Func<object, object> key = item => Value(item, member);
                items = sorted = sorted == null
                    ? (descending ? items.OrderByDescending(key, Comparer<object>.Default) : items.OrderBy(key, Comparer<object>.Default))
                    : (descending ? sorted.ThenByDescending(key, Comparer<object>.Default) : sorted.ThenBy(key, Comparer<object>.Default));
            }
            var list = items.ToList();
            total = list.Count;
            return pageSize > 0 ? list.Skip((Math.Max(page, 1) - 1) * pageSize).Take(pageSize).ToList() : list;
        }

        public static object Value(object item, string member)
        {
            foreach (var name in member.Split('.'))
                item = item == null ? null : item.GetType().GetProperty(name).GetValue(item, null);
            return item;
        }

        // terms "member op value" joined left to right by "and"/"or"; "(" ... ")" is a group
        static Func<object, bool> Parse(IList<string> tokens, ref int i)
        {
            Func<object, bool> result = null;
            string join = null;
            while (i < tokens.Count && tokens[i] != ")")
            {
                Func<object, bool> term;
                if (tokens[i] == "(") { i++; term = Parse(tokens, ref i); i++; }
                else { term = Term(tokens[i], tokens[i + 1], tokens[i + 2]); i += 3; }
                var left = result;
                result = left == null ? term : join == "or" ? (item => left(item) || term(item)) : (Func<object, bool>)(item => left(item) && term(item));
                if (i < tokens.Count && (tokens[i] == "and" || tokens[i] == "or")) join = tokens[i++];
            }
            return result ?? (item => true);
        }

        static Func<object, bool> Term(string member, string op, string raw)
        {
            var quoted = raw.EndsWith("'");
            var start = raw.IndexOf('\'') + 1;
            var text = quoted ? raw.Substring(start, raw.Length - start - 1).Replace("''", "'") : raw == "null" ? null : raw;
            return item =>
            {
                var value = Value(item, member);
                var s = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
                switch (op)
                {
                    case "startswith": return s.StartsWith(text, StringComparison.OrdinalIgnoreCase);
                    case "endswith": return s.EndsWith(text, StringComparison.OrdinalIgnoreCase);
                    case "contains": case "substringof": return s.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
                    case "doesnotcontain": return s.IndexOf(text, StringComparison.OrdinalIgnoreCase) < 0;
                }
                var c = value == null || text == null ? (value == null ? (text == null ? 0 : -1) : 1)
                    : value is string ? string.Compare((string)value, text, StringComparison.OrdinalIgnoreCase)
                    : Comparer.Default.Compare(value, TypeDescriptor.GetConverter(value.GetType()).ConvertFromInvariantString(text));
                switch (op)
                {
                    case "eq": return c == 0;
                    case "ne": case "neq": return c != 0;
                    case "lt": return c < 0;
                    case "le": case "lte": return c <= 0;
                    case "gt": return c > 0;
                    case "ge": case "gte": return c >= 0;
                    default: throw new NotSupportedException("Grid filter operator " + op);
                }
            };
        }
    }

    internal class GridColumn
    {
        public string Member;
        public readonly IDictionary<string, object> Attributes = new RouteValueDictionary();
    }

    internal class GridSettings
    {
        public ViewContext Context;
        public string Name, Culture, Key, Url;
        public string[] Fields; // request names of page, page size and sort
        public int PageSize;
        public bool Sortable;
        public readonly IDictionary<string, object> TableAttributes = new RouteValueDictionary();
        public readonly List<GridColumn> Columns = new List<GridColumn>();
        public readonly Dictionary<string, string> Events = new Dictionary<string, string>(); // load, dataBound, complete, error

        public static void Merge(IDictionary<string, object> target, object attributes)
        {
            foreach (var pair in attributes as IDictionary<string, object> ?? HtmlHelper.AnonymousObjectToHtmlAttributes(attributes))
                target[pair.Key] = pair.Value;
        }

        public void SetUrl(string action, string controller, object routeValues)
        {
            Url = new UrlHelper(Context.RequestContext).Action(action, controller, new RouteValueDictionary(routeValues));
        }

        public string ToHtml()
        {
            var id = Name ?? Guid.NewGuid().ToString("N");
            var table = new TagBuilder("table");
            table.MergeAttributes(TableAttributes);
            table.MergeAttribute("id", id);
            if (Culture != null) table.MergeAttribute("lang", Culture);
            var head = new StringBuilder();
            foreach (var column in Columns)
            {
                var th = new TagBuilder("th");
                th.MergeAttributes(column.Attributes);
                th.MergeAttribute("data-member", column.Member);
                th.SetInnerText(column.Member);
                head.Append(th);
            }
            table.InnerHtml = "<thead><tr>" + head + "</tr></thead><tbody></tbody><tfoot><tr><td colspan=\"" + Math.Max(Columns.Count, 1) + "\"></td></tr></tfoot>";
            var config = new JavaScriptSerializer().Serialize(new { id, url = Url, size = PageSize, fields = Fields, sortable = Sortable, key = Key, events = Events }).Replace("</", "<\\/");
            return table + "<script>(function(c){var t=document.getElementById(c.id),s={page:1,sort:''},h=t.tHead.rows[0].cells,b=t.tBodies[0],f=t.tFoot.rows[0].cells[0];"
                + "function fire(n,a){var g=window[c.events[n]];if(g)g.call(t,a);}"
                + "function text(v){var m=/^\\/Date\\((-?\\d+)\\)\\/$/.exec(v);return v==null?'':m?new Date(+m[1]).toLocaleString():String(v);}"
                + "function load(){var x=new XMLHttpRequest();x.open('POST',c.url);x.setRequestHeader('Content-Type','application/x-www-form-urlencoded');x.setRequestHeader('X-Requested-With','XMLHttpRequest');"
                + "x.onload=function(){if(x.status!=200){fire('error',x);fire('complete',x);return;}"
                + "var r=JSON.parse(x.responseText),d=r.data||r.Data,n=r.total!=null?r.total:r.Total,p=c.size?Math.max(1,Math.ceil(n/c.size)):1;b.innerHTML='';f.innerHTML='';"
                + "for(var i=0;i<d.length;i++){var tr=b.insertRow(-1);if(c.key)tr.setAttribute('data-key',d[i][c.key]);"
                + "for(var j=0;j<h.length;j++){var td=tr.insertCell(-1),at=h[j].attributes;for(var k=0;k<at.length;k++)if(at[k].name!='data-member')td.setAttribute(at[k].name,at[k].value);"
                + "td.textContent=text(h[j].getAttribute('data-member').split('.').reduce(function(o,m){return o==null?o:o[m];},d[i]));}}"
                + "[['\\u2039',s.page-1],[s.page+' / '+p,0],['\\u203a',s.page+1]].forEach(function(a){var e=document.createElement('a');e.textContent=' '+a[0]+' ';"
                + "if(a[1]>=1&&a[1]<=p){e.href='#';e.onclick=function(){s.page=a[1];load();return false;};}f.appendChild(e);});"
                + "fire('dataBound',r);fire('complete',x);};"
                + "x.send(c.fields[0]+'='+s.page+'&'+c.fields[1]+'='+c.size+'&'+c.fields[2]+'='+encodeURIComponent(s.sort));}"
                + "if(c.sortable)for(var k=0;k<h.length;k++)h[k].onclick=function(){var m=this.getAttribute('data-member');s.sort=s.sort==m+'-asc'?m+'-desc':m+'-asc';s.page=1;load();};"
                + "fire('load');load();})(" + config + ");</script>";
        }
    }
}
