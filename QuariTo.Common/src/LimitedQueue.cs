/*
 * Queue that dequeues from the front after each Enqueue until Count is back at Limit, so it keeps
 * the newest items; e.g. limit 2 with 1, 2, 3 enqueued keeps 2 and 3.
 */
using System.Collections.Generic;

namespace QuariTo.Common
{
    public class LimitedQueue<T> : Queue<T>
    {
        private int _limit;

        public LimitedQueue(int limit)
        {
            _limit = limit;
        }
        public new void Enqueue(T item)
        {
            base.Enqueue(item);
            while (this.Count > _limit)
                this.Dequeue();
        }
        public int Limit
        {
            get { return _limit; }
            set { _limit = value; }
        }
    }
}
