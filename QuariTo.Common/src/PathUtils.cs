namespace QuariTo.Common
{
	using System;
  using System.IO;

  public static class PathUtils
  {
    /// <summary>
    /// MIME type for a file extension such as ".png".
    /// </summary>
    public static string GetMIMEType(string extension)
    {
      return System.Web.MimeMapping.GetMimeMapping("file" + extension);
    }

    public static string GetUniqueFolderName(string basePath, string folderPrefix)
    {
      string res = Path.Combine(basePath, folderPrefix);

      int sequence = 1;

      while (Directory.Exists(res))
        res = Path.Combine(basePath, String.Format("{0}_{1}", folderPrefix, sequence++));
        
      return res;
    }
  }
}
