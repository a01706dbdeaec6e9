/*
 * Condition matching a message's priority against a set of accepted Priority flags. The posted
 * value is parsed into the Priority field. IsMatch maps the parser's numeric priority code onto
 * one flag and tests whether that flag is in the set. The condensed flag list feeds the base
 * description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObdeRen.Util;
using PRILEVEX.Agent;
using PRILEVEX.Conditions.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.Conditions
{
    [Serializable]
    public class PriorityCondition : ConditionFlagsBase
    {
        public Priority Priority;

        public override Enum GetValue()
        {
            return Priority;
        }
        protected override bool SetValue(string newValue)
        {
            // Enum.TryParse accepts comma-separated names, and NameValueCollection joins repeated
            // form keys with commas, so "High,Low" becomes High|Low (5).
            return Enum.TryParse(newValue, out Priority);
        }
        
        public override bool IsMatch(IEmailMessageParser parser, bool includeInline, bool includeStandard)
        {
            bool result = false;
            // Parser codes are not flag values: code 0 tests Normal (2), 1 tests High (1), 2 tests
            // Low (4); any other code leaves the result false.
            switch (parser.Priority)
            {
                case 0: result = Priority.HasFlag(Priority.Normal); break;
                case 1: result = Priority.HasFlag(Priority.High); break;
                case 2: result = Priority.HasFlag(Priority.Low); break;
            }

            MftContext.ForAgent.GenericContext(GetConditionType().ToString() + (result ? "failed" : "matched"));
            return result;
        }

        public override List<Enum> GetEnumToCondesedList()
        {
            return Priority.EnumToCondensedList().Select(item => (Enum)item).ToList();
        }
        public override string Description
        {
            get { return " {MessagePriorityIs} " + base.Description; }
        }
    }
}
