using System;
using System.Runtime.InteropServices;
using System.Security;

namespace ObdeRen.Util
{

    /// <summary>
    /// Utility methods to map, check and unmap Remote Shares 
    /// http://stackoverflow.com/questions/780710/impersonating-a-user-when-accessing-a-network-share-in-c-sharp
    /// answer #2
    /// </summary>
    public class RemoteShareMapper
    {
        /// <summary>Results returned from Windows API methods</summary>
        internal enum NET_API_STATUS : uint
        {
            /// <summary>NERR_Success</summary>
            NERR_Success = 0,
            /// <summary>NERR_InvalidComputer</summary>
            NERR_InvalidComputer = 2351,
            /// <summary>NERR_NotPrimary</summary>
            NERR_NotPrimary = 2226,
            /// <summary>NERR_SpeGroupOp</summary>
            NERR_SpeGroupOp = 2234,
            /// <summary>NERR_LastAdmin</summary>
            NERR_LastAdmin = 2452,
            /// <summary>NERR_BadPassword</summary>
            NERR_BadPassword = 2203,
            /// <summary>NERR_PasswordTooShort</summary>
            NERR_PasswordTooShort = 2245,
            /// <summary>NERR_UserNotFound</summary>
            NERR_UserNotFound = 2221,
            /// <summary>ERROR_ACCESS_DENIED</summary>
      ERROR_ACCESS_DENIED = 5,
            /// <summary>ERROR_NOT_ENOUGH_MEMORY</summary>
      ERROR_NOT_ENOUGH_MEMORY = 8,
            /// <summary>ERROR_INVALID_PARAMETER</summary>
      ERROR_INVALID_PARAMETER = 87,
            /// <summary>ERROR_INVALID_NAME</summary>
      ERROR_INVALID_NAME = 123,
            /// <summary>ERROR_INVALID_LEVEL</summary>
      ERROR_INVALID_LEVEL = 124,
            /// <summary>ERROR_MORE_DATA</summary>
      ERROR_MORE_DATA = 234,
            /// <summary>ERROR_SESSION_CREDENTIAL_CONFLICT</summary>
      ERROR_SESSION_CREDENTIAL_CONFLICT = 1219
        }

        /// <summary>Information about a remote share mapping.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct USE_INFO_2
        {
            /// <summary>
            /// The field order and types mirror the native USE_INFO_2 layout, so reordering or
            /// retyping any field corrupts what NetUseAdd reads and what NetUseEnum entries decode
            /// to.
            /// </summary>
            internal string ui2_local;
            internal string ui2_remote;
            /// <summary>
            /// Kept as a raw pointer so the password buffer can be allocated and freed explicitly
            /// rather than left to the marshaller.
            /// </summary>
            internal IntPtr ui2_password;
            internal uint ui2_status;
            internal uint ui2_asg_type;
            internal uint ui2_refcount;
            internal uint ui2_usecount;
            internal string ui2_username;
            internal string ui2_domainname;
        }

        /// <summary>
        /// Used both as the assignment type for NetUseAdd and as the preferred maximum size for
        /// NetUseEnum, where all bits set lets the API allocate as much as it needs.
        /// </summary>
        private const uint USE_WILDCARD = 0xFFFFFFFF;

        /// <summary>Map a new remote share</summary>
        [DllImport("netapi32", CharSet = CharSet.Auto, SetLastError = true),
        SuppressUnmanagedCodeSecurity]
        private static extern int NetUseAdd(
            string UncServerName,   // A server name (can be null)
            int Level,              // The level of detail we want to pass for credentials
            IntPtr Buf,             // The actual credentials with extra information (depending on the detail level)
            ref int ParmError       // A parameter error index
            );

