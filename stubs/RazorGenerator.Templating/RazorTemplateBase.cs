// Stand-in for RazorTemplateBase of the outside RazorGenerator.Templating assembly, which is not served: the base of
// precompiled Razor helper files (PRILEVEX.WebUI's Micro) and its two static writers. Markup literals are written as they are;
// values are HTML-encoded unless they are already HTML (IHtmlString: HelperResult, MvcHtmlString), as Razor's @value.
namespace RazorGenerator.Templating
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Web;

    public class RazorTemplateBase
    {
        public static void WriteLiteralTo(TextWriter writer, string literal)
        {
            writer.Write(literal);
        }

        public static void WriteTo(TextWriter writer, object value)
        {
            var html = value as IHtmlString;
            writer.Write(html != null ? html.ToHtmlString() : HttpUtility.HtmlEncode(Convert.ToString(value, CultureInfo.CurrentCulture)));
        }
    }
}
