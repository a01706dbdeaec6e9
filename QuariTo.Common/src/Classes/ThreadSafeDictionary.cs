/*
 * Wraps a Dictionary behind one private lock object, so each IDictionary member runs while holding
 * that lock and then forwards the call unchanged to the inner dictionary. Each member takes and
 * releases the lock on its own. A check followed by a write, such as ContainsKey then Add, is
 * therefore two separate locked steps, and other threads can run between them. Enumeration is not
 * provided: both GetEnumerator overloads throw, so foreach loops and LINQ operators over an
 * instance fail at runtime.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuariTo.Common.Classes
{
    [Serializable()]
    public class ThreadSafeDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Shared monitor for every member; all access to dict goes through a lock on this object.
        /// </summary>
        private object lockObj = new object(); 
        /// <summary>
        /// Inner store, so Add with a duplicate key throws ArgumentException, and the indexer
        /// getter throws KeyNotFoundException for a missing key.
        /// </summary>
        private IDictionary<TKey, TValue> dict = new Dictionary<TKey,TValue>();

        #region IDictionary<TKey, TValue> Members

        public void Add(TKey key, TValue value)
        {
            lock (lockObj)
            {
                dict.Add( key, value );
            }
        }

        public bool ContainsKey(TKey key)
        {
            lock (lockObj)
            {
                return dict.ContainsKey( key );
            }
        }

        /// <summary>
        /// Hands back the inner dictionary's own key collection; the lock covers only fetching it,
        /// not later reads through it.
        /// </summary>
        public ICollection<TKey> Keys
        {
            get 
            {
                lock (lockObj)
                {
                    return dict.Keys;
                }
            }
        }

        public bool Remove(TKey key)
        {
            lock (lockObj)
            {
                return dict.Remove( key );
            }
        }

        /// <summary>
        /// Lookup and fetch happen under one lock here, unlike ContainsKey followed by the indexer.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (lockObj)
            {
                return dict.TryGetValue( key, out value );
            }
        }

        public ICollection<TValue> Values
        {
            get 
            {
                lock (lockObj)
                {
                    return dict.Values;
                }
            }
        }

        /// <summary>
        /// The setter adds a new key or overwrites an existing value; the getter throws for a
        /// missing key.
        /// </summary>
        public TValue this[TKey key]
        {
            get { lock (lockObj) { return dict[key]; } }
            set { lock (lockObj) { dict[key] = value; } }
        }

        #endregion

        #region ICollection<KeyValuePair<TKey,TValue>> Members

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            lock (lockObj)
            {
                dict.Add( item );
            }
        }

        public void Clear()
        {
            lock (lockObj)
            {
                dict.Clear();
            }
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            lock ( lockObj )
            {
                return dict.Contains( item );
            }
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            lock ( lockObj )
            {
                dict.CopyTo( array, arrayIndex );
            }
        }

        public int Count
        {
            get 
            {
                lock (lockObj)
                {
                    return dict.Count;
                }
            }
        }

        public bool IsReadOnly
        {
            get 
            {
                lock ( lockObj )
                {
                    return dict.IsReadOnly;
                }
            }
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            lock ( lockObj )
            {
                return dict.Remove( item );
            }
        }

        #endregion

        #region IEnumerable<KeyValuePair<TKey,TValue>> Members

        /// <summary>
        /// Throws on every call; CopyTo is the member that reads all entries in one locked step.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            throw new NotImplementedException( "Enumerator not supported in thread safe list" );
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// The non-generic path throws the same way, so untyped enumeration fails too.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new NotImplementedException( "Enumerator not supported in thread safe list" );
        }

        #endregion
    }
}
