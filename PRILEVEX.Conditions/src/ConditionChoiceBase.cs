/*
 * Base for conditions holding one enum value chosen from a list. Update passes the posted "value"
 * field to the subclass SetValue, logging any exception and returning false. Description renders
 * the current GetValue through MftContext.ForEnum, lower-cased and followed by a space, and
 * subclasses prepend their own text to it.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using PRILEVEX.Agent;
using PRILEVEX.Conditions.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.Conditions
{
    [Serializable]
    public abstract class ConditionChoiceBase : ConditionBase
    {
        public override bool Update(NameValueCollection data)
        {
            try
            {
                return SetValue(data["value"]);
            }
            catch (Exception ex)
            {
                MftContext.ForConditions.FailedToSetConditionValue(data["value"] ?? "<null>", ex).Log();
            }

            return false;
        }
        public abstract bool SetValue(string value);
        public abstract Enum GetValue();

        public override ConditionRender RenderEngine { get { return ConditionRender.Choice; } }

        public override string Description
        {
            get
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append(MftContext.ForEnum.Enum(GetValue().ToString()).ToString().ToLower() + " ");
                return buffer.ToString();
            }
        }
    }
}
