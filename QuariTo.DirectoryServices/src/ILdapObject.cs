/*
 * Contract for one directory entry: its server, path forms, name, class and type, a sync
 * timestamp, deletion and parent checks, and a DirectoryEntry. Attribute reads may be served from
 * a cache or refreshed, and LdapCommonAttributeEnum values map to readable strings.
 */
using System;
using System.DirectoryServices;

namespace QuariTo.DirectoryServices
{
    public interface ILdapObject
    {
        ILdapServer Server { get; }
        string PathPrefix { get; }
        string PathSuffix { get; }
        string Path { get; }
        string RawPath { get; }
        string Name { get; }
        string Class { get; }
        LdapObjectTypeEnum Type { get; }
        DateTime LastSynchnorized { get; set; }
        bool IsDeleted { get; }
        ILdapObject Parent { get; }

        DirectoryEntry GetDirectoryEntry();
        object GetAttribute(string name, bool refreshCache);
        bool TryGetAttribute(string name, bool refreshCache, out object value);
        string GetAttributeString(LdapCommonAttributeEnum attribute);
    }
}
