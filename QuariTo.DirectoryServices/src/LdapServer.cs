/*
 * Connects to one LDAP server by name and runs directory searches from its default naming context,
 * returning each hit as a path-based object. GetDirectoryEntry builds the entries and resolves a
 * bare server path to its default naming context through rootDSE. Query and QueryOne wrap a
 * DirectorySearcher over that root, and CheckConnection, GetGroupByName and the cached Users and
 * Groups lists all go through them. The user and group lists are shared state, refreshed under a
 * lock once the synchronize interval has passed. Before disposal, each searcher's and entry's
 * Novell connection is rebound anonymously, and a NullReferenceException from the connection's
 * shutdown is swallowed, to get past Mono's closing race.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuariTo.DirectoryServices;
using System.DirectoryServices;
using QuariTo.Common;
using System.Collections.ObjectModel;
using System.Reflection;

namespace QuariTo.DirectoryServices
{
    [Serializable]	
    public class LdapServer : ILdapServer
    {

        private string _name;
        private ILdapCredentials _credentials;
        private TimeSpan _synchronizeInterval;

        /// <summary>
        /// Both timestamps stay DateTime.MinValue until the first refresh of their list.
        /// </summary>
        private DateTime _lastSynchronizedUsers;
        private DateTime _lastSynchronizedGroups;
        /// <summary>
        /// The cached lists double as the lock objects for their own refreshes.
        /// </summary>
        private List<ILdapUser> _users;
        private List<ILdapGroup> _groups;


        #region Constructors
        public LdapServer(string name) 
            : this(name, null)
        {

        }

        /// <summary>
        /// Initialize the LDAP Server configuration
        /// </summary>
        /// <param name="name">Fully qualified ldap server name.</param>
        public LdapServer(string name, ILdapCredentials credentials)
        {
            _name = name;
            _credentials = credentials;
            // With the default of one second, a list read more than a second after its last
            // refresh queries the server again.
            _synchronizeInterval = new TimeSpan(0, 0, 1);
            _users = new List<ILdapUser>();
            _groups = new List<ILdapGroup>();
        }
        #endregion
        
        #region ILdapServer Members

        /// <summary>
        /// This will attempt to connect to the ldap server to see if the connection is 
        /// valid.
        /// </summary>
        public ConnectionCheckResultEnum CheckConnection()
        {
            ConnectionCheckResultEnum connection = ConnectionCheckResultEnum.Success;

            try
            {
                // Path has no DN, so GetDirectoryEntry binds the default naming context and this
                // looks for any object directly below it.
                bool success = QueryOne("(objectClass=*)", SearchScope.OneLevel) != null;

                connection = success == true ? ConnectionCheckResultEnum.Success : ConnectionCheckResultEnum.NoObjectFound;

            }
            catch
            {
                // Any failure, including a bad name or rejected credentials, is reported as
                // UnknownError instead of being thrown.
                connection = ConnectionCheckResultEnum.UnknownError;
            }
            return connection;
        }

        public ConnectionCheckResultEnum CheckConnectionAndThrowException()
        {
			// Same check as CheckConnection with no catch, so failures from QueryOne reach the
			// caller.
			bool success = QueryOne("(objectClass=*)", SearchScope.OneLevel) != null;

		    ConnectionCheckResultEnum connection = success == true ? ConnectionCheckResultEnum.Success : ConnectionCheckResultEnum.NoObjectFound;

            return connection;
        }
        #endregion

        #region IServerNode Members
        public string Name
        {
            get { return _name; }
        }
        #endregion

        #region INode Members
        public string Path
        {
            get 
            {
                if (string.IsNullOrEmpty(Name))
                {
                    throw new Exception("No Ldap Server name specified");
                }
                else
                {
                    return string.Format("LDAP://{0}", Name);
                }
            }
        }

        public DateTime LastSynchnorized(SynchronizationObjectEnum type)
        {
			DateTime lastSynchronized;
			switch (type)
			{
				case SynchronizationObjectEnum.Users:
					lastSynchronized = _lastSynchronizedUsers;
					break;
				case SynchronizationObjectEnum.Groups:
					lastSynchronized = _lastSynchronizedGroups;
					break;
				default:
					// Enum values other than Users and Groups throw instead of returning a
					// default.
					throw new IndexOutOfRangeException();
			}
			return lastSynchronized;
        }
        #endregion

        #region ILocalDirectory Members
        public ILdapCredentials Credentials
        {
            get { return _credentials; }
        }

        public TimeSpan SynchronizeInterval
        {
            get { return _synchronizeInterval; }
            set { _synchronizeInterval = value; }
        }

        public DirectoryEntry GetDirectoryEntry(string path)
        {
            DirectoryEntry entry;

            // Mono's DirectoryEntry reads rootDSE at a path without a DN (at ".../rootDSE" it leaves a connection open,
            // whose finalizer can crash the process, see MonoEntry); Windows binds a path without a DN to the default
            // naming context. Errors reading rootDSE reach the caller.
            if (path.EndsWith("/rootDSE", StringComparison.OrdinalIgnoreCase))
                path = path.Substring(0, path.Length - "/rootDSE".Length);
            else if (path.IndexOf('/', 7) < 0)
                using (DirectoryEntry rootDse = GetDirectoryEntry(path + "/rootDSE"))
                    path += "/" + rootDse.Properties["defaultNamingContext"].Value;
            // The entry is created only here, with the stored credentials when present; a
            // constructor failure yields null rather than an exception.
            try
            {
				if (_credentials != null)
				{
					entry = new MonoEntry(path, _credentials.UserName, _credentials.Password, _credentials.Authentication);
				}
				else
				{
					entry = new MonoEntry(path);
				}
            }
            catch
            {
                entry = null;
            }

            return entry;
        }

        /// <summary>
        /// Returns every match below the default naming context within the given scope, each
        /// wrapped by its path.
        /// </summary>
        public ReadOnlyCollection<ILdapObject> Query(string filter, SearchScope scope)
        {
            List<ILdapObject> nodes = new List<ILdapObject>();

            // Failures reach the caller, except Mono's closing race (see MonoEntry).
            try
            {
                using (DirectoryEntry root = GetDirectoryEntry(Path))
                using (DirectorySearcher directorySearcher = new DirectorySearcher(root, filter))
                {
                    directorySearcher.SearchScope = scope;

                    SearchResultCollection result = directorySearcher.FindAll();

                    foreach (SearchResult searchResult in result)
                    {
                        nodes.Add(new LdapObject(this, searchResult.Path));
                    }
                    // This runs before the using blocks dispose the searcher. If the private field
                    // is missing or holds another type, null is passed and nothing happens.
                    BindAnonymously(SearcherConnection?.GetValue(directorySearcher) as Novell.Directory.Ldap.LdapConnection);
                }
            }
            catch (NullReferenceException exp) when (MonoEntry.IsClosingRace(exp))
            {
            }

            return new ReadOnlyCollection<ILdapObject>(nodes);
        }

        /// <summary>
        /// Returns the first match, or null when there is none. If the closing race is caught
        /// during disposal, node already holds the result, so the match is still returned.
        /// </summary>
        public ILdapObject QueryOne(string filter, SearchScope scope)
        {
            ILdapObject node = null;

            try
            {
                using (DirectoryEntry root = GetDirectoryEntry(Path))
                using (DirectorySearcher directorySearcher = new DirectorySearcher(root, filter))
                {
                    directorySearcher.SearchScope = scope;

                    SearchResult result = directorySearcher.FindOne();

                    if (result != null)
                    {
                        node = new LdapObject(this, result.Path);
                    }
                    BindAnonymously(SearcherConnection?.GetValue(directorySearcher) as Novell.Directory.Ldap.LdapConnection);
                }
            }
            catch (NullReferenceException exp) when (MonoEntry.IsClosingRace(exp))
            {
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return node;
        }

        /// <summary>
        /// Reflection on a private field: GetField returns null when the field doesn't exist, hence
        /// the null-conditional reads where these are used.
        /// </summary>
        private static readonly FieldInfo EntryConnection = typeof(DirectoryEntry).GetField("_conn", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly FieldInfo SearcherConnection = typeof(DirectorySearcher).GetField("_conn", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// Mono's Novell LDAP closes a bound connection with an unbind, on which the server closes the connection, and then
        /// aborts the connection's reader thread; when that reader has meanwhile begun to end by itself, the abort brings
        /// Mono down natively. Bound anonymously, the connection is closed without the unbind, while its reader still waits.
        /// </summary>
        public static void BindAnonymously(Novell.Directory.Ldap.LdapConnection connection)
        {
            try
            {
                // Bind with null DN and password is an anonymous bind; an LdapException from it is
                // ignored so the caller's result stands.
                if (connection != null && connection.Connected)
                    connection.Bind(null, null);
            }
            catch (Novell.Directory.Ldap.LdapException)
            {
            }
        }

        /// <summary>
        /// Mono's Novell LDAP can throw NullReferenceException when it closes a connection while the connection's reader
        /// thread stops (Connection.shutdown reads that thread twice); the connection is closed all the same.
        /// </summary>
        private class MonoEntry : DirectoryEntry
        {
            public MonoEntry(string path) : base(path) { }

            public MonoEntry(string path, string userName, string password, AuthenticationTypes authentication)
                : base(path, userName, password, authentication) { }

            public static bool IsClosingRace(NullReferenceException exp)
            {
                // TargetSite names the method that threw. Only a NullReferenceException raised in
                // a method called "shutdown" counts as the race; any other propagates.
                return exp.TargetSite != null && exp.TargetSite.Name == "shutdown";
            }

            protected override void Dispose(bool disposing)
            {
                try
                {
                    // The connection is rebound only on explicit disposal, not on the finalizer
                    // path; base disposal runs in both cases.
                    if (disposing)
                        BindAnonymously(EntryConnection?.GetValue(this) as Novell.Directory.Ldap.LdapConnection);
                    base.Dispose(disposing);
                }
                catch (NullReferenceException exp) when (IsClosingRace(exp))
                {
                }
            }
        }


        /// <summary>
        /// Refreshes under a lock on the list. Example: with a one-second interval and a last
        /// refresh at 10:00:00, a read at 10:00:02 gives 10:00:01 &lt; 10:00:02, so it queries
        /// again. An empty list also forces a query, so a directory with no users is queried on
        /// every read.
        /// </summary>
        public ReadOnlyCollection<ILdapUser> Users
        {
            get
            {

                lock (_users)
                {
                    try
                    {
                        if (_lastSynchronizedUsers.Add(_synchronizeInterval) < DateTime.Now || _users.Count == 0)
                        {
                            // Clearing comes first. If the query then throws anything other than
                            // the closing race, the list is left empty, the timestamp isn't
                            // advanced, and the exception leaves the getter.
                            _users.Clear();
                            foreach (ILdapObject ldapObject in Query("objectClass=user", SearchScope.Subtree))
                            {
                                _users.Add(new LdapUser(ldapObject));
                            }
                            // The timestamp is set only after the whole loop. A race caught inside
                            // the loop keeps the entries added so far and leaves the next read
                            // free to query again.
                            _lastSynchronizedUsers = DateTime.Now;
                        }
                    }
                    catch (NullReferenceException exp) when (MonoEntry.IsClosingRace(exp))
                    {
                    }
                    // A copy, so a later refresh does not change what earlier callers hold.
                    return new ReadOnlyCollection<ILdapUser>(_users.ToList());
                }
            }
        }

        /// <summary>
        /// Same refresh rule and lock discipline as Users, over objects of class group.
        /// </summary>
        public ReadOnlyCollection<ILdapGroup> Groups
        {
            get
            {
                lock (_groups)
                {
                    try
                    {
                        if (_lastSynchronizedGroups.Add(_synchronizeInterval) < DateTime.Now || _groups.Count == 0)
                        {
                            _groups.Clear();
                            foreach (ILdapObject ldapObject in Query("objectClass=group", SearchScope.Subtree))
                            {
                                _groups.Add(new LdapGroup(ldapObject));
                            }
                            _lastSynchronizedGroups = DateTime.Now;
                        }
                    }
                    catch (NullReferenceException exp) when (MonoEntry.IsClosingRace(exp))
                    {
                    }
                    // Also a copy of the shared list.
                    return new ReadOnlyCollection<ILdapGroup>(_groups.ToList());
                }
            }
        }



        public ILdapGroup GetGroupByName(string groupName)
        {

            // Example: "Sales (EU)*" gives the filter "(&(objectClass=group)(cn=Sales
            // \28EU\29\2a))", so the name matches literally and not as a wildcard or nested
            // filter. Returns null when no group matches.
            ILdapObject node = QueryOne(string.Format("(&(objectClass=group)(cn={0}))", EscapeFilterValue(groupName)), SearchScope.Subtree);

            if (node != null)
            {
                return new LdapGroup(node);
            }
            else
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Replaces each filter-special character with a backslash and its two-digit hex code, one
        /// character at a time, so the order of the cases doesn't matter. Null and empty input come
        /// back unchanged. For example, "a*b" becomes "a\2ab".
        /// </summary>
        protected static string EscapeFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char character in value)
            {
                switch (character)
                {
                    case '\\':
                        escaped.Append("\\5c");
                        break;
                    case '*':
                        escaped.Append("\\2a");
                        break;
                    case '(':
                        escaped.Append("\\28");
                        break;
                    case ')':
                        escaped.Append("\\29");
                        break;
                    case '\0':
                        escaped.Append("\\00");
                        break;
                    default:
                        escaped.Append(character);
                        break;
                }
            }
            return escaped.ToString();
        }
    }
}
