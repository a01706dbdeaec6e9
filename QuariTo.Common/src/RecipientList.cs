namespace QuariTo.Common
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Text;

  [Serializable]
  public class RecipientList : IRecipientList
  {
    private List<IEmailAddress> _items;

    public RecipientList()
    {
      _items = new List<IEmailAddress>();
    }

    public RecipientList(string addressList)
      : this()
    {
      if (!String.IsNullOrEmpty(addressList))
      {
        foreach (string s in addressList.Split(','))
        {
          string trimmedAddress = s.Trim();
          if (trimmedAddress.Length > 0 && trimmedAddress.Contains("@"))
            _items.Add(new EmailAddress(trimmedAddress));
        }
      }
    }

    public RecipientList(IEnumerable addressList)
      : this()
    {
      if (addressList != null)
      {
        foreach (string s in addressList)
        {
          string trimmedAddress = s.Trim();
          if (trimmedAddress.Length > 0 && trimmedAddress.Contains("@"))
            _items.Add(new EmailAddress(trimmedAddress));
        }
      }
    }

    #region IRecipientList

    public IEmailAddress GetAt(int index)
    {
      return _items[index];
    }

    public Boolean Exists(IEmailAddress emailAddress)
    {
      foreach (IEmailAddress addr in _items)
      {
        if (addr.AddressHash == emailAddress.AddressHash)
          return true;
      }
      
      return false;
    }

    public void Add(IEmailAddress emailAddress)
    {
      _items.Add(emailAddress);
    }

    public void AddRange(IEnumerable<IEmailAddress> emailAddress)
    {
      foreach (IEmailAddress addr in emailAddress)
        Add(addr);
    }

    public void Remove(IEmailAddress emailAddress)
    {
      foreach (IEmailAddress addr in _items)
      {
        if (addr.AddressHash == emailAddress.AddressHash)
        {
          _items.Remove(addr);
          return;
        }
      }
    }

    #endregion

    public int Count
    {
      get
      {
        return _items.Count;
      }
    }

    public string Format(RecipientListFormatTypeEnum type)
    {
      StringBuilder res = new StringBuilder();

      foreach (IEmailAddress addr in _items)
      {
        if (res.Length > 0)
          res.Append(",");

        switch (type)
        {
          case RecipientListFormatTypeEnum.DisplayNameAndEmailAddress:
            res.Append(String.Format("\"{0}\" <{1}>", addr.DisplayName, addr.Address));
            break;
          case RecipientListFormatTypeEnum.EmailAddressOnly:
            res.Append(addr.Address);
            break;
        }
      }

      return res.ToString();
    }

    public IRecipientList Clone()
    {
			IRecipientList res = new RecipientList();

			foreach (IEmailAddress addr in _items)
			{
				res.Add(addr);
			}

			return res;
    }

    public override string ToString()
    {
      return Format(RecipientListFormatTypeEnum.DisplayNameAndEmailAddress);
    }

    #region IEnumerable<IEmailAddress> Members

    public IEnumerator<IEmailAddress> GetEnumerator()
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
