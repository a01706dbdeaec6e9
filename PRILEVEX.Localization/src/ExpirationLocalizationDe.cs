/*
 * Supplies the German texts for transfer expiration and download-limit displays, both as typed
 * properties and formatting methods and through a string-keyed lookup. The formatting methods
 * build sentences by plain concatenation of their object arguments. Those that depend on a count
 * choose singular or plural by comparing the argument's string form with "1". FromKey returns null
 * for null or empty keys and sends keys containing braces or brackets to the inherited
 * keyed-string handler. It returns keys with an inner space unchanged, maps a single-word key to
 * the same text the matching property returns, and passes unknown keys to the base class.
 */
using System;
using System.Linq;
using PRILEVEX.Localization;

namespace PRILEVEX.Localization {
	/// <summary>
	/// Derives from LocalizationDe, so members not declared here, including the File and Files
	/// words used in the expiry sentences, are inherited from that class.
	/// </summary>
	public class ExpirationLocalizationDe : LocalizationDe, IExpirationLocalization {
		public string FilesInTransferHave {
			get { return "Die Dateien in diesem Transfer haben"; }
		}
		public string FileInTransferHas {
			get { return "Die Datei in dieser Übertragung hat"; }
		}
		/// <summary>
		/// Arguments are concatenated without formatting, so minDownloads 2 and maxDownloads 5 give
		/// "zwischen 2 und 5 Downloads verbleiben"; a null argument contributes an empty string.
		/// </summary>
		public string RemainingDownloadsInterval(object minDownloads, object maxDownloads) {
			return "zwischen "+minDownloads+" und "+maxDownloads+ " Downloads verbleiben";
		}

		public string RemainingDownloads(object downloads)
		{
			return downloads + " Downloads verbleiben";
		}

		public string Each {
			get { return "jeder"; }
		}

		public string PerRecipient {
			get{ return "pro Empfänger";}
		}

		public string OneFileCannotBeDownloaded {
			get { return "Eine Datei kann nicht heruntergeladen werden"; }
		}
		/// <summary>
		/// amount is inserted as is, with no singular branch; a single file is covered by
		/// OneFileCannotBeDownloaded instead.
		/// </summary>
		public string FilesCannotBeDownloaded(object amount) {
			return amount + " Dateien können nicht heruntergeladen werden";
		}
		public string Anymore {
			get { return "mehr"; }
		}
		public string ByOneRecipient {
			get { return "von einem Empfänger"; }
		}

		/// <summary>
		/// ByRecipients(3) gives "von 3 Empfängern"; the one-recipient wording is the separate
		/// ByOneRecipient property.
		/// </summary>
		public string ByRecipients(object amount)
		{
			return "von " + amount + " Empfängern";
		}

		public string NoFileCanBeDownloaded {
			get { return "Es kann keine Datei mehr heruntergeladen werden"; }
		}
		public string FileCannotBeDownloaded {
			get { return "Die Datei kann nicht mehr heruntergeladen werden"; }
		}
		public string Estimated {
			get{ return "geschätzt"; }
		}
		/// <summary>
		/// The file word is singular only when Convert.ToString(fileCount) is exactly "1".
		/// fileCount 1 selects File, while 0, 3 or null select Files, because null converts to an
		/// empty string. remainingTime is appended already formatted, for example "3 Tage".
		/// </summary>
		public string FilesExpireIn(object fileCount, object remainingTime) {
			return "Der " + ((Convert.ToString(fileCount)=="1")?File:Files)+" in diesem Transfer wird in " + remainingTime + " ablaufen";
		}

		/// <summary>
		/// Uses the same singular test as FilesExpireIn, and inserts the two bounds in the order
		/// they are passed.
		/// </summary>
		public string FilesExpireInBetween(object fileCount, object minRemainingTime, object maxRemainingTime)
		{
			return "Der " + ((Convert.ToString(fileCount)=="1")?File:Files) + " in diesem Transfer wird zwischen " + minRemainingTime + " und " + maxRemainingTime + " ablaufen"; 
		}

		public string Day {
			get {return "Tag";}
		}
		public string Days {
			get { return "Tage"; }
		}
		/// <summary>
		/// A count whose string form is "1" gives Day ("Tag"), and 0, 2 or null give Days ("Tage").
		/// Hour_s and Minute_s below apply the same test to their own word pairs.
		/// </summary>
		public string Day_s(object howMany) {
			return (Convert.ToString(howMany)=="1")?Day:Days;
		}
		public string Hour {
			get{ return "Stunde"; }
		}
		public string Hours {
			get { return "Stunden"; }
		}
		public string Hour_s(object howMany) {
			return (Convert.ToString(howMany)=="1")?Hour:Hours;
		}
		
		
		public string Minute {
			get{ return "Minute"; }
		}
		public string Minutes {
			get { return "Minuten"; }
		}
		public string Minute_s(object howMany) {
			return (Convert.ToString(howMany)=="1")?Minute:Minutes;
		}
		
