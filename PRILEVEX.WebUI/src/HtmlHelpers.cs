/*
 * Adds HTML helper extensions for views: radio pairs for yes/no and any/all choices, labelled
 * checkboxes, localized labels, menu links filtered by user access, and submit buttons split into
 * a hidden submitting input and a visible proxy. Markup is built by string concatenation or
 * String.Format, and label texts come from the localized enum lookup. The overloads taking classQa
 * pass that string to the standard MVC helpers as the class attribute.
 */
using System;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Linq.Expressions;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.UiDataViews;
using PRILEVEX.Logging;
using System.Text;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.WebUI
{
    public static class HtmlHelpers
    {
        /// <summary>
        /// Full combines both flags, so Button renders the hidden submitting input and the visible
        /// proxy.
        /// </summary>
        [Flags]
        public enum ButtonRender
        {
            Hidden = 0x01,
            Visible = 0x02,
            Full = Hidden | Visible
        }

        /// <summary>
        /// Placeholders: {0} field name, {1} radio value, {2} label, {3} id of the element to
        /// toggle, {4} disabled value, {5} checked attribute, {6} extra script; selecting this
        /// radio disables element {3} and all its descendants.
        /// </summary>
        private const string radioPatternDisable = "<input type='radio' name='{0}' id='id-{0}-{1}' value='{1}' onfocus='$(\"#{3}, #{3} *\").attr(\"disabled\",\"{4}\")' onclick='$(\"#{3}, #{3} *\").attr(\"disabled\",\"{4}\");$(\"a[disabled=true]\").attr(\"style\", \"display:none;\");$(\"a[disabled=true]\").attr(\"style\", \"display:auto;\");{6}' {5}/><label for='id-{0}-{1}'>{2}</label><br />";
        /// <summary>
        /// Same layout, but selecting this radio removes the disabled attribute, and {4} is not
        /// used.
        /// </summary>
        private const string radioPatternEnable = "<input type='radio' name='{0}' id='id-{0}-{1}' value='{1}' onfocus='$(\"#{3}, #{3} *\").removeAttr(\"disabled\")' onclick='$(\"#{3}, #{3} *\").removeAttr(\"disabled\");$(\"a[disabled=true]\").attr(\"style\", \"display:none;\");$(\"a[disabled=true]\").attr(\"style\", \"display:auto;\");{6}' {5}/><label for='id-{0}-{1}'>{2}</label><br />";
        /// <summary>
        /// Renders one radio carrying disableValue, which disables the element named by disableId,
        /// and one carrying the opposite value, which enables it. Labels follow the value, so with
        /// disableValue Yes the disabling radio reads "Yes"; the one matching value is checked.
        /// </summary>
        public static MvcHtmlString EnableDisableRadio(this HtmlHelper htmlHelper, string fieldName, YesNoByte value, string disableId = null, YesNoByte disableValue = YesNoByte.No, string yesString = null, string noString = null, string onChangeJs = null)
        {
            var stringyes = yesString ?? "Yes";
            var stringNo = noString ?? "No";
            // Applies the initial state on page load: the guard receives "true" when value equals
            // disableValue and "" otherwise, and an empty string skips disabling.
            string toggler = String.Format("\r\n<script type=\"text/javascript\">\r\n" +
                               "$(function()\r\n    {{\r\n" +
                               "        if(\"{1}\".length>0)\r\n" +
                               "        {{\r\n            $(\"#{0}, #{0} *\").attr(\"disabled\",\"{1}\");\r\n            $(\"a[disabled=disabled]\").attr(\"style\", \"display:none;\");\r\n        }}\r\n" +
                               "    }}\r\n);\r\n</script>", disableId, (disableValue.Equals(value) ? "true" : ""));

            var args = new[] { fieldName, disableValue.ToString(), disableValue.ToBool() ? stringyes : stringNo, disableId, "true", (value.Equals(disableValue) ? "checked=\"checked\"" : ""), onChangeJs ?? "" };
            var disable = String.Format(radioPatternDisable, args);
            args = new[] { fieldName, disableValue.Negate().ToString(), disableValue.ToBool() ? stringNo : stringyes, disableId, "", (!value.Equals(disableValue) ? "checked=\"checked\"" : ""), onChangeJs ?? "" };
            var enable = String.Format(radioPatternEnable, args);
            return new MvcHtmlString(toggler + disable + enable);
        }


        private const string matchAnyOrAllPattern = "<input type='radio' name='{0}' id='id-{0}-{1}' value='{1}' {3} /><label for='id-{0}-{1}'>{2}</label><br />";
        /// <summary>
        /// Renders an Or radio labelled "Any" and an And radio labelled "All" by default; Or is
        /// checked when value is Or, And when value.Negate() equals Or.
        /// </summary>
        public static MvcHtmlString MatchAnyOrAll(this HtmlHelper htmlHelper, string fieldName, LogicOperator value, string orString = null, string andString = null)
        {
            var stringOr = orString ?? "Any";
            var stringAnd = andString ?? "All";
            var args = new object[] { fieldName, LogicOperator.Or, stringOr, (value == LogicOperator.Or ? "checked" : "") };
            var or = String.Format(matchAnyOrAllPattern, args);
            args = new object[]{fieldName, LogicOperator.And, stringAnd, (value.Negate() == LogicOperator.Or ? "checked" : "")};
            var and = String.Format(matchAnyOrAllPattern, args);

            return new MvcHtmlString(or + and);
        }

        public static MvcHtmlString TextBoxWithClass(this HtmlHelper htmlHelper, string name, string @class)
        {
            return htmlHelper.TextBox(name, null, new {@class});
        }

        public static MvcHtmlString TextBoxWithStyle(this HtmlHelper htmlHelper, string name, string style)
        {
            return htmlHelper.TextBox(name, null, new { style });
        }

        /// <summary>
        /// Renders a list item with a link only when currentUser.CanAccess allows the controller
        /// and action, otherwise an empty string; the link text defaults to the action name and
        /// classQa becomes the link's class.
        /// </summary>
        public static MvcHtmlString RenderMenuItem(this HtmlHelper htmlHelper, User currentUser, string controller, string action, string displayText = null, string classQa = null)
        {
            if (currentUser.CanAccess(controller, action))
            {
                return new MvcHtmlString("<li>" + (classQa == null? htmlHelper.ActionLink(displayText ?? action, action, controller): htmlHelper.ActionLink(displayText ?? action, action, new { controller }, new {@class=classQa})) + "</li>");
            }
            return new MvcHtmlString("");
        }

        /// <summary>
        /// The label's for attribute is the expression text, and its text is the localized entry
        /// for that same text.
        /// </summary>
        public static MvcHtmlString CheckboxWithLabelFor<TModel>(this HtmlHelper<TModel> htmlHelper,
            Expression<Func<TModel, bool>> expression)
        {
            string name = ExpressionHelper.GetExpressionText(expression);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(htmlHelper.CheckBoxFor(expression).ToHtmlString());
            sb.AppendLine("<label for=\"" + name + "\" class=\"for-input\">" + MftContext.ForEnum.Enum(name) + "</label>");
            sb.AppendLine("<br/>");

            return new MvcHtmlString(sb.ToString());
        }

        public static MvcHtmlString LabelResourceFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string prefix = null)
        {
            string name = ExpressionHelper.GetExpressionText(expression);
            // The lookup key is prefix plus expression text, so prefix "Wizard" and property
            // "Name" look up "WizardName", while the for attribute stays "Name".
            return new MvcHtmlString("<label for=\"" + name + "\">" + MftContext.ForEnum.Enum((prefix?? "")+name) + "</label>");
        }

        public static MvcHtmlString Submit(this HtmlHelper htmlHelper, Enum value, string @class = null, ButtonRender renderMode = ButtonRender.Full, string onClickPrefix = null, string nameOverride = null)
        {
            // The enum type name becomes the button name unless nameOverride is given, and the
            // member name its value, so WizardAction.Next posts WizardAction=Next.
            var name = value.GetType().Name;
            return htmlHelper.Submit(nameOverride ?? name, value.ToString(), MftContext.ForEnum.Enum(value, name), @class, renderMode, onClickPrefix);
        }
        public static MvcHtmlString Submit(this HtmlHelper htmlHelper, string name, string value, string display, string @class = null, ButtonRender renderMode = ButtonRender.Full, string onClickPrefix = null)
        {
            return htmlHelper.Button(name, value, display, @class, "submit", renderMode, onClickPrefix);
        }

        /// <summary>
        /// The hidden input, with id name + value such as "WizardActionNext", carries the posted
        /// pair. The visible input has an empty name, runs onClickPrefix, clicks the hidden input
        /// and returns false to cancel its own action; with only Visible set, the hidden input must
        /// come from another call.
        /// </summary>
        public static MvcHtmlString Button(this HtmlHelper htmlHelper, string name, string value, string display, string @class = null, string type = "button", ButtonRender renderMode = ButtonRender.Full, string onClickPrefix = null)
        {
            StringBuilder output = new StringBuilder();

            string id = name + value;
            if (renderMode.HasFlag(ButtonRender.Hidden))
            {
                output.AppendLine("<input type=\"" + type + "\" name=\"" + name + "\" class=\"hidden\" id=\"" + id + "\" value=\"" + value + "\"/>");
            }
            if (renderMode.HasFlag(ButtonRender.Visible))
            {
                output.Append("<input type=\"" + type + "\" name=\"\" value=\"" + display + "\" onclick=\"" + (onClickPrefix ?? "") + "$('#" + id + "').click();return false;\"");
                if (@class != null)
                {
                    output.Append(" class=\"" + @class + "\"");
                }
                output.AppendLine("/>");
            }
            return new MvcHtmlString(output.ToString());
        }

        /// <summary>
        /// Builds a root-relative link: action "Admin/Users" with id "7" gives href
        /// "/Admin/Users/7", and a null id omits the last segment.
        /// </summary>
        public static MvcHtmlString AdminActionLink(this HtmlHelper htmlHelper, string caption, string action, string id = null)
        {
            if (id == null)
            {
                return new MvcHtmlString(String.Format("<a href='/{0}'>{1}</a>", action, caption));
            }
            else
            {
                return new MvcHtmlString(String.Format("<a href='/{0}/{2}'>{1}</a>", action, caption, id));
            }
        }

        /// <summary>
        /// Differs from the MVC overload only by the string classQa, which becomes the class
        /// attribute.
        /// </summary>
        public static MvcHtmlString TextBoxFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string classQa)
        {
            return htmlHelper.TextBoxFor(expression, new {@class = classQa});
        }
        public static MvcHtmlString PasswordFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string classQa)
        {
            return htmlHelper.PasswordFor(expression, new { @class = classQa });
        }
        public static MvcHtmlString CheckBoxFor<TModel>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, bool>> expression, string classQa)
        {
            return htmlHelper.CheckBoxFor(expression, new { @class = classQa });
        }
    }
}
