/*
 * Keeps database user and group records in step with directory users and groups. Start loops, and
 * each pass reloads the AdConfig, logs in to the directory when needed and, when a full sync is
 * pending, runs FullSync. FullSync imports the mapped groups and their user members, syncs each
 * user's properties, emails and group links, disables database items whose AD GUID was not seen,
 * and then registers GUIDs for change monitoring. After that, AdObjectIsUpdated applies
 * single-object changes reported by the directory interface. With the parameterless constructor,
 * Init must run before Start, since it builds the dal and sets adConfig and adInterface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.WorkerThread;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using QuariTo.ActiveDirectory;
using QuariTo.Common;
using QuariTo.DirectoryServices;

namespace PRILEVEX.AdSync
{
    public class Sync : DataAccessAware, StartableStoppable
    {
        internal IActiveDirectoryInterface adInterface;
        internal AdConfig adConfig;
        internal UserProvider userProvider;
        internal UserRelationProvider userRelationProvider;
        internal EmailProvider emailProvider;
        internal ISyncUserDal dal;

        /// <summary>
        /// Set by Stop and read by StopThread and IsSyncRunning; the loop in Start sees it only
        /// after the current iteration and its sleep finish.
        /// </summary>
        internal bool stopThread;
        /// <summary>
        /// Set to true by Start, when AD is unreachable, and after a failed FullSync; cleared just
        /// before FullSync runs, so a pass that throws queues another.
        /// </summary>
        internal bool isFullSyncRequired;
        internal bool isStarted;

        /// <summary>
        /// True only when started, enabled, correctly configured, not flagged unreachable and not
        /// asked to stop; stored into adConfig.IsServerSyncRunning after each iteration and on
        /// Stop.
        /// </summary>
        internal bool IsSyncRunning
        {
            get { return isStarted && adConfig.IsEnabled && adConfig.IsCorrectlyConfigured && !adConfig.AdIsNotReachable && !stopThread; }
        }

        /// <summary>
        /// Keys name the mandatory AD groups that FullSync and GetGuidsToMonitor read, and values
        /// are the database type each group gets; any group not listed here becomes UserType.Group.
        /// </summary>
        private readonly Dictionary<string, UserType> groupNameAndDbTypes = new Dictionary<string, UserType>
            {
                {"Policy Patrol MFT Compliance Officers", UserType.ComplianceOfficer},
                {"Policy Patrol MFT Administrators", UserType.Admin},
                {"Policy Patrol MFT Users", UserType.User},
                {"Policy Patrol MFT Contacts", UserType.Contact},
            };

        /// <summary>
        /// Pause between loop iterations in milliseconds, so a Stop request can wait up to this
        /// long plus one iteration before the loop ends.
        /// </summary>
        internal int MS_TO_WAIT = 5000;

        /// <summary>
        /// Providers are built on the inherited data access provider, but dal, adConfig and
        /// adInterface stay unset until Init assigns them.
        /// </summary>
        public Sync()
            : base()
        {
            userProvider = new UserProvider(UnderlyingDataAccessProvider);
            userRelationProvider = new UserRelationProvider(UnderlyingDataAccessProvider);
            emailProvider = new EmailProvider(UnderlyingDataAccessProvider);
        }

        /// <summary>
        /// Takes the dal and directory interface directly; adConfig stays unset here, and Start and
        /// SyncIteration dereference it.
        /// </summary>
        public Sync(ISyncUserDal dal, IActiveDirectoryInterface adInterface)
        {
            this.dal = dal;
            this.adInterface = adInterface;
        }

        public void Init(AdConfig activeDirectoryConfig, IActiveDirectoryInterface adServerObj)
        {
            Logger.Log("Initializing Sync object...");
            // Points each provider at the current UnderlyingDataAccessProvider before they are
            // wrapped in the dal.
            userProvider.UnderlyingDataAccessProvider = UnderlyingDataAccessProvider;
            emailProvider.UnderlyingDataAccessProvider = UnderlyingDataAccessProvider;
            userRelationProvider.UnderlyingDataAccessProvider = UnderlyingDataAccessProvider;

            // Every database read and write made by the sync goes through this dal.
            dal = new DalForSyncUser(userProvider, emailProvider, userRelationProvider);

            adConfig = activeDirectoryConfig;
            adInterface = adServerObj;
            Logger.Log("Done.");
        }

        /// <summary>
        /// Blocks the calling thread until StopThread returns true; any exception ends the loop and
        /// is only logged, so syncing does not resume on its own.
        /// </summary>
        public void Start()
        {
            try
            {
                Logger.Log("Starting Active Directory sync...");
                isStarted = true;
                // Forces a full import on the first iteration.
                isFullSyncRequired = true;
                while (!StopThread())
                {
                    SyncIteration();
                    // The stored config is reloaded before IsServerSyncRunning is set and saved,
                    // so the save starts from current values.
                    adConfig.Reload();
                    adConfig.IsServerSyncRunning = IsSyncRunning;
                    adConfig.Update();
                    Thread.Sleep(MS_TO_WAIT);
                }
                Logger.Log("Stopped Active Directory sync...");
            }
            catch (Exception e)
            {
                Logger.Log("Exception at AdSync.", e);
            }
        }

        /// <summary>
        /// Virtual so a subclass can decide when the loop ends; the base version just reports
        /// stopThread.
        /// </summary>
        protected virtual bool StopThread()
        {
            return stopThread;
        }

        public void Stop()
        {
            // isStarted is cleared first so IsSyncRunning evaluates to false, and that false is
            // what gets stored below.
            isStarted = false;
            stopThread = true;
            adConfig.Reload();
            adConfig.IsServerSyncRunning = IsSyncRunning;
            adConfig.Update();
        }

        public bool IsStarted
        {
            get { return isStarted; }
        }

        #region Sync Iteration

        /// <summary>
        /// One loop pass: returns if sync is disabled or misconfigured, logs in if needed, marks AD
        /// unreachable and queues a full sync if it is down, and otherwise runs FullSync only when
        /// one is pending. Between full syncs, changes arrive through monitoring callbacks, not
        /// through this loop.
        /// </summary>
        internal void SyncIteration()
        {
            adConfig.Reload();
            if (!adConfig.IsEnabled || !adConfig.IsCorrectlyConfigured)
            {
                return;
            }
            if (!adInterface.IsLoggedIn)
            {
                LoginToAd();
            }

            // Storing AdIsNotReachable and queuing a full sync means the first pass after AD comes
            // back reimports everything missed while it was down.
            if (!adInterface.IsUp()) //no connection, time out, etc
            {
                adConfig.Reload();
                adConfig.AdIsNotReachable = true;
                adConfig.Update();
                isFullSyncRequired = true;
                return;
            }

            if (isFullSyncRequired)
            {
                Logger.Log("Starting Full Sync...");
                adConfig.Reload();
                // The unreachable flag is cleared before importing, since AD answered above.
                adConfig.AdIsNotReachable = false;
                adConfig.Update();
                // Cleared before FullSync runs, so its catch block can set it again if the pass
                // fails.
                isFullSyncRequired = false;
                FullSync();
                Logger.Log("Full Sync is finished.");
            }
        }

        #endregion

        private void LoginToAd()
        {
            adInterface.Login(adConfig.Address, new LdapCredentials(adConfig.UserName, adConfig.Password));
        }

        protected virtual void FullSync()
        {
            try
            {
                // Monitoring stays stopped for the whole import; ReloadMonitoring starts it again
                // only when a pass reaches the end.
                if (adInterface.IsStarted)
                {
                    adInterface.Stop();
                }
                // Gathers GUIDs of every mapped group, member user and group those users belong
                // to; database items whose GUID is missing from this list are disabled afterwards.
                var allAdGuids = new List<Guid>();
                foreach (string groupName in GetMandatoryGroupNames())
                {
                    Logger.Log("sync group: " + groupName);
                    IADGroup group = adInterface.GroupByName(groupName);
                    allAdGuids.Add(group.Guid);
                    AdToDbGroup(group); //has to be before users in order to allow Sync.GetDbItemType(group).IsGroup() to work
                    IEnumerable<IADUser> users = GetAllAdUsersInAdGroup(group);
                    foreach (IADUser adUser in users)
                    {
                        // A failing user is logged and skipped while AD is still up, so one bad
                        // entry does not abort the import.
                        try
                        {
                            Logger.Log("sync user: " + adUser.Name + " ...");
                            allAdGuids.Add(adUser.Guid);
                            User dbUser = AdToDbUser(adUser);
                            var adGroupsForAdUser = adInterface.GroupsUserIsIn(adUser).ToList();
                            allAdGuids.AddRange(adGroupsForAdUser.Select(g => g.Guid));
                            UpdateGroupsForUser(dbUser, adGroupsForAdUser);
                        }
                        catch (Exception e)
                        {
                            Logger.Log(string.Format("ERROR: User {0} could not be imported from Active Directory to DB because of exception.", adUser.Name), e);
                            if (!adInterface.IsUp())
                            {
                                // When AD is down, the rethrow ends the whole pass, and the outer
                                // catch queues a fresh full sync.
                                throw; //throw if AD is down
                            }
                        }
                    }
                    Logger.Log("Done sync group!");
                }
                Logger.Log("Disabling db items removed from AD...");
                // The "N" format gives 32 hex digits without hyphens, the same form stored in
                // AdGuid; Distinct drops repeats from users found in several groups.
                List<string> distinctStrGuids = allAdGuids.Select(g => g.ToString("N")).Distinct().ToList();
                DisableDbItems(distinctStrGuids);
                ReloadMonitoring();
                Logger.Log("Done");
            }
            catch (Exception e)
            {
                // A failed full sync is retried on the next iteration, which restarts monitoring
                // once a pass gets that far.
                isFullSyncRequired = true;
                Context.GenericContext("Full Sync throwed an unexpected exception!", e).Log(Severity.Error);
            }
        }

        /// <summary>
        /// Keeps only members of type Users, so nested groups and other object types are not
        /// imported through this; ToList makes the result a list that can be enumerated more than
        /// once.
        /// </summary>
        public static IEnumerable<IADUser> GetAllAdUsersInAdGroup(IADGroup adGroup)
        {
            IEnumerable<IADUser> users =
                adGroup.Members.Where(delegate(IADObject member) { return member.Type == LdapObjectTypeEnum.Users; })
                       .Select(member => new ADUser(member));
            return users.ToList();
        }

        /// <summary>
        /// Callback registered by ReloadMonitoring. Deleted objects are disabled rather than
        /// removed, a changed group has its membership reconciled, and any other object type is
        /// handled as a user.
        /// </summary>
        private void AdObjectIsUpdated(object sender, ADUpdateObjectEventArgs e)
        {
            Context.Trace("AdObjectIsUpdated");
            // A deleted object is only disabled: it can no longer be read from the directory.
            if (e.Reason == ADUpdateObjectReasonEnum.Deleted) // done internally by windows - for example when the object is not visible anymore because of AD settings
            {
                Context.Trace("AD object was deleted");
                User dbUser = dal.GetUserWithAdGuid(e.Object.Guid.ToString("N"));
                if (dbUser != null)
                {
                    if (dbUser.Type.IsAdMftGroup())
                    {
                        // With deleteGroup set, AdToDbGroup keeps the group record but saves it as
                        // Disabled.
                        AdToDbGroup(new ADGroup(e.Object), deleteGroup: true);
                    }
                    else
                    {
                        User userInDb = dal.GetUserWithAdGuid(e.Object.Guid.ToString("N"));
                        dbUser = MarkUserNotInAd(userInDb);
                        dal.UpdateUser(dbUser);
                    }
                }
                return;
            }

            switch (e.Object.Type)
            {
                case LdapObjectTypeEnum.Groups:
                    var group = new ADGroup(e.Object);
                    var usersInGroup = GetAllAdUsersInAdGroup(group).ToList();
                    foreach (IADUser adUser in usersInGroup) //if users are missing, add them to the list and monitor them. The monitored group will update when its members changed
                    {
                        User userInDb = dal.GetUserWithAdGuid(adUser.Guid.ToString("N"));
                        if (userInDb == null)
                        {
                            // Users not yet in the database are added to monitoring so their later
                            // changes are reported too.
                            adInterface.AddGuidToMonitor(adUser);
                        }
                    }
                    //both new users and already in DB users will get here
                    usersInGroup.ForEach(delegate(IADUser adUser)
                        {
                            User dbUser = AdToDbUser(adUser);
                            var adGroupsForAdUser = adInterface.GroupsUserIsIn(adUser).ToList();
                            UpdateGroupsForUser(dbUser, adGroupsForAdUser);
                        });

                    //find users that are no longer in the AD group, mark them as disabled in DB and remove them from the group
                    var adUserGuids = usersInGroup.Select(u => u.Guid.ToString("N")).ToList();
                    // The changed group's own database record, whose linked users are compared
                    // with the current AD member list below.
                    var dbGroup = dal.GetUserWithAdGuid(group.Guid.ToString("N"));
                    List<User> usersInGroupInDb = dbGroup.GetUsersInGroup();
                    // Matching is by AdGuid string: if the database group holds users A, B and C
                    // and AD now lists A and C, then B is disabled, saved and unlinked from the
                    // group.
                    var usersLostFromAd = usersInGroupInDb.Where(dbuser => !adUserGuids.Contains(dbuser.AdGuid)).ToList();
                    usersLostFromAd.ForEach(delegate(User u)
                        {
                            MarkUserNotInAd(u);
                            u.Update();
                            dal.RemoveGroupFromUser(dbGroup.Id, u.Id);
                        });
                    break;
                default:
                    Context.Trace("triggering OnUserChange");
                    User dbUser2 = AdToDbUser(new ADUser(e.Object));
                    var adGroupsForAdUser2 = adInterface.GroupsUserIsIn(new ADUser(e.Object)).ToList();
                    UpdateGroupsForUser(dbUser2, adGroupsForAdUser2);
                    break;
            }
        }

        /// <summary>
        /// Order matters: GUIDs and the update callback are set on a stopped interface before Start
        /// begins monitoring.
        /// </summary>
        private void ReloadMonitoring()
        {
            if (adInterface.IsStarted)
            {
                adInterface.Stop();
            }

            IEnumerable<Guid> guidsFromDb = GetGuidsToMonitor();

            adInterface.SetGuidsToMonitor(guidsFromDb);
            adInterface.OnUpdateCallback((sender, e) => AdObjectIsUpdated(sender, e));
            adInterface.Start();
        }

        /// <summary>
        /// Returns the GUIDs of non-group, AD-managed users of at least ArchiveManager type, plus
        /// the mandatory groups' records; Select is deferred, so ParseExact runs when
        /// SetGuidsToMonitor enumerates the result and throws on any string not in "N" form.
        /// </summary>
        internal IEnumerable<Guid> GetGuidsToMonitor()
        {
            List<User> dbUsers = dal.GetAllUsers();
            List<string> allStrGuids =
                dbUsers.Where(user => !user.Type.IsGroup() && user.Type.IsAtLeast(UserType.ArchiveManager) && user.IsAdManaged.ToBool() && !string.IsNullOrWhiteSpace(user.AdGuid))
                       .Select(user => user.AdGuid).ToList();
            List<string> distinctStrGuids = allStrGuids.ToList();

            foreach (string groupName in GetMandatoryGroupNames())
            {
                IADGroup adGroup = adInterface.GroupByName(groupName);
                // Looks up each mandatory group's database record; FullSync creates these through
                // AdToDbGroup before it reaches ReloadMonitoring.
                User dbGroup = dal.GetUserWithAdGuid(adGroup.Guid.ToString("N"));
                distinctStrGuids.Add(dbGroup.AdGuid);
            }

            IEnumerable<Guid> guidsFromDb = distinctStrGuids.Select(strGuid => Guid.ParseExact(strGuid, "N"));
            return guidsFromDb;
        }

        /// <summary>
        /// Only changes the object in memory; callers must save it with UpdateUser or Update.
        /// </summary>
        private static User MarkUserNotInAd(User dbUser)
        {
            dbUser.Status = UserStatus.Disabled;
            dbUser.ConflictTitle = string.Empty;
            dbUser.ConflictCause = string.Empty;
            return dbUser;
        }

        /// <summary>
        /// For each AD-managed database item whose GUID is absent from the given list, groups are
        /// just disabled and users are also cleared of conflict text, then saved; GUIDs are
        /// compared case-sensitively with the invariant culture.
        /// </summary>
        public void DisableDbItems(List<string> allAdGuids)
        {
            List<string> allDbGuids = GetAllAdGuidsFromDb();
            Context.Trace("registering " + allDbGuids.Count + " objects for monitoring");
            foreach(var adGuidFromDb in allDbGuids)
            {
                if (!allAdGuids.Exists(g=>g.Equals(adGuidFromDb, StringComparison.InvariantCulture)))
                {
                    User itemInDb = dal.GetUserWithAdGuid(adGuidFromDb);
                    if (itemInDb.Type.IsGroup())
                    {
                        itemInDb.Status = UserStatus.Disabled;
                    }
                    else
                    {
                        itemInDb = MarkUserNotInAd(itemInDb);
                    }
                    dal.UpdateUser(itemInDb);
                }
            }
        }

        /// <summary>
        /// Returns the AdGuid of every AD-managed user or group that has a non-blank GUID; it is
        /// the set DisableDbItems checks against AD.
        /// </summary>
        public List<string> GetAllAdGuidsFromDb()
        {
            List<User> dbUsers = dal.GetAllUsers();
            List<string> allAdGuids = dbUsers.Where(user => user.IsAdManaged.ToBool() && !string.IsNullOrWhiteSpace(user.AdGuid)).Select(user => user.AdGuid).ToList();
            return allAdGuids;
        }

        #region User Methods

        /// <summary>
        /// Gathers the AD addresses (primary first), loads or creates the record by GUID, clears
        /// old conflicts, checks for email clashes and copies properties, syncs emails only when
        /// there is no conflict, then saves the user.
        /// </summary>
        internal User AdToDbUser(IADUser adUser)
        {
            if (adUser == null)
            {
                throw new ArgumentNullException("adUser");
            }
            List<IEmailAddress> adEmails = GetEmailsForAdUser(adUser);
            var dbUser = GetDbUser(adUser.Guid.ToString("N"));
            // Conflicts are recomputed on every sync, so a clash that has since been resolved no
            // longer shows.
            dbUser = RemoveConflicts(dbUser);
            dbUser = SyncUser(adEmails, adUser, ref dbUser);
            if (!dbUser.IsInConflict)
            {
                dbUser = SyncEmails(adUser.EmailAddress, adEmails, dbUser);
            }
            UpdateOrCreateUser(dbUser);
            return dbUser;
        }

        internal static User RemoveConflicts(User dbUser)
        {
            dbUser.ConflictTitle = string.Empty;
            dbUser.ConflictCause = string.Empty;
            return dbUser;
        }

        private User SyncUser(IEnumerable<IEmailAddress> adEmails, IADUser adUser, ref User dbUser)
        {
            dbUser = IsUserConflict(adEmails, dbUser);
            SetPropertiesForDbUser(adConfig.IsAutoLicensing, adUser, ref dbUser);
            return dbUser;
        }

        /// <summary>
        /// Example: a new user (Id 0) whose address belongs to database user 7. If 7 is not
        /// AD-managed, user 7 is returned and adopted. If 7 is AD-managed, or the synced user
        /// already has an Id, a conflict is filled. If two different users own the addresses, it is
        /// always a conflict.
        /// </summary>
        internal User IsUserConflict(IEnumerable<IEmailAddress> adEmails, User dbUser)
        {
            var adEmailsWithDbUsers = GetAdEmailWithDbUser(adEmails);
            var usersWithAdEmail = adEmailsWithDbUsers.Select(pair => pair.Value).Distinct().ToList();

            //It is not a conflict if one of the dbUsers having adEmail is our user
            long dbUserId = dbUser.Id;
            // Dropping the synced user's own record first means addresses it already owns never
            // count as clashes.
            usersWithAdEmail.RemoveAll(userWithAdEmail => userWithAdEmail.Id == dbUserId);

            //if there is more than one such user, or only one and it is adManaged or dbUser is not new -> it is a conflict
            if (usersWithAdEmail.Count > 1)
            {
                FillConflict_AnotherUserSameEmail(ref dbUser, adEmailsWithDbUsers);
            }
            else if (usersWithAdEmail.Count == 1)
            {
                if (usersWithAdEmail[0].IsAdManaged == YesNoByte.Yes || dbUser.Id != 0)
                {
                    FillConflict_AnotherUserSameEmail(ref dbUser, adEmailsWithDbUsers);
                }
                else //there is only one user having this email and there is no AD user linked to it
                {
                    // The matching record is adopted: SetPropertiesForDbUser then stamps it with
                    // this AD GUID and marks it AD-managed.
                    dbUser = usersWithAdEmail[0];
                }
            }

            return dbUser;
        }

        internal User GetDbUser(string adGuid)
        {
            // When no record has this GUID, a fresh one with Id 0 is returned, and later steps
            // treat Id 0 as not yet stored.
            User dbUser = dal.GetUserWithAdGuid(adGuid) ?? dal.CreateUser();
            return dbUser;
        }

        /// <summary>
        /// Maps each AD address that already has a database row with an owner to that owner;
        /// addresses with no row or no owner are left out, and null input gives an empty map. A
        /// repeated address is logged, and the first owner is kept.
        /// </summary>
        private Dictionary<string, User> GetAdEmailWithDbUser(IEnumerable<IEmailAddress> adEmails)
        {
            var ret = new Dictionary<string, User>();
            if (adEmails == null)
            {
                return ret;
            }

            foreach (IEmailAddress email in adEmails)
            {
                string strEmail = email.Address;
                Email dbEmail = dal.GetEmail(strEmail);
                if (dbEmail != null)
                {
                    User dbEmailOwner = dbEmail.User;
                    if (dbEmailOwner != null)
                    {
                        if (ret.ContainsKey(strEmail) == false)
                        {
                            ret.Add(strEmail, dbEmailOwner);
                        }
                        else
                        {
                            Logger.E("AD Sync Error: Duplicate adEmailAddress at GetAdEmailWithDbUser. The duplicate email is: " + strEmail);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The primary address comes first, followed by the proxy addresses with the primary
        /// removed.
        /// </summary>
        internal List<IEmailAddress> GetEmailsForAdUser(IADUser adUser)
        {
            var ret = new List<IEmailAddress>();
            if (adUser.EmailAddress != null)
            {
                ret.Add(adUser.EmailAddress);
            }
            ret.AddRange(GetAdUserProxyEmails(adUser));
            return ret;
        }

        /// <summary>
        /// When a primary address exists, null entries and entries exactly equal (case-sensitive)
        /// to the primary are dropped from the proxy list.
        /// </summary>
        internal List<IEmailAddress> GetAdUserProxyEmails(IADUser adUser)
        {
            List<IEmailAddress> userProxyEmails = ConvertToListOfEmails(adUser.ProxyEmailAddresses);
            if (adUser.EmailAddress == null)
            {
                return userProxyEmails;
            }
            var ret = new List<IEmailAddress>();
            foreach (IEmailAddress email in userProxyEmails)
            {
                if (email != null && !email.Address.Equals(adUser.EmailAddress.Address))
                {
                    ret.Add(email);
                }
            }
            return ret;
        }

        /// <summary>
        /// A null or empty recipient list yields a new empty list, so callers can iterate without
        /// checks.
        /// </summary>
        private static List<IEmailAddress> ConvertToListOfEmails(IReadOnlyRecipientList readOnlyRecipientList)
        {
            if (readOnlyRecipientList == null || readOnlyRecipientList.Count == 0)
            {
                return new List<IEmailAddress>();
            }
            return new List<IEmailAddress>(readOnlyRecipientList);
        }

        /// <summary>
        /// Fills a conflict message that lists the addresses held by other users and the names of
        /// the owners, then disables the user and clears its default email. Example: two distinct
        /// owners named user1 and user2 give "There are other users…" followed by "user1, user2".
        /// </summary>
        private static void FillConflict_AnotherUserSameEmail(ref User dbUser, Dictionary<string, User> adEmailsWithDbUsers)
        {
            long dbUserId = dbUser.Id;
            List<User> otherUsersWithTheSameEmail = adEmailsWithDbUsers.Select(pair => pair.Value).Distinct().ToList();
            string ending = otherUsersWithTheSameEmail.Count > 1 ? "are other users" : "is another user";
            string badEmail = string.Join(",", adEmailsWithDbUsers.Where(pair => pair.Value.Id != dbUserId).Select(pair => pair.Key).ToList());
            List<string> otherUsersOccupyingTheAddress = otherUsersWithTheSameEmail.Select(u => u.UserName).ToList();
            string otherUserNames = string.Join(", ", otherUsersOccupyingTheAddress);
            // The format text contains both a literal backslash-n sequence and a real CRLF, so the
            // stored message carries both forms of line break.
            string txt = string.Format("There {0} with the same email address. \\n\r\nTwo users can't share any email addresses.\\n\r\nThe bad email is: {1}\\n\r\nUser causing the conflict: {2}", ending, badEmail, otherUserNames);
            dbUser.ConflictCause = txt;
            dbUser.ConflictTitle = "Another user with the same email";

            dbUser.Status = UserStatus.Disabled;

            // -1 is the value used for "no default email", as SyncEmails also sets it.
            dbUser.DefaultEmailId = -1;
        }

        /// <summary>
        /// Status is only recomputed when there is no conflict. Without auto licensing, a new or
        /// not-enabled user becomes Unlicensed, so an enabled user whom AD disables becomes
        /// Disabled on one sync and Unlicensed on the next; with auto licensing, status simply
        /// follows the AD Enabled flag.
        /// </summary>
        internal static void SetPropertiesForDbUser(bool autoLicence, IADUser adUser, ref User dbUser)
        {
            if (adUser == null)
            {
                throw new ArgumentNullException("adUser");
            }
            if (dbUser == null)
            {
                throw new ArgumentNullException("dbUser");
            }

            if (!dbUser.IsInConflict)
            {
                bool isNew = dbUser.Id == 0;
                bool isEnabled = dbUser.Status == UserStatus.Enabled;
                if (!autoLicence && (isNew || !isEnabled))
                {
                    dbUser.Status = UserStatus.Unlicensed;
                }
                else
                {
                    dbUser.Status = adUser.Enabled ? UserStatus.Enabled : UserStatus.Disabled;
                }
            }

            string userName = adUser.GetAttributeString(LdapCommonAttributeEnum.GivenName);
            string surname = adUser.GetAttributeString(LdapCommonAttributeEnum.Surname);
            string guid = adUser.Guid.ToString("N");
            string sAMAccountName = adUser.GetAttributeString(LdapCommonAttributeEnum.SAMAccount);
            string userPrincipalName = adUser.GetAttributeString(LdapCommonAttributeEnum.UserPrincipalName);
            // A blank user principal name falls back to the sAMAccountName, with a warning logged.
            if (string.IsNullOrWhiteSpace(userPrincipalName))
            {
                Logger.W("Failed to read logon name from AD for user " + sAMAccountName + ". Assuming " + sAMAccountName);
                userPrincipalName = sAMAccountName;
            }
            DateTime modifiedMoment = adUser.LastModified;

            dbUser.FirstName = userName;
            dbUser.Surname = surname;
            dbUser.AdGuid = guid;
            dbUser.UserName = sAMAccountName;
            dbUser.AdLogonName = userPrincipalName;
            dbUser.LastAdChange = modifiedMoment;
            // Marking the record AD-managed places it in GetAllAdGuidsFromDb, so DisableDbItems
            // will disable it once its GUID disappears from AD.
            dbUser.IsAdManaged = YesNoByte.Yes;
            dbUser.AuthenticationMode = AuthenticationMode.Ad;
        }

        /// <summary>
        /// A new user is inserted first so email rows can point at its Id. Database emails missing
        /// from AD are removed and AD emails missing from the database are added; addresses are
        /// compared case-sensitively with the invariant culture.
        /// </summary>
        private User SyncEmails(IEmailAddress adDefault, List<IEmailAddress> adEmails, User dbUser)
        {
            //create user if not exists and isAdManaged at this point: the emails should be at least edited
            if (dbUser.Id == 0)
            {
                UpdateOrCreateUser(dbUser);
            }

            List<Email> dbEmails = dal.GetEmailsForDbUser(dbUser.Id);
            List<Email> emailsToRemove = GetEmailsToRemove(dbEmails, adEmails);
            List<IEmailAddress> emailsToAdd = GetEmailsToAdd(dbEmails, adEmails);
            emailsToRemove.ForEach(e => dal.RemoveEmailFromUser(e.Id));
            List<Email> addedEmails = AddEmailsToUser(dbUser, emailsToAdd);

            // Without an AD primary address, the user is disabled and left with no default email.
            if (adDefault == null || string.IsNullOrWhiteSpace(adDefault.Address))
            {
                dbUser.DefaultEmailId = -1;
                dbUser.Status = UserStatus.Disabled;
            }
            else
            {
                string defaultAdEmail = adDefault.Address;
                // dbEmails still includes the rows just removed, but the primary is always part of
                // adEmails, so it can never be one of those.
                dbEmails.AddRange(addedEmails);
                Email defaultDbEmail = dbEmails.Find(e => e.EmailAddress.Equals(defaultAdEmail, StringComparison.InvariantCulture));
                if (defaultDbEmail == null)
                {
                    // Thrown when the primary matches no stored or newly added row; inside
                    // FullSync, this only skips the current user.
                    throw new NullReferenceException("defaultDbEmail");
                }
                dbUser.DefaultEmailId = defaultDbEmail.Id;
            }

            return dbUser;
        }

        /// <summary>
        /// An existing row for the address is reassigned to the user, and a missing address is
        /// inserted. A row already owned (UserId other than -1) throws and stops the rest of the
        /// list, and a null result from the dal also throws.
        /// </summary>
        internal List<Email> AddEmailsToUser(User dbUser, List<IEmailAddress> emailsToAdd)
        {
            List<Email> ret = new List<Email>();
            foreach (IEmailAddress addedEmail in emailsToAdd)
            {
                Email emailToUpdate = null;
                Email dbEmail = dal.GetEmail(addedEmail.Address);

                ThrowIfEmailHasAUser(dbEmail);

                if (dbEmail != null)
                {
                    dbEmail.UserId = dbUser.Id;
                    emailToUpdate = dal.UpdateEmail(dbEmail);
                }
                else
                {
                    emailToUpdate = dal.AddEmail(addedEmail, dbUser.Id);
                }
                if (emailToUpdate == null)
                {
                    throw new NullReferenceException("addedEmail");
                }
                ret.Add(emailToUpdate);
            }
            return ret;
        }

        internal void ThrowIfEmailHasAUser(Email email)
        {
            if (email != null && email.UserId != -1)
            {
                throw new ArgumentException(String.Format("The email \"{0}\" is already asigned to the user having the id: {1}", email.EmailAddress, email.UserId));
            }
        }

        private static List<IEmailAddress> GetEmailsToAdd(List<Email> dbEmails, IEnumerable<IEmailAddress> adEmails)
        {
            var ret = new List<IEmailAddress>();
            foreach (IEmailAddress adEmail in adEmails)
            {
                // Adds each AD address that has no database email equal to it, compared
                // case-sensitively with the invariant culture.
                if (dbEmails.Exists(dbEmail => dbEmail.EmailAddress.Equals(adEmail.Address, StringComparison.InvariantCulture)) == false)
                {
                    ret.Add(adEmail);
                }
            }
            return ret;
        }

        private static List<Email> GetEmailsToRemove(IEnumerable<Email> dbEmails, List<IEmailAddress> adEmails)
        {
            var ret = new List<Email>();
            foreach (Email dbEmail in dbEmails)
            {
                // Removes each database email whose address equals none of the AD addresses, using
                // the same case-sensitive invariant-culture comparison.
                if (adEmails.Exists(adEmail => adEmail.Address.Equals(dbEmail.EmailAddress, StringComparison.InvariantCulture)) == false)
                {
                    ret.Add(dbEmail);
                }
            }
            return ret;
        }

        private void UpdateOrCreateUser(User dbUser)
        {
            // Id 0 marks a record that has not been stored yet, so it is inserted rather than
            // updated.
            if (dbUser.Id == 0)
            {
                dal.InsertUser(dbUser);
            }
            else
            {
                dal.UpdateUser(dbUser);
            }
        }

        #endregion

        #region Group Methods

        /// <summary>
        /// Links the user to each AD group it is not yet linked to, creating the group record if
        /// missing, and unlinks database groups absent from the AD list. It then recomputes the
        /// type for users of at least ArchiveManager rank and saves the user.
        /// </summary>
        private void UpdateGroupsForUser(User dbUser, IEnumerable<IADGroup> adGroups)
        {
            Context.Trace("updating groups for dbUser " + dbUser.UserName);
            if (dbUser == null)
            {
                throw new ArgumentNullException("dbUser");
            }
            if (adGroups == null)
            {
                throw new ArgumentNullException("adGroups");
            }
            if (dal == null)
            {
                throw new ArgumentNullException("dal");
            }

            Context.Trace("Getting adGroups for dbUser...");
            List<User> dbGroups = dal.GetGroupsForUser(dbUser.Id); //existing groups according to DB
            // Starts as all currently linked group GUIDs; it is used both to skip links that
            // already exist and to find stale ones to remove.
            List<string> dbguidsToDelete = dbGroups.Select(g => g.AdGuid).ToList();

            foreach (IADGroup adGroup in adGroups)
            {
                string adGuidFormatted = adGroup.Guid.ToString("N");
                if (!dbguidsToDelete.Contains(adGuidFormatted))
                {
                    User dbGroup = dal.GetUserWithAdGuid(adGuidFormatted) ?? AdToDbGroup(adGroup);
                    Context.Trace("Linking user to dbGroup " + dbGroup.Id + "...");
                    dal.LinkUserToGroup(dbUser.Id, dbGroup.Id);
                }
            }

            //all, guids coming from AD - this is intentionally not taking into account the groups created in AD but not imported yet
            Context.Trace("Disabling groups that are not in ad...");
            var adGuids = adGroups.Select(gr => gr.Guid.ToString("N")).ToList();
            var groupGuidsToRemove = dbguidsToDelete.Where(dbguid => !adGuids.Contains(dbguid)).ToList();
            groupGuidsToRemove.ForEach(delegate(string dbguid)
                {
                    long groupId = dal.GetUserWithAdGuid(dbguid).Id;
                    dal.RemoveGroupFromUser(groupId, dbUser.Id);
                });
            Context.Trace("Setting user type...");
            // Only users ranked ArchiveManager or higher get their type rebuilt from their current
            // groups; other users keep the type they had.
            if (dbUser.Type.IsAtLeast(UserType.ArchiveManager))
            {
                // Group links are re-read after the changes above, so the type reflects the new
                // memberships.
                List<User> currentDbGroups = dal.GetGroupsForUser(dbUser.Id);
                SetUserTypes(dbUser, currentDbGroups.Select(g => g.Type).ToList());
            }
            Context.Trace("Updating the user...");
            dal.UpdateUser(dbUser);
            Context.Trace("Done.");
        }

        /// <summary>
        /// An existing record is refreshed and enabled, a missing one is created unless deleting,
        /// and deleting an existing one saves it as Disabled; type, name and LastAdChange are
        /// copied from AD in both the update and delete cases.
        /// </summary>
        public User AdToDbGroup(IADGroup adGroup, bool deleteGroup = false)
        {
            if (adGroup == null)
            {
                throw new ArgumentNullException("adGroup");
            }

            User group = dal.GetUserWithAdGuid(adGroup.Guid.ToString("N"));
            bool createGroup = group == null && !deleteGroup;
            bool updateGroup = group != null && !deleteGroup;
            deleteGroup = deleteGroup && group != null;
            if (updateGroup)
            {
                group.Type = GetDbItemType(adGroup);
                group.Status = UserStatus.Enabled;
                group.UserName = adGroup.Name;
                group.LastAdChange = adGroup.LastModified;
            }
            else if (createGroup)
            {
                group = CreateDbGroup(adGroup, GetDbItemType(adGroup));
            }
            else if (deleteGroup)
            {
                group.Type = GetDbItemType(adGroup);
                group.Status = UserStatus.Disabled;
                group.UserName = adGroup.Name;
                group.LastAdChange = adGroup.LastModified;
            }
            UpdateOrCreateUser(group);
            return group;
        }

        /// <summary>
        /// Contact gives ArchiveManager, User replaces that with Investigator, Admin replaces it
        /// with Administrator, and ComplianceOfficer adds CompanyAdministrator to whatever was
        /// built. For example, Contact plus ComplianceOfficer yields ArchiveManager with
        /// CompanyAdministrator, while Contact plus Admin yields Administrator only; with none of
        /// these, the type is left unchanged.
        /// </summary>
        internal static void SetUserTypes(User dbUser, IEnumerable<UserType> maxGroupType)
        {
            var newType = UserType.None;
            if (maxGroupType.Contains(UserType.Contact))
            {
                newType = newType.Add(UserType.ArchiveManager);
            }
            if (maxGroupType.Contains(UserType.User))
            {
                newType = UserType.None;
                newType = newType.Add(UserType.Investigator);
            }
            if (maxGroupType.Contains(UserType.Admin))
            {
                newType = UserType.None;
                newType = newType.Add(UserType.Administrator);
            }
            if (maxGroupType.Contains(UserType.ComplianceOfficer))
            {
                newType = newType.Add(UserType.CompanyAdministrator);
            }
            if (newType != UserType.None)
            {
                dbUser.Type = newType;
            }
        }

        /// <summary>
        /// Virtual so a subclass can supply the record; the caller saves it through
        /// UpdateOrCreateUser.
        /// </summary>
        protected virtual User CreateDbGroup(IADGroup adGroup, UserType type)
        {
            User group = dal.CreateGroup(type, adGroup.Name, adGroup.Guid);
            group.LastAdChange = adGroup.LastModified;
            group.Status = UserStatus.Enabled;
            return group;
        }

        /// <summary>
        /// Compares names ignoring case across all entries, so the last match would win; a name
        /// that matches no entry stays UserType.Group.
        /// </summary>
        public UserType GetDbItemType(IADGroup adGroup)
        {
            var type = UserType.Group;
            foreach (KeyValuePair<string, UserType> groupNameAndDbType in groupNameAndDbTypes)
            {
                if (adGroup.Name.Equals(groupNameAndDbType.Key, StringComparison.InvariantCultureIgnoreCase))
                {
                    type = groupNameAndDbType.Value;
                }
            }
            return type;
        }

        private IEnumerable<string> GetMandatoryGroupNames()
        {
            // Returns the mapping's keys in the dictionary's enumeration order, which sets the
            // order in which FullSync imports groups.
            return groupNameAndDbTypes.Select(groupNameAndDbType => groupNameAndDbType.Key);
        }

        #endregion
    }
}
