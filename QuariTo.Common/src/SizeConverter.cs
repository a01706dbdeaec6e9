namespace QuariTo.Common
{
  using System;

  public class SizeConverter
  {
    private int _value;
    private SizeUnitEnum _unit;

    public SizeConverter(int value, SizeUnitEnum unit)
    {
      _value = value;
      _unit = unit;
    }

    public int Value
    {
      get
      {
        return _value;
      }
    }

    public SizeUnitEnum Unit
    {
      get
      {
        return _unit;
      }
    }

    public long Bytes
    {
      get
      {
        switch (_unit)
        {
          case SizeUnitEnum.Bytes:
            return _value;

          case SizeUnitEnum.KB:
            return (long)_value * 1024;

          case SizeUnitEnum.MB:
            return (long)_value * 1024 * 1024;

          case SizeUnitEnum.GB:
            return (long)_value * 1024 * 1024 * 1024;
        }

        throw new Exception("Invalid SizeUnit");
      }
    }

    public int Convert(SizeUnitEnum toUnit, bool roundUp)
    {
      int minSize = roundUp ? 1 : 0;

      switch (toUnit)
      {
        case SizeUnitEnum.Bytes:
          return System.Convert.ToInt32(Bytes);

        case SizeUnitEnum.KB:
          return Math.Max(minSize, System.Convert.ToInt32(Bytes / 1024));

        case SizeUnitEnum.MB:
          return Math.Max(minSize, System.Convert.ToInt32(Bytes / 1024 / 1024));

        case SizeUnitEnum.GB:
          return Math.Max(minSize, System.Convert.ToInt32(Bytes / 1024 / 1024 / 1024));
      }

      throw new Exception("Invalid SizeUnit");
    }

    public static Int64 GetBytes(Int32 value, SizeUnitEnum unit)
    {
      return new SizeConverter(value, unit).Bytes;
    }
  }
}
