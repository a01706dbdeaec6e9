using System;
using System.IO;
using ObdeRen.LoggingAndExceptions;

namespace ObdeRen.FileSystem
{
    public static class FileIO
    {
        /// <summary>
        /// True when the file is gone afterwards (a missing file counts as deleted); a failure is
        /// logged and gives false.
        /// </summary>
        public static bool TryDelete(string filePath)
        {
            try
            {
                if (File.Exists(filePath)) File.Delete(filePath);
                return true;
            }
            catch (Exception e)
            {
                Context.ForCustomIO.IOException("delete " + filePath, e).Log();
                return false;
            }
        }
    }
}
