namespace QuariTo.Common
{
  using System;

  public class InvalidSerialNumberException: Exception
  {
    public InvalidSerialNumberException()
    {
    }

    public InvalidSerialNumberException(string serialNumber)
      : base(serialNumber)
    {
    }
  }
}
