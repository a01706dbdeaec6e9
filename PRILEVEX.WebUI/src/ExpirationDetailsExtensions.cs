using System;
using System.Web.Mvc;
using System.Web.Util;
using PRILEVEX.DataLayer.Schema;
using Types = PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Localization;
using PRILEVEX.WebUI.Models;

namespace PRILEVEX.WebUI {
	/// <summary>
	/// Renders <i>expiration-related</i> HTML information.
	/// </summary>
	public static class ExpirationDetailsExtensions {
		/// <summary>
		/// Thresholds are inclusive for downloads (&lt;= 2) and exclusive for days (&lt; 2).
		/// </summary>
		private static readonly double LowRemainingDays = 2;
		private static readonly int LowRemainingDownloads = 2;

		private static string WrapInParagraph(string content) {
			return "<p>" + content + "</p>";
		}

		/// <summary>
		/// Renders expiration information about a files transfer or a file.
		/// </summary>
		/// <param name="expirationDetails">The expiration details.</param>
		/// <param name="localization">The localization.</param>
		/// <returns>The HTML string containing the expiration information.</returns>
		public static MvcHtmlString RenderExpirationStats(this ExpirationDetails expirationDetails, IExpirationLocalization localization) {
			var stats = string.Empty;
			if (expirationDetails.HasUnexpiredFiles) {
				// Equality is decided on the formatted dates to the second, not on the day counts.
				stats += WrapInParagraph( expirationDetails.HasOnlyOneExpiration() ?
					localization.FilesExpireIn(expirationDetails.Files.Count, expirationDetails.PrintMinRemainingTime(localization)) :
					localization.FilesExpireInBetween(expirationDetails.Files.Count,
						expirationDetails.PrintMinRemainingTime(localization), expirationDetails.PrintMaxRemainingTime(localization)));
				if (expirationDetails.HasExpiredFiles) {
					stats += WrapInParagraph(expirationDetails.HasMoreThanOneExpiredFile ?
						localization.FilesAlreadyExpired(expirationDetails.Files.Count) : localization.OneFileAlreadyExpired);
				}
			} else {
				// This branch is reached only when no file is unexpired, so the "more than one"
				// check distinguishes all expired from a single expired file.
				stats += WrapInParagraph(expirationDetails.HasMoreThanOneExpiredFile ? localization.AllFilesExpired : localization.FileExpired);
			}
			return new MvcHtmlString(stats);
		}

		/// <summary>
		/// Renders download limit information about a files transfer or a file.
		/// </summary>
		/// <param name="expirationDetails">The expiration details.</param>
		/// <param name="localization">The localization.</param>
		/// <returns>The HTML string containing the download limit information.</returns>
		public static MvcHtmlString RenderDownloadStats(this ExpirationDetails expirationDetails, IExpirationLocalization localization) {
			var stats = string.Empty;
			if (expirationDetails.HasFilesWithUnexpiredDownloads) {
				stats += WrapInParagraph((expirationDetails.HasMoreThanOneFile ?
					localization.FilesInTransferHave : localization.FileInTransferHas) + " " +
					(expirationDetails.HasOnlyOneRemainingDownloadsValue() ?
					localization.RemainingDownloads(expirationDetails.PrintMinRemainingDownloads(localization)) :
					localization.RemainingDownloadsInterval(expirationDetails.PrintMinRemainingDownloads(localization), expirationDetails.PrintMaxRemainingDownloads(localization)) ) +
					(expirationDetails.HasMoreThanOneFile ? " " + localization.Each : "") +
					(expirationDetails.Recipients.Count > 1 ? " " + localization.PerRecipient : ""));
				if (expirationDetails.HasExpiredDownloads) {
					stats += WrapInParagraph(
						(expirationDetails.HasMoreThanOneExpiredDownloads ? localization.FilesCannotBeDownloaded(expirationDetails.Files.Count) :
							localization.OneFileCannotBeDownloaded) +
						(expirationDetails.IsStandardAuth || expirationDetails.Recipients.Count == 1
							 ? localization.Anymore
							 : (expirationDetails.NumExpiredRecipients > 1
							 	? localization.ByRecipients(expirationDetails.NumExpiredDownloads)
								: localization.ByOneRecipient)));
				}
			} else {
				stats += WrapInParagraph(expirationDetails.HasMoreThanOneFile ? localization.NoFileCanBeDownloaded : localization.FileCannotBeDownloaded);
			}
			return new MvcHtmlString(stats);
		}

