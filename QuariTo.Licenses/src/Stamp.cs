/*
 * Records a first-use date in the registry and reads it back. SetStamp stores a GUID-shaped string
 * once, as the default value of applicationName\CLSID under HKEY_CLASSES_ROOT. CreateStamp hides
 * the day count since START_DATE in four hex characters of that string, and ReadStamp recovers
 * them. Any read failure gives DateTime.MinValue.
 */
using System;
using Microsoft.Win32;

namespace QuariTo.Licenses
{
    public static class Stamp
    {
        public static readonly DateTime START_DATE = new DateTime(2001, 12, 11);

        public static bool SetStamp(string applicationName) {
            if (string.IsNullOrEmpty(applicationName)) {
                return false;
            }

            try {
                RegistryKey t2 = Registry.ClassesRoot.CreateSubKey(applicationName + "\\CLSID");
                // Writes only if no default value exists yet, so the first stamp is kept; it
                // returns true even when nothing was written.
                if (t2 != null && t2.GetValue(null) == null) {
                    t2.SetValue(null, CreateStamp(), RegistryValueKind.String);
                }

                return true;
            } catch {
            }

            return false;
        }

        public static DateTime GetStamp(string applicationName) {
            DateTime dtResult = DateTime.MinValue;
            string stamp = null;
          
            try
            {
                RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(applicationName + "\\CLSID");

                if (regKey != null)
                {
                    // A non-string value makes this cast throw, and the empty catch turns that
                    // into MinValue.
                    stamp = (string)regKey.GetValue(null);
                }

                if (stamp != null)
                {
                    dtResult = ReadStamp(stamp);
                }
            }
            catch
            {
            }
           
            return dtResult;
        }

        private static string CreateStamp() {
            string strResult = "";

            try {
                int days;
                string hexDays;
                string strGuid;

                TimeSpan span = DateTime.Today - START_DATE;
                days = (int)span.TotalDays;

                // Pads to four hex digits, so 300 days gives "012c".
                hexDays = days.ToString("x2");
                while (hexDays.Length < 4) {
                    hexDays = "0" + hexDays;
                }

                Guid oGuid = Guid.NewGuid();
                strGuid = oGuid.ToString();

                // Puts the low digit pair before the high one in place of GUID characters 9-12, so
                // "012c" becomes "2C01" at stamp indexes 10-13.
                strResult = "{" + strGuid.Substring(0, 9) + hexDays.Substring(2, 2) + hexDays.Substring(0, 2) + strGuid.Substring(13, 23) + "}";
                strResult = strResult.ToUpper();
            } catch {
            }

            return strResult;
        }

        private static DateTime ReadStamp(string stamp) {
            DateTime dtResult = DateTime.MinValue;

            try {
                // Undoes the swap, so "2C01" reads as 012C, which is 300 days.
                string number = stamp.Substring(12, 2) + stamp.Substring(10, 2);
                int days = Int32.Parse(number, System.Globalization.NumberStyles.HexNumber);
                dtResult = START_DATE.AddDays(days);
            } catch {
            }

            return dtResult;
        }
    }
}
