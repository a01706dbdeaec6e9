using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Ordered list of addresses. Duplicates are allowed; lookups compare case-insensitive address
    /// hashes.
    /// </summary>
    [Serializable()]
    public class RecipientList:IRecipientList
    {
        private List<IEmailAddress> _items;

        public RecipientList()
        {
            _items = new List<IEmailAddress>();
        }

        /// <summary>
        /// Splits on commas and skips empty or "@"-less items. A quoted display name that contains
        /// a comma is split apart.
        /// </summary>
        public RecipientList(string addressList)
            : this()
        {
            if (!string.IsNullOrEmpty(addressList))
            {
                string[] items = addressList.Split(',');

                foreach (string tmpItem in items)
                {
                    string item = tmpItem.Trim();

                    if (item.Length > 0 && item.Contains("@"))
                    {
                        _items.Add(new EmailAddress(item));
                    }
                }
            }
        }

        /// <summary>
        /// Every item must be a string; any other element type throws on the cast.
        /// </summary>
        public RecipientList(IEnumerable addressList)
            : this()
        {
            if (addressList != null)
            {
                foreach (string tmpItem in addressList)
                {
                    string item = tmpItem.Trim();

                    if (item.Length > 0 && item.Contains("@"))
                    {
                        _items.Add(new EmailAddress(item));
                    }
                }
            }
        }

        public IEmailAddress GetAt(int index)
        {
            return _items[index];
        }

        /// <summary>
        /// Matches by lower-cased address hash, ignoring the display name.
        /// </summary>
        public bool Exists(IEmailAddress emailAddress)
        {
            foreach (IEmailAddress item in _items)
            {
                if (item.AddressHash == emailAddress.AddressHash)
                {
                    return true;
                }
            }

            return false;
        }

        public void Add(IEmailAddress emailAddress)
        {
            _items.Add(emailAddress);
        }

        public void AddRange(IEnumerable<IEmailAddress> emailAddress)
        {
            foreach (IEmailAddress item in emailAddress)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Removes only the first match. Returning right away ends the loop before the list changes
        /// under the enumerator.
        /// </summary>
        public void Remove(IEmailAddress emailAddress)
        {
            foreach (IEmailAddress item in _items)
            {
                if (item.AddressHash == emailAddress.AddressHash)
                {
                    _items.Remove(item);
                    return;
                }
            }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// Joins with "," and no space. Unknown format types add only the separators.
        /// </summary>
        public string Format(RecipientListFormatTypeEnum type)
        {
            StringBuilder result = new StringBuilder();

            foreach (IEmailAddress item in _items)
            {
                if (result.Length > 0)
                {
                    result.Append(",");
                }

                switch (type)
                {
                    case RecipientListFormatTypeEnum.DisplayNameAndEmailAddress:
                        result.Append(string.Format("\"{0}\" <{1}>", item.DisplayName, item.Address));
                        break;
                    case RecipientListFormatTypeEnum.EmailAddressOnly:
                        result.Append(item.Address);
                        break;
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Copies the list but shares the address objects.
        /// </summary>
        public IRecipientList Clone()
        {
            IRecipientList result = new RecipientList();

            foreach (IEmailAddress item in _items)
            {
                result.Add(item);
            }

            return result;
        }

        public override string ToString()
        {
            return Format(RecipientListFormatTypeEnum.DisplayNameAndEmailAddress);
        }

        public IEnumerator<IEmailAddress> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
