namespace QuariTo.Common
{
  using System;

  public class SerialNumberDecodingException: Exception
  {
    public SerialNumberDecodingException(string serialNumber, Exception innerExeption)
      : base (serialNumber, innerExeption)
    {
    }
  }
}
