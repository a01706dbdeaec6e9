namespace QuariTo.Common
{
  using System;

  public interface IEmailAddress
  {
    String DisplayName { get; }
    String Address { get; }
    String EmailDomain { get; }
    Int32 AddressHash { get; }
    Int32 DomainHash { get; }
  }
}
