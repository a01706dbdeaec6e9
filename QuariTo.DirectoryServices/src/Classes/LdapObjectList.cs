/*
 * A mutable, serializable list of directory objects that hands every member straight to a private
 * List and reports IsReadOnly as false. IndexOf, Contains and Remove use the items' Equals. For
 * LdapObject, Equals compares lowercased last path segments, so two instances that name the same
 * entry count as the same item.
 */
using System.Linq;
using System.Collections.Generic;

namespace QuariTo.DirectoryServices.Classes
{
    [System.Serializable]
    public class LdapObjectList : ILdapObjectList
    {
        /// <summary>
        /// Created in the constructor and never replaced, so it is never null.
        /// </summary>
        private List<ILdapObject> _items;

        public LdapObjectList()
        {
            _items = new List<ILdapObject>();
        }

        #region ILdapObjectList Members

        public int IndexOf(ILdapObject item)
        {
            return _items.IndexOf(item);
        }

        public void Insert(int index, ILdapObject item)
        {
            _items.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public ILdapObject this[int index]
        {
            get
            {
                return _items[index];
            }
            set
            {
                _items[index] = value;
            }
        }

        public void Add(ILdapObject item)
        {
            _items.Add(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public bool Contains(ILdapObject item)
        {
            return _items.Contains(item);
        }

        public void CopyTo(ILdapObject[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(ILdapObject item)
        {
            return _items.Remove(item);
        }

        public IEnumerator<ILdapObject> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// The non-generic enumerator is the same List enumerator, so changing the list while
        /// enumerating it throws, just as List does.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #endregion
    }
}
