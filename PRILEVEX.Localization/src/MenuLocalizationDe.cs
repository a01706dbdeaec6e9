/*
 * Supplies German menu labels. Each label is a property returning a fixed literal and also a
 * FromKey case keyed by that property's name. FromKey first handles null, empty, templated and
 * spaced keys, then looks up the name, and passes anything unknown to LocalizationDe. This class
 * therefore covers only the menu entries, and no member keeps state.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
	public class MenuLocalizationDe : LocalizationDe, PRILEVEX.Localization.IMenuLocalization
	{
	//text="Einstellungen"
		public System.String SettingsSection
		{
			get
			{
				return @"Einstellungen";
			}
		}
	//text="SMTP"
		public System.String Smtp
		{
			get
			{
				return @"SMTP";
			}
		}
	//text="Active Directory"
		public System.String ActiveDirectory
		{
			get
			{
				return @"Active Directory";
			}
		}
	//text="Updates"
		public System.String Updates
		{
			get
			{
				return @"Updates";
			}
		}
	//text="Lizenzen"
		public System.String Licenses
		{
			get
			{
				return @"Lizenzen";
			}
		}
	//text="Widgets"
		public System.String Widgets
		{
			get
			{
				return @"Widgets";
			}
		}
	//text="E-Mail-Vorlagen"
		public System.String EmailTemplates
		{
			get
			{
				return @"E-Mail-Vorlagen";
			}
		}
	//text="Bilder in E-Mail ersetzen"
		public System.String EmailImageReplacement
		{
			get
			{
				return @"Bilder in E-Mail ersetzen";
			}
		}
	//text="Exchange-Agenten"
		public System.String ExchangeAgentsSection
		{
			get
			{
				return @"Exchange-Agenten";
			}
		}
	//text="Agents verwalten"
		public System.String ManageAgents
		{
			get
			{
				return @"Agents verwalten";
			}
		}
	//text="Regeln verwalten"
		public System.String ManageRules
		{
			get
			{
				return @"Regeln verwalten";
			}
		}
	//text="Mein Konto"
		public System.String MyAccountSection
		{
			get
			{
				return @"Mein Konto";
			}
		}
	//text="Meine Informationen"
		public System.String MyInformation
		{
			get
			{
				return @"Meine Informationen";
			}
		}
	//text="Kennwort ändern"
		public System.String ChangePassword
		{
			get
			{
				return @"Kennwort ändern";
			}
		}
	//text="Abmelden"
		public System.String Logout
		{
			get
			{
				return @"Abmelden";
			}
		}
	//text="Test E-Mail"
		public System.String TestEmail
		{
			get
			{
				return @"Test E-Mail";
			}
		}
	//text="URL ändern"
		public System.String ChangeUrl
		{
			get
			{
				return @"URL ändern";
			}
		}
	//text="Standard Sendeoptionen"
		public System.String TransferSettings
		{
			get
			{
				return @"Standard Sendeoptionen";
			}
		}
	//text="Aufbewahrungsrichtlinie"
		public System.String RetentionPolocy
		{
			get
			{
				return @"Aufbewahrungsrichtlinie";
			}
		}
		/// <summary>
		/// The key must spell the property name exactly, since the switch compares ordinally and
		/// case-sensitively; "smtp" does not hit the Smtp case and goes to the base.
		/// </summary>
		public override string FromKey(object key)
		{
			if(key==null || (key.GetType()==typeof(System.String) && string.IsNullOrEmpty((System.String)key)))
				return null;
			// For enum keys the type name is prepended, so a value Logout of an enum type named
			// Menu gives "MenuLogout". No case here matches that, so it reaches the base class.
			string fullkey=key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();
			// Both checks read the raw key text, so a key such as "[Logout]" is sent to
			// FromKeyedString before any name lookup is tried.
			if(key.ToString().Contains("{")||key.ToString().Contains("["))
				return FromKeyedString(key.ToString());
			else if(key.ToString().Trim().Contains(" "))
				return key.ToString();
			switch(fullkey)
			{
				case "SettingsSection":
					return @"Einstellungen";
				case "Smtp":
					return @"SMTP";
				case "ActiveDirectory":
					return @"Active Directory";
				case "Updates":
					return @"Updates";
				case "Licenses":
					return @"Lizenzen";
				case "Widgets":
					return @"Widgets";
				case "EmailTemplates":
					return @"E-Mail-Vorlagen";
				case "EmailImageReplacement":
					return @"Bilder in E-Mail ersetzen";
				case "ExchangeAgentsSection":
					return @"Exchange-Agenten";
				case "ManageAgents":
					return @"Agents verwalten";
				case "ManageRules":
					return @"Regeln verwalten";
				case "MyAccountSection":
					return @"Mein Konto";
				case "MyInformation":
					return @"Meine Informationen";
				case "ChangePassword":
					return @"Kennwort ändern";
				case "Logout":
					return @"Abmelden";
				case "TestEmail":
					return @"Test E-Mail";
				case "ChangeUrl":
					return @"URL ändern";
				case "TransferSettings":
					return @"Standard Sendeoptionen";
				// The label repeats the property name RetentionPolocy exactly. Renaming the
				// property without this label leaves FromKey returning the base result for the new
				// name.
				case "RetentionPolocy":
					return @"Aufbewahrungsrichtlinie";
				// The original key object is forwarded rather than fullkey, so the base receives
				// an enum value, not the prefixed string.
				default:
					return base.FromKey(key);
			}
		}
	}
}
