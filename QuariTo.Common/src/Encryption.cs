namespace QuariTo.Common
{
  using System;
  using System.IO;
  using System.Text;
  using System.Security.Cryptography;

  public static class Encryption
  {
    private static byte[] key = 
{
  0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
  0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
};

  private static byte[] iv = 
{
  0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
};

    /// <summary>
    /// Lowercase hex MD5 of the UTF-8 bytes of src.
    /// </summary>
    public static string HashMD5(string src)
    {
      using (MD5 md5 = MD5.Create())
        return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(src))).Replace("-", "").ToLower();
    }

    public static string DecryptString(string src)
    {
      try
      {
            byte[] array = Convert.FromBase64String(src);
            byte[] array2 = new byte[array.Length];

        RijndaelManaged rijndaelManaged = new RijndaelManaged();
        MemoryStream memoryStream = new MemoryStream(array);
        CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndaelManaged.CreateDecryptor(key, iv), CryptoStreamMode.Read);

        try
        {
          try
          {
            cryptoStream.Read(array2, 0, array2.Length);
            cryptoStream.FlushFinalBlock();
          }
          catch
          {
          }
        }
        finally
        {
          memoryStream.Close();
          cryptoStream.Close();
        }

        StringBuilder stringBuilder = new StringBuilder();

        for (int i = 0; i < array2.Length; i++)
        {
          if (array2[i] != 0)
            stringBuilder.Append((char)array2[i]);
        }

        return stringBuilder.ToString();
      }
      catch
      {
        return "";
      }
    }

    public static String EncryptString(string src)
    {
      byte[] array = Encoding.ASCII.GetBytes(src.ToCharArray());

      byte[] array2 = new byte[0];

      MemoryStream memoryStream = new MemoryStream();
      RijndaelManaged rijndaelManaged = new RijndaelManaged();

      CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndaelManaged.CreateEncryptor(key, iv), CryptoStreamMode.Write);

      try
      {
        cryptoStream.Write(array, 0, array.Length);
        cryptoStream.FlushFinalBlock();
        array2 = memoryStream.ToArray();
      }
      finally
      {
        memoryStream.Close();
        cryptoStream.Close();
      }

      return Convert.ToBase64String(array2);
    }
  }
}
