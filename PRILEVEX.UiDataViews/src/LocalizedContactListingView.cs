/*
 * Shows a contact's user type as localized text, using the name of its highest permission as the
 * lookup key. Localization must be set before UserTypeDisplay is read, and it is left out of
 * script serialization.
 */
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.Localization;
using PRILEVEX.DataLayer.Schema.Types;
using System.Web.Script.Serialization;

namespace PRILEVEX.UiDataViews
{
    namespace LocalizedDataSnapshot
    {
        public class LocalizedContactListingView : ContactListingView, ILocalized
        {
            public string UserTypeDisplay
            {
                get
                {
                    return this.Localization.FromKey(this.UserType.HighestPermissions().ToString());
                }
            }
            [ScriptIgnore]
            public ILocalization Localization { get; set; }
        }
    }
}
