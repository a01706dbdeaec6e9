/*
 * Supplies the German labels for agent licensing, agent communication and agent states, and for
 * the image that replaces inline images in email. Each label is a property of IAgentLocalization
 * and is also returned by FromKey under the property's name. FromKey first handles null, empty,
 * bracketed and space-containing keys, then defers unmatched names to LocalizationDe. The class
 * declares no fields.
 */
using System.Linq;

namespace PRILEVEX.Localization
{
	public class AgentLocalizationDe : LocalizationDe, IAgentLocalization
	{
		public string Name
		{
			get
			{
				return "Name";
			}
		}
		
		/// <summary>
		/// Address is an empty string here and also under its FromKey case. Looking it up by key
		/// therefore returns "", not the null that FromKey gives for a null or empty key.
		/// </summary>
		public string Address
		{
			get
			{
				return "";
			}
		}
		
		public string UnlimitedLicenses
		{
			get
			{
				return "Sie haben unbegrenzten Agent-Lizenzen";
			}
		}
		
		/// <summary>
		/// Joins both counts into the sentence, so UsedLicenses(2, 5) gives "Sie benutzen 2 von den
		/// 5 verfügbaren Agenten-Lizenzen". A null argument adds nothing to the text. FromKey has
		/// no case for this name, so a key "UsedLicenses" reaches the base.
		/// </summary>
		public string UsedLicenses(object used, object total)
		{
			return "Sie benutzen " + used + " von den " + total + " verfügbaren Agenten-Lizenzen";
		}
		
		public string RegisteredAgents
		{
			get
			{
				return "Registrierte Agents";
			}
		}
		
		public string KnownAgents
		{
			get
			{
				return "Bekannte Agents";
			}
		}
		
		public string ImageReplaceInEmailPageTitle
		{
			get
			{
				return "Bild in E-Mail ersetzten";
			}
		}
		
		public string ImageReplaceDescription
		{
			get
			{
				return "Wenn eingebettete Bilder in E-Mails extrahiert werden, werden sie durch das folgende Bild ersetzt:";
			}
		}
		
		public string ImageReplaceDescriptionSecondary
		{
			get
			{
				return "Wenn Sie das Bild nicht sehen können, dann ist die URL für die Vorschau oben ungültig, und sollten Sie eine korrekte URL für das Bild angeben.";
			}
		}
		
		public string ImageUrlLabel
		{
			get
			{
				return "Aktualisieren Sie die URL für das Bild";
			}
		}
		
		public string CommandRefused
		{
			get
			{
				return "Der Agent hat das Kommando abgelehnt";
			}
		}
		
		public string NotResponding
		{
			get
			{
				return "Der Agent antwortet nicht";
			}
		}
		
		public string UnableToContact
		{
			get
			{
				return "Der Agent kann nicht kontaktiert werden";
			}
		}
		
		public string UnknownError
		{
			get
			{
				return "Unbekannter Fehler";
			}
		}
		
		public string CommunicationStateUnavailable
		{
			get
			{
				return "Nicht verfügbar";
			}
		}
		
		public string CommunicationStateAvailable
		{
			get
			{
				return "Verfügbar";
			}
		}
		
		public string AgentStateActive
		{
			get
			{
				return "Aktiv";
			}
		}
		
		public string AgentStateInactive
		{
			get
			{
				return "Inaktiv";
			}
		}
		
		public string AgentStateKnown
		{
			get
			{
				return "Bekannt";
			}
		}
		
		public string AgentStateDisconnected
		{
			get
			{
				return "Getrennt";
			}
		}
		
		public string AgentStateConnected
		{
			get
			{
				return "Verbunden";
			}
		}
		
		public string AgentStateDisconnecting
		{
			get
			{
				return "Trennen";
			}
		}
		
		public string AgentStateUninstalled
		{
			get
			{
				return "Deinstalliert";
			}
		}
		
		/// <summary>
		/// Null or empty keys give null, bracketed text goes to FromKeyedString, and text
		/// containing a space is returned as is. The remaining name is matched exactly against the
		/// cases below. Those cases repeat the property literals, so they must be edited together
		/// with the properties.
		/// </summary>
		public override string FromKey(object key)
		{
			if (key == null || ((key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key))))
			{
				return null;
			}
			// For an enum key the type name is prefixed, so a value Connected of an enum type
			// named AgentState becomes "AgentStateConnected" and matches that case below. A bare
			// string "Connected" does not match.
			string str = key.GetType().IsEnum ? (key.GetType().Name + key.ToString()) : (key.ToString());
			if ((key.ToString().Contains("{") || key.ToString().Contains("[")))
			{
				return this.FromKeyedString(key.ToString());
			}
			if (key.ToString().Trim().Contains(' '))
			{
				return key.ToString();
			}
			string text = str;
			switch (text)
			{
				case "Name":
					{
						return "Name";
					}

				case "Address":
					{
						return "";
					}

				case "UnlimitedLicenses":
					{
						return "Sie haben unbegrenzten Agent-Lizenzen";
					}

				case "RegisteredAgents":
					{
						return "Registrierte Agents";
					}

				case "KnownAgents":
					{
						return "Bekannte Agents";
					}

				case "ImageReplaceInEmailPageTitle":
					{
						return "Bild in E-Mail ersetzten";
					}

				case "ImageReplaceDescription":
					{
						return "Wenn eingebettete Bilder in E-Mails extrahiert werden, werden sie durch das folgende Bild ersetzt:";
					}

				case "ImageReplaceDescriptionSecondary":
					{
						return "Wenn Sie das Bild nicht sehen können, dann ist die URL für die Vorschau oben ungültig, und sollten Sie eine korrekte URL für das Bild angeben.";
					}

				case "ImageUrlLabel":
					{
						return "Aktualisieren Sie die URL für das Bild";
					}

				case "CommandRefused":
					{
						return "Der Agent hat das Kommando abgelehnt";
					}

				case "NotResponding":
					{
						return "Der Agent antwortet nicht";
					}

				case "UnableToContact":
					{
						return "Der Agent kann nicht kontaktiert werden";
					}

				case "UnknownError":
					{
						return "Unbekannter Fehler";
					}

				case "CommunicationStateUnavailable":
					{
						return "Nicht verfügbar";
					}

				case "CommunicationStateAvailable":
					{
						return "Verfügbar";
					}

				case "AgentStateActive":
					{
						return "Aktiv";
					}

				case "AgentStateInactive":
					{
						return "Inaktiv";
					}

				case "AgentStateKnown":
					{
						return "Bekannt";
					}

				case "AgentStateDisconnected":
					{
						return "Getrennt";
					}

				case "AgentStateConnected":
					{
						return "Verbunden";
					}

				case "AgentStateDisconnecting":
					{
						return "Trennen";
					}

				case "AgentStateUninstalled":
					{
						return "Deinstalliert";
					}

				// Unmatched keys, including UsedLicenses, go to LocalizationDe with the original
				// key object rather than the prefixed text.
				default:
					{
						return base.FromKey(key);
					}
			}
		}
	}
}
