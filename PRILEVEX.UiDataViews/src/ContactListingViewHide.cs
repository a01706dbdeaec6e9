using System.Web.Script.Serialization;
using PRILEVEX.DataLayer.Schema.Types;

namespace PRILEVEX.UiDataViews
{
    // This class is to hide UserStatus in ContactListingView during JSON serialisation.
    class ContactListingViewHide : ContactListingView
    {
        /// <summary>
        /// Redeclared with new so the serializer sees the ignored member; the value still lives in
        /// the base property.
        /// </summary>
        [ScriptIgnore]
        public new UserStatus UserStatus
        {
            get { return base.UserStatus; }
            set { base.UserStatus = value; }
        }
    }
}
