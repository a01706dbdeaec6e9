/*
 * Wraps a directory group and turns the distinguished names in its memberOf and member attributes
 * into read-only lists of LdapObject. Each property read builds a new list from the attribute. If
 * the attribute isn't found, or holds only empty strings, the result is an empty collection, not
 * null.
 */
using System;
using System.Collections.Generic;
using QuariTo.DirectoryServices;
using System.DirectoryServices;
using System.Collections.ObjectModel;

namespace QuariTo.DirectoryServices
{
    [Serializable]	
    public class LdapGroup : LdapObject, ILdapGroup
    {


        #region Constructor
        /// <summary>
        /// Builds the group from the server and path of an existing object, such as one returned by
        /// a server query.
        /// </summary>
        public LdapGroup(ILdapObject group)
            : base(group.Server, group.Path)
        {

        }
        public LdapGroup(ILdapServer server, string path)
            : base(server, path)
        {

        }
        #endregion


        #region ILdapGroup Members
        /// <summary>
        /// Filled fresh on every read: each non-empty memberOf value becomes one LdapObject, in
        /// attribute order.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<ILdapObject> MemberOf
        {
            get
            {
                List<ILdapObject> users = new List<ILdapObject>();

                object obj;
                if (TryGetAttribute("memberOf", false, out obj))
                {
                    // The cast expects the attribute value to be a PropertyValueCollection of
                    // strings; any other type throws InvalidCastException here.
                    foreach (string userPath in (PropertyValueCollection) obj)
                    {
                        if (!string.IsNullOrEmpty(userPath))
                        {
                            users.Add(new LdapObject(this, userPath));
                        }
                    }

                }

                return new ReadOnlyCollection<ILdapObject>(users);
            }
        }

        /// <summary>
        /// Same steps as MemberOf, over the member attribute.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<ILdapObject> Members
        {
            get
            {
                List<ILdapObject> users = new List<ILdapObject>();

                object obj;
                if (TryGetAttribute("member", false, out obj))
                {
                    foreach (string userPath in (PropertyValueCollection) obj)
                    {
                        if (!string.IsNullOrEmpty(userPath))
                        {
                            users.Add(new LdapObject(this, userPath));
                        }
                    }

                }

                return new ReadOnlyCollection<ILdapObject>(users);
            }
        }
        #endregion
    }
}
