namespace QuariTo.Common
{
  using System;
  using System.Collections;
  using System.Collections.Generic;

  public enum RecipientListFormatTypeEnum
  {
    DisplayNameAndEmailAddress,
    EmailAddressOnly,
  }

  public interface IReadOnlyRecipientList : IEnumerable<IEmailAddress> 
  {
    IEmailAddress GetAt(int index);
    Boolean Exists(IEmailAddress emailAddress);

    int Count { get; }

    string Format(RecipientListFormatTypeEnum type);
  }

  public interface IRecipientList : IEnumerable<IEmailAddress>
  {
    IEmailAddress GetAt(int index);
    void Add(IEmailAddress emailAddress);
    void AddRange(IEnumerable<IEmailAddress> emailAddress);
    Boolean Exists(IEmailAddress emailAddress);
    void Remove(IEmailAddress emailAddress);
		
    int Count { get; }

    string Format(RecipientListFormatTypeEnum type);

		IRecipientList Clone();
  }
}
