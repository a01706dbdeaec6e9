namespace QuariTo.Common
{
	using System;
  using System.IO;

  public static class PathUtils
  {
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
