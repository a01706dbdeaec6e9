using System;
using System.Security.Principal;

namespace QuariTo.Common
{
	[Serializable()]
	public class DomainUser : IDomainUser
	{
		string _domain;
		string _user;

		public DomainUser(string domainAndUser)
		{
			if(domainAndUser.Contains("\\"))
			{
				// Only the first backslash splits: "a\b\c" gives domain "a" and user "b\c".
				_domain = domainAndUser.Substring(0, domainAndUser.IndexOf("\\"));
				_user = domainAndUser.Substring(domainAndUser.IndexOf("\\") + 1);
			}
			else
			{
				_domain = null;
				_user = domainAndUser;
			}
		}

		public DomainUser(string domain, string user)
		{
			_domain = domain;
			_user = user;
		}

		#region IUser Members

		public string Domain
		{
			get { return _domain; }
		}

		public string User
		{
			get { return _user; }
		}

		public string Name
		{
			get { return this.ToString(); }
		}


		public int Hash
		{
			get { return this.ToString().ToLower().GetHashCode32(); }
		}
		#endregion

		public override string ToString()
		{
			if (string.IsNullOrEmpty(this.Domain))
				return this.User;
			else
				return string.Format("{0}\\{1}", this.Domain, this.User);
		}

		public override int GetHashCode()
		{
			return this.ToString().ToLower().GetHashCode32();
		}
	}
}