		/// <summary>
		/// Determines whether the <see cref="ExpirationDetails"/> instance has only one remaining downloads value.
		/// This means that, if it applies to a view of all files of a <see cref="FilesTransfer"/> (i.e., <see cref="ExpirationDetails.IsFtView"/>),
		/// then the soonest remaining downloads is about the same as the latest.
		/// </summary>
		/// <param name="expirationDetails">The expiration details.</param>
		public static bool HasOnlyOneRemainingDownloadsValue(this ExpirationDetails expirationDetails) {
			// The values are compared after rounding to two decimals, so standard-auth estimates
			// such as 1.333 and 1.3333 count as equal.
			return Round(expirationDetails.MaxRemainingDownloads).Equals(Round(expirationDetails.MinRemainingDownloads));
		}

		/// <summary>
		/// Prints the latest remaining amount of downloads.
		/// </summary>
		/// <param name="expirationDetails">The expiration details.</param>
		/// <param name="localization">The localization.</param>
		public static string PrintMaxRemainingDownloads(this ExpirationDetails expirationDetails, IExpirationLocalization localization) {
			// Standard auth shows up to two decimals because its values are per-recipient
			// averages. With the "#" format, zero prints as an empty string.
			var remainingDownloadsString = expirationDetails.MaxRemainingDownloads.ToString(
				expirationDetails.IsStandardAuth ? "#.##" : "#") + (expirationDetails.IsStandardAuth && expirationDetails.Recipients.Count > 1 ? " (" + localization.Estimated + ')' : "");
			return remainingDownloadsString;
		}

		/// <summary>
		/// Prints the soonest remaining amount of downloads.
		/// </summary>
		/// <param name="expirationDetails">The expiration details.</param>
		/// <param name="localization">The localization.</param>
		public static string PrintMinRemainingDownloads(this ExpirationDetails expirationDetails, IExpirationLocalization localization) {
			var remainingDownloadsString = expirationDetails.MinRemainingDownloads.ToString(
				expirationDetails.IsStandardAuth ? "#.##" : "#") + (expirationDetails.IsStandardAuth && expirationDetails.Recipients.Count > 1 ? " (" + localization.Estimated + ')' : "");
			return remainingDownloadsString;
		}

		public static double Round(double val) {
			return Math.Round(val, 2);
		}

		/// <summary>
		/// Determines whether the <see cref="ExpirationDetails"/> instance has only one expiration date.
        /// This means that, if it applies to a view of all files of a <see cref="FilesTransfer"/> (i.e., <see cref="ExpirationDetails.IsFtView"/>),
        /// then the soonest date is the same as the latest date.
		/// </summary>
		/// <param name="expirationDetails">The expiration details.</param>
		public static bool HasOnlyOneExpiration(this ExpirationDetails expirationDetails) {
			return expirationDetails.PrintMaxExpirationDate().Equals(expirationDetails.PrintMinExpirationDate());
		}

		/// <summary>
		/// Prints the latest expiration date <i>relative</i> to the current date (e.g., 1 hour, 2 days, etc).
		/// </summary>
		/// <param name="expirationDetails">The expiration details.</param>
		/// <param name="localization">The localization.</param>
		public static string PrintMaxRemainingTime(this ExpirationDetails expirationDetails, IExpirationLocalization localization) {
			return PrintRemainingTime(expirationDetails.MaxExpireDays, localization);
		}
		/// <summary>
		/// Prints the soonest expiration date <i>relative</i> to the current date (e.g., 1 hour, 2 days, etc).
		/// </summary>
		/// <param name="expirationDetails">The expiration details.</param>
		/// <param name="localization">The localization.</param>
		public static string PrintMinRemainingTime(this ExpirationDetails expirationDetails, IExpirationLocalization localization) {
			return PrintRemainingTime(expirationDetails.MinExpireDays, localization);
		}

		/// <summary>
		/// Prints the soonest expiration date.
		/// </summary>
		/// <param name="expirationDetails">The expiration details.</param>
		public static string PrintMinExpirationDate(this ExpirationDetails expirationDetails) {
			return PrintDateTime(expirationDetails.MinExpireDate);
		}
		/// <summary>
		/// Prints the latest expiration date.
		/// </summary>
		/// <param name="expirationDetails">The expiration details.</param>
		public static string PrintMaxExpirationDate(this ExpirationDetails expirationDetails) {
			return PrintDateTime(expirationDetails.MaxExpireDate);
		}

