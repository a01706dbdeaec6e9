/*
 * Represents one directory entry by its server and path. Name, Class, Type, IsDeleted and Parent
 * each open a fresh DirectoryEntry through the server and dispose it afterwards. TryGetAttribute
 * keeps a per-name dictionary of values and goes back to the server when a name is uncached or
 * when the object's single sync timestamp plus the server's SynchronizeInterval has passed.
 * GetAttribute and GetAttributeString are built on it. Equality and hashing both use the
 * lowercased last path segment.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.DirectoryServices;

namespace QuariTo.DirectoryServices
{
    [System.Serializable]
    public class LdapObject : ILdapObject
    {
        /// <summary>
        /// Supplies directory entries and the cache interval; every live lookup goes through it.
        /// </summary>
        private ILdapServer _server;
        private string _path;
        /// <summary>
        /// One timestamp for the whole attribute cache rather than one per attribute, so fetching
        /// any attribute renews it.
        /// </summary>
        private DateTime _lastSynchronized;
        /// <summary>
        /// Maps an attribute name to its last fetched value, which is null when the entry lacked
        /// that attribute; writes happen under a lock on this dictionary.
        /// </summary>
        private Dictionary<string, object> _attributes;

        public LdapObject(ILdapServer server)
            : this(server, null)
        {
        }

        public LdapObject(ILdapServer server, string path)
        {
            _server = server;
            _path = path;
            // MinValue makes the cache count as expired, so the first attribute read goes to the
            // server.
            _lastSynchronized = DateTime.MinValue;
            _attributes = new Dictionary<string, object>();
        }

        public LdapObject(ILdapObject template, string cn)
        {
            _server = template.Server;

            if (cn.Contains("/"))
                _path = cn;
            else
                _path = template.PathPrefix + cn;
            
            _attributes = new Dictionary<string, object>();
        }

        #region ILdapObject Members

        public ILdapServer Server
        {
            get { return _server; }
        }

        public string Path
        {
            get
            {
                if (!_path.ToUpper().StartsWith(@"LDAP://"))
                {
                    return string.Format(@"LDAP://{0}", _path);
                }
                else
                {
                    return _path;
                }
            }
        }

        public string RawPath
        {
            get
            {
                return _path;
            }
        }

        public string PathPrefix
        {
            get
            {
                return Path.Substring(0, Path.LastIndexOf(@"/") + 1);
            }
        }

        public string PathSuffix
        {
            get
            {
                if (Path.Contains(@"/"))
                    return Path.Substring(Path.LastIndexOf(@"/") + 1);
                else
                    return Path;
            }
        }

        public string Name
        {
            get
            {
                // Prefers displayName, then cn, then the entry's relative name after its first
                // "=", so CN=Bob yields Bob. A name without "=" comes back whole, because IndexOf
                // returns -1 and the substring starts at 0.
                using (DirectoryEntry directoryEntry = _server.GetDirectoryEntry(Path))
                {
                    if (directoryEntry.Properties.Contains("displayName"))
                    {
                        return (string)directoryEntry.Properties["displayName"][0];
                    }
                    else if (directoryEntry.Properties.Contains("cn"))
                    {
                        return (string)directoryEntry.Properties["cn"][0];
                    }
                    else
                    {
                        return directoryEntry.Name.Substring(directoryEntry.Name.IndexOf(@"=") + 1);
                    }
                }
            }
        }

        public string Class
        {
            get
            {
                using (DirectoryEntry directoryEntry = _server.GetDirectoryEntry(Path))
                {
                    // When the first objectClass value is top, the last value is taken instead, so
                    // the values top, person, user give user.
                    string objClass = (string)directoryEntry.Properties["objectClass"][0];
                    if (!string.IsNullOrEmpty(objClass) && objClass.ToLower().Equals("top"))
                    {
                        objClass = (string)directoryEntry.Properties["objectClass"][directoryEntry.Properties["objectClass"].Count - 1];
                    }
                    return objClass;
                }
            }
        }

        public LdapObjectTypeEnum Type
        {
            get
            {
                // Exact, case-sensitive match on Class; any other class counts as Generic.
                switch (Class)
                {
                    case "group":
                        return LdapObjectTypeEnum.Group;
                    case "user":
                        return LdapObjectTypeEnum.User;
                    default:
                        return LdapObjectTypeEnum.Generic;
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                try
                {
                    string dn;
                    using (DirectoryEntry directoryEntry = _server.GetDirectoryEntry(this.Path))
                        dn = (string)directoryEntry.Properties["distinguishedName"][0];
                    // An entry whose distinguishedName comes back empty counts as deleted.
                    if (string.IsNullOrEmpty(dn))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (COMException ex)
                {
                    // Only these two error codes are rethrown; any other COM error makes the entry
                    // count as deleted.
                    int hResult = ex.ErrorCode;
                    if (hResult == -2147016689 || hResult == -2147016646)
                    {
                        //Active Directory is down/not available 
                        throw ex;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (Novell.Directory.Ldap.LdapException ex)
                {
                    // Mono's DirectoryEntry reports through Novell LDAP instead.
                    if (IsServerDown(ex))
                    {
                        throw ex;
                    }
                    // Any other LDAP error counts as deleted, matching the COM branch.
                    return true;
                }
            }
        }

        /// <summary>
        /// Mono's counterpart of the HRESULTs 0x8007203A/0x8007200F: the server can't be reached or is unavailable.
        /// </summary>
        public static bool IsServerDown(Novell.Directory.Ldap.LdapException ex)
        {
            // IsDeleted rethrows exactly when this returns true.
            return ex.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR || ex.ResultCode == Novell.Directory.Ldap.LdapException.SERVER_DOWN
                || ex.ResultCode == Novell.Directory.Ldap.LdapException.UNAVAILABLE;
        }

        /// <summary>
        /// This is the same timestamp TryGetAttribute checks, so setting it to DateTime.MinValue
        /// forces the next attribute read to refetch from the server.
        /// </summary>
        public DateTime LastSynchnorized
        {
            get
            {
                return _lastSynchronized;

            }
            set
            {
                _lastSynchronized = value;
            }
        }

        public ILdapObject Parent
        {
            get
            {
                using (DirectoryEntry directoryParent = GetDirectoryEntry())
                {
                    try
                    {
                        // Wraps the parent entry's path on the same server; any exception while
                        // reading the parent yields null instead of propagating.
                        return new LdapObject(this.Server, directoryParent.Parent.Path);
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// The caller receives a new entry and should dispose it, as this class's own properties
        /// do.
        /// </summary>
        public DirectoryEntry GetDirectoryEntry()
        {
            return _server.GetDirectoryEntry(Path);
        }

        /// <summary>
        /// Returns the cached or fetched value, or null when the attribute is missing; the success
        /// flag is dropped.
        /// </summary>
        public object GetAttribute(string name, bool refreshCache)
        {
            object rv;
            TryGetAttribute(name, refreshCache, out rv);
            return rv;
        }

        public bool TryGetAttribute(string name, bool refreshCache, out object value)
        {
            value = null;
            // With a 5-minute interval, a read 3 minutes after the last fetch of any attribute
            // returns the cached value, while a read 6 minutes after goes to the server. An
            // uncached name is always fetched.
            if (this._lastSynchronized.Add(this._server.SynchronizeInterval) < DateTime.Now || !_attributes.ContainsKey(name))
            {
                using (DirectoryEntry directoryEntry = _server.GetDirectoryEntry(Path))
                {
                    // refreshCache has an effect only on this fetch path; on a cache hit it is
                    // ignored.
                    if (refreshCache)
                    {
                        directoryEntry.RefreshCache(new string[] { name });
                    }
                    if (directoryEntry.Properties.Contains(name))
                    {
                        // The whole value collection is stored, not just its first value;
                        // GetAttributeString casts it back to PropertyValueCollection.
                        value = directoryEntry.Properties[name];
                    }

                    // A missing attribute is cached as null, so until the interval lapses, later
                    // reads of it return false without asking the server.
                    lock (_attributes)
                    {
                        if (!_attributes.ContainsKey(name))
                        {
                            _attributes.Add(name, value);
                        }
                        else
                        {
                            _attributes[name] = value;
                        }
                        // Renewing the shared timestamp also keeps every other cached attribute
                        // fresh for another interval.
                        _lastSynchronized = DateTime.Now;
                    }
                }
            }
            else
            {
                value = _attributes[name];
            }
            // True only when the attribute existed at the last fetch.
            return value != null;

        }

        public string GetAttributeString(LdapCommonAttributeEnum attribute)
        {
            string attributeName = null;
            // Aliases such as GivenName share numeric values with FirstName, so they reach the
            // same case; DisplayName maps to cn, not displayName.
            switch (attribute)
            {
                case LdapCommonAttributeEnum.AccountName:
                    attributeName = "samAccountName";
                    break;
                case LdapCommonAttributeEnum.LogonName:
                    attributeName = "userPrincipalName";
                    break;
                case LdapCommonAttributeEnum.DisplayName:
                    attributeName = "cn";
                    break;
                case LdapCommonAttributeEnum.EmailAddress:
                    attributeName = "mail";
                    break;
                case LdapCommonAttributeEnum.FirstName:
                    attributeName = "givenName";
                    break;
                case LdapCommonAttributeEnum.LastName:
                    attributeName = "sn";
                    break;
            }
            if (attributeName == null)
            {
                // Reached only for numbers outside the defined values, such as
                // (LdapCommonAttributeEnum)9.
                throw new Exception("Invalid LdapCommonAttributeEnum value");
            }

            // Reads through the cache without a refresh and returns the first value as text, or
            // null when the attribute is absent or empty.
            PropertyValueCollection value = (PropertyValueCollection)GetAttribute(attributeName, false);
            if (value != null && value.Count > 0)
            {
                return value[0].ToString();
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Equality is by the lowercased path suffix, matching GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            LdapObject other = obj as LdapObject;
            if (other == null)
                return false;
            return other.PathSuffix.ToLower() == this.PathSuffix.ToLower();

        }

        public override int GetHashCode()
        {
            // Must stay consistent with Equals so that equal objects hash alike in dictionaries
            // and sets.
            return PathSuffix.ToLower().GetHashCode();
        }

    }
}