        [DllImport("NetApi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint NetUseDel(
            string UncServerName,
            string UseName,
            uint ForceCond);

        [DllImport("NetApi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern NET_API_STATUS NetUseEnum(
            string UncServerName,
            uint Level, ref IntPtr Buf,
            uint PreferedMaximumSize,
            out int EntriesRead,
            out int TotalEntries,
            IntPtr resumeHandle);

        [DllImport("Netapi32.dll")]
        private static extern uint NetApiBufferFree(IntPtr buffer);

        /// <summary>
        /// Try to map a remote share if it isn't already mapped.
        /// </summary>
        /// <param name="remoteAddress"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool TryMapRemoteShareIfNotMapped(string remoteAddress, string user, string password, string domain)
        {
            if (!IsRemoteShareMapped(remoteAddress))
            {
                return TryMapRemoteShare(remoteAddress, user, password, domain);
            }
            return true;
        }

        /// <summary>
        /// Try to map a remote share.
        /// </summary>
        /// <param name="remoteAddress"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool TryMapRemoteShare(string remoteAddress, string user, string password, string domain)
        {
            int errorCode = 0;
            int argErr = 0;
            USE_INFO_2 useInfo = new USE_INFO_2();
            IntPtr useInfoBuf = IntPtr.Zero;
            useInfo.ui2_password = IntPtr.Zero;
            try
            {
                // Allocated inside the try so the finally frees it; FreeHGlobal on IntPtr.Zero is
                // harmless if a later step throws first.
                useInfoBuf = Marshal.AllocHGlobal(Marshal.SizeOf(useInfo));
                useInfo.ui2_local = null;
                useInfo.ui2_asg_type = USE_WILDCARD;
                useInfo.ui2_remote = remoteAddress;
                // Must be freed separately from useInfoBuf, because StructureToPtr copies only the
                // pointer, not the text it points to.
                useInfo.ui2_password = Marshal.StringToHGlobalAuto(password);
                useInfo.ui2_username = user;
                useInfo.ui2_domainname = domain;
                // Passing false because the buffer is freshly allocated and holds no earlier
                // structure whose strings would need releasing.
                Marshal.StructureToPtr(useInfo, useInfoBuf, false);
                // Level 2 tells NetUseAdd the buffer holds a USE_INFO_2; the returned code is zero
                // only on success.
                errorCode = NetUseAdd(null, 2, useInfoBuf, ref argErr);
            }
            finally
            {
                Marshal.FreeHGlobal(useInfo.ui2_password);
                Marshal.FreeHGlobal(useInfoBuf);
            }
            return (errorCode == 0);
        }

        /// <summary>
        /// Check if a remote share is mapped.
        /// </summary>
        /// <param name="remoteAddress"></param>
        /// <returns></returns>
        public static bool IsRemoteShareMapped(string remoteAddress)
        {
            var mappedShares = GetAllMappedRemoteShares();
            // Entries are stored lower-cased, so the lookup is case-insensitive; a null address
            // throws here.
            return mappedShares.Contains(remoteAddress.ToLower());
        }

        /// <summary>
        /// Lists all Shares that Windows has auto-mapped or manually mapped with a "NET USE" or whatever. 
        /// </summary>
        /// <returns>List of share addresses mapped</returns>
        protected static System.Collections.Generic.List<string> GetAllMappedRemoteShares()
        {
            var mappedShares = new System.Collections.Generic.List<string>();
            IntPtr buffer = IntPtr.Zero;
            int entriesRead;
            int totalEntries;
            IntPtr resumeHandle = IntPtr.Zero;

            // The status is not checked; on failure entriesRead may be zero and the loop adds
            // nothing.
            NetUseEnum(null, 2, ref buffer, USE_WILDCARD, out entriesRead, out totalEntries, resumeHandle);

            for (int i = 0; i < entriesRead; i++)
            {
                // Entries are laid out back to back, so entry i starts at buffer plus i times the
                // struct size; with a 40-byte struct, entry 2 starts 80 bytes in.
                USE_INFO_2 usage =
                    (USE_INFO_2)Marshal.PtrToStructure(
                        new IntPtr(buffer.ToInt64() + Marshal.SizeOf(typeof(USE_INFO_2)) * i), typeof(USE_INFO_2));
                // A null remote name here would throw before the buffer is freed below.
                mappedShares.Add(usage.ui2_remote.ToLower());
            }

            // The buffer belongs to the API and must be returned with NetApiBufferFree rather than
            // FreeHGlobal.
            NetApiBufferFree(buffer);
            return mappedShares;
        }


        /// <summary>
        /// Try to unmap a remote share if it is currently mapped
        /// 
        /// </summary>
        /// <param name="remoteAddress"></param>
        /// <returns></returns>
        public static bool TryUnmapRemoteShareIfMapped(string remoteAddress)
        {
            if (IsRemoteShareMapped(remoteAddress))
            {
                return TryUnmapRemoteShare(remoteAddress);
            }
            return true;
        }

        public static bool TryUnmapRemoteShare(string remoteAddress)
        {
            // The third argument, 2, is passed as the force condition for the deletion.
            uint returnCode = NetUseDel(null, remoteAddress, 2);
            return returnCode == 0;
        }

        public static bool TryUnmapAll()
        {
            bool okSoFar = true;
            // The list is a snapshot taken before any deletion, so removing shares does not
            // disturb the enumeration.
            foreach (var mappedShare in GetAllMappedRemoteShares())
            {
                // Uses non-short-circuit AND so every share is still attempted after an earlier
                // failure.
                okSoFar &= TryUnmapRemoteShare(mappedShare);
            }
            return okSoFar;
        }


    }
}
