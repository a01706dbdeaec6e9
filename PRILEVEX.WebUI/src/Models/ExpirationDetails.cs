using System;
using System.Collections.Generic;
using System.Linq;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using Types = PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.WebUI.Models  {
	/// <summary>
	/// Encapsulates information about the expiration and the download limit of a <see cref="FilesTransfer"/> and its
    /// <see cref="File"/> <see cref="Download"/> records. It is designed to be used by <see cref="ExpirationDetailsExtensions"/>
	/// to render <i>expiration-related</i> HTML and UI elements.
	/// </summary>
	public class ExpirationDetails {
		/// <summary>
		/// Initializes a new instance of the <see cref="ExpirationDetails"/> class.
		/// </summary>
		/// <param name="filesTransfer">The files transfer.</param>
		public ExpirationDetails(FilesTransfer filesTransfer) {
			// Files and Recipients must be set before the Compute calls below, because both read
			// them; ComputeDownloadLimitInfo also reads FilesTransfer through IsStandardAuth.
			FilesTransfer = filesTransfer;
			Files = filesTransfer.GetAllFiles();
			Recipients = filesTransfer.GetAllRecipients();
			// ComputeExpirationDateInfo must run before ComputeDownloadLimitInfo, since the
			// standard-auth branch reads NumExpiredFiles.
			ComputeExpirationDateInfo();
			ComputeDownloadLimitInfo();

			IsFtView = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExpirationDetails"/> class.
		/// </summary>
		/// <param name="file">The file.</param>
		public ExpirationDetails(File file) {
			FilesTransfer = file.FilesTransfer;
			Files = new List<File> {file};
			// Only one file is shown, but every recipient of the owning transfer is still
			// considered.
			Recipients = FilesTransfer.GetAllRecipients();
			ComputeExpirationDateInfo();
			ComputeDownloadLimitInfo();

			IsFtView = false;
		}

		/// <summary>
		/// The file lists are materialised once with ToList, so IsExpiredByDate is evaluated a
		/// single time per file for each list.
		/// </summary>
		private void ComputeExpirationDateInfo() {
			var expiredFiles = Files.Where(file => file.IsExpiredByDate()).ToList();
			NumExpiredFiles = expiredFiles.Count;

			var unexpiredFiles = Files.Where(file => ! file.IsExpiredByDate()).ToList();
			HasUnexpiredFiles = unexpiredFiles.Count > 0;

			// When every file is expired, the Min/Max dates and days keep their defaults
			// (DateTime.MinValue and 0), and callers must check HasUnexpiredFiles first.
			if ( HasUnexpiredFiles ) {
				MinExpireDate = unexpiredFiles.Min(file => file.ExpirationDate);
				MaxExpireDate = unexpiredFiles.Max(file => file.ExpirationDate);

				// The result is fractional days from the local clock, e.g. a file expiring in 36
				// hours gives 1.5.
				MaxExpireDays = MaxExpireDate.Subtract(DateTime.Now).TotalDays;
				MinExpireDays = MinExpireDate.Subtract(DateTime.Now).TotalDays;
			}
		}

		private void ComputeDownloadLimitInfo() {
			// Standard auth fills only RemainingDownloadsUnauth and advanced auth fills only
			// RemainingDownloads; the other dictionary stays null.
			if (IsStandardAuth) {
				ComputeDownloadLimitInfoForStandardAuth();
			} else {
				ComputeDownloadLimitInfoForAdvancedAuth();
			}

			ComputeRecipientNames();
		}

		private void ComputeRecipientNames() {
			RecipientName = new Dictionary<Recipient, string>();
			foreach (var recipient in Recipients) {
				RecipientName[recipient] = GetRecipientName(recipient);
			}
		}

		private static string GetRecipientName(Recipient recipient) {
			var email = recipient.RecipientEmail;
			var registeredUser = email.User;
            if (registeredUser != null) {
	            // A registered user whose first name and surname are both null or blank falls back
	            // to the email address, so the name is never empty.
	            var name = ((registeredUser.FirstName ?? "") + " " + (registeredUser.Surname ?? "")).Trim();
				return name.Length > 0 ? name : email.EmailAddress;
            }
            return email.EmailAddress;
		}

		private void ComputeDownloadLimitInfoForStandardAuth() {
			RemainingDownloadsUnauth = new Dictionary<File, double>();
			foreach (var file in Files) {
				// Direct downloads are shared by all recipients, so the remainder is split evenly
				// as an estimate, e.g. (5 - 2) / 2 recipients = 1.5 each. With zero recipients
				// this is a floating-point division by zero and yields Infinity or NaN instead of
				// throwing.
				RemainingDownloadsUnauth[file] = (double) (file.MaxDownloads - file.UsedDirectDownloads) / Recipients.Count;
			}
			NumExpiredDownloads = RemainingDownloadsUnauth.Values.Count(val => val <= 0);
			// This starts from date expiry and is then narrowed below by the download counts
			// themselves.
			HasFilesWithUnexpiredDownloads = NumExpiredFiles < Files.Count;

			if (HasFilesWithUnexpiredDownloads) {
				var unexpiredRemDownloads = RemainingDownloadsUnauth.Values.Where(val => val > 0);
				// If no file has a positive remainder, the flag is cleared even though some files
				// are unexpired by date.
				if (unexpiredRemDownloads.Count() > 0) {
					MinRemainingDownloads = unexpiredRemDownloads.Min();
					MaxRemainingDownloads = unexpiredRemDownloads.Max();
				} else {
					HasFilesWithUnexpiredDownloads = false;
				}
			}
		}

		private void ComputeDownloadLimitInfoForAdvancedAuth() {
			RemainingDownloads = new Dictionary<File, IDictionary<Recipient, int>>();
			foreach (var file in Files) {
				RemainingDownloads[file] = new Dictionary<Recipient, int>();
				foreach (var recipient in Recipients) {
					// Each file/recipient pair needs its own Download record, because secure
					// downloads are counted per recipient.
					var download = ((DataAccessAware) file).GetDataProvider().DownloadProvider
						.GetByEmailIdAndFileId(recipient.RecipientEmailId, file.Id).FirstOrDefault();
					if (download == null) {
						// A missing record is treated as a data error and stops construction of
						// the whole object.
						throw MftContext.ForWebUi.MissingDownloadRecordForRecipient(recipient.Id.ToString()).ToException();
					}
					RemainingDownloads[file][recipient] = file.MaxDownloads - download.UsedSecureDownloads;
				}
			}

			HasFilesWithUnexpiredDownloads = RemainingDownloads.Values.Any(recipInt => recipInt.Values.Any(remaining => remaining > 0));
			if (HasFilesWithUnexpiredDownloads) {
				// Only positive remainders are used, so the minimum is the smallest count still
				// usable, e.g. values {0, 3} and {2} give 2.
				MinRemainingDownloads = RemainingDownloads.Values.Where(recipInt => recipInt.Values.Any(val => val > 0))
				                                                      .Select(recipInt2 =>  recipInt2.Values.Where(val => val > 0).Min()).Min();
				// This takes each file's maximum without filtering, and since at least one value
				// is positive the result is always positive here.
				MaxRemainingDownloads = RemainingDownloads.Values.Select(recipInt2 => recipInt2.Values.Max()).Max();

				HasFilesWithUnexpiredDownloads &= MaxRemainingDownloads > 0;
			}

			if (Files.Count == 1) {
				// A file counts as expired once at least one recipient has used all of its
				// downloads.
				NumExpiredDownloads =
					RemainingDownloads.Values.Count(recipInt => recipInt.Values.Any(val => val <= 0));
			} else {
				NumExpiredDownloads =
					RemainingDownloads.Values.Count(recipInt => recipInt.Values.Any(val => val <= 0));
				// A recipient who has exhausted several files is counted once, because Distinct is
				// applied across files.
				NumExpiredRecipients = RemainingDownloads.Values.SelectMany(recipInt => recipInt.Where(recipInt2 => recipInt2.Value <= 0).Select(recipInt3 => recipInt3.Key)).Distinct().Count();
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance has more than one file.
		/// </summary>
		public bool HasMoreThanOneFile { get { return Files.Count > 1; } }

		/// <summary>
		/// Gets a value indicating whether this instance has unexpired files.
		/// </summary>
		public bool HasUnexpiredFiles { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this instance has expired files.
		/// </summary>
		public bool HasExpiredFiles { get { return NumExpiredFiles > 0; } }

		/// <summary>
		/// Gets the number of expired files.
		/// </summary>
		public int NumExpiredFiles { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this instance has more than one expired file.
		/// </summary>
		public bool HasMoreThanOneExpiredFile { get { return NumExpiredFiles > 1; } }

		/// <summary>
		/// Gets the minimum expiration date among unexpired files.
		/// </summary>
		public DateTime MinExpireDate { get; private set; }
		/// <summary>
		/// Gets the maximum expiration date among unexpired files.
		/// </summary>
		public DateTime MaxExpireDate { get; private set; }

		/// <summary>
		/// Gets the number of days of the expiration date that is closer relatively to the current date, among unexpired files.
		/// </summary>
		public double MinExpireDays { get; private set; }
		/// <summary>
		/// Gets the number of days of the expiration date that further away relatively to the current date, among unexpired files.
		/// </summary>
		public double MaxExpireDays { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this instance has exactly only one expiration date. That is, whether the latest
        /// date is the same as the soonest date.
		/// </summary>
		public bool HasExactlyOnlyOneExpiration { get { return MinExpireDays == MaxExpireDays; } }

		/// <summary>
		/// Gets a value indicating whether the <see cref="FilesTransfer"/> is using standard or secure authentication.
        /// </summary>
		public bool IsStandardAuth {
			get { return FilesTransfer.DownloadAuthenticationMode == Types.DownloadAuthenticationMode.Standard; }
		}

		/// <summary>
		/// Gets a value indicating if there is any file with downloads still available.
		/// </summary>
		public bool HasFilesWithUnexpiredDownloads { get; private set; }

		/// <summary>
		/// Gets the number of expired downloads.
		/// </summary>
		public int NumExpiredDownloads { get; private set; }
		/// <summary>
		/// Gets the number of recipients that have already reached all downloads of at least one file.
		/// </summary>
		public int NumExpiredRecipients { get; private set; }

		/// <summary>
		/// Gets a value indicating if there are any expired downloads.
		/// </summary>
		public bool HasExpiredDownloads { get { return NumExpiredDownloads > 0; } }

		/// <summary>
		/// Gets a value indicating if there is more than one expired download.
		/// </summary>
		public bool HasMoreThanOneExpiredDownloads { get { return NumExpiredDownloads > 1; } }

		/// <summary>
		/// The remaining downloads of each file, for each <see cref="Recipient"/>.
		/// </summary>
		public IDictionary<File, IDictionary<Recipient, int>> RemainingDownloads { get; private set; }

		/// <summary>
		/// The remaining downloads of each file, for standard authentication.
		/// </summary>
		public IDictionary<File, double> RemainingDownloadsUnauth { get; private set; }

		/// <summary>
		/// Gets the soonest remaining number of downloads, among unexpired downloads of unexpired files.
		/// </summary>
		public double MinRemainingDownloads { get; private set; }
		/// <summary>
		/// Gets the latest remaining number of downloads, among unexpired downloads of unexpired files.
		/// </summary>
		public double MaxRemainingDownloads { get; private set; }

		/// <summary>
		/// Gets a string dictionary mapping recipient to name.
        /// </summary>
		public IDictionary<Recipient, string> RecipientName { get; private set; }

		/// <summary>
		/// Gets the <see cref="FilesTransfer"/> that the expiration details apply to.
		/// </summary>
		public FilesTransfer FilesTransfer { get; private set; }
        
		/// <summary>
		/// Gets the files of <see cref="FilesTransfer"/> that the expiration details apply to.
		/// </summary>
		public List<File> Files { get; private set; }

		/// <summary>
		/// Gets the recipients of <see cref="FilesTransfer"/> that the expiration details apply to.
		/// </summary>
		public List<Recipient> Recipients { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this instance applies to all files of a <see cref="FilesTransfer"/>.
		/// </summary>
		public bool IsFtView { get; private set; }

		/// <summary>
		/// Gets a value indicating whether all files of <see cref="FilesTransfer"/> have been physically deleted.
		/// </summary>
		public bool AllFilesArePhysicallyDeleted { get {
			return Files.All(f => f.IsPhysicallyDeleted == Types.YesNoByte.Yes);
		} }
	}
}
