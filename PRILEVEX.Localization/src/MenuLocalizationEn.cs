/*
 * Supplies English menu labels for the same nineteen names as the German menu class. Each property
 * returns a fixed literal, and FromKey returns the same literal when given that property's name.
 * Keys that are null or empty, that contain a brace or bracket, or that contain an inner space are
 * handled before the lookup. Names not listed fall through to LocalizationEn.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
	public class MenuLocalizationEn : LocalizationEn, PRILEVEX.Localization.IMenuLocalization
	{
	//text="Settings"
		public System.String SettingsSection
		{
			get
			{
				return @"Settings";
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
	//text="Licenses"
		public System.String Licenses
		{
			get
			{
				return @"Licenses";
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
	//text="Email Templates"
		public System.String EmailTemplates
		{
			get
			{
				return @"Email Templates";
			}
		}
	//text="Email Image Replacement"
		public System.String EmailImageReplacement
		{
			get
			{
				return @"Email Image Replacement";
			}
		}
	//text="Exchange Agents"
		public System.String ExchangeAgentsSection
		{
			get
			{
				return @"Exchange Agents";
			}
		}
	//text="Manage Agents"
		public System.String ManageAgents
		{
			get
			{
				return @"Manage Agents";
			}
		}
	//text="Manage Rules"
		public System.String ManageRules
		{
			get
			{
				return @"Manage Rules";
			}
		}
	//text="My Account"
		public System.String MyAccountSection
		{
			get
			{
				return @"My Account";
			}
		}
	//text="My Information"
		public System.String MyInformation
		{
			get
			{
				return @"My Information";
			}
		}
	//text="Change Password"
		public System.String ChangePassword
		{
			get
			{
				return @"Change Password";
			}
		}
	//text="Logout"
		public System.String Logout
		{
			get
			{
				return @"Logout";
			}
		}
	//text="Test Email"
		public System.String TestEmail
		{
			get
			{
				return @"Test Email";
			}
		}
	//text="Change URL"
		public System.String ChangeUrl
		{
			get
			{
				return @"Change URL";
			}
		}
	//text="Default Transfer Settings"
		public System.String TransferSettings
		{
			get
			{
				return @"Default Transfer Settings";
			}
		}
	//text="Retention Policy"
		public System.String RetentionPolocy
		{
			get
			{
				return @"Retention Policy";
			}
		}
		/// <summary>
		/// Returns null only for a null key or an empty string. Any other key yields a switch
		/// literal, the key text itself, the FromKeyedString result, or whatever
		/// LocalizationEn.FromKey returns.
		/// </summary>
		public override string FromKey(object key)
		{
			if(key==null || (key.GetType()==typeof(System.String) && string.IsNullOrEmpty((System.String)key)))
				return null;
			// Example: the string "Licenses" stays "Licenses" and hits its case. An enum value's
			// name is first prefixed with its enum type's name before matching.
			string fullkey=key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();
			// A key like "Change URL" keeps an inner space after trimming and is returned as is.
			// Surrounding spaces alone do not trigger this, but the switch then compares the
			// untrimmed text, so " Logout " misses its case.
			if(key.ToString().Contains("{")||key.ToString().Contains("["))
				return FromKeyedString(key.ToString());
			else if(key.ToString().Trim().Contains(" "))
				return key.ToString();
			// Case labels must equal the property names exactly; a key with different casing
			// matches none of them.
			switch(fullkey)
			{
				case "SettingsSection":
					return @"Settings";
				case "Smtp":
					return @"SMTP";
				case "ActiveDirectory":
					return @"Active Directory";
				case "Updates":
					return @"Updates";
				case "Licenses":
					return @"Licenses";
				case "Widgets":
					return @"Widgets";
				case "EmailTemplates":
					return @"Email Templates";
				case "EmailImageReplacement":
					return @"Email Image Replacement";
				case "ExchangeAgentsSection":
					return @"Exchange Agents";
				case "ManageAgents":
					return @"Manage Agents";
				case "ManageRules":
					return @"Manage Rules";
				case "MyAccountSection":
					return @"My Account";
				case "MyInformation":
					return @"My Information";
				case "ChangePassword":
					return @"Change Password";
				case "Logout":
					return @"Logout";
				case "TestEmail":
					return @"Test Email";
				case "ChangeUrl":
					return @"Change URL";
				case "TransferSettings":
					return @"Default Transfer Settings";
				case "RetentionPolocy":
					return @"Retention Policy";
				// The original key goes to LocalizationEn.FromKey, which decides the result for
				// every name outside this menu set.
				default:
					return base.FromKey(key);
			}
		}
	}
}
