using System;
using ObdeRen.Util;
using PRILEVEX.DataLayer.Schema;

namespace PRILEVEX.Business
{
    public static class Extensions
    {
        #region RemoteShareMapper2
        public static void RemoteShareMapper2Map(this Storage storage)
        {
            // Trailing slashes and backslashes are removed from the base path before mapping, so
            // "\\host\share\" is passed on as "\\host\share".
            RemoteShareMapper2.Map(storage.BasePath.TrimEnd(new[]{'\\', '/'}), storage.AuthenticationUser,
            storage.AuthenticationPassword, storage.AuthenticationDomain);
        }
        #endregion
    }
}
