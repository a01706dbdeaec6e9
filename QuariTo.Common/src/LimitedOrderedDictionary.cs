/*
 * Insertion-ordered dictionary that removes its oldest entries after Add until Count is back at
 * Limit; e.g. with limit 3, adding a fourth key drops the first.
 */
using System.Collections.Specialized;

namespace QuariTo.Common
{
    public class LimitedOrderedDictionary : OrderedDictionary
    {
        private int _limit;

        public LimitedOrderedDictionary(int limit)
        {
            _limit = limit;
        }
        public new void Add(object key, object value)
        {
            base.Add(key, value);
            while (this.Count > _limit)
                this.RemoveAt(0);
        }
        public int Limit
        {
            get { return _limit; }
            set { _limit = value; }
        }
    }
}
