namespace QuariTo.Common
{
  using System;
  using System.Text;
  using System.Collections.Generic;

  public static class StringUtils
  {
    private static readonly Random rnd = new Random();

    public static String RandomString(int len)
    {
      string res = "";

      lock (rnd)
        for (int i = 0; i < len; i++)
          res += Convert.ToString(Convert.ToChar(rnd.Next(90) + 30));

      return res;
    }

    /// <summary>
    /// Hash that stays the same on every platform and runtime (String.GetHashCode does not).
    /// </summary>
    public static int GetHashCode32(this string s)
    {
      int h1 = 5381, h2 = 5381;
      for (int i = 0; i < s.Length; i++)
        if (i % 2 == 0) h1 = ((h1 << 5) + h1) ^ s[i]; else h2 = ((h2 << 5) + h2) ^ s[i];
      return h1 + h2 * 1566083941;
    }

    public static string ReverseString(string ReverseThis)
    {
      StringBuilder sb = new StringBuilder();

      for (int i = ReverseThis.Length; i > 0; --i)
        sb.Append(ReverseThis[i - 1]);

      return sb.ToString();
    }

    public static byte[] CreateUnicodeByteBuffer(string str, uint fieldLength)
    {
      byte[] res = new byte[fieldLength];

      byte[] temp = Encoding.Unicode.GetBytes(str);

      for (int i = 0; i < res.Length; i++)
      {
        if (i < temp.Length)
          res[i] = temp[i];
      }

      return res;
    }

    public static String StripLineBreaks(string InputString, string ReplaceWith)
		{
			string res = InputString;

			res = res.Replace("\r\n", "\n");
			res = res.Replace("\r", "\n");
			res = res.Replace("\n", ReplaceWith);

			return res;
		}

		public static int CountOccurances(string inputString, char countChar)
		{
			int res = 0;

			foreach (char ch in inputString)
				if (ch == countChar)
					res ++;
           
			return res;
		}

		public static char DetectLineSeparator(string input)
		{
			if (input.IndexOf(",") != -1)
				return ',';

			if (input.IndexOf("\t") != -1)
				return '\t';

			return ';';
		}

		public static bool IsTrue(string BoolString)
		{
			BoolString = BoolString.ToUpper();

			return BoolString.Equals("1") || 
						 BoolString.Equals("T") ||
						 BoolString.Equals("Y") ||
						 BoolString.Equals("TRUE") ||
						 BoolString.Equals("YES");
		}

    public static Boolean HasWildcard(string input)
    {
      return input.Contains("*") || input.Contains("?");
    }

    public static String GenerateCharString(char c, int len)
    {
      StringBuilder res = new StringBuilder();

      for (int i = 0; i < len; i++)
        res.Append(c);

      return res.ToString();
    }

    public static String Pad(int val, int len)
    {
      string res = val.ToString();

      while (res.Length < len)
        res = res.Insert(0, "0");

      return res;
    }

    public static Boolean IsInt(string val)
    {
      try
      {
        Convert.ToInt32(val);

        return true;
      }
      catch
      {
        return false;
      }
    }

    public static List<string> CreateDataList(string data)
    {
      return CreateDataList(data, '|');
    }

    public static List<Int32> CreateDataList(string data, Boolean mustBeInts)
    {
      return CreateDataList(data, '|', mustBeInts);
    }

    public static List<string> CreateDataList(string data, char sep)
    {
      return new List<string>(data.Split(sep));
    }

    public static List<Int32> CreateDataList(string data, char sep, Boolean mustBeInts)
    {
      List<Int32> res = new List<Int32>();

      List<string> tokens = CreateDataList(data, sep);

      foreach (string s in tokens)
        if (IsInt(s))
          res.Add(Convert.ToInt32(s));

      return res;
    }
  }
}
