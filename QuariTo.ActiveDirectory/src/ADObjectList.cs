/*
 * A list of directory objects that passes every IList and ICollection call straight to a private
 * List and adds no checks of its own, so nulls, duplicates and out-of-range indexes behave as they
 * do for List.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Collections;

namespace QuariTo.ActiveDirectory
{
	[Serializable]
	public class ADObjectList : IADObjectList
	{
		private List<IADObject> _items;

		public ADObjectList()
		{
			_items = new List<IADObject>();
		}

		public ADObjectList(IEnumerable<IADObject> items)
		{
			// The items are copied here, so later changes to the source collection don't show in
			// this list.
			_items = new List<IADObject>(items);
		}


		#region ICollection<IADObject> Members

		public void Add(IADObject item)
		{
			_items.Add(item);
		}

		public void Clear()
		{
			_items.Clear();
		}

		public bool Contains(IADObject item)
		{
			// Matching uses the items' own Equals, so what counts as the same object depends on
			// how the item type defines equality.
			return _items.Contains(item);
		}

		public void CopyTo(IADObject[] array, int arrayIndex)
		{
			_items.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public bool IsReadOnly
		{
			// Always false, because every change call is forwarded to the list.
			get { return false; }
		}

		public bool Remove(IADObject item)
		{
			return _items.Remove(item);
		}

		#endregion

		#region IList<IADObject> Members

		public int IndexOf(IADObject item)
		{
			return _items.IndexOf(item);
		}

		public void Insert(int index, IADObject item)
		{
			_items.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			_items.RemoveAt(index);
		}

		public IADObject this[int index]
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

		#endregion

		#region IEnumerable<IADObject> Members

		public IEnumerator<IADObject> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		#endregion
	}
}
