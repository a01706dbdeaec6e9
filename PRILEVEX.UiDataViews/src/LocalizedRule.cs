/*
 * Adds localized texts to a rule: its link-free description is used as a lookup key, and its
 * enabled state picks one of two bracketed keys. Localization must be set before either is read,
 * and it is left out of script serialization.
 */
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.Localization;
using PRILEVEX.DataLayer.Schema.Types;
using System.Web.Script.Serialization;

namespace PRILEVEX.UiDataViews
{
    namespace LocalizedDataSnapshot
    {
        public class LocalizedRule : Rule, ILocalized
        {
            public string RenderedRuleDescriptionWithoutLinks
            {
                get
                {
                    return this.Localization.FromKey(this.RuleDescriptionWithoutLinks);
                }
            }
            public string StateDisplay
            {
                get
                {
                    return this.Localization.FromKey((this.IsEnabled.ToBool() ? "[Enabled]" : "[Disabled]"));
                }
            }
            
            [ScriptIgnore]
            public ILocalization Localization { get; set; }
        }
    }
}
