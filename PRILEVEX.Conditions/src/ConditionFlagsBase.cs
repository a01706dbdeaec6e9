/*
 * Base for conditions whose value is a combination of enum flags. Update requires a posted "value"
 * field: when it is absent it sets a ValidationMessage and returns false, otherwise it hands the
 * field to the subclass SetValue. Exceptions are logged and reported as false. Description joins
 * the subclass's condensed flag list into one phrase.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using PRILEVEX.Agent;
using PRILEVEX.Conditions.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.Conditions
{
    [Serializable]
    public abstract class ConditionFlagsBase : ConditionBase
    {
        public override bool Update(NameValueCollection data)
        {
            try
            {
                // A missing key and a key with no value both arrive here as null.
                if (data["value"] == null)
                {
                    ValidationMessage = "{MustCheckOption}";
                    return false;
                }

                return SetValue(data["value"]);
            }
            catch (Exception ex)
            {
                MftContext.ForConditions.FailedToSetConditionValue(data["value"] ?? "<null>", ex).Log();
            }

            return false;
        }
        public abstract Enum GetValue();
        protected abstract bool SetValue(string value);
        public abstract List<Enum> GetEnumToCondesedList();

        public override ConditionRender RenderEngine { get { return ConditionRender.Flags; } }
        
        public override string Description
        {
            get
            {
                StringBuilder buffer = new StringBuilder();
                var enumCondesedList = GetEnumToCondesedList().Select(value => MftContext.ForEnum.Enum(value.ToString()).ToString().ToLower());
                if (enumCondesedList.Count() > 0)
                {
                    // Parts are joined with " {Or} " and end with a space, e.g. two flags give "a
                    // {Or} b "; an empty list leaves the description empty.
                    buffer.Append(enumCondesedList.Aggregate((accu, item) => accu + " {Or} " + item) + " ");
                }

                return buffer.ToString();
            }
        }
    }
}
