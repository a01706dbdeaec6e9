namespace QuariTo.Common
{
  using System;

  public class DataAccessException: Exception
  {
    public DataAccessException()
    {
    }

    public DataAccessException(string error)
      : base(error)
    {
    }
  }
}
