/*
 * Reports the pointer size of the running process, so a 32-bit process on 64-bit Windows reports
 * Win32. Any size other than 4 or 8 bytes yields Unknown.
 */
using System;

namespace QuariTo.Common
{
    public class PlatformDetection
    {
        public static PlatformTypeEnum Platform
        {
            get
            {
                switch (IntPtr.Size)
                {
                    case 4: //win32
                        return PlatformTypeEnum.Win32;
                    case 8: //x64
                        return PlatformTypeEnum.x64;
                }

                return PlatformTypeEnum.Unknown;
            }
        }
    }
}
