using System;
using System.Linq;

namespace PRILEVEX.Localization
{
	public class MasterLocalizationDe : LocalizationDe, PRILEVEX.Localization.IMasterLocalization
	{
	//text="Neuen Kontakt einladen"
		public System.String InviteNewContact
		{
			get
			{
				return @"Neuen Kontakt einladen";
			}
		}
	//text="Ausstehende Einladungen ansehen"
		public System.String ViewPendingInvitations
		{
			get
			{
				return @"Ausstehende Einladungen ansehen";
			}
		}
	//text="Kontakte verwalten"
		public System.String ManageContacts
		{
			get
			{
				return @"Kontakte verwalten";
			}
		}
	//text="Einstellungen"
		public System.String Settings
		{
			get
			{
				return @"Einstellungen";
			}
		}
	//text="Kontakte"
		public System.String Contacts
		{
			get
			{
				return @"Kontakte";
			}
		}
	//text="Account-Informationen"
		public System.String AccountInformation
		{
			get
			{
				return @"Account-Informationen";
			}
		}
	//text="Kontotyp"
		public System.String AccountType
		{
			get
			{
				return @"Kontotyp";
			}
		}
	//text="Aufbewahrung"
		public System.String Storage
		{
			get
			{
				return @"Aufbewahrung";
			}
		}
	//text="Unbegrenzt"
		public System.String Unlimited
		{
			get
			{
				return @"Unbegrenzt";
			}
		}
	//text="Web Seite"
		public System.String WebSite
		{
			get
			{
				return @"Web Seite";
			}
		}
	//text="Ressourcen"
		public System.String Resources
		{
			get
			{
				return @"Ressourcen";
			}
		}
	//text="Neuen Benutzer einladen"
		public System.String InviteNewUser
		{
			get
			{
				return @"Neuen Benutzer einladen";
			}
		}
	//text="Einfachen Empfänger"
		public System.String UserTypeSimpleRecipient
		{
			get
			{
				return @"Einfachen Empfänger";
			}
		}
	//text="Einladung"
		public System.String UserTypeInvitation
		{
			get
			{
				return @"Einladung";
			}
		}
	//text="Akzeptiert Einladung"
		public System.String UserTypeAcceptedInvitation
		{
			get
			{
				return @"Akzeptiert Einladung";
			}
		}
	//text="Kontakt"
		public System.String UserTypeContact
		{
			get
			{
				return @"Kontakt";
			}
		}
	//text="Abrechnung"
		public System.String UserTypeBilling
		{
			get
			{
				return @"Abrechnung";
			}
		}
	//text="Benutzer"
		public System.String UserTypeUser
		{
			get
			{
				return @"Benutzer";
			}
		}
	//text="Administrator"
		public System.String UserTypeAdministrator
		{
			get
			{
				return @"Administrator";
			}
		}
	//text="Compliance Officer"
		public System.String UserTypeComplianceOfficer
		{
			get
			{
				return @"Compliance Officer";
			}
		}
	//text="Posteingang"
		public System.String UiBoxInbox
		{
			get
			{
				return @"Posteingang";
			}
		}
	//text="Postausgang"
		public System.String UiBoxOutbox
		{
			get
			{
				return @"Postausgang";
			}
		}
	//text="Entwürfe"
		public System.String UiBoxDrafts
		{
			get
			{
				return @"Entwürfe";
			}
		}
	//text="Gelöschte"
		public System.String UiBoxDeleted
		{
			get
			{
				return @"Gelöschte";
			}
		}
	//text="Ablauf Einstellungen"
		public System.String ExpirationSettings
		{
			get
			{
				return @"Ablauf Einstellungen";
			}
		}
	//text="Copyright © 2013 Northwind Labs AG. Alle Rechte vorbehalten. Version {0}"
		public System.String Copyright(System.Object version)
		{
			return @"Copyright © 2013 Northwind Labs AG. Alle Rechte vorbehalten. Version " + version;
		}
	//text="de"
		public System.String Culture
		{
			get
			{
				return @"de";
			}
		}
	//text="Suchergebnis für {0} in {1}"
		public System.String SearchResultsTitle(System.Object term, System.Object folder)
		{
			// Example: term "Rechnung" and folder "Posteingang" give "Suchergebnis für Rechnung in
			// Posteingang"; nothing is quoted, and a null argument becomes empty.
			return @"Suchergebnis für " + term + @" in " + folder;
		}
	//text="Quick Start Guide"
		public System.String QuickStartGuide
		{
			get
			{
				return @"Quick Start Guide";
			}
		}
	//text="Support"
		public System.String Support
		{
			get
			{
				return @"Support";
			}
		}
	//text="laden&#8230;"
		public System.String Loading
		{
			get
			{
				return @"laden…";
			}
		}
	//text="Copyright © 2013 Northwind Labs AG. Alle Rechte vorbehalten"
		public System.String CopyrightShort
		{
			get
			{
				return @"Copyright © 2013 Northwind Labs AG. Alle Rechte vorbehalten";
			}
		}
		/// <summary>
		/// Resolves a key to text. A null key or empty string yields null. A key containing a brace
		/// or bracket goes to FromKeyedString. A key with an inner space is returned unchanged as
		/// ready text. Any other key is matched against the property names, falling back to
		/// LocalizationDe.
		/// </summary>
		public override string FromKey(object key)
		{
			// Only an empty string counts as empty here. A whitespace-only string passes this
			// check, has no inner space after trimming, and so goes on to the switch and then the
			// base class.
			if(key==null || (key.GetType()==typeof(System.String) && string.IsNullOrEmpty((System.String)key)))
				return null;
			// Enum keys are prefixed with their type name: a value Inbox of an enum type named
			// UiBox becomes "UiBoxInbox", which matches a case below. Any other key uses its
			// ToString unchanged.
			string fullkey=key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();
			// These checks read the raw ToString rather than fullkey, and the brace test runs
			// first, so "Hello {0} world" goes to FromKeyedString even though it contains spaces.
			if(key.ToString().Contains("{")||key.ToString().Contains("["))
				return FromKeyedString(key.ToString());
			else if(key.ToString().Trim().Contains(" "))
				return key.ToString();
			// Each case repeats the literal of the property with the same name. Editing one
			// without the other makes FromKey and the property disagree.
			switch(fullkey)
			{
				case "InviteNewContact":
					return @"Neuen Kontakt einladen";
				case "ViewPendingInvitations":
					return @"Ausstehende Einladungen ansehen";
				case "ManageContacts":
					return @"Kontakte verwalten";
				case "Settings":
					return @"Einstellungen";
				case "Contacts":
					return @"Kontakte";
				case "AccountInformation":
					return @"Account-Informationen";
				case "AccountType":
					return @"Kontotyp";
				case "Storage":
					return @"Aufbewahrung";
				case "Unlimited":
					return @"Unbegrenzt";
				case "WebSite":
					return @"Web Seite";
				case "Resources":
					return @"Ressourcen";
				case "InviteNewUser":
					return @"Neuen Benutzer einladen";
				case "UserTypeSimpleRecipient":
					return @"Einfachen Empfänger";
				case "UserTypeInvitation":
					return @"Einladung";
				case "UserTypeAcceptedInvitation":
					return @"Akzeptiert Einladung";
				case "UserTypeContact":
					return @"Kontakt";
				case "UserTypeBilling":
					return @"Abrechnung";
				case "UserTypeUser":
					return @"Benutzer";
				case "UserTypeAdministrator":
					return @"Administrator";
				case "UserTypeComplianceOfficer":
					return @"Compliance Officer";
				case "UiBoxInbox":
					return @"Posteingang";
				case "UiBoxOutbox":
					return @"Postausgang";
				case "UiBoxDrafts":
					return @"Entwürfe";
				case "UiBoxDeleted":
					return @"Gelöschte";
				case "ExpirationSettings":
					return @"Ablauf Einstellungen";
				// Matching is ordinal and case-sensitive, so "culture" misses this case and goes
				// to the base.
				case "Culture":
					return @"de";
				case "QuickStartGuide":
					return @"Quick Start Guide";
				case "Support":
					return @"Support";
				case "Loading":
					return @"laden…";
				case "CopyrightShort":
					return @"Copyright © 2013 Northwind Labs AG. Alle Rechte vorbehalten";
				// The original key, not fullkey, is passed on, so the base receives the enum value
				// itself. Keys naming the two argument-taking members also end here.
				default:
					return base.FromKey(key);
			}
		}
	}
}
