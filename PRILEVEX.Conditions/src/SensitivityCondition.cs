/*
 * Condition matching a message's sensitivity against a set of accepted Sensitivity flags. SetValue
 * parses the posted value, which may name several flags, into the Sensitivity field. IsMatch maps
 * the parser's numeric sensitivity code to one flag and masks it against the stored set. The
 * condensed flag list supplies the base description.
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
    public class SensitivityCondition : ConditionFlagsBase
    {
        public Sensitivity Sensitivity;

        public override Enum GetValue()
        {
            return Sensitivity;
        }
        protected override bool SetValue(string newValue)
        {
            // Repeated form values arrive comma-joined, e.g. "Private,Confidential", which parses
            // to 4|8 = 12.
            return Enum.TryParse(newValue, out Sensitivity);
        }

        public override bool IsMatch(IEmailMessageParser parser, bool includeInline, bool includeStandard)
        {
            bool result = false;
            // Codes 0 to 3 map to Normal, Personal, Private and Confidential; the mask is non-zero
            // only if that flag is in the set, and any other code gives false.
            switch (parser.Sensitivity)
            {
                case 0: result = (Sensitivity & Sensitivity.Normal) != 0; break;
                case 1: result = (Sensitivity & Sensitivity.Personal) != 0; break;
                case 2: result = (Sensitivity & Sensitivity.Private) != 0; break;
                case 3: result = (Sensitivity & Sensitivity.Confidential) != 0; break;
            }

            MftContext.ForAgent.GenericContext(GetConditionType().ToString() + (result ? "failed" : "matched"));
            return result;
        }
        
        public override List<Enum> GetEnumToCondesedList()
        {
            return Sensitivity.EnumToCondensedList().Select(item => (Enum)item).ToList();
        }

        public override string Description
        {
            get { return " {MessageSensitivityIs} " + base.Description; }
        }
    }
}
