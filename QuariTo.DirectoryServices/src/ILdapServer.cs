/*
 * Directory server contract: name, path, credentials, a connection check, and DirectoryEntry
 * creation for a path. It also covers filtered queries that return many objects or one, user and
 * group lists, group lookup by name, and per-kind sync times with an adjustable interval.
 * LdapObject uses GetDirectoryEntry and SynchronizeInterval.
 */
using System;
using System.DirectoryServices;
using System.Collections.ObjectModel;

namespace QuariTo.DirectoryServices
{
    public interface ILdapServer
    {
        string Name { get; }
        string Path { get; }
        ConnectionCheckResultEnum CheckConnection();
        DateTime LastSynchnorized(SynchronizationObjectEnum type);
        TimeSpan SynchronizeInterval { get; set; }
        ILdapCredentials Credentials { get;}
        DirectoryEntry GetDirectoryEntry(string path);

        ReadOnlyCollection<ILdapUser> Users { get; }
        ReadOnlyCollection<ILdapGroup> Groups { get; }

        ReadOnlyCollection<ILdapObject> Query(string filter, SearchScope scope);

        ILdapObject QueryOne(string filter, SearchScope scope);
        ILdapGroup GetGroupByName(string groupName);
    }
}
