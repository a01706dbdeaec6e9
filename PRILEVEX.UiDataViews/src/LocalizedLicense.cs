/*
 * Adds localized texts for a license's Status and Description, each used as a lookup key through a
 * Localization object that script serialization skips.
 */
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.Localization;
using System.Web.Script.Serialization;

namespace PRILEVEX.UiDataViews
{
    namespace LocalizedDataSnapshot
    {
        public class LocalizedLicense : License, ILocalized
        {
            [ScriptIgnore]
            public ILocalization Localization { get; set; }

            public string DisplayStatus { get { return Localization.FromKey(Status); } }
            public string DisplayDescription { get { return Localization.FromKey(Description); } }
        }
    }
}
