/*
 * A base Razor view page for views with a model and a localization type. It picks a localization
 * object from the page culture when constructed, and it offers form, label, message and button
 * helpers, most of which pass their arguments on to the Micro helpers. The expression-based
 * helpers build an MftExpressionHelper from ViewData and the lambda to get the field name, value
 * and QA class, then translate label keys through Resource. Several helpers return null when
 * skipIf or a condition says so, which makes Razor render nothing there. Permission checks read
 * the permissions held in ViewData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web.Mvc;
using System.Web.WebPages;
using PRILEVEX.DataLayer;
using PRILEVEX.Localization;

namespace PRILEVEX.WebUI
{
	public abstract class MftWebViewPage<TModel, TLocalization> : WebViewPage<TModel>
		where TLocalization : ILocalization
	{
		#region Initialization

		/// <summary>
		/// Set once in the constructor, so it follows the Culture seen at construction; helpers
		/// that pass keys to FromKey depend on it.
		/// </summary>
		public TLocalization Resource;

		protected MftWebViewPage()
		{
			// The culture string is turned into a language value, and the factory returns the
			// localization of type TLocalization for that language.
			Resource = LocalizationFactory<TLocalization>.GetLocalization(LanguageUtil.FromCultureString(Culture));
		}
		#endregion


		public HelperResult CheckboxWithLabelFor<TProperty>(
			Expression<Func<TModel, TProperty>> expression,
			string classQa,
			string onclick = null,
			bool skipIf = false,
			string labelTextOverride = null)
		{
			// Returning null renders nothing, so a view can hide the field inline without an if
			// block.
			if (skipIf)
			{
				return null;
			}
			var expressionHelper = new MftExpressionHelper<TModel, TProperty>(ViewData, expression, classQa, Resource);
			var fieldName = expressionHelper.FieldName;
			var @checked = expressionHelper.FieldValueBool;
			var qaClass = expressionHelper.QaClass;
			// An override is used as given. Otherwise the display attribute key, or failing that
			// the field name, is looked up through FromKey.
			var labelText = labelTextOverride ?? Resource.FromKey(expressionHelper.DisplayAttribute ?? expressionHelper.FieldName);

			// The checkbox posts "true" when checked.
			return Micro.CheckBoxWithLabelFor(fieldName, @checked, qaClass, labelText, onclick,"true");
		}


		public HelperResult TextareaWithLabelFor<TProperty>(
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
			if (skipIf)
			{
				return null;
			}
			var expressionHelper = new MftExpressionHelper<TModel, TProperty>(ViewData, expression, classQa, Resource);
			var fieldName = expressionHelper.FieldName;
			// Only a null override falls back to the model value, so an empty string still
			// replaces it.
			var fieldValue = valueOverride ?? expressionHelper.FieldValueString;
			var qaClass = expressionHelper.QaClass;
			// Unlike the checkbox helper, the override here is itself a resource key and is passed
			// through FromKey. The display attribute is not consulted.
			var labelText = Resource.FromKey(labelTextOverride ?? expressionHelper.FieldName);

			return Micro.TextareaWithLabelFor(
				fieldName,
				fieldValue,
				qa: qaClass,
				labelText: labelText,
				width: width,
				cssClass: cssClass,
				showLabel: true,
				isDisabled: isDisabled,
				isReadonly: isReadonly,
				height: height);
		}

		public HelperResult DropDownWithLabel(
			string fieldName,
			string fieldValue,
			string qaClass,
			List<SelectListItem> items,
			string labelText = null,
			string validationMessage = null,
			string cssClass = null,
			TextboxWidth width = TextboxWidth.Normal,
			bool isDisabled = false,
			string onChange = null,
			bool showLabel = true)
		{
			return Micro.DropDownWithLabelFor(
				fieldName: fieldName,
				fieldValue: fieldValue,
				validationMessage: validationMessage,
				items: items,
				qa: qaClass,
				isPassword: false,
				labelText: labelText,
				width: width,
				cssClass: cssClass,
				showLabel: showLabel,
				isDisabled: isDisabled,
				onChange: onChange);
		}

		/// <summary>
		/// Static, so it has no Resource; the label text is passed on without localization.
		/// </summary>
		public static HelperResult TextBox(
			string name,
			string classQa,
			string labelTextOverride = null,
			string value = "",
			object validationMessage = null,
			string cssClass = null,
			TextboxWidth width = TextboxWidth.Normal,
			bool showLabel = false)
		{
			// Any object is accepted as the message and turned into a string only when non-null.
			string localMessage = validationMessage != null ? validationMessage.ToString() : null;

			return Micro.TextBoxWithLabelFor(
				fieldName: name,
				fieldValue: value,
				validationMessage: localMessage,
				qa: classQa,
				isPassword: false,
				labelText: labelTextOverride,
				width: width,
				cssClass: cssClass,
				showLabel: showLabel,
				disableAutocomplete: false,
				isDisabled: false);
		}

		public HelperResult ModalTabTitle()
		{
			// Throws NullReferenceException when ViewData has no "Title" entry.
			return Micro.ModalTabTitle(ViewData["Title"].ToString());
		}


		public HelperResult MessageLine(string message, bool isError = false)
		{
			// The message is a resource key, not literal text.
			return Micro.MessageLine(Resource.FromKey(message), isError);
		}

		public HelperResult ModalButtons(bool isGridButtons, bool isRightAlign, params ModalButton[] buttons)
		{
			return Micro.ModalButtons(isGridButtons, isRightAlign, buttons);
		}

		/// <summary>
		/// Shorthand that sets both isGridButtons and isRightAlign to false.
		/// </summary>
		public HelperResult ModalButtons(params ModalButton[] buttons)
		{
			return Micro.ModalButtons(false, false, buttons);
		}

		public HelperResult ModalButtons(bool isGridButtons, params ModalButton[] buttons)
		{
			return Micro.ModalButtons(isGridButtons, false, buttons);
		}

		public HelperResult Button(ModalButton button, string classQa = null, bool isGridButton = true)
		{
			return Micro.Button(button, classQa, isGridButton);
		}

		public HelperResult Label(string fieldName, string classQa, string labelTextOverride = null, string cssClass = null, bool skipIf = false)
		{
			if (skipIf)
			{
				return null;
			}

			return Micro.LabelFor(fieldName, classQa, cssClass, labelTextOverride);
		}

		public HelperResult OneButtonForm(string action, ModalButton button, string css = null, string classQa = null, bool isGridButton = true)
		{
			return Micro.OneButtonForm(action, button, css, classQa, isGridButton);
		}

		public HelperResult Clear()
		{
			return Micro.Clear();
		}

		public HelperResult HtmlRaw(string content)
		{
			return Micro.Raw(content);
		}

		public HelperResult HiddenForced(string name, object value)
		{
			// A null value throws on ToString.
			return Micro.Hidden(name, value.ToString());
		}

		public HelperResult Note(string note, bool renderHtml = false)
		{
			return Micro.Note(note, renderHtml);
		}

		public HelperResult DoneMessage(string text)
		{
			// Null, empty or whitespace-only text renders nothing.
			if (string.IsNullOrWhiteSpace(text))
			{
				return null;
			}
			return Micro.DoneMessage(text);
		}

		public MvcHtmlString Flags(string fieldName, Enum @enum)
		{
			return Flags(fieldName, @enum.ToSelectList(Resource));
		}

		public MvcHtmlString Flags(string fieldName, IEnumerable<SelectListItem> items)
		{
			var sb = new StringBuilder();
			// Every checkbox shares the name fieldName, so the selected values post together. The
			// id is fieldName, a dash, and the item value: for field "Days" and value "2" the id
			// is "Days-2". Append calls ToString on each HelperResult, which renders its HTML.
			items.ToList().ForEach(item => sb.Append(CheckboxWithLabel(fieldName, item.Selected, "", item.Value, fieldName + "-" + item.Value, null, item.Text)));
			// Wrapped in MvcHtmlString so Razor outputs the markup without encoding it.
			return new MvcHtmlString(sb.ToString());
		}

		public HelperResult CheckboxWithLabel(string name, bool isChecked, string classQa, string value = "true", string idOverride = null, string onclick = null, string labelTextOverride = null)
		{
			return Micro.CheckBoxWithLabelFor(
				fieldName: name,
				isChecked: isChecked,
				qa: classQa,
				labelText: labelTextOverride,
				onclick: onclick,
				value: value,
				idOverride: idOverride);
		}

		public HelperResult ErrorMessageWhen(bool condition, string message)
		{
			if (!condition)
			{
				return null;
			}
			// Unlike MessageLine, the message is shown as given, without FromKey.
			return Micro.MessageLine(message, true);
		}

		public static HelperResult ErrorContainer()
		{
			return Micro.MessageContainer(true);
		}

		public static HelperResult MessageContainer()
		{
			return Micro.MessageContainer(false);
		}

		public PermissionsDictionary Permissions
		{
			get
			{
				// Looked up from ViewData on every access, not cached.
				return ViewData.Permissions();
			}
		}

		public bool CanAccess(PermissionArea action)
		{
			return Permissions.CanAccess(action);
		}
		
	}
}
