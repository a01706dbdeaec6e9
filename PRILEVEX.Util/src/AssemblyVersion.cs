/*
 * Reads the file version of the entry assembly, or of this code's own assembly when there is none,
 * and exposes it through two callers that differ only in how they handle a failure.
 */
using ObdeRen.LoggingAndExceptions;
using System;
using System.Diagnostics;
using System.Reflection;

namespace PRILEVEX.Util
{
    public class AssemblyVersion
    {
        internal static String GetAssemblyFileVersion()
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            // GetEntryAssembly returns null when no managed entry point started the process, so
            // fall back.
            if (assembly == null)
            {
                assembly = Assembly.GetExecutingAssembly();
            }
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
            String version = fvi.FileVersion;
            return version;
        }

        public static String GetLogFileVersion()
        {
            try
            {
                return GetAssemblyFileVersion();
            }
            catch (Exception versionException)
            {
                return "Could not get version from assembly because: " + versionException;
            }
        }

        public static String GetApplicationVersion()
        {
            try
            {
                return GetAssemblyFileVersion();
            }
            catch (Exception exception)
            {
                Logger.LogError("Unable to get application version", exception, false);
                // A failure is logged and yields an empty string, unlike GetLogFileVersion, which
                // returns the error text.
                return "";
            }
        }

    }
}
