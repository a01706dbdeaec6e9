/*
 * Wraps an Active Directory server connection and an ADSync synchronizer behind login, monitoring
 * and start/stop calls. The server comes from the constructor or from Login, and GUIDs are
 * resolved against it and added to the synchronizer. The synchronizer is static, so every instance
 * shares it, and handlers attach to whichever synchronizer exists at that moment.
 */
using System;
using System.DirectoryServices;
using System.Linq;
using System.Collections.Generic;
using QuariTo.ActiveDirectory;
using QuariTo.DirectoryServices;
using ObdeRen.WorkerThread;
using ObdeRen.LoggingAndExceptions;


namespace PRILEVEX.AdSync
{
    public class ActiveDirectory : StartableStoppable, IActiveDirectoryInterface
    {
        public ActiveDirectory(ADServer adServer)
        {
            server = adServer;
            isLoggedIn = true;
        }
        public ActiveDirectory()
        {
            isLoggedIn = false;
        }

        /// <summary>
        /// The server is replaced even when the check fails, and isLoggedIn is only ever set to
        /// true here, so a failed check returns the earlier state.
        /// </summary>
        public bool Login(string address, LdapCredentials credentials)
        {
            server = new ADServer(address, credentials);
            if(IsUp())
            {
                isLoggedIn = true;
            }
            return isLoggedIn;
        }

        public bool IsLoggedIn
        {
            get { return isLoggedIn; }
        }

        public bool IsUp()
        {
            return ((LdapServer)server).CheckConnection() == ConnectionCheckResultEnum.Success;
        }

        /// <summary>
        /// A new synchronizer replaces the shared one, so handlers added earlier through
        /// OnUpdateCallback stay on the old object; call this before OnUpdateCallback.
        /// </summary>
        public void SetGuidsToMonitor(IEnumerable<Guid> guids)
        {
            adSynchronizer = new ADSync();
            adSynchronizer.ClearItems();
            foreach (Guid guid in guids)
            {
                var adObject = server.GetObjectByGuid(guid);
                // An unresolved GUID is skipped while the server answers; it throws only when the
                // connection check also fails.
                if (adObject == null)
                {
                    if (!IsUp())
                        throw new NullReferenceException("adObject");
                }
                else
                {
                    adSynchronizer.AddItem(adObject);
                }

            }
        }

        public void AddGuidToMonitor(IADObject adObject)
        {
            if(adSynchronizer == null)
            {
                adSynchronizer = new ADSync();
            }
            adSynchronizer.AddItem(adObject);
        }



        public void OnUpdateCallback(Action<object, ADUpdateObjectEventArgs> onUpdate)
        {
            if(adSynchronizer == null)
            {
                adSynchronizer = new ADSync();
            }
            adSynchronizer.UpdateObject += new ADSync.ADUpdateObjectHandler(onUpdate);
        }


        public IADGroup GroupByName(string groupName)
        {
            return server.GetGroupByName(groupName);
        }
        public IEnumerable<IADGroup> GroupsUserIsIn(IADUser adUser)
        {
            // Only MemberOf entries typed as Group are kept; the query is deferred and runs each
            // time it is enumerated.
            return from member in adUser.MemberOf
                   where (((ILdapObject)member).Type == LdapObjectTypeEnum.Group)
                   select new ADGroup(member);
        }

        public void Start()
        {
            // Any of the monitoring or callback methods creates the synchronizer, so one of them
            // must come first.
            if (adSynchronizer == null)
                throw new Exception("You need to call 'SetGuidsToMonitor' before calling the 'Start' method.");
            adSynchronizer.Start();
            isStarted = true;
        }

        public void Stop()
        {
            if(adSynchronizer != null)
                adSynchronizer.Stop();
            isStarted = false;
        }
        public bool IsStarted
        {
            get { return isStarted; }
        }

        private bool isLoggedIn;
        private bool isStarted;
        private ADServer server;
        protected static ADSync adSynchronizer;
    }
}
