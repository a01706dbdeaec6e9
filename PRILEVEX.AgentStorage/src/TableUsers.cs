/*
 * Reads every record of the mftEmail table through DataTable.Rows and maps each one to a User with
 * an id, type, alias and optional email address. The Type, Name and EmailAddress setters change
 * only the object, never the stored row.
 */
using Microsoft.Isam.Esent.Interop;
using PRILEVEX.Agent;
using System;
using System.Collections.Generic;

namespace PRILEVEX.AgentStorage
{
    public class TableUsers : DataTable
    {
        public TableUsers(IDataSession ds)
            : base(ds, "mftEmail", DataTableCacheEnum.None)
        {

        }

        public List<User> Users
        {
            get
            {
                List<User> result = new List<User>();

                foreach(IDictionary<String, Object> row in Rows)
                {
                    // The type column must be Short, since the boxed Int16 is unboxed as short
                    // before the enum cast. A null emailAddress column gives a null EmailAddress
                    // rather than an empty address.
                    result.Add(new User((int)row["emailId"], (UserTypeEnum)((short)row["type"]), (String)row["alias"],  (row["emailAddress"]!=null)?new EmailAddress((String)row["emailAddress"]):null));
                }

                return result;
            }
        }

        public class User
        {
            private int _id;
            private UserTypeEnum _type;
            private String _name;
            private IEmailAddress _emailAddress;

            public User(int id, UserTypeEnum type, String name, IEmailAddress emailAddress)
            {
                _id = id;
                _type = type;
                _name = name;
                _emailAddress = emailAddress;
            }

            public int Id { get { return _id; } }

            public UserTypeEnum Type { set { _type = value; } get { return _type; } }

            public String Name { set { _name = value; } get { return _name; } }

            public IEmailAddress EmailAddress { set { _emailAddress = value; } get { return _emailAddress; } }
        }
    }
}
