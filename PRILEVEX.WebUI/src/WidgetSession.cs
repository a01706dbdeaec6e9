/*
 * Keeps server-side widget sessions, each holding a FilesTransfer, in one static list. The list is
 * keyed by company, widget public GUID and a per-session GUID that is also stored in a browser
 * cookie named company-widgetGuid. CreateSession builds the entry and its cookie, and IsNewSession
 * and GetCurrentSession rebuild the key from the cookie to find the entry. The two CloseSession
 * overloads remove an entry either by cookie or by its transfer. Every access to the list goes
 * under sessionsLock. Entries idle longer than sessionDuration are removed only when a later
 * CreateSession sweeps them.
 */
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.UiDataViews;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;


namespace PRILEVEX.WebUI
{
    public class WidgetSession
    {
        /// <summary>
        /// Company, Widget and FilesTransfer are filled by CreateSession's initializer.
        /// CloseSession(FilesTransfer) later finds a session by FilesTransfer.Id.
        /// </summary>
        public string Company { get; set; }

        public Widget Widget { get; set; }

        public FilesTransfer FilesTransfer { get; set; }


        #region Session properties

        /// <summary>
        /// Set when the object is built and renewed whenever IsNewSession finds the session.
        /// </summary>
        protected DateTime lastAccess = DateTime.Now;

        /// <summary>
        /// Random GUID in N format, which is 32 hex digits with no hyphens. It is also the cookie
        /// value and the last part of the session key.
        /// </summary>
        public string SessionGuid { get; set; }

        /// <summary>
        /// Read-only view of lastAccess, compared with sessionDuration by the sweep in
        /// CreateSession.
        /// </summary>
        public DateTime LastAccess
        {
            get { return lastAccess; }
        }
        #endregion

        /// <summary>
        /// Protected, so code outside the class and its subclasses goes through CreateSession,
        /// which registers the session and writes its cookie.
        /// </summary>
        protected WidgetSession()
        {
            
        }

        #region Static methods

        /// <summary>
        /// This method returns information about wether or not the server side cookie state exists
        /// and wether it is a valid state.
        /// </summary>
        public static bool IsNewSession(string company, string widgetGuid, HttpCookieCollection requestCookies, HttpCookieCollection responseCookies)
        {
            // Each static entry point first resolves the widget from its public GUID, taking the
            // first match, because cookie names and keys are built from widget.PublicGuid.
            DataLayerProvider companyProvider = CodataProviderForUi.GetCompanyProvider(company);
            Widget widget = companyProvider.WidgetProvider.GetByPublicGuid(widgetGuid)[0];
            string cookieName = GetCookieName(company, widget);

            // With no cookie for this company and widget, the browser has no session, so it is
            // reported as new.
            HttpCookie requestWidgetSessionCookie = requestCookies[cookieName];
            if (requestWidgetSessionCookie == null)
                return true;

            string sessionKey = GetSessionKey(company, widget, requestWidgetSessionCookie.Value);

            //Check if the session exists in the cache. if so:
            // 1) Return false for new session
            // 2) Update timestamp on the cookie sent back to the browser authorizing future use.
            lock (sessionsLock)
            {
            // An entry counts as found even if it is older than sessionDuration but not yet swept.
            // Finding it renews lastAccess, so it also survives the next sweep.
            if (widgetSessions.ContainsKey(sessionKey))
            {
                widgetSessions[sessionKey].lastAccess = DateTime.Now;
                // Up the timestamp for the javascript side.
                responseCookies.Add(requestWidgetSessionCookie);
                // The same cookie goes back with a fresh expiry sessionDuration (5 hours) from
                // now, so a browser that keeps calling keeps its session.
                requestWidgetSessionCookie.Expires = DateTime.Now.Add(sessionDuration);
                return false;
            }
            }
            //instruct the cookie to self destruct.
            requestWidgetSessionCookie.Expires = DateTime.Now.AddDays(-10);
            // Reached when the cookie exists but its key is not in the list. This happens, for
            // example, after the session was closed or swept, or after a restart emptied the
            // static list.
            return true;
        }



        public static void CreateSession(string company, string widgetGuid, HttpCookieCollection responseCookies, FilesTransfer newlyCreatedTransfer)
        {
            DataLayerProvider companyProvider = CodataProviderForUi.GetCompanyProvider(company);
            Widget widget = companyProvider.WidgetProvider.GetByPublicGuid(widgetGuid)[0];
            string cookieName = GetCookieName(company, widget);

            // A fresh GUID per call gives two sessions for the same company and widget distinct
            // keys.
            WidgetSession newSession = new WidgetSession()
            {
                Company = company,
                FilesTransfer = newlyCreatedTransfer,
                SessionGuid = Guid.NewGuid().ToString("N"),
                Widget = widget

            };
            lock (sessionsLock)
            {
                // The sweep collects the keys idle longer than sessionDuration with ToList before
                // removing them, because removing from the SortedList while enumerating it would
                // throw. With 5 hours, an entry last touched 5 h 1 min ago is removed, and one
                // touched 4 h ago stays.
                foreach (string expiredKey in widgetSessions.Where(pa => DateTime.Now - pa.Value.LastAccess > sessionDuration).Select(pa => pa.Key).ToList())
                    widgetSessions.Remove(expiredKey);
                // SortedList.Add throws on a duplicate key; the new GUID in the key makes one
                // unlikely.
                widgetSessions.Add(GetSessionKey(company, widget, newSession), newSession);
            }

            // Cookie name c1-w1 with the session GUID as value lets later requests rebuild the key
            // c1-w1-guid.
            HttpCookie newSessionCookie = new HttpCookie(cookieName, newSession.SessionGuid);
            // The cookie's lifetime equals sessionDuration from creation.
            newSessionCookie.Expires = DateTime.Now.Add(sessionDuration);

            responseCookies.Add(newSessionCookie);
        }

