/*
 * Adds localized texts for a transfer's Source and Expiration, each looked up through a
 * Localization object that must be set before reading them and that script serialization skips.
 */
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.Localization;
using PRILEVEX.DataLayer.Schema.Types;
using System.Web.Script.Serialization;

namespace PRILEVEX.UiDataViews
{
    namespace LocalizedDataSnapshot
    {
        public class LocalizedFilesTransferView : FilesTransferView, ILocalized
        {
            [ScriptIgnore]
            public ILocalization Localization { get; set; }

            public string SourceString { get { return Localization.FromKey(Source); } }
            public string ExpirationFriendly { get { return Localization.FromKey(Expiration); } }
        }
    }
}
