namespace QuariTo.Common
{
  using System;

  [Serializable]
  public enum TimeSpanExOperatorEnum
  {
    Second,
    Minute,
    Hour,
    Day,
    Week,
    Month,
    Year,
  }

  [Serializable]
  public class TimeSpanEx
  {
    private TimeSpanExOperatorEnum _operator;
    private int _value;

    public TimeSpanEx()
    {
      _operator = TimeSpanExOperatorEnum.Second;
      _value = 0;
    }

    public TimeSpanEx(TimeSpanExOperatorEnum op, int value)
    {
      _operator = op;
      _value = value;
    }

    public TimeSpanExOperatorEnum Operator
    {
      get
      {
        return _operator;
      }

      set
      {
        _operator = value;
      }
    }

    public Int32 Value
    {
      get
      {
        return _value;
      }

      set
      {
        _value = value;
      }
    }

    public TimeSpan ToTimeSpan()
    {
      if (_value == 0)
        return TimeSpan.MinValue;

      switch (_operator)
      {
        case TimeSpanExOperatorEnum.Second:
          return new TimeSpan(0, 0, _value);

        case TimeSpanExOperatorEnum.Minute:
          return new TimeSpan(0, _value, 0);

        case TimeSpanExOperatorEnum.Hour:
          return new TimeSpan(_value, 0, 0);

        case TimeSpanExOperatorEnum.Day:
          return new TimeSpan(_value, 0, 0, 0);

        case TimeSpanExOperatorEnum.Week:
          return new TimeSpan(_value * 7, 0, 0, 0);

        case TimeSpanExOperatorEnum.Month:
          return new TimeSpan(_value * 30, 0, 0, 0);

        case TimeSpanExOperatorEnum.Year:
          return new TimeSpan(_value * 365, 0, 0, 0);
      }

      throw new IndexOutOfRangeException();
    }
  }
}
