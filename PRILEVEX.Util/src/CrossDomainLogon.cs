/*
 * Keeps short-lived logon tokens in one static sorted list: CreateLogon stores an alias and user
 * name under a token and returns it, and GetLogon later looks the token up. Entries count as valid
 * for fifteen seconds after creation. An expired entry is dropped when GetLogon meets it, and both
 * methods hold a lock on the list while using it.
 */
using ObdeRen.LoggingAndExceptions;
using System;
using System.Collections.Generic;

namespace PRILEVEX.Util
{
    public class CrossDomainLogon
    {
        static TimeSpan crossDomainLogonTimeout = new TimeSpan(0, 0, 15);
        DateTime CreationDate;

        public String Alias;
        public String UserName;
        public String Guid;

        /// <summary>
        /// Shared across all callers and locked on itself; keyed by the token string.
        /// </summary>
        static SortedList<String, CrossDomainLogon> CrossDomainLogonSessions = new SortedList<String, CrossDomainLogon>();

        bool IsExpired()
        {
            // Uses local time; an entry created at 10:00:00 is still valid at exactly 10:00:15 and
            // expired after that.
            return CreationDate.Add(crossDomainLogonTimeout) < DateTime.Now;
        }

        CrossDomainLogon(String alias, String userName, String guid = null)
        {
            CreationDate = DateTime.Now;

            Alias = alias;
            UserName = userName;
            // Without a caller-supplied token, a new GUID is used in its 32-digit form without
            // hyphens.
            Guid = guid ?? System.Guid.NewGuid().ToString("N");
        }

        public static String CreateLogon(String alias, String userName, String guid = null)
        {
            CrossDomainLogon newLogon = new CrossDomainLogon(alias, userName, guid);
            lock (CrossDomainLogonSessions)
            {
                // A repeated supplied token replaces the older entry instead of making Add throw.
                if (CrossDomainLogonSessions.ContainsKey(newLogon.Guid))
                    CrossDomainLogonSessions.Remove(newLogon.Guid);
                CrossDomainLogonSessions.Add(newLogon.Guid, newLogon);
            }
            return newLogon.Guid;
        }

        public static CrossDomainLogon GetLogon(String guid)
        {
            lock (CrossDomainLogonSessions)
            {
                if (CrossDomainLogonSessions.ContainsKey(guid))
                {
                    CrossDomainLogon logon = CrossDomainLogonSessions[guid];

                    if (!logon.IsExpired())
                    {
                        return logon;
                    }

                    CrossDomainLogonSessions.Remove(guid);
                }
                return null;
            }
        }
    }
}
