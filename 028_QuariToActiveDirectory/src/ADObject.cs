using System;
using System.DirectoryServices;
using QuariTo.DirectoryServices;
using QuariTo.ActiveDirectory;

namespace QuariTo.ActiveDirectory
{
	/// <summary>
	/// Directory object bound to one server; the GUID is read once at construction and reused so
	/// identity survives renames and moves.
	/// </summary>
	[Serializable]
	public class ADObject : LdapObject, IADObject
	{
		private IADServer _server;

		/// <summary>
		/// With no path given, the object points at the server's default naming context.
		/// </summary>
		public ADObject(IADServer server) : this(server, server.GetContext(ContextTypeEnum.DefaultNamingContext).Path) { }

		private Guid _guid = Guid.Empty;

        public ADObject(IADServer server, string path)
            : base(server, path)
		{
			_server = server;
			_guid = this.Guid;
		}

        public ADObject(IADObject template, string cn)
            : base(template, cn)
		{
			_server = template.Server;
			_guid = this.Guid;
		}

		public IADServer Server
		{
			get { return _server; }
		}

		public Guid Guid
		{
			get
			{
				// An empty cached GUID makes each read fetch it again, opening a new directory
				// entry every time.
				if (_guid.Equals(Guid.Empty))
				{
					using (DirectoryEntry de = Server.GetDirectoryEntry(this.Path))
						return de.Guid;
				}
				else
					return _guid;
			}
		}

		public DateTime LastModified
		{
			get
			{
                // Read live on every call with no caching, so each read is a round trip to the
                // server.
                using (DirectoryEntry de = Server.GetDirectoryEntry(this.Path))
					return (DateTime)de.Properties["whenChanged"][0];
			}
		}

		public string BelongsToDomain
		{
			get
			{
				// Walks up the parents to the nearest domainDNS ancestor; returns null if there is
				// none.
				for (ILdapObject l = this; l != null; l = l.Parent)
                    if (l.Class.Equals("domainDNS"))
						return (string)l.GetDirectoryEntry().Properties["name"][0];
				return null;
			}
		}
	}
}
