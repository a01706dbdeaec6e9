/*
 * Adds a localized expiration text to a file view, looked up from its Expiration status through a
 * Localization object that script serialization skips.
 */
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.Localization;
using PRILEVEX.DataLayer.Schema.Types;
using System.Web.Script.Serialization;

namespace PRILEVEX.UiDataViews
{
    namespace LocalizedDataSnapshot
    {
        public class LocalizedFileView : FileView, ILocalized
        {
            public string ExpirationFriendly { get { return Localization.FromKey(Expiration); } }
            [ScriptIgnore]
            public ILocalization Localization { get; set; }
        }
    }
}
