/*
 * Supplies the English texts for transfer expiration and download-limit displays, as properties,
 * small sentence builders and a key-based lookup that mirrors the properties. The builders
 * concatenate their object arguments directly. The count-dependent ones treat a value as singular
 * only when its string form is "1". FromKey returns null for missing keys, hands brace or bracket
 * keys to the inherited keyed-string handler and returns keys with an inner space unchanged. It
 * then maps single-word keys through a switch and lets the base class answer anything left over.
 */
using System;
using System.Linq;
using PRILEVEX.Localization;

namespace PRILEVEX.Localization {
	/// <summary>
	/// Derives from LocalizationEn; File and Files used in the expiry sentences are inherited from
	/// that class.
	/// </summary>
	public class ExpirationLocalizationEn : LocalizationEn, IExpirationLocalization {
		public string FilesInTransferHave {
			get{return "The files in this transfer have";}
		}
		public string FileInTransferHas {
			get {return "The file in this transfer has";}
		}
		/// <summary>
		/// With minDownloads 2 and maxDownloads 5 the result is "between 2 and 5 downloads
		/// remaining"; null arguments add nothing.
		/// </summary>
		public string RemainingDownloadsInterval(object minDownloads, object maxDownloads) {
			return "between " + minDownloads + " and " + maxDownloads + " downloads remaining";
		}

		public string RemainingDownloads(object downloads)
		{
			return downloads + " downloads remaining";
		}

		public string Each {
			get{ return "each"; }
		}

		public string PerRecipient {
			get { return "per recipient"; }
		}

		public string OneFileCannotBeDownloaded {
			get { return "One file cannot be downloaded"; }
		}
		/// <summary>
		/// amount is inserted as is, so 1 would read "1 files cannot be downloaded"; the singular
		/// case has its own property, OneFileCannotBeDownloaded.
		/// </summary>
		public string FilesCannotBeDownloaded(object amount) {
			return amount + " files cannot be downloaded";
		}
		public string Anymore {
			get { return "anymore"; }
		}
		public string ByOneRecipient {
			get { return "by one recipient"; }
		}

		/// <summary>
		/// ByRecipients(3) gives "by 3 recipients"; ByOneRecipient is the one-recipient
		/// counterpart.
		/// </summary>
		public string ByRecipients(object amount)
		{
			return "by "+amount+" recipients";
		}

		public string NoFileCanBeDownloaded {
			get { return "No file can be downloaded anymore"; }
		}
		public string FileCannotBeDownloaded {
			get { return "The file cannot be downloaded anymore"; }
		}
		public string Estimated {
			get{ return "estimated"; }
		}
		/// <summary>
		/// fileCount 1 selects File and any other value, including null (which converts to an empty
		/// string), selects Files. remainingTime is appended unchanged, so "2 days" yields "The …
		/// in this transfer will expire in 2 days".
		/// </summary>
		public string FilesExpireIn(object fileCount, object remainingTime) {
			return "The "+((Convert.ToString(fileCount)=="1")?File:Files)+" in this transfer will expire in "+remainingTime;
		}

		/// <summary>
		/// Same singular test as FilesExpireIn; the bounds appear in the order passed.
		/// </summary>
		public string FilesExpireInBetween(object fileCount, object minRemainingTime, object maxRemainingTime)
		{
			return "The "+((Convert.ToString(fileCount)=="1")?File:Files)+" in this transfer will expire in between "+minRemainingTime+" and "+maxRemainingTime;
		}

		public string Day {
			get{ return "day"; }
		}
		public string Days {
			get { return "days"; }
		}
		/// <summary>
		/// Only a count whose string form is "1" gives "day". 0, 2 or null give "days", and the
		/// hour and minute variants use the same rule.
		/// </summary>
		public string Day_s(object howMany) {
			return (Convert.ToString(howMany)=="1")?Day:Days;
		}
		public string Hour {
			get{ return "hour"; }
		}
		public string Hours {
			get { return "hours"; }
		}
		public string Hour_s(object howMany) {
			return (Convert.ToString(howMany)=="1")?Hour:Hours;
		}

		public string Minute {
			get{ return "minute"; }
		}
		public string Minutes {
			get { return "minutes"; }
		}
		public string Minute_s(object howMany) {
			return (Convert.ToString(howMany)=="1")?Minute:Minutes;
		}
		public string OneFileAlreadyExpired {
			get { return "One file already expired"; }
		}
		/// <summary>
		/// Same unconditional plural as FilesCannotBeDownloaded; OneFileAlreadyExpired holds the
		/// singular text.
		/// </summary>
		public string FilesAlreadyExpired(object amount) {
			return amount + " files already expired";
		}
		public string AllFilesExpired {
			get { return "All files in this transfer have expired"; }
		}
		public string FileExpired {
			get { return "The file in this transfer has expired"; }
		}

