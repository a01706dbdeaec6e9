/*
 * Compares ResourceRecords by Name alone with case-sensitive ordinal equality, so a set or
 * Distinct using it keeps one record per name.
 */
using System.Collections.Generic;

namespace PRILEVEX.Localization
{
    internal class ResourceRecordKeyComparer : IEqualityComparer<ResourceRecord>
    {
        public bool Equals(ResourceRecord x, ResourceRecord y)
        {
            return x.Name.Equals(y.Name);
        }

        public int GetHashCode(ResourceRecord obj)
        {
            return obj.Name.GetHashCode();
        }
    }
}
