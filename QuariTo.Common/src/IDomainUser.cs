namespace QuariTo.Common
{
  using System;

  public interface IDomainUser : IUser
  {
    String Domain { get; }
    String User { get; }
    Int32 Hash { get; }
  }
}
