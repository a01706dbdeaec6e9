namespace QuariTo.Common
{
  using System;

  public static class DateTimeUtils
  {
    public static DateTime StrDateToDate(string date)
    {
      if (date.Length == 8)
        return new DateTime(Convert.ToInt32(date.Substring( 0, 4)),
                            Convert.ToInt32(date.Substring( 4, 2)),
                            Convert.ToInt32(date.Substring( 6, 2)));

      if (date.Length == 14)
        return new DateTime(Convert.ToInt32(date.Substring( 0, 4)),
                            Convert.ToInt32(date.Substring( 4, 2)),
                            Convert.ToInt32(date.Substring( 6, 2)),
                            Convert.ToInt32(date.Substring( 8, 2)),
                            Convert.ToInt32(date.Substring(10, 2)),
                            Convert.ToInt32(date.Substring(12, 2)));
      
      throw new Exception(String.Format("Invalid date string '{0}'", date));
    }
  }
}
