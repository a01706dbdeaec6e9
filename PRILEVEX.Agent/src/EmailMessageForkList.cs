using System;
using System.Collections.Generic;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Forks of one message. It holds at most one NoModification fork and unique keys among Rule
    /// forks.
    /// </summary>
    [Serializable()]
    public class EmailMessageForkList:IEmailMessageForkList
    {
        private List<IEmailMessageFork> _items;

        public EmailMessageForkList()
        {
            _items = new List<IEmailMessageFork>();
        }

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// Checks both rules before adding, so a rejected fork leaves the list unchanged.
        /// </summary>
        public void Add(IEmailMessageFork fork)
        {
            if (fork.Type == EmailMessageForkTypeEnum.NoModification &&
                Exists(EmailMessageForkTypeEnum.NoModification))
            {
                throw new NotSupportedException("Only one fork may be of type NoModification");
            }

            if (Exists(fork.Key))
            {
                throw new NotSupportedException(string.Format("Fork with key '{0}' already exists", fork.Key));
            }
            
            _items.Add(fork);
        }

        public void Delete(IEmailMessageFork fork)
        {
            if (_items.Contains(fork))
            {
                _items.Remove(fork);
            }
        }

        public bool Exists(EmailMessageForkTypeEnum type)
        {
            foreach (IEmailMessageFork fork in _items)
            {
                if (fork.Type == type)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Case-sensitive key match that only looks at Rule forks. NoModification forks are never
        /// found by key.
        /// </summary>
        public bool Exists(string key)
        {
            foreach (IEmailMessageFork fork in _items)
            {
                if (fork.Type == EmailMessageForkTypeEnum.Rule && string.Compare(fork.Key, key) == 0)
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Lookup by type only makes sense for the single NoModification fork, since there can be
        /// many Rule forks. Returns null when no fork matches.
        /// </summary>
        public IEmailMessageFork Get(EmailMessageForkTypeEnum type)
        {
            if (type == EmailMessageForkTypeEnum.Rule)
            {
                throw new NotSupportedException("type cannot be Rule");
            }

            foreach (IEmailMessageFork fork in _items)
            {
                if (fork.Type == type)
                {
                    return fork;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first Rule fork with this exact key, or null.
        /// </summary>
        public IEmailMessageFork Get(string key)
        {
            foreach (IEmailMessageFork fork in _items)
            {
                if (fork.Type == EmailMessageForkTypeEnum.Rule && string.Compare(fork.Key, key) == 0)
                {
                    return fork;
                }
            }

            return null;
        }

        public IEnumerator<IEmailMessageFork> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
