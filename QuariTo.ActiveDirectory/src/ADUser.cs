using System;
using System.Collections.ObjectModel;
using System.DirectoryServices;
using QuariTo.Common;
using QuariTo.DirectoryServices;

namespace QuariTo.ActiveDirectory
{
	/// <summary>
	/// A user read from the directory.
	/// </summary>
	[Serializable]
	public class ADUser : ADObject, IADUser
	{
		public ADUser(IADObject user)
			: base(user.Server, user.Path)
		{
		}

		/// <summary>
		/// False when userAccountControl carries ACCOUNTDISABLE (0x2).
		/// </summary>
		public bool Enabled
		{
			get
			{
				PropertyValueCollection uac = (PropertyValueCollection)GetAttribute("userAccountControl", false);
				return uac == null || (Convert.ToInt32(uac[0]) & 2) == 0;
			}
		}

		/// <summary>
		/// DOMAIN\account, or the account alone when no domain is found.
		/// </summary>
		public string DomainAccountName
		{
			get { return new DomainUser(BelongsToDomain, GetAttributeString(LdapCommonAttributeEnum.SAMAccount)).ToString(); }
		}

		/// <summary>
		/// The mail attribute; null when the user has none.
		/// </summary>
		public IEmailAddress EmailAddress
		{
			get
			{
				string mail = GetAttributeString(LdapCommonAttributeEnum.EmailAddress);
				return string.IsNullOrEmpty(mail) ? null : new EmailAddress(mail);
			}
		}

		/// <summary>
		/// The SMTP entries of proxyAddresses ("SMTP:" primary, "smtp:" others) without their prefix.
		/// </summary>
		public IReadOnlyRecipientList ProxyEmailAddresses
		{
			get
			{
				RecipientList list = new RecipientList();
				object values;
				if (TryGetAttribute("proxyAddresses", false, out values))
					foreach (string v in (PropertyValueCollection)values)
						if (v.StartsWith("smtp:", StringComparison.OrdinalIgnoreCase))
							list.Add(new EmailAddress(v.Substring(5)));
				return new ReadOnlyRecipientList(list);
			}
		}

		public ReadOnlyCollection<IADObject> MemberOf
		{
			get { return GetObjects("memberOf"); }
		}
	}
}
