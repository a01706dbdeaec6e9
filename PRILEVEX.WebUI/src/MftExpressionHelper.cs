/*
 * Collects what a view needs to render one model property from a lambda such as m => m.Name. That
 * covers the member name, its current value, the first model-state error under that name, a
 * display name and an optional QA class attribute. Everything is computed once in the constructor
 * from the view data and the expression, then exposed through read-only properties. YesNoByte
 * values are presented as True or False strings.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Web.Mvc;
using System.Reflection;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Localization;

namespace PRILEVEX.WebUI
{
    public class MftExpressionHelper<TModel, TProperty>
    {
        ViewDataDictionary<TModel> ViewData;
        Expression<Func<TModel, TProperty>> expression;
        string classQa;
        public string FieldName { get; private set; }
        public TProperty FieldValue { get; private set; }
        public string ValidationMessage { get; private set; }
        public string DisplayAttribute { get; private set; }
        /// <summary>
        /// Turns YesNoByte values into "True" or "False" through ToBool; other values use ToString,
        /// and null becomes an empty string.
        /// </summary>
        public string FieldValueString
        {
            get
            {
                if (typeof(TProperty) == typeof(YesNoByte))
                {
                    return ((YesNoByte)(object)FieldValue).ToBool().ToString();
                }
                return FieldValue == null ? "" : FieldValue.ToString();
            }
        }
        /// <summary>
        /// Boolean.Parse accepts only true/false text in any case, so this works for YesNoByte and
        /// bool properties. For other values, including nulls rendered as empty strings, it throws
        /// FormatException.
        /// </summary>
        public bool FieldValueBool { get { return Boolean.Parse(FieldValueString); } }

        ILocalization Resource;
        public TModel Model { get; private set; }
        public string QaClassAttribute { get; private set; }
        public string QaClass { get; private set; }

        /// <summary>
        /// Entry point for views; it always uses English localization.
        /// </summary>
        public MftExpressionHelper(HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string classQa = null)
            : this((ViewDataDictionary<TModel>)htmlHelper.ViewData, expression, classQa, new LocalizationEn())
        {
            //empty
        }

        public MftExpressionHelper(object viewDataObj, Expression<Func<TModel, TProperty>> expression, string classQa, ILocalization resource)
        {
            var viewData = (ViewDataDictionary<TModel>)viewDataObj;
            // When the lambda converts the property to another type, the body is a UnaryExpression
            // and the member is taken from its operand. Any other shape throws
            // InvalidCastException here.
            var memberExpression = expression.Body is MemberExpression ? (MemberExpression)expression.Body : (MemberExpression)((UnaryExpression)expression.Body).Operand;

            // Only the last member name is kept, so m => m.Address.City yields "City", and
            // ModelState is looked up by that short name.
            this.FieldName = memberExpression.Member.Name;
            this.Resource = resource;

            this.Model = viewData.Model;
            var fun = expression.Compile();
            // A null model gives default(TProperty) instead of invoking the compiled lambda.
            this.FieldValue = Model == null ? default(TProperty) : fun(Model);
            // Only the first error message is kept; a missing entry or an empty error list leaves
            // ValidationMessage null.
            if (viewData.ModelState[this.FieldName] != null && viewData.ModelState[this.FieldName].Errors.Count > 0)
            {
                this.ValidationMessage = viewData.ModelState[this.FieldName].Errors[0].ErrorMessage;
            }
            else
            {
                this.ValidationMessage = null;
            }

            this.QaClass = classQa ?? "";
            // classQa "qa-name" yields class="qa-name", while null or empty yields an empty
            // string.
            this.QaClassAttribute = String.IsNullOrEmpty(classQa) ? "" : "class=\"" + classQa + "\"";
            this.DisplayAttribute = GetDisplayName(expression);
        }


        /// <summary>
        /// Uses a DisplayNameAttribute on the member, including an inherited one, and otherwise
        /// falls back to the member's name.
        /// </summary>
        private static string GetDisplayName(LambdaExpression memberReference)
        {
            MemberInfo memberInfo = GetMemberInfo(memberReference);
            var displayAttribute = Attribute.GetCustomAttribute(memberInfo, typeof(DisplayNameAttribute), true) as DisplayNameAttribute;
            if (displayAttribute == null)
            {
                return memberInfo.Name;
            }
            else
            {
                return displayAttribute.DisplayName;
            }
        }

        /// <summary>
        /// Accepts x =&gt; x.member, optionally wrapped in a conversion, and throws
        /// ArgumentException for any other shape.
        /// </summary>
        private static MemberInfo GetMemberInfo(LambdaExpression memberReference)
        {
            MemberExpression memberExpression;

            var unaryExpression = memberReference.Body as UnaryExpression;
            if (unaryExpression != null)
            {
                memberExpression = unaryExpression.Operand as MemberExpression;
            }
            else
            {
                memberExpression = memberReference.Body as MemberExpression;
            }

            if (memberExpression == null || memberExpression.Member == null)
            {
                throw new ArgumentException("Expression was not of the form 'x => x.member'.");
            }

            return memberExpression.Member;
        }
    }
}
