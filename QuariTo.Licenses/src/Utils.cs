/*
 * Checks a single serial number through a Decoder built with minVersion and the shared
 * applicationCode. It returns 1 or 0, the decoded application name or the product type, with ""
 * for an invalid serial. SetStamp only forwards to Stamp.
 */
using System;
using System.Collections;

namespace QuariTo.Licenses
{
    public static class Utils
    {
        /// <summary>
        /// Shared by every lookup; SetApplicationCode changes it for all later calls, so set it
        /// before validating.
        /// </summary>
        private static string applicationCode = "PPE";

        public static void SetApplicationCode(string value)
        {
            applicationCode = value;
        }

        public static int GetSerialIsValid(string serialNumber, int minVersion) {
            ArrayList keyList = new ArrayList();
            keyList.Add(serialNumber);

            // Convert.ToInt16 throws OverflowException when minVersion lies outside the short
            // range.
            Decoder dec = new Decoder(keyList, Convert.ToInt16(minVersion), applicationCode);
            if (!dec.IsValid) {
                return 0;
            }
            
            return 1;
        }

        public static string GetApplicationName(string serialNumber, int minVersion) {
            ArrayList keyList = new ArrayList();
            keyList.Add(serialNumber);

            Decoder dec = new Decoder(keyList, Convert.ToInt16(minVersion), applicationCode);
            if (!dec.IsValid) {
                return "";
            }

            return dec.Application;
        }

        public static string GetProductType(string serialNumber, int minVersion) {
            ArrayList keyList = new ArrayList();
            keyList.Add(serialNumber);

            Decoder dec = new Decoder(keyList, Convert.ToInt16(minVersion), applicationCode);
            if (!dec.IsValid) {
                return "";
            }

            return dec.Type;
        }

        public static bool SetStamp(string applicationName) {
            return Stamp.SetStamp(applicationName);
        }
    }
}
