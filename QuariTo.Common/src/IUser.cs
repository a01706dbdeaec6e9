namespace QuariTo.Common
{
  using System;

  public interface IUser 
  {
    String Name { get; }
  }
}