		/// <summary>
		/// Renders a CSS <i>class name</i> for the <b>remaining number of days</b> until expiration.
		/// </summary>
		/// <param name="days">The remaining number of days.</param>
		/// <returns>The CSS <i>class value</i>.</returns>
		public static string RemainingDaysToColor(double days) {
			if (days < 0)
				return "file-expired-color";

			if (days < LowRemainingDays)
				return "file-almost-expired-color";

			return "file-not-expiring-color";
		}

		/// <summary>
		/// Renders a CSS <i>class name</i> for the <b>remaining number of downloads</b>, considering a specific <see cref="Recipient"/>.
		/// </summary>
		/// <param name="expirationDetails">The expiration details.</param>
		/// <param name="file">The file.</param>
		/// <param name="recipient">The recipient.</param>
		public static string RemainingDownloadsToColor(this ExpirationDetails expirationDetails, File file, Recipient recipient) {
			return RemainingDownloadsToColor(expirationDetails.RemainingDownloads[file][recipient]);
		}

		/// <summary>
		/// Renders a CSS <i>class value</i> for the <b>remaining downloads</b> of a given <see cref="File"/>, considering standard authentication,
		/// that is, unrestricted downloads (i.e., <see cref="Download"/> mode = <see cref="DownloadAuthenticationMode.Standard"/>).
		/// </summary>
		/// <param name="expirationDetails">The expiration details.</param>
		/// <param name="file">The file.</param>
		public static string RemainingDownloadsToColor(this ExpirationDetails expirationDetails, File file) {
			return RemainingDownloadsToColor(expirationDetails.RemainingDownloadsUnauth[file]);
		}

		/// <summary>
		/// Renders a CSS <i>class name</i> for the <b>remaining number of downloads</b>.
		/// </summary>
		/// <param name="downloads">The remaining number of downloads.</param>
		/// <returns>The CSS <i>class value</i>.</returns>
		public static string RemainingDownloadsToColor(double downloads) {
			// The value is rounded first, so an estimate such as 0.004 is shown as expired,
			// matching what the two-decimal display would print.
			if (Round(downloads) <= 0)
				return "file-expired-color";

			if (downloads <= LowRemainingDownloads)
				return "file-almost-expired-color";

			return "file-not-expiring-color";
		}


		/// <summary>
		/// Uses the specified number of days to output a string indicating the length of time until the current date.
		/// <para>It outputs one of the following strings:</para>
		/// <para><i>x days</i></para>
		/// <para><i>x hours</i></para>
		/// <para><i>x minutes</i></para>
		/// </summary>
		/// <param name="days">The number of days to check.</param>
		/// <param name="localization">The localization.</param>
		/// <returns>
		/// The localized string with the remaining time until the current date.
		/// </returns>
		public static string PrintRemainingTime(double days, IExpirationLocalization localization) {
			int pluralAmount;
			// Anything over one day is rounded to whole days, e.g. 1.6 becomes "2 days", while
			// exactly 1.0 falls through to hours and prints as "24 hours".
			if (days > 1) {
				pluralAmount = (int)Math.Round(days);
				return (pluralAmount) + " " + localization.Day_s(pluralAmount);
			}
			var oneDayInHours = days*24;
			if (oneDayInHours > 1) {
				pluralAmount = (int)Math.Round(oneDayInHours);
				return (pluralAmount) + " " + localization.Hour_s(pluralAmount);
			}
			// Below one hour the value is shown in minutes; negative input gives negative minutes.
			var oneHourInMinutes = oneDayInHours*60;
			pluralAmount = (int) Math.Round(oneHourInMinutes);
			return (pluralAmount) + " " + localization.Minute_s(pluralAmount);
		}

		/// <summary>
		/// The format is fixed and culture-invariant in layout, and HasOnlyOneExpiration relies on
		/// it being precise to the second.
		/// </summary>
		private static readonly string DateFormat = "dd/MM/yy HH:mm:ss";

		private static string PrintDateTime(DateTime dateTime) {
			return dateTime.ToString(DateFormat);
		}

		/// <summary>
		/// Transforms a expiration status in a color.
		/// </summary>
		/// <param name="expirationStatus">The expiration status.</param>
		/// <returns>A CSS equivalent of the color.</returns>
		public static string ExpirationToColor(Types.ExpirationStatus expirationStatus) {
			switch (expirationStatus) {
				case Types.ExpirationStatus.Expired:
					return "background-color:#ff7070;";
				case Types.ExpirationStatus.AlmostExpired:
					return "background-color:#fff080;";
				default:
					return "";
			}
		}
	}
}
