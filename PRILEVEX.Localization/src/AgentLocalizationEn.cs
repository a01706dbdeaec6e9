/*
 * Supplies the English labels for agent licensing, agent communication and agent states, and for
 * the image that replaces inline images extracted from email. Every label is both a property of
 * IAgentLocalization and a case in FromKey under the same name. Keys with no case here are
 * deferred to LocalizationEn. The keys match the German agent labels one for one, so a new key
 * needs a property and a case in each language.
 */
using System.Linq;

namespace PRILEVEX.Localization
{
	public class AgentLocalizationEn : LocalizationEn, IAgentLocalization
	{
		public string Name
		{
			get
			{
				return "Name";
			}
		}
		
		/// <summary>
		/// Returns an empty string here and in its FromKey case. A key lookup of "Address"
		/// therefore yields "", rather than null or the base lookup.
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
				return "You have unlimited agent licenses";
			}
		}
		
		/// <summary>
		/// UsedLicenses(2, 5) yields "You are using 2 out of the 5 available agent licenses". Each
		/// argument is turned into text by concatenation, so a null one leaves a double space.
		/// FromKey has no case for this method, only for the property texts.
		/// </summary>
		public string UsedLicenses(object used, object total)
		{
			return "You are using " + used + " out of the " + total + " available agent licenses";
		}
		
		public string RegisteredAgents
		{
			get
			{
				return "Registered Agents";
			}
		}
		
		public string KnownAgents
		{
			get
			{
				return "Known Agents";
			}
		}
		
		public string ImageReplaceInEmailPageTitle
		{
			get
			{
				return "Email Replaced Image";
			}
		}
		
		public string ImageReplaceDescription
		{
			get
			{
				return "When inline images are extracted from emails, they will be replaced with the following image:";
			}
		}
		
		public string ImageReplaceDescriptionSecondary
		{
			get
			{
				return "If you cannot see the preview above then your URL might be broken and you should specify a new image URL.";
			}
		}
		
		public string ImageUrlLabel
		{
			get
			{
				return "Update Image URL";
			}
		}
		
		public string CommandRefused
		{
			get
			{
				return "The agent refused the command";
			}
		}
		
		public string NotResponding
		{
			get
			{
				return "The agent does not respond";
			}
		}
		
		public string UnableToContact
		{
			get
			{
				return "Unable to contact the agent";
			}
		}
		
		public string UnknownError
		{
			get
			{
				return "Unknown error";
			}
		}
		
		public string CommunicationStateUnavailable
		{
			get
			{
				return "Unavailable";
			}
		}
		
		public string CommunicationStateAvailable
		{
			get
			{
				return "Available";
			}
		}
		
		public string AgentStateActive
		{
			get
			{
				return "Active";
			}
		}
		
		public string AgentStateInactive
		{
			get
			{
				return "Inactive";
			}
		}
		
		public string AgentStateKnown
		{
			get
			{
				return "Known";
			}
		}
		
		public string AgentStateDisconnected
		{
			get
			{
				return "Disconnected";
			}
		}
		
		public string AgentStateConnected
		{
			get
			{
				return "Connected";
			}
		}
		
		public string AgentStateDisconnecting
		{
			get
			{
				return "Disconnecting";
			}
		}
		
		public string AgentStateUninstalled
		{
			get
			{
				return "Uninstalled";
			}
		}
		
		/// <summary>
		/// Null or empty keys give null, keys containing "{" or "[" go to FromKeyedString, and a
		/// key whose trimmed text holds a space is returned unchanged. Other names are compared
		/// case-sensitively with the labels below, whose literals must stay equal to the properties
		/// above.
		/// </summary>
		public override string FromKey(object key)
		{
			if (key == null || ((key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key))))
			{
				return null;
			}
			// Enum keys are matched as type name plus value name; for example, a value Known of an
			// enum type named AgentState gives "AgentStateKnown". The bracket and space tests
			// below still use the unprefixed key.ToString().
			string str = key.GetType().IsEnum ? (key.GetType().Name + key.ToString()) : (key.ToString());
			if ((key.ToString().Contains("{") || key.ToString().Contains("[")))
			{
				return this.FromKeyedString(key.ToString());
			}
			// This runs after the bracket test, so "{0} agents" goes to FromKeyedString while
			// "Agent offline" is returned as written.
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
						return "You have unlimited agent licenses";
					}

				case "RegisteredAgents":
					{
						return "Registered Agents";
					}

				case "KnownAgents":
					{
						return "Known Agents";
					}

				case "ImageReplaceInEmailPageTitle":
					{
						return "Email Replaced Image";
					}

				case "ImageReplaceDescription":
					{
						return "When inline images are extracted from emails, they will be replaced with the following image:";
					}

				case "ImageReplaceDescriptionSecondary":
					{
						return "If you cannot see the preview above then your URL might be broken and you should specify a new image URL.";
					}

				case "ImageUrlLabel":
					{
						return "Update Image URL";
					}

				case "CommandRefused":
					{
						return "The agent refused the command";
					}

				case "NotResponding":
					{
						return "The agent does not respond";
					}

				case "UnableToContact":
					{
						return "Unable to contact the agent";
					}

				case "UnknownError":
					{
						return "Unknown error";
					}

				case "CommunicationStateUnavailable":
					{
						return "Unavailable";
					}

				case "CommunicationStateAvailable":
					{
						return "Available";
					}

				case "AgentStateActive":
					{
						return "Active";
					}

				case "AgentStateInactive":
					{
						return "Inactive";
					}

				case "AgentStateKnown":
					{
						return "Known";
					}

				case "AgentStateDisconnected":
					{
						return "Disconnected";
					}

				case "AgentStateConnected":
					{
						return "Connected";
					}

				case "AgentStateDisconnecting":
					{
						return "Disconnecting";
					}

				case "AgentStateUninstalled":
					{
						return "Uninstalled";
					}

				// Names with no case, such as UsedLicenses or a differently cased "name", are
				// passed to LocalizationEn.FromKey as the original key object.
				default:
					{
						return base.FromKey(key);
					}
			}
		}
	}
}
