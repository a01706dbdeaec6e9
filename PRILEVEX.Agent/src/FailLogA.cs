using System;
using System.IO;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Last-resort file logger. It writes to a fixed path and swallows every error, so logging can
    /// never break the caller.
    /// </summary>
    public static class FailLogA
    {
        public static void Log(string message)
        {
            //overhead is too high only use it in critical situations
            
             try
             {
                 using (StreamWriter stw = new StreamWriter("c:\\everyone\\fail.log", true))
                 {
                     // Each call opens, appends one tab-separated, timestamped line and closes the
                     // file.
                     stw.WriteLine(DateTime.Now.ToString() + "\t" + message);
                 }
             }
             catch { }
         
        }
    }
}