		public string Add 
		{ get { return "Add"; } }

		public string DownloadsPerRecipient {
			get { return "downloads per recipient"; }
		}

		public string AvailableDownloads {
			get { return "Available Downloads"; }
		}

		public string AvailableDownloadsPerRecipient {
			get { return "Available Downloads Per Recipient (estimated)"; }
		}

		public string ChangeExpirationDateTo {
			get { return "Change expiration date to"; }
		}

		public string RemainingTime {
			get{ return "Remaining Time";}
		}

		public string Expired {
			get{ return "Expired";}
		}

		/// <summary>
		/// These texts use the single ellipsis character; the property names match the keys FromKey
		/// builds from enum values.
		/// </summary>
		public string ExpireDateOptionsEnumExpireDateOn {
			get { return "… expire on …"; }
		}

		public string ExpireDateOptionsEnumExpireDateIn {
			get { return "… expire in …"; }
		}

		public string ExpireDateOptionsEnumExpireDateExtendBy {
			get { return "… extend by …"; }
		}

		public string ExpirationTab {
			get{ return "Expiration";}
		}
		
		public string DownloadLimitTab {
			get { return "Download Limit"; }
		}

		public string PhysicallyDeleted {
			get { return "Removed from System"; }
		}

		public string FileIsPurged {
			get { return "Purged"; }
		}

		/// <summary>
		/// Resolves a key object to English text, returning null for a null key or an empty string.
		/// </summary>
		public override string FromKey(object key)
		{
			if((key==null) || (key.GetType()==typeof(string) && (string.IsNullOrEmpty((string)key)))) {
				return null;
			}
			// An enum value is turned into type name plus member name, so ExpireDateIn of a type
			// named ExpireDateOptionsEnum becomes "ExpireDateOptionsEnumExpireDateIn". Any other
			// key uses its ToString text.
			string keyString = key.GetType().IsEnum ? key.GetType().Name+key.ToString() : key.ToString();

			//Keyed string
			if ((key.ToString()).Contains("{") || key.ToString().Contains("[")) {
				return FromKeyedString(key.ToString());
			}

			//non-keyed string
			if (key.ToString().Trim().Contains(' ')) {
				return key.ToString();
			}

			//static value
			switch (keyString) {
				case "FilesInTransferHave":
					return "The files in this transfer have";
				case "FileInTransferHas":
					return "The file in this transfer has";
				case "Each":
					return "each";
				case "PerRecipient":
					return "per recipient";
				case "OneFileCannotBeDownloaded":
					return "One file cannot be downloaded";
				case "Anymore":
					return "anymore";
				case "ByOneRecipient":
					return "by one recipient";
				case "NoFileCanBeDownloaded":
					return "No file can be downloaded anymore";
				case "FileCannotBeDownloaded":
					return "The file cannot be downloaded anymore";
				case "Estimated":
					return "estimated";
				case "Day":
					return "day";
				case "Days":
					return "days";
				case "Hour":
					return "hour";
				case "Hours":
					return "hours";
				case "Minute":
					return "minute";
				case "Minutes":
					return "minutes";
				case "OneFileAlreadyExpired":
					return "One file already expired";
				case "AllFilesExpired":
					return "All files in this transfer have expired";
				case "FileExpired":
					return "The file in this transfer has expired";
				case "Add":
					return "Add";
				case "DownloadsPerRecipient":
					return "downloads per recipient";
				case "AvailableDownloads":
					return "Available Downloads";
				case "AvailableDownloadsPerRecipient":
					return "Available Downloads Per Recipient (estimated)";
				case "ChangeExpirationDateTo":
					return "Change expiration date to";
				case "RemainingTime":
					return "Remaining Time";
				case "Expired" :
					return "Expired";
				case "ExpireDateOptionsEnumExpireDateOn" :
					return "… expire on …";
				case "ExpireDateOptionsEnumExpireDateIn" :
					return "… expire in …";
				case "ExpireDateOptionsEnumExpireDateExtendBy" :
					return "… extend by …";
				case "ExpirationTab" :
					return "Expiration";
				case "DownloadLimitTab" :
					return "Download Limit";
				case "PhysicallyDeleted":
					return "Removed from System";
				case "FileIsPurged":
					return "Purged";
				// Anything not listed falls back to LocalizationEn.FromKey.
				default:
					return base.FromKey(key);
			}
		}
	}
}
