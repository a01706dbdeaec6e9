using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.DirectoryServices;
using System.Globalization;
using Novell.Directory.Ldap;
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
				// An empty cached GUID makes each read fetch it again, opening a new connection
				// every time. Mono's DirectoryEntry has no Guid and gives every value as UTF-8 text,
				// which spoils objectGUID's bytes, so they are read over Novell LDAP, as Mono does.
				if (_guid.Equals(Guid.Empty))
				{
					LdapUrl url = new LdapUrl(Path);
					LdapConnection connection = new LdapConnection();
					connection.Connect(url.Host, url.Port);
					try
					{
						connection.Bind(Server.Credentials?.UserName, Server.Credentials?.Password);
						return new Guid((byte[])(object)connection.Read(url.getDN(), new[] { "objectGUID" }).getAttribute("objectGUID").ByteValue);
					}
					finally
					{
						LdapServer.BindAnonymously(connection);
						// Mono's Novell LDAP may throw NullReferenceException here (see LdapServer.MonoEntry); the connection is closed all the same.
						try { connection.Disconnect(); } catch (NullReferenceException) { }
					}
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
                // server. Mono gives generalized time text ("20240131235959.0Z", UTC), not a DateTime.
                using (DirectoryEntry de = Server.GetDirectoryEntry(this.Path))
				{
					object v = de.Properties["whenChanged"][0];
					return v is DateTime ? (DateTime)v : DateTime.ParseExact(((string)v).Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// The objects named by the distinguished names in a multi-valued attribute such as member.
		/// </summary>
		protected ReadOnlyCollection<IADObject> GetObjects(string attribute)
		{
			List<IADObject> objects = new List<IADObject>();
			object values;
			if (TryGetAttribute(attribute, false, out values))
				foreach (string dn in (PropertyValueCollection)values)
					if (!string.IsNullOrEmpty(dn))
						objects.Add(new ADObject(this, dn));
			return new ReadOnlyCollection<IADObject>(objects);
		}

		public string BelongsToDomain
		{
			get
			{
				// Walks up the parents to the nearest domainDNS ancestor; returns null if there is
				// none.
				for (ILdapObject l = this; l != null; l = l.Parent)
                    if (l.Class.Equals("domainDNS"))
						using (DirectoryEntry de = l.GetDirectoryEntry())
							return (string)de.Properties["name"][0];
				return null;
			}
		}
	}
}
