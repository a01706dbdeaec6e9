/*
 * Adds IsFirst to UiBox, which is true only for Inbox.
 */
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.UiDataViews;

namespace PRILEVEX.WebUI
{
    public static class UiBoxExtensions
    {
        public static bool IsFirst(this UiBox uiBox)
        {
            return (uiBox == UiBox.Inbox);
        }
    }
}
