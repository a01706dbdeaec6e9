namespace QuariTo.Common
{
  using System;

  public static class MathUtils
  {
    public static Int32 GetPercentage(Int32 offset, Int32 total)
		{
      int res = 0;

      Double dTotal = Convert.ToDouble(total);
      Double dOffset = Convert.ToDouble(offset);

      try
      {
				res = Convert.ToInt32(dOffset/100.0/(dTotal/100.0) * 100.0);
      }
      catch
      {
      }

      return res;
		}
  }
}
