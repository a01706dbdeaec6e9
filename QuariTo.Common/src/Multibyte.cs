namespace QuariTo.Common
{
  using System;

  public static class Multibyte
  {
    public static byte[] And(byte[] arg1, byte[] arg2)
    {
      return IterateThru(arg1, arg2, new TwoBytesOperator(ByteAnd));
    }

    public static byte[] Or(byte[] arg1, byte[] arg2)
    {
      return IterateThru(arg1, arg2, new TwoBytesOperator(ByteOr));
    }

    public static byte[] Not(byte[] arg)
    {
      return IterateThru(arg, new OneByteOperator(ByteNot));
    }

    public static bool Compare(byte[] arg1, byte[] arg2)
    {
      if (arg1.Length != arg2.Length)
        throw new Exception("Arguments have diffrent lengths");

      bool res = true;

      for (int i = 0; i < arg1.Length; i++)
        res &= arg1[i] == arg2[i];

      return res;
    }

    private static byte ByteAnd(byte arg1, byte arg2)
    {
      return (byte)(arg1 & arg2);
    }

    private static byte ByteOr(byte arg1, byte arg2)
    {
      return (byte)(arg1 | arg2);
    }

    private static byte ByteNot(byte arg1)
    {
      return (byte)~(arg1);
    }

    private static byte[] IterateThru(byte[] arg1, OneByteOperator byteOperator)
    {
      byte[] res = new byte[arg1.Length];

      for (int i = 0; i < arg1.Length; i++)
        res[i] = byteOperator(arg1[i]);

      return res;
    }

    private static byte[] IterateThru(byte[] arg1, byte[] arg2, TwoBytesOperator bytesOperator)
    {
      if (arg1.Length != arg2.Length)
        throw new Exception("Arguments have diffrent lengths");

      byte[] res = new byte[arg1.Length];

      for (int i = 0; i < arg1.Length; i++)
        res[i] = bytesOperator(arg1[i], arg2[i]);

      return res;
    }
  }

  internal delegate byte OneByteOperator(byte arg1);

  internal delegate byte TwoBytesOperator(byte arg1, byte arg2);
}
