/*
 * Renders reusable HTML fragments for forms and modal dialogs: labelled text boxes, text areas,
 * drop-downs, check boxes, radio groups, buttons, message boxes and hidden fields. Each public
 * static method returns a HelperResult that wraps a lambda. Nothing is written until that result
 * is itself written to a TextWriter, and at that point the captured arguments are emitted in
 * order. Markup text goes out unchanged through WriteLiteralTo, while values go through WriteTo,
 * which HTML-encodes plain strings but passes HelperResult and MvcHtmlString values through; that
 * is why Raw wraps any attribute fragment that must stay unencoded. Helpers also build on each
 * other: TextBoxWithLabelFor nests Clear, ModalButtons and OneButtonForm nest Button, and many
 * helpers nest Raw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using PRILEVEX.DataLayer;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Logging;
using ObdeRen.Util;
using RazorGenerator.Templating;
#pragma warning disable 0105
using global::PRILEVEX.WebUI.Helpers;
using global::PRILEVEX.WebUI.Models;
using global::PRILEVEX.AgentClient;
using global::PRILEVEX.DataLayer;
using global::PRILEVEX.Util;
using global::ObdeRen.Util;
using global::PRILEVEX.Logging;
using global::System.Collections.Generic;

namespace PRILEVEX.WebUI
{
#line hidden

	/// <summary>
	/// The class holds only static helpers and an empty constructor, so callers use Micro.Name(...)
	/// without an instance. Nested calls such as Raw and Clear inside one helper resolve to sibling
	/// members of this class.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.4.1.0")]
	public class Micro : RazorGenerator.Templating.RazorTemplateBase
	{

#line hidden

		private static System.Action<System.IO.TextWriter> helperWriterCache;
		/// <summary>
		/// Writes a labelled single-line input inside a textfield div. Pixel sizes come from
		/// (int)width, the numeric value of the TextboxWidth member, adjusted for an optional unit
		/// label drawn over the right end of the input. validationMessage both marks the input with
		/// an error class and, when non-empty, adds a message span underneath. unitWidthOverride is
		/// used only when it is above zero; the default -1 means the width is measured from the
		/// unit text.
		/// </summary>
		public static System.Web.WebPages.HelperResult TextBoxWithLabelFor(string fieldName, string fieldValue, string validationMessage, string qa, bool isPassword, string labelText, TextboxWidth width = TextboxWidth.Normal, string cssClass = null, bool showLabel = true, bool isDisabled = false, bool disableAutocomplete = false, string unit = null, int unitWidthOverride = -1) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
#line 4 "..\..\ViewsCS\Shared\Micro.cshtml"
        // Estimates the unit label width as 7.6 px per character plus 5 px, truncated by the int
        // cast. Example: unit "kg" gives 2 * 7.6 + 5 = 20.2, so unitWidth is 20, and an override
        // of 30 would give 30 instead. With no unit the width is 0, and an empty unit gives 5.
        int unitWidth = unit != null ? (unitWidthOverride > 0 ? unitWidthOverride : (int)(unit.Length * 7.6 + 5)) : 0;
        // hasUnit tests only for null, but the unit label below is written only for a non-empty
        // string. An empty unit therefore still narrows the input by 5 + 3 = 8 px and adds 7 px of
        // padding, yet shows no label.
        bool hasUnit = unit != null;


#line default
#line hidden
// The outer textfield div wraps the optional label, the sized input block and the validation span.
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <div class=\"textfield\"> \r\n");


#line 8 "..\..\ViewsCS\Shared\Micro.cshtml"
     // With showLabel false no label element is written, but the input keeps its name and id.
     if(showLabel)
    {

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "            <label for=\"");


#line 10 "..\..\ViewsCS\Shared\Micro.cshtml"
                                ;

#line default
#line hidden

#line 10 "..\..\ViewsCS\Shared\Micro.cshtml"
                                         // fieldName is used for the label's for attribute here
                                         // and for both the name and id of the input below; all
                                         // three must match for the label to point at the input.
                                         RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldName);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" class=\"");


#line 10 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                        // qa is written as the label's class and again as a
                                                        // class on the input, so one value tags both
                                                        // elements.
                                                        RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, qa);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\">");


#line 10 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                           RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, labelText);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</label>\r\n");


#line 11 "..\..\ViewsCS\Shared\Micro.cshtml"
    }

#line default
#line hidden
// input-with-validation groups the sized input wrapper and the validation span so they stack
// inside the textfield.
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "        <div class=\"input-with-validation\">\r\n            <div style=\"width:");


#line 13 "..\..\ViewsCS\Shared\Micro.cshtml"
                         // The wrapper is 2 px wider than the nominal width; for a width value of
                         // 200 it is 202px.
                         RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, (int)width + 2);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "px\">\r\n                <input style=\"float:right;padding-right:");


#line 14 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                   // Right padding reserves room for the unit label: 0
                                                   // when unitWidth is 0, otherwise unitWidth + 2. For
                                                   // unit "kg" that is 20 + 2 = 22px.
                                                   RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, unitWidth == 0 ? 0 : unitWidth + 2);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "px; display:block; ");


#line 14 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                              // The input width subtracts the unit width plus 3 px
                                                                                              // when a unit is given, so input and padding stay
                                                                                              // near the nominal width. With width 200 and unit
                                                                                              // "kg" the style is " width:177px;", with no unit it
                                                                                              // is " width:200px;", and TextboxWidth.Auto gives
                                                                                              // "width:auto;" whatever the unit.
                                                                                              RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, width != TextboxWidth.Auto ? " width:" + ((int)width - (hasUnit ? unitWidth + 3 : 0)) + "px;" : "width:auto;");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " ");


#line 14 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                                                                                                          // Raw keeps the style fragment from being encoded;
                                                                                                                                                                          // display:inline is added only when unit is
                                                                                                                                                                          // non-null.
                                                                                                                                                                          RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, hasUnit ? Raw("display:inline;") : Raw(""));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\"\r\n                 type=\"");


#line 15 "..\..\ViewsCS\Shared\Micro.cshtml"
                  // isPassword switches the input type, and it also blanks the value attribute
                  // below.
                  RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, isPassword? "password" : "text");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" name=\"");


#line 15 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldName);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" id=\"");


#line 15 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                 RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldName);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" value=\"");


#line 15 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                         // A password field is rendered with an empty value,
                                                                                         // so the fieldValue passed in never reaches the page
                                                                                         // for it; other inputs get fieldValue HTML-encoded
                                                                                         // by WriteTo.
                                                                                         RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, isPassword ? "" : fieldValue);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\"\r\n                 class=\"input-text ");


#line 16 "..\..\ViewsCS\Shared\Micro.cshtml"
                              // The class list starts with input-text, then qa, then cssClass,
                              // then the optional error class.
                              RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, qa);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " ");


#line 16 "..\..\ViewsCS\Shared\Micro.cshtml"
                                     // A null cssClass becomes empty text, which leaves a trailing
                                     // space in the class list.
                                     RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, cssClass ?? "");

#line default
#line hidden

#line 16 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                              // The error class depends on validationMessage being
                                                              // non-null, while the message span below needs it
                                                              // non-empty, so an empty string marks the input as
                                                              // invalid without showing any message.
                                                              RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, validationMessage != null ? " input-validation-error" : "");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" ");


#line 16 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                                                                     // Boolean attributes go through Raw so their single
                                                                                                                                     // quotes are not encoded; when the flag is false an
                                                                                                                                     // empty HelperResult is written and nothing appears.
                                                                                                                                     RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(isDisabled ? "disabled='disabled'" : ""));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\r\n                 ");


#line 17 "..\..\ViewsCS\Shared\Micro.cshtml"
            // autocomplete='off' is added only when asked for, using the same Raw pattern as
            // disabled.
            RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(disableAutocomplete ? "autocomplete='off'" : ""));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "/>\r\n");


#line 18 "..\..\ViewsCS\Shared\Micro.cshtml"
                
                // The unit label uses the same for target as the input, so clicking the unit text
                // focuses the input, and cursor:text keeps the pointer consistent with the field.
                if (!string.IsNullOrEmpty(unit))
                {

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "                     <label for=\"");


#line 20 "..\..\ViewsCS\Shared\Micro.cshtml"
                                    RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldName);

#line default
#line hidden
// float:right with margin-top:-26px lifts the label 26 px, back onto the line of the input it
// follows, so the unit sits at the right end of the field inside the padding reserved above.
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" style=\"cursor:text;float:right; margin-top:-26px;padding-right:4px;\">");


#line 20 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                                                                      // The unit text is HTML-encoded by WriteTo.
                                                                                                                                      RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, unit);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</label>\r\n");


#line 21 "..\..\ViewsCS\Shared\Micro.cshtml"
                }

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "                 ");


#line 22 "..\..\ViewsCS\Shared\Micro.cshtml"
            // Clear() is a nested helper; writing its HelperResult here emits a clear div that
            // ends the floats inside the sized wrapper.
            RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Clear());

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\r\n            </div>\r\n");


#line 24 "..\..\ViewsCS\Shared\Micro.cshtml"
             // The message span appears only for non-null, non-empty text.
             if(!string.IsNullOrEmpty(validationMessage))
            {

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "            <span class=\"field-validation-error\" style=\"");


#line 26 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                 // The span width is the nominal width less 8 px, and
                                                                 // less another 3 px when a unit is present; the
                                                                 // difference is cast to TextboxWidth before being
                                                                 // concatenated into the style text. Auto gives no
                                                                 // width style at all.
                                                                 RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, width != TextboxWidth.Auto ? " width:" + (TextboxWidth)((int)width - 8 - (hasUnit ? 3 : 0)) + "px;" : "");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\">");


#line 26 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                                                                                                                 // validationMessage is HTML-encoded by WriteTo.
                                                                                                                                                                                 RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, validationMessage);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</span>\r\n");


#line 27 "..\..\ViewsCS\Shared\Micro.cshtml"
            }

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "            ");


#line 28 "..\..\ViewsCS\Shared\Micro.cshtml"
        // A second Clear ends the floats in the input-with-validation block before the wrappers
        // close.
        RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Clear());

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\r\n        </div>\r\n    </div>\r\n");


#line 31 "..\..\ViewsCS\Shared\Micro.cshtml"

#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes a labelled multi-line textarea. There is no validation or unit handling. The width
/// shrinks by 3 px, the height is set only when given, and readonly and disabled are independent
/// flags.
/// </summary>
public static System.Web.WebPages.HelperResult TextareaWithLabelFor(string fieldName, string fieldValue, string qa, string labelText, TextboxWidth width, string cssClass, bool showLabel, bool isDisabled, bool isReadonly, int? height = default(int?)) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <div class=\"textfield\">\r\n");


#line 36 "..\..\ViewsCS\Shared\Micro.cshtml"
     if (showLabel)
    {

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "            <label for=\"");


#line 38 "..\..\ViewsCS\Shared\Micro.cshtml"
                                ;

#line default
#line hidden

#line 38 "..\..\ViewsCS\Shared\Micro.cshtml"
                                         RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldName);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" class=\"");


#line 38 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                        RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, qa);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\">");


#line 38 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                           // When labelText is null, the label text falls back
                                                           // to MftContext.ForEnum.Enum(fieldName), converted
                                                           // through Context and then to string. A non-null
                                                           // labelText is used as is, even when it is empty.
                                                           RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, labelText ?? (string)(Context)MftContext.ForEnum.Enum(fieldName));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</label>\r\n");


#line 39 "..\..\ViewsCS\Shared\Micro.cshtml"
    }

#line default
#line hidden
// The textarea sits in a textarea-holder div and uses display:block, so it starts on its own line
// below the label.
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "        <div class=\"textarea-holder\">\r\n            <textarea style=\"display:block; ");


#line 41 "..\..\ViewsCS\Shared\Micro.cshtml"
                                        // A width of 200 becomes " width:197px;", and Auto becomes
                                        // "width:auto;".
                                        RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, width != TextboxWidth.Auto ? " width:" + ((int)width - 3) + "px;" : "width:auto;");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " ");


#line 41 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                                          // height is optional: a value of 120 adds
                                                                                                          // "height:120px;", and null adds nothing, leaving
                                                                                                          // the height to the stylesheet.
                                                                                                          RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, height.HasValue ? "height:" + height.Value + "px;" : "");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" name=\"");


#line 41 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                                                                                                 // fieldName is the textarea's name and, on the next
                                                                                                                                                                 // line, its id, matching the label's for attribute.
                                                                                                                                                                 RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldName);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\"\r\n             id=\"");


#line 42 "..\..\ViewsCS\Shared\Micro.cshtml"
             RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldName);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" class=\"");


#line 42 "..\..\ViewsCS\Shared\Micro.cshtml"
                                  RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, qa);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " ");


#line 42 "..\..\ViewsCS\Shared\Micro.cshtml"
                                         RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, cssClass ?? "");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" ");


#line 42 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                     RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(isDisabled ? "disabled='disabled'" : ""));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " ");


#line 42 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                                                              // readonly and disabled can both be set; each one is
                                                                                                                              // written through Raw only when its flag is true.
                                                                                                                              RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(isReadonly ? "readonly='readonly'" : ""));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, ">");


#line 42 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                                                                                           // fieldValue becomes the textarea's content and is
                                                                                                                                                           // HTML-encoded, so any markup in it shows as text.
                                                                                                                                                           // No whitespace is written before it, so leading
                                                                                                                                                           // characters are kept exactly as given.
                                                                                                                                                           RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldValue);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</textarea>\r\n        </div>\r\n    </div>\r\n");


#line 45 "..\..\ViewsCS\Shared\Micro.cshtml"

#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes a standalone label in a textfield div. The class list is qa followed by cssClass, with
/// null treated as empty, and labelText is HTML-encoded.
/// </summary>
public static System.Web.WebPages.HelperResult LabelFor(string fieldName, string qa, string cssClass, string labelText) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <div class=\"textfield\">\r\n        <label for=\"");


#line 49 "..\..\ViewsCS\Shared\Micro.cshtml"
                        RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldName);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" class=\"");


#line 49 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, qa);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " ");


#line 49 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                 RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, cssClass ?? "");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\">");


#line 49 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                      RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, labelText);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</label>\r\n    </div>\r\n");


#line 51 "..\..\ViewsCS\Shared\Micro.cshtml"

#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes a labelled select built from items. The container class carries the width member's name
/// in lower case, so sizing comes from CSS rather than inline pixels. items must not be null,
/// because the foreach enumerates it directly; an empty list produces a select with no options.
/// </summary>
public static System.Web.WebPages.HelperResult DropDownWithLabelFor(string fieldName, string fieldValue, string validationMessage, List<SelectListItem> items, string qa, bool isPassword, string labelText, TextboxWidth width = TextboxWidth.Normal, string cssClass = null, bool showLabel = true, bool isDisabled = false, bool disableAutocomplete = false, string onChange = null) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <div class=\"textfield combo combo-width-");


#line 53 "..\..\ViewsCS\Shared\Micro.cshtml"
                                        // TextboxWidth.Normal yields the class combo-width-normal.
                                        RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, ((TextboxWidth)width).ToString().ToLower());

#line default
#line hidden
// overflow:visible is set on the container itself.
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" style=\"overflow:visible;\">\r\n");


#line 54 "..\..\ViewsCS\Shared\Micro.cshtml"
     if(showLabel)
        {

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "            <label for=\"");


#line 56 "..\..\ViewsCS\Shared\Micro.cshtml"
                                ;

#line default
#line hidden

#line 56 "..\..\ViewsCS\Shared\Micro.cshtml"
                                         RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldName);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" class=\"");


#line 56 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                        RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, qa);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\">");


#line 56 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                           RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, labelText);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</label>");

// A line break follows the label so the select starts on its own line.
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "<br />\r\n");


#line 57 "..\..\ViewsCS\Shared\Micro.cshtml"
    }

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\t\t<select id=\"");


#line 58 "..\..\ViewsCS\Shared\Micro.cshtml"
             // fieldName is both the id and the name of the select, so a form posts the chosen
             // option's value under fieldName.
             RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldName);

#line default
#line hidden

#line 58 "..\..\ViewsCS\Shared\Micro.cshtml"
                      ;

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" name=\"");


#line 58 "..\..\ViewsCS\Shared\Micro.cshtml"
                                         RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldName);

#line default
#line hidden

#line 58 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                  ;

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" class=\"");


#line 58 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                   RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, qa);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " ");


#line 58 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                          RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, cssClass ?? "");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" ");


#line 58 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                  // onChange, when given, is written raw inside double
                                                                                  // quotes as the onchange handler; when it is null no
                                                                                  // attribute appears.
                                                                                  RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(onChange != null ? "onchange=\"" + onChange + "\"" : ""));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, ">\r\n");


#line 59 "..\..\ViewsCS\Shared\Micro.cshtml"
         // Options are written in list order, and selection comes only from each item's Selected
         // flag.
         foreach (var item in items)
        {

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\t\t\t\t<option value=\"");


#line 61 "..\..\ViewsCS\Shared\Micro.cshtml"
                        // Option value and text are both HTML-encoded by WriteTo.
                        RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, item.Value);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" ");


#line 61 "..\..\ViewsCS\Shared\Micro.cshtml"
                                          RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(item.Selected ? "selected='selected'" : ""));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, ">");


#line 61 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                   RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, item.Text);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</option>\r\n");


#line 62 "..\..\ViewsCS\Shared\Micro.cshtml"
        }

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\t\t</select>\r\n        <br class=\"clear\"/>\r\n    </div>\r\n");


#line 65 "..\..\ViewsCS\Shared\Micro.cshtml"

#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes a check box followed by its label. The element id, and the label's for, is idOverride
/// when given, otherwise fieldName, so several boxes can share one name and still keep distinct
/// ids. value defaults to "true", which is what the form posts when the box is checked.
/// </summary>
public static System.Web.WebPages.HelperResult CheckBoxWithLabelFor(string fieldName, bool isChecked, string qa, string labelText, string onclick, string value = "true", string idOverride = null, TextboxWidth width = TextboxWidth.Normal) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <div class=\"checkboxes\">\r\n        <input class=\"checkbox\" type=\"checkbox\" name=\"");


#line 69 "..\..\ViewsCS\Shared\Micro.cshtml"
                                      RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, fieldName);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" value=\"");


#line 69 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                          RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, value.ToString());

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" id=\"");


#line 69 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                         // idOverride ?? fieldName must match the label's for
                                                                                         // attribute below, so that clicking the label
                                                                                         // toggles the box.
                                                                                         RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, idOverride ?? fieldName);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" \r\n            ");


#line 70 "..\..\ViewsCS\Shared\Micro.cshtml"
       // checked is emitted raw only when isChecked is true; an unchecked box posts nothing under
       // fieldName.
       RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(isChecked ? " checked='checked' " : ""));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " ");


#line 70 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                           // onclick is wrapped in single quotes and written
                                                                                           // raw, so script passed in must not contain single
                                                                                           // quotes of its own.
                                                                                           RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(onclick != null ? "onclick='" + onclick + "'" : ""));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "/>\r\n        <label for=\"");


#line 71 "..\..\ViewsCS\Shared\Micro.cshtml"
             RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, idOverride ?? fieldName);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\">");


#line 71 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                          RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, labelText);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</label>\r\n    </div>\r\n");


#line 73 "..\..\ViewsCS\Shared\Micro.cshtml"

#line default
#line hidden
			});
		}
			
/// <summary>
/// Wraps radio markup built by the caller with a label. classQa is appended to the textfield class,
/// the label's for attribute is empty, and radios is written without encoding because it is an
/// MvcHtmlString.
/// </summary>
public static System.Web.WebPages.HelperResult RadioListWithLabelFor(string labelText, string classQa, MvcHtmlString radios) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "        <div class=\"textfield ");


#line 75 "..\..\ViewsCS\Shared\Micro.cshtml"
                         RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, classQa);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\">\r\n            <label for=\"\">");


#line 76 "..\..\ViewsCS\Shared\Micro.cshtml"
                    RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, labelText);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</label>\r\n            ");


#line 77 "..\..\ViewsCS\Shared\Micro.cshtml"
       RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, radios);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\r\n        </div>\r\n");


#line 79 "..\..\ViewsCS\Shared\Micro.cshtml"
    
#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes title as an h3 heading, HTML-encoded.
/// </summary>
public static System.Web.WebPages.HelperResult ModalTabTitle(string title) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <h3>");


#line 83 "..\..\ViewsCS\Shared\Micro.cshtml"
    RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, title);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</h3>\r\n");


#line 84 "..\..\ViewsCS\Shared\Micro.cshtml"
    
#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes a bold note in a paragraph. With renderHtml true, note is wrapped with
/// MvcHtmlString.Create so its markup is emitted as is; otherwise it is encoded and shows as
/// literal text.
/// </summary>
public static System.Web.WebPages.HelperResult Note(string note, bool renderHtml = false) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <div>\r\n\t\t<p><strong>");


#line 88 "..\..\ViewsCS\Shared\Micro.cshtml"
          
                 if (renderHtml)
                 { 

#line default
#line hidden

#line 90 "..\..\ViewsCS\Shared\Micro.cshtml"
              RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, MvcHtmlString.Create(note));

#line default
#line hidden

#line 90 "..\..\ViewsCS\Shared\Micro.cshtml"
                                          
                 }
                 else
                 {

#line default
#line hidden

#line 93 "..\..\ViewsCS\Shared\Micro.cshtml"
              RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, note);

#line default
#line hidden

#line 93 "..\..\ViewsCS\Shared\Micro.cshtml"
                         
                 }
                

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</strong></p>\r\n\t\t<div class=\"clear\"></div>\r\n\t</div>\r\n");


#line 97 "..\..\ViewsCS\Shared\Micro.cshtml"
    
#line default
#line hidden
			});
		}
			
/// <summary>
/// Turns a string into a HelperResult that writes it unencoded. Other helpers pass attribute
/// fragments through it, and an empty string writes nothing, which is how the false branches of
/// conditional attributes disappear.
/// </summary>
public static System.Web.WebPages.HelperResult Raw(string content) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {

#line 100 "..\..\ViewsCS\Shared\Micro.cshtml"
 RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, MvcHtmlString.Create(content));

#line default
#line hidden

#line 100 "..\..\ViewsCS\Shared\Micro.cshtml"
                                   

#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes a bar of modal buttons after a 35 px spacer. isRightAlign adds the right class to the
/// bar, isGridButton is passed on to each Button, and no classQa is given to the buttons.
/// </summary>
public static System.Web.WebPages.HelperResult ModalButtons(bool isGridButton, bool isRightAlign, params ModalButton[] buttons) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "        <div style=\"height:35px;\"></div>\r\n");


#line 102 "..\..\ViewsCS\Shared\Micro.cshtml"
         
#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "        <div class=\"buttons bottom ");


#line 103 "..\..\ViewsCS\Shared\Micro.cshtml"
                               RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, isRightAlign ? "right" : "");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\">\r\n");


#line 104 "..\..\ViewsCS\Shared\Micro.cshtml"
         // Buttons are written last argument first. Button gives submit buttons the right float
         // class, and right-floated boxes line up from the right edge in document order, so this
         // reversal decides which button ends up outermost.
         foreach (var b in buttons.Reverse())
        {

#line default
#line hidden

#line 105 "..\..\ViewsCS\Shared\Micro.cshtml"
              RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Button(b, null, isGridButton));

#line default
#line hidden

#line 105 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                
        }

#line default
#line hidden
// A clearing break ends the floats inside the bar, and the non-breaking space and the clear div
// after it keep the content that follows below the buttons.
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "            <br class=\"clear\"/>&nbsp;\r\n\t    </div>\r\n");


#line 107 "..\..\ViewsCS\Shared\Micro.cshtml"
         
#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "        <div class=\"clear\">&nbsp;</div>\r\n");


#line 108 "..\..\ViewsCS\Shared\Micro.cshtml"
    
#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes one button element and, for a submit button, a hidden submit input paired with it. The
/// visible button's onclick runs OnBeforeClick, then returns the result of OnClickOverride or of a
/// ButtonConfirmation call. That call receives whether the button submits, the hidden input's id
/// and an optional confirmation text.
/// </summary>
public static System.Web.WebPages.HelperResult Button(ModalButton button, string classQa, bool isGridButton) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {

#line 110 "..\..\ViewsCS\Shared\Micro.cshtml"
 // Non-submit buttons get tabindex 1000; submit buttons get no tabindex attribute.
 string tabIndex = (!button.IsSubmit() ? "tabindex='1000'" : ""); 

#line default
#line hidden

#line 111 "..\..\ViewsCS\Shared\Micro.cshtml"
 // For grid buttons the literal text <#= Id #> is appended to the generated id and written into
 // the page unchanged.
 string idSuffix = (isGridButton ? "<#= Id #>" : ""); 

#line default
#line hidden

#line 112 "..\..\ViewsCS\Shared\Micro.cshtml"
 // Only submit buttons get an id: a new Guid in N format (32 hex digits, no hyphens) on each
 // render, so two submit buttons on one page do not share an id. Non-submit buttons pass an empty
 // id.
 string inputId = button.IsSubmit() ? Guid.NewGuid().ToString("N") + idSuffix : ""; 

#line default
#line hidden

#line 113 "..\..\ViewsCS\Shared\Micro.cshtml"
 // A missing OnBeforeClick becomes empty, so the handler text then starts with "; return ".
 string onBeforeClick = button.OnBeforeClick ?? ""; 

#line default
#line hidden

#line 114 "..\..\ViewsCS\Shared\Micro.cshtml"
 string separator = "; return "; 

#line default
#line hidden

#line 115 "..\..\ViewsCS\Shared\Micro.cshtml"
 // OnClickOverride replaces the whole default call. Otherwise the confirmation text goes through
 // JavaScriptStringEncode, so quotes and backslashes cannot end the single-quoted script string,
 // and null is passed when there is no message. Example: a submit button with id abc and message
 // Delete? yields ButtonConfirmation(true, 'abc', 'Delete?').
 string onClick = button.OnClickOverride ??  
                    "ButtonConfirmation(" + button.IsSubmit().ToString().ToLower() + ", '" + inputId + "', " + 
                    (button.ConfirmMessage != null ? "'" + HttpUtility.JavaScriptStringEncode(button.ConfirmMessage) + "'" : "null") + ")"; 

#line default
#line hidden

#line 118 "..\..\ViewsCS\Shared\Micro.cshtml"
 // Example of a full value for a plain button without OnBeforeClick: "; return
 // ButtonConfirmation(false, '', null)". The value is written with WriteTo below, so it is
 // HTML-encoded inside the double-quoted attribute.
 string onClickValue = onBeforeClick + separator + onClick; 

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <button class=\"");


#line 120 "..\..\ViewsCS\Shared\Micro.cshtml"
              // Submit buttons get the right class and all other buttons get left.
              RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, button.IsSubmit() ? "right" : "left");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " button ");


#line 120 "..\..\ViewsCS\Shared\Micro.cshtml"
                                            RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, button.Color);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " qa");


#line 120 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                        // button.Type is written right after "qa" with no
                                                        // space, forming a single class.
                                                        RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, button.Type);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " ");


#line 120 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                              RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, classQa ?? "");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " ");


#line 120 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                       RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, button.Css ?? "");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" value=\"");


#line 120 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                             // Caption is HTML-encoded in the value attribute,
                                                                                             // but the button body below is written raw.
                                                                                             RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, button.Caption);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\"\r\n        onclick=\"");


#line 121 "..\..\ViewsCS\Shared\Micro.cshtml"
             RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, onClickValue);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\"\r\n        ");


#line 122 "..\..\ViewsCS\Shared\Micro.cshtml"
    // Double quotes in the title are turned into &quot; because the title sits inside a
    // double-quoted attribute.
    RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(button.Title != null ? "title=\"" + button.Title.Replace("\"", "&quot;") + "\"" : ""));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " \r\n        ");


#line 123 "..\..\ViewsCS\Shared\Micro.cshtml"
    RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(tabIndex));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, ">");


#line 123 "..\..\ViewsCS\Shared\Micro.cshtml"
                        // InnerHtml, or Caption when InnerHtml is null, becomes the button body
                        // without encoding, so either one may carry markup.
                        RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(button.InnerHtml ?? button.Caption));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</button>\r\n");


#line 124 "..\..\ViewsCS\Shared\Micro.cshtml"
        
        // The hidden submit input exists only for submit buttons. It carries the same inputId that
        // was passed in onclick, so these two values must stay equal.
        if (button.IsSubmit())
        {

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "        <input type=\"submit\" ");


#line 126 "..\..\ViewsCS\Shared\Micro.cshtml"
                           // name is written raw in single quotes, and only when it is set.
                           RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(button.Name != null ? "name='" + button.Name + "'" : ""));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " id=\"");


#line 126 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                     RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, inputId);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" class=\"hidden ");


#line 126 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                                           RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, classQa ?? "");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" value=\"");


#line 126 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                                                                       // Without a ValueOverride the input posts
                                                                                                                                       // button.Type.ToString().
                                                                                                                                       RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, button.ValueOverride ?? button.Type.ToString());

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" />\r\n");


#line 127 "..\..\ViewsCS\Shared\Micro.cshtml"
        }
    

#line default
#line hidden
			});
		}
			
/// <summary>
/// Wraps a single Button in a form that posts to action, floated left with the modal-grid-form
/// class. css and action are written raw, so callers must pass them already encoded.
/// </summary>
public static System.Web.WebPages.HelperResult OneButtonForm(string action, ModalButton button, string css, string classQa, bool isGridButton) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <form class=\"left modal-grid-form ");


#line 131 "..\..\ViewsCS\Shared\Micro.cshtml"
                                    RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(css));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" action=\"");


#line 131 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                    RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(action));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" method=\"post\">\r\n        ");


#line 132 "..\..\ViewsCS\Shared\Micro.cshtml"
   RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Button(button, classQa, isGridButton));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\r\n    </form>\r\n");


#line 134 "..\..\ViewsCS\Shared\Micro.cshtml"
    
#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes a message box, or nothing at all when message is null; an empty message still produces an
/// empty box.
/// </summary>
public static System.Web.WebPages.HelperResult MessageLine(string message, bool isError, TextboxWidth width = TextboxWidth.Auto) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
#line 136 "..\..\ViewsCS\Shared\Micro.cshtml"
     if (message != null)
    {

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <div class=\"ui-widget ui-message-block\" style=\"margin-bottom:5px;");


#line 138 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                    // A fixed width also floats the box left; Auto gives
                                                                    // width:auto and no float.
                                                                    RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, width != TextboxWidth.Auto ? " width:" + (int)width + "px; float:left;" : "width:auto;");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\">\r\n\t\t<div class=\"");


#line 139 "..\..\ViewsCS\Shared\Micro.cshtml"
             // isError picks the error or the highlight state class; the alert icon is the same in
             // both cases.
             RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, isError ? "ui-state-error" : "ui-state-highlight");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " ui-corner-all\" style=\"padding: 0 5px;\"> \r\n\t\t\t<p><span class=\"ui-icon ui-icon-alert\" style=\"float: left; margin-right: .3em;\"></span>");


#line 140 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                              // The message is HTML-encoded first and only then
                                                              // gets break tags, so the inserted <br /> is real
                                                              // markup while the message's own text stays escaped,
                                                              // and Raw prevents a second round of encoding. Real
                                                              // newlines and the two-character text backslash
                                                              // followed by n both become breaks, each replaced by
                                                              // a newline, <br /> and another newline.
                                                              RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, Raw(HttpUtility.HtmlEncode(message).Replace("\n", "\n<br />\n").Replace("\\n", "\n<br />\n")));

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</p>\r\n\t\t</div>\r\n\t</div>\r\n");


#line 142 "..\..\ViewsCS\Shared\Micro.cshtml"
         
#line default
#line hidden
// The clear div is inside the null check, so a null message leaves nothing in the page.
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <div class=\"clear\"></div>\r\n");


#line 143 "..\..\ViewsCS\Shared\Micro.cshtml"
    }

#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes a message box that starts hidden, with an empty ajax-message span. isError chooses the
/// container class, state class and icon together: error container, error state and alert icon, or
/// message container, highlight state and check icon.
/// </summary>
public static System.Web.WebPages.HelperResult MessageContainer(bool isError) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <div class=\"ui-widget ");


#line 146 "..\..\ViewsCS\Shared\Micro.cshtml"
                         RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, isError ? "ajax-error-container" : "ajax-message-container");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " hidden\" style=\"margin:10px; float:left;\">\r\n\t\t<div class=\"");


#line 147 "..\..\ViewsCS\Shared\Micro.cshtml"
             RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, isError ? "ui-state-error" : "ui-state-highlight");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, " ui-corner-all\" style=\"padding: 0 5px;\"> \r\n\t\t\t<p><span class=\"ui-icon ");


#line 148 "..\..\ViewsCS\Shared\Micro.cshtml"
                        RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, isError ? "ui-icon-alert" : "ui-icon-check");

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" style=\"float: left; margin-right: .3em;\"></span><span class=\"ajax-message\"></span></p>\r\n\t\t</div>\r\n\t</div>\r\n");


#line 150 "..\..\ViewsCS\Shared\Micro.cshtml"
     
#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "        <div class=\"clear\"></div>\r\n");


#line 151 "..\..\ViewsCS\Shared\Micro.cshtml"
    
#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes a highlighted box with a check icon and the text, HTML-encoded, placed after an empty
/// ajax-message span rather than inside it, then a clear div.
/// </summary>
public static System.Web.WebPages.HelperResult DoneMessage(string text) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\t\t<div class=\"ui-state-highlight ui-corner-all left\" style=\"padding: 0 5px; margin-bottom:10px;\"> \r\n\t\t\t<p><span class=\"ui-icon ui-icon-check\" style=\"float: left; margin-right: .3em;\"></span><span class=\"ajax-message\"></span>");


#line 154 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                                                                                                                                                                RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, text);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "</p>\r\n\t\t</div>\r\n");


#line 156 "..\..\ViewsCS\Shared\Micro.cshtml"
     
#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "        <div class=\"clear\"></div>\r\n");


#line 157 "..\..\ViewsCS\Shared\Micro.cshtml"
    
#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes a div with class clear; TextBoxWithLabelFor uses it after floated elements.
/// </summary>
public static System.Web.WebPages.HelperResult Clear() {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <div class=\"clear\"></div>\r\n");


#line 160 "..\..\ViewsCS\Shared\Micro.cshtml"
    
#line default
#line hidden
			});
		}
			
/// <summary>
/// Writes a hidden input whose name and value are both HTML-encoded by WriteTo.
/// </summary>
public static System.Web.WebPages.HelperResult Hidden(string name, string value) {
			return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "    <input type=\"hidden\" name=\"");


#line 162 "..\..\ViewsCS\Shared\Micro.cshtml"
                            RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, name);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" value=\"");


#line 162 "..\..\ViewsCS\Shared\Micro.cshtml"
                                                      RazorGenerator.Templating.RazorTemplateBase.WriteTo(__razor_helper_writer, value);

#line default
#line hidden
RazorGenerator.Templating.RazorTemplateBase.WriteLiteralTo(__razor_helper_writer, "\" />\r\n");


#line 163 "..\..\ViewsCS\Shared\Micro.cshtml"
    
#line default
#line hidden
			});
		}
			
        /// <summary>
        /// Every helper is static, and the constructor sets nothing.
        /// </summary>
        public Micro()
        {
        }
    }

}
#pragma warning restore 1591
