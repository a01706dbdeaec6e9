/*
 * Builds localized copies: a new Tout receives the source's properties through PropertiesMapper,
 * then the given localization; the list overload does this per item, all items sharing one
 * localization.
 */
using System.Collections.Generic;
using System.Linq;
using PRILEVEX.Localization;

namespace PRILEVEX.UiDataViews.LocalizedDataSnapshot
{
    public static class LocalizedObjectFactory<Tout> where Tout : ILocalized, new()
    {
        public static Tout TakeLocalizedSnapshotFrom<Tin>(Tin from, ILocalization localization)
        {
            Tout to = new Tout();
            PropertiesMapper.CopyPropertiesFrom(to, from, null);
            // Assigned after copying, so it replaces any copied Localization value.
            to.Localization = localization;
            return to;
        }

        public static IList<Tout> TakeLocalizedSnapshotFrom<Tin>(List<Tin> from, ILocalization localization)
        {
            return from.Select(item => LocalizedObjectFactory<Tout>.TakeLocalizedSnapshotFrom<Tin>(item, localization)).ToList();
        }
    }
}