		public string OneFileAlreadyExpired {
			get { return "Eine Datei ist bereits abgelaufen"; }
		}
		public string FilesAlreadyExpired(object amount) {
			return amount + " Dateien bereits abgelaufen";
		}
		public string AllFilesExpired {
			get { return "Alle Dateien in diesem Transfer sind abgelaufen"; }
		}
		public string FileExpired {
			get { return "Die Datei in diesem Transfer ist abgelaufen"; }
		}

		public string Add
		{ get { return "Hinzufügen"; } }

		public string DownloadsPerRecipient {
			get { return "Downloads pro Empfänger"; }
		}

		public string AvailableDownloads {
			get { return "Verfügbare Downloads"; }
		}

		public string AvailableDownloadsPerRecipient {
			get { return "Verfügbare Downloads pro Empfänger (geschätzt)"; }
		}
		
		public string ChangeExpirationDateTo {
			get { return "Ändern Ablaufdatum"; }
		}

		public string RemainingTime
		{
			get { return "Verbleibende Zeit"; }
		}

		public string Expired {
			get { return "Abgelaufen"; }
		}

		/// <summary>
		/// The three ExpireDateOptionsEnum names have the shape FromKey builds from an enum value
		/// (type name followed by member name), so the property and the key lookup return the same
		/// text.
		/// </summary>
		public string ExpireDateOptionsEnumExpireDateOn {
			get { return "... Läuft ab am ..."; }
		}

		public string ExpireDateOptionsEnumExpireDateIn {
			get { return "... Läuft ab in ..."; }
		}

		public string ExpireDateOptionsEnumExpireDateExtendBy {
			get{ return "... Verlängert von ...";}
		}

		public string ExpirationTab {
			get{ return "Ablauf"; }
		}

		public string DownloadLimitTab {
			get { return "Download Limit"; }
		}

		public string PhysicallyDeleted {
			get { return "Endgültig entfernt"; }
		}

		public string FileIsPurged {
			get { return "Bereinigt"; }
		}

		/// <summary>
		/// Resolves a key object to German text. A null key or an empty string yields null instead
		/// of an exception.
		/// </summary>
		public override string FromKey(object key)
		{
			if((key==null) || (key.GetType()==typeof(string) && (string.IsNullOrEmpty((string)key)))) {
				return null;
			}
			// Enum keys are prefixed with their type name. A value ExpireDateOn of a type named
			// ExpireDateOptionsEnum becomes "ExpireDateOptionsEnumExpireDateOn", which matches a
			// label below. Any other key uses its ToString text.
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
					return "Die Dateien in diesem Transfer haben";
				case "FileInTransferHas":
					return "Die Datei in dieser Übertragung hat";
				case "Each":
					return "jeder";
				case "PerRecipient":
					return "pro Empfänger";
				case "OneFileCannotBeDownloaded":
					return "Eine Datei kann nicht heruntergeladen werden";
				case "Anymore":
					return "mehr";
				case "ByOneRecipient":
					return "von einem Empfänger";
				case "NoFileCanBeDownloaded":
					return "Es kann keine Datei mehr heruntergeladen werden";
				case "FileCannotBeDownloaded":
					return "Die Datei kann nicht mehr heruntergeladen werden";
				case "Estimated":
					return "geschätzt";
				case "Day":
					return "Tag";
				case "Days":
					return "Tage";
				case "Hour":
					return "Stunde";
				case "Hours":
					return "Stunden";
				case "Minute":
					return "Minute";
				case "Minutes":
					return "Minuten";
				case "OneFileAlreadyExpired":
					return "Eine Datei ist bereits abgelaufen";
				case "AllFilesExpired":
					return "Alle Dateien in diesem Transfer sind abgelaufen";
				case "FileExpired":
					return "Die Datei in diesem Transfer ist abgelaufen";
				case "Add":
					return "Hinzufügen";
				case "DownloadsPerRecipient":
					return "Downloads pro Empfänger";
				case "AvailableDownloads":
					return "Verfügbare Downloads";
				case "AvailableDownloadsPerRecipient":
					return "Verfügbare Downloads pro Empfänger (geschätzt)";
				case "ChangeExpirationDateTo":
					return "Ändern Ablaufdatum";
				case "RemainingTime":
					return "Verbleibende Zeit";
				case "Expired" :
					return "Abgelaufen";
				case "ExpireDateOptionsEnumExpireDateOn" :
					return"... Läuft ab am ...";
				case "ExpireDateOptionsEnumExpireDateIn" :
					return "... Läuft ab in ...";
				case "ExpireDateOptionsEnumExpireDateExtendBy" :
					return "... Verlängert von ...";
				case "ExpirationTab" :
					return "Ablauf";
				case "DownloadLimitTab" :
					return "Download Limit";
				case "PhysicallyDeleted":
					return "Endgültig entfernt";
				case "FileIsPurged":
					return "Bereinigt";
				// Keys not listed here go to LocalizationDe.FromKey.
				default:
					return base.FromKey(key);
			}
		}
	}
}
