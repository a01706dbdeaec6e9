/*
 * Extension methods on HtmlHelper that Razor views call to render labelled inputs, drop-downs,
 * checkboxes, buttons and message lines. The typed "For" overloads build an MftExpressionHelper
 * from the model expression and the QA class. They pass its field name, value, validation message
 * and QA class to the matching Micro method. The untyped overloads pass caller-supplied names and
 * values straight through. Flags and RadioListFor build their markup in a StringBuilder and wrap
 * it as MvcHtmlString. The class has no fields, so calls share no state: each reads only its
 * arguments and the helper's ViewData, ModelState or TempData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.WebPages;
using ObdeRen.Util;
using PRILEVEX.Localization;
using PRILEVEX.Logging;

namespace PRILEVEX.WebUI
{
    public static class MftHelper
    {
        public static HelperResult TextBoxWithLabelFor<TModel, TProperty>(
            this HtmlHelper<TModel> htmlHelper, 
            Expression<Func<TModel, TProperty>> expression, 
            string classQa,
            string labelTextOverride = null, 
            string cssClass = null, 
            TextboxWidth width = TextboxWidth.Normal, 
            bool isDisabled = false, 
            bool skipIf = false, 
            string valueOverride = null,
            bool disableAutocomplete = false,
            string unit = null,
            int unitWidthOverride = -1)
        {
            // skipIf returns before the expression helper is built, so a skipped field never reads
            // the model; Razor writes nothing for a null HelperResult.
            if (skipIf) { return null; }

            var eh = new MftExpressionHelper<TModel, TProperty>(htmlHelper, expression, classQa);

            // valueOverride replaces the model value whenever it is non-null, so an empty string
            // override blanks the box. The false here sits in the slot PasswordBox sets to true.
            // The true after cssClass is the slot TextBox fills from showLabel, so this overload
            // always shows its label.
            return Micro.TextBoxWithLabelFor(eh.FieldName, valueOverride ?? eh.FieldValueString, eh.ValidationMessage,
                eh.QaClass, false, labelTextOverride, width, cssClass, true, isDisabled, disableAutocomplete, unit, unitWidthOverride);
        }

        public static HelperResult TextareaWithLabelFor<TModel, TProperty>(
            this HtmlHelper<TModel> htmlHelper,
            Expression<Func<TModel, TProperty>> expression,
            string classQa,
            string labelTextOverride = null,
            string cssClass = null,
            TextboxWidth width = TextboxWidth.Normal,
            bool isDisabled = false,
            bool skipIf = false,
            string valueOverride = null,
            bool disableAutocomplete = false,
            bool isReadonly = false,
            int? height = null)
        {
            if (skipIf) { return null; }

            var eh = new MftExpressionHelper<TModel, TProperty>(htmlHelper, expression, classQa);

            // Unlike TextBoxWithLabelFor, no validation message is handed on, so model errors for
            // this field have to be shown separately, for example with ErrorLine.
            return Micro.TextareaWithLabelFor(eh.FieldName, valueOverride ?? eh.FieldValueString, eh.QaClass, 
                labelTextOverride, width, cssClass, true, isDisabled, isReadonly, height);
        }

        public static HelperResult LabelFor<TModel, TProperty>(
            this HtmlHelper<TModel> htmlHelper,
            Expression<Func<TModel, TProperty>> expression,
            string classQa,
            string labelTextOverride = null,
            string cssClass = null,
            bool skipIf = false)
        {
            if (skipIf) { return null; }

            var eh = new MftExpressionHelper<TModel, TProperty>(htmlHelper, expression, classQa);

            // Passes the same eh.FieldName the input helpers use, so a label and an input built
            // from one expression share a field name.
            return Micro.LabelFor(eh.FieldName, eh.QaClass, cssClass, labelTextOverride);
        }

        public static HelperResult Label(
            this HtmlHelper htmlHelper,
            string fieldName,
            string classQa,
            string labelTextOverride = null,
            string cssClass = null,
            bool skipIf = false)
        {
            if (skipIf) { return null; }

            // The untyped form hands classQa to Micro unchanged instead of deriving it through
            // MftExpressionHelper.
            return Micro.LabelFor(fieldName, classQa, cssClass, labelTextOverride);
        }

        public static HelperResult DropDownWithLabelFor<TModel, TProperty>(
            this HtmlHelper<TModel> htmlHelper, 
            Expression<Func<TModel, TProperty>> expression,
            string classQa,
            string labelTextOverride = null, 
            string cssClass = null,             
            TextboxWidth width = TextboxWidth.Normal,
            bool isDisabled = false,
            string onChange = null,
            bool showLabel = true) where TProperty  : struct
        {
            // TProperty is restricted to value types so the current value can be handed to
            // EnumToList and MftContext.ForEnum.
            var eh = new MftExpressionHelper<TModel, TProperty>(htmlHelper, expression, classQa);

            var items = new List<SelectListItem>();

            // One item per entry from EnumToList. Selected is true only for the entry equal to the
            // current value, Text is the MftContext.ForEnum text and Value is the entry's
            // ToString, so the posted value is that string.
            eh.FieldValue.EnumToList().ForEach(item => items.Add(new SelectListItem
            {
                Selected = item.Equals(eh.FieldValue), 
                Text = MftContext.ForEnum.Enum(item) ,
                Value = item.ToString()
            }));

            // Both the current value string and the items' Selected flags are passed on, and
            // eh.ValidationMessage travels with them.
            return DropDownWithLabel(htmlHelper, eh.FieldName, eh.FieldValueString, eh.QaClass, items, 
                labelTextOverride, eh.ValidationMessage, cssClass, width, isDisabled, onChange, showLabel);
        }

        public static HelperResult DropDownWithLabel(
            this HtmlHelper htmlHelper,
            string fieldName,
            string fieldValue,
            string qaClass,
            List<SelectListItem> items,
            string labelTextOverride = null, 
            string validationMessage = null, 
            string cssClass = null, 
            TextboxWidth width = TextboxWidth.Normal, 
            bool isDisabled = false,
            string onChange = null,
            bool showLabel = true)
        {
            // Named arguments keep the long Micro parameter list readable; a drop-down is never a
            // password field.
            return Micro.DropDownWithLabelFor(fieldName, fieldValue, validationMessage, items, qaClass, isPassword: false,
                                              labelText: labelTextOverride, width: width, cssClass: cssClass, 
                                              showLabel: showLabel, isDisabled: isDisabled, onChange: onChange);
        }

        public static HelperResult TextBox(
            this HtmlHelper htmlHelper,
            string name,
            string classQa,
            string labelTextOverride = null,
            string value = "",
            object validationMessage = null,
            string cssClass = null,
            TextboxWidth width = TextboxWidth.Normal,
            bool showLabel = false
            )
        {
            // validationMessage is taken as any object: null stays null, anything else is passed
            // as its ToString text. Disabled and autocomplete flags are fixed false, and there is
            // no unit, with -1 matching TextBoxWithLabelFor's default for unitWidthOverride.
            return Micro.TextBoxWithLabelFor(name, value, validationMessage != null ? validationMessage.ToString() : null,
                                             classQa, false, labelTextOverride, width,
                                             cssClass, showLabel, false, false, null, -1);
        }

        public static HelperResult PasswordBox(
            this HtmlHelper htmlHelper,
            string name,
            string classQa,
            string labelTextOverride = null,
            string value = "",
            object validationMessage = null,
            string cssClass = null,
            TextboxWidth width = TextboxWidth.Normal,
            bool showLabel = false)
        {
            // Always passes an empty value whatever value holds, and true in the password slot, so
            // no password text is written back into the page.
            return Micro.TextBoxWithLabelFor(name, "", validationMessage != null ? validationMessage.ToString() : null,
                                             classQa, true, labelTextOverride, width,
                                             cssClass, showLabel, false, false, null, -1);
        }

        public static HelperResult PasswordBoxWithLabelFor<TModel, TProperty>(
                                                                        this HtmlHelper<TModel> htmlHelper,
            Expression<Func<TModel, TProperty>> expression, 
            string classQa,
            string labelTextOverride = null,
            string cssClass = null,
            TextboxWidth width = TextboxWidth.Normal,
            bool disableAutocomplete = false)
        {
            var eh = new MftExpressionHelper<TModel, TProperty>(htmlHelper, expression, classQa);

            // As with PasswordBox, the model value is never rendered; only the field name and
            // validation message come from the expression. The label is always shown.
            return Micro.TextBoxWithLabelFor(eh.FieldName, "", eh.ValidationMessage,
                eh.QaClass, true, labelTextOverride, width, cssClass, true, false, disableAutocomplete, null, -1);
        }

        public static HelperResult CheckboxWithLabelFor<TModel, TProperty>(
            this HtmlHelper<TModel> htmlHelper, 
            Expression<Func<TModel, TProperty>> expression, 
            string classQa,
            string onclick = null,
            string labelTextOverride = null, 
            bool skipIf = false)
        {
            if (skipIf) { return null; }

            var eh =new MftExpressionHelper<TModel, TProperty>(htmlHelper, expression, classQa);
            // The checked state comes from eh.FieldValueBool, and the posted value is the literal
            // "true".
            return Micro.CheckBoxWithLabelFor(eh.FieldName, eh.FieldValueBool, eh.QaClass, labelTextOverride, onclick, "true");
        }

        public static HelperResult CheckboxWithLabel(
            this HtmlHelper htmlHelper,
            string name,
            bool isChecked,
            string classQa,
            string value = "true",
            string idOverride = null,
            string onclick = null,
            string labelTextOverride = null)
        {
            // idOverride lets several checkboxes that share one name get distinct ids, as Flags
            // does.
            return Micro.CheckBoxWithLabelFor(name, isChecked, classQa, labelTextOverride, onclick, value, idOverride);
        }

        public static HelperResult ModalTabTitle(this HtmlHelper htmlHelper)
        {
            // ViewData["Title"] must be set: if it is missing, ToString is called on null and
            // throws NullReferenceException.
            return Micro.ModalTabTitle(htmlHelper.ViewData["Title"].ToString());
        }

        public static HelperResult Note(this HtmlHelper htmlHelper, string note, bool renderHtml = false)
        {
            return Micro.Note(note, renderHtml);
        }

        public static HelperResult Html(this HtmlHelper htmlHelper, string content)
        {
            return Micro.Raw(content);
        }

        public static HelperResult ModalButtons(this HtmlHelper htmlHelper, bool isGridButtons, bool isRightAlign,
                                                params ModalButton[] buttons)
        {
            return Micro.ModalButtons(isGridButtons, isRightAlign, buttons);
        }

        /// <summary>
        /// The shorthand overloads fix isGridButtons and isRightAlign to false where the caller
        /// does not give them.
        /// </summary>
        public static HelperResult ModalButtons(this HtmlHelper htmlHelper, params ModalButton[] buttons)
        {
            return Micro.ModalButtons(false, false, buttons);
        }

        public static HelperResult ModalButtons(this HtmlHelper htmlHelper, bool isGridButtons, params ModalButton[] buttons)
        {
            return Micro.ModalButtons(isGridButtons, false, buttons);
        }

        public static HelperResult Button(this HtmlHelper htmlHelper,
                                                ModalButton button,
                                                string classQa = null,
                                                bool isGridButton = true)
        {
            // Unlike ModalButtons, the single-button helpers default isGridButton to true.
            return Micro.Button(button, classQa, isGridButton);
        }

        public static HelperResult OneButtonForm(this HtmlHelper htmlHelper,
                                                        string action,
                                                        ModalButton button,
                                                        string css = null,
                                                        string classQa = null,
                                                        bool isGridButton = true)
        {
            return Micro.OneButtonForm(action, button, css, classQa, isGridButton);
        }

        public static HelperResult ErrorLine<TModel>(this HtmlHelper<TModel> htmlHelper, string fieldName,
            TextboxWidth width = TextboxWidth.Auto)
        {
            // The ModelState indexer gives null for a key that was never added, hence the null
            // check. Only the first error is shown: a field with two errors displays Errors[0]
            // alone.
            return htmlHelper.ViewData.ModelState[fieldName] != null && htmlHelper.ViewData.ModelState[fieldName].Errors.Count > 0
                ? Micro.MessageLine(htmlHelper.ViewData.ModelState[fieldName].Errors[0].ErrorMessage, true, width)
                : null;
        }

        public static HelperResult MessageLine(this HtmlHelper htmlHelper, string message, bool isError = false)
        {
            return Micro.MessageLine(message, isError, TextboxWidth.Auto);
        }

        public static HelperResult ErrorMessageWhen(this HtmlHelper htmlHelper, bool condition, string message)
        {
            // Returns null when condition is false, so nothing is rendered.
            return condition
                ? Micro.MessageLine(message, true, TextboxWidth.Auto)
                : null;
        }

        public static HelperResult ErrorContainer(this HtmlHelper htmlHelper)
        {
            // true asks Micro for the error variant of the container; MessageContainer passes
            // false.
            return Micro.MessageContainer(true);
        }
        
        public static HelperResult MessageContainer(this HtmlHelper htmlHelper)
        {
            return Micro.MessageContainer(false);
        }

        public static HelperResult TempDataErrorLine<TModel>(this HtmlHelper<TModel> htmlHelper, string fieldName)
        {
            // Renders only when TempData has the key. Reading TempData through the indexer marks
            // the entry for removal at the end of the request.
            if (!htmlHelper.ViewContext.TempData.ContainsKey(fieldName)) { return null; }

            return Micro.MessageLine(htmlHelper.ViewContext.TempData[fieldName].ToString(), true, TextboxWidth.Auto);
        }

        public static HelperResult Clear(this HtmlHelper htmlHelper)
        {
            return Micro.Clear();
        }

        public static HelperResult DoneMessage(this HtmlHelper htmlHelper, string text)
        {
            return Micro.DoneMessage(text);
        }

        public static MvcHtmlString Flags(this HtmlHelper htmlHelper, string fieldName, Enum @enum, ILocalization localization)
        {
            // The enum is turned into localized select items, then rendered by the overload below.
            return htmlHelper.Flags(fieldName, @enum.ToSelectList(localization, true));
        }

        public static MvcHtmlString Flags(this HtmlHelper htmlHelper, string fieldName, IEnumerable<SelectListItem> items)
        {
            var sb = new StringBuilder();

            // Every checkbox shares fieldName, so the post carries one value per checked box. The
            // id is fieldName plus "-" plus the value, so "Roles" with value "Admin" gets id
            // "Roles-Admin". Each HelperResult is appended through its ToString.
            items.ToList().ForEach(item => sb.Append(htmlHelper.CheckboxWithLabel(fieldName, item.Selected, "",
                                                                                  item.Value, fieldName + "-" + item.Value,
                                                                                  labelTextOverride: item.Text)));

            // Wrapped as MvcHtmlString so Razor writes the assembled markup without encoding it
            // again.
            return new MvcHtmlString(sb.ToString());
        }

        public static MvcHtmlString ConditionErrorMessage(this HtmlHelper htmlHelper, ViewDataDictionary viewData)
        {
            // Reads the "error" key from the viewData argument, not from htmlHelper.ViewData. It
            // yields an empty MvcHtmlString when that key is null or absent.
            return new MvcHtmlString(viewData["error"] != null
                ? Micro.MessageLine(viewData["error"].ToString(), true, TextboxWidth.Auto).ToString()
                : "");
        }

        public static HelperResult HiddenForced(this HtmlHelper htmlHelper, string name, object value)
        {
            // value must not be null, because ToString on null throws NullReferenceException.
            return Micro.Hidden(name, value.ToString());
        }

        public static MvcHtmlString RadioListFor<TModel>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, Enum>> expression, ILocalization localization)
        {
            // No QA class is used for radio lists.
            var eh = new MftExpressionHelper<TModel, Enum>(htmlHelper, expression, null);

            var sb = new StringBuilder();

            eh.FieldValue.ToSelectList(localization, false).ForEach(item =>
                {
                    // For field "Kind" and value "Daily" the id is "Kind-Daily"; the label's for
                    // attribute below points at it.
                    var id = eh.FieldName + "-" + item.Value;

                    // All buttons share eh.FieldName, so only one can be chosen. The anonymous
                    // object replaces MVC's generated id with the unique one built above.
                    sb.AppendLine(htmlHelper.RadioButton(eh.FieldName, item.Value, item.Selected, new { id }).ToHtmlString());
                    sb.AppendLine(@"<label for=""" + id + @""" class=""for-input"">" + item.Text + @"</label>");
                    sb.AppendLine(@"<br/>");
                });
           

            return new MvcHtmlString(sb.ToString());
        }
    }
}
