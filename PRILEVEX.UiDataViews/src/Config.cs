/*
 * Holds the thresholds for flagging items as nearly expired and passes them as the two expiration
 * parameters of a stored procedure.
 */
using System;
using System.Data;
using ObdeRen.DataAccess;

namespace PRILEVEX.UiDataViews
{
    public static class Config
    {
        public static readonly double LowRemainingDays = 2;    // Equal to 48 hours.
        public static readonly int LowRemainingDownloads = 2;

        internal static void AddExpirationParams( StoredProcedure sp )
        {
            // The day threshold is sent in hours, so it is multiplied by 24 before being added as
            // a Single.
            sp.AddParam("lowHours", DbType.Single, LowRemainingDays * 24);
            sp.AddParam("lowDownloads", DbType.Single, LowRemainingDownloads);
        }
    }
}
