/*
 * Maps a storage's base path as a network drive, using that storage's own authentication user,
 * password and domain.
 */
using System;
using ObdeRen.Util;
using PRILEVEX.DataLayer.Schema;

namespace PRILEVEX.Business
{
    public static class Extensions
    {
        #region NetworkDriveMapper
        public static void MapNetworkDrive(this Storage storage)
        {
            // The path is passed without any trailing slashes or backslashes.
            NetworkDriveMapper.Map(storage.BasePath.TrimEnd(new[]{'\\', '/'}), storage.AuthenticationUser,
            storage.AuthenticationPassword, storage.AuthenticationDomain);
        }
        #endregion
    }
}