        public static void CloseSession(FilesTransfer filesTransfer)
        {
            KeyValuePair<string, WidgetSession> pair;

            try
            {

                lock (sessionsLock)
                {
                // First scans the values for the session whose transfer Id matches and throws if
                // none does. Only that first match is removed. The lock is released as the
                // exception leaves the block, and the catch below ignores it.
                pair = widgetSessions.First((pa) =>
                {
                    return pa.Value.FilesTransfer.Id == filesTransfer.Id;
                });

                widgetSessions.Remove(pair.Key);
                }

            }
            catch(Exception e)
            {
               //no worries, someone already finished this work.
            }
        }

        public static void CloseSession(string company, string widgetGuid, HttpCookieCollection requestCookies, HttpCookieCollection responseCookies)
        {
            DataLayerProvider companyProvider = CodataProviderForUi.GetCompanyProvider(company);
            Widget widget = companyProvider.WidgetProvider.GetByPublicGuid(widgetGuid)[0];

            string cookieName = GetCookieName(company, widget);

            // Unlike IsNewSession, this reads the request cookie's Value without a null check. The
            // caller must make sure the cookie is present.
            string closingKey = GetSessionKey(company, widget, requestCookies[cookieName].Value);
            // SortedList.Remove ignores an absent key, so closing a session twice does not throw
            // here.
            lock (sessionsLock)
                widgetSessions.Remove(closingKey);

            // remove the cookie
            responseCookies[cookieName].Expires = DateTime.Now.AddDays(-10);
        }


        /// <summary>
        /// Returns null when the server session has gone or the request has no widget cookie.
        /// </summary>
        public static WidgetSession GetCurrentSession(string company, string widgetGuid, HttpCookieCollection requestCookies)
        {
            DataLayerProvider companyProvider = CodataProviderForUi.GetCompanyProvider(company);
            Widget widget = companyProvider.WidgetProvider.GetByPublicGuid(widgetGuid)[0];
            String cookieName = GetCookieName(company, widget);
            if (requestCookies[cookieName] == null) return null;
            String sessionKey = GetSessionKey(company, widget, requestCookies[cookieName].Value);
            lock (sessionsLock)
            {
                // Unlike IsNewSession, this lookup neither renews lastAccess nor checks the
                // entry's age.
                if (widgetSessions.ContainsKey(sessionKey))
                    return widgetSessions[sessionKey];
            }

            return null;
        }
        #endregion

        #region Helper Methods
        
        /// <summary>
        /// Cookie names depend on the company and widget only, so a browser holds one session
        /// cookie per company and widget pair.
        /// </summary>
        protected static string GetCookieName(string company, Widget widget)
        {
            return GetCookieName(company, widget.PublicGuid);
        }

        protected static string GetCookieName(string company, string widgetPublicGuid)
        {
            // For example, company c1 and widget w1 give the cookie name c1-w1.
            return company + '-' + widgetPublicGuid;
            
        }

        /// <summary>
        /// Builds the key from SessionGuid, the same value written to the cookie, so it matches
        /// keys later rebuilt from requests.
        /// </summary>
        protected static string GetSessionKey(string company, Widget widget, WidgetSession session)
        {
            return GetSessionKey(company, widget, session.SessionGuid);
        }

        protected static string GetSessionKey(string company, Widget widget, string cookieValue)
        {
            return GetSessionKey(company, widget.PublicGuid, cookieValue);
        }

        protected static string GetSessionKey(string company, string widgetPublicGuid, string cookieValue)
        {
            // Extends the cookie name with the cookie value: c1, w1 and g give c1-w1-g, so the
            // list holds one entry per browser session, not per widget.
            return company + '-' + widgetPublicGuid + '-' + cookieValue;
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// Five hours (hours, minutes, seconds). It is used both as the cookie lifetime and as the
        /// idle limit for the sweep.
        /// </summary>
        private static TimeSpan sessionDuration = new TimeSpan(5, 0, 0);
        
        /// <summary>
        /// A single static list shared by all requests, guarded by sessionsLock; sessions idle longer
        /// than sessionDuration are swept when a new session is created.
        /// </summary>
        private static SortedList<string, WidgetSession> widgetSessions = new SortedList<string, WidgetSession>();

        /// <summary>
        /// The single lock object that guards widgetSessions for all threads serving requests.
        /// </summary>
        private static readonly object sessionsLock = new object();

        #endregion
    }
}
