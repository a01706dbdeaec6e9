using System;

namespace ObdeRen.Util
{
    public class Util
    {
        /// <summary>
        /// Avoids nullpointer exceptions by returning "" for nulls
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static String AvoidNull(String value)
        {
            // Only null is replaced; an empty or whitespace string is returned unchanged.
            if (value == null)
            {
                return "";
            }
            return value;
        }

    }

    public enum PpExceptionCode
    {
        Generic, IoException
    }
}
