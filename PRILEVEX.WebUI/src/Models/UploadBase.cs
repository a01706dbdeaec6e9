/*
 * Backs an upload form: it holds sender, recipients, subject, expiry and download limits under
 * data-annotation validation, and maps them to and from a stored FilesTransfer. LoadFrom fills the
 * model from a transfer. Submit sends a user action to discard, save or send, and each of these
 * loads the transfer by id through Provider. Provider reads through Context, so Context must be
 * set, normally by the ContextData constructor, before Submit runs. Subclasses expose the
 * protected message field through their own Message property, each with its own validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Localization;
using PRILEVEX.Logging;
using PRILEVEX.UiDataViews;
using PRILEVEX.Util;
using PRILEVEX.WebUI.Helpers;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.FileSystem;
using ObdeRen.Util;
using MftContext = PRILEVEX.Logging.MftContext;
using File = PRILEVEX.DataLayer.Schema.File;

namespace PRILEVEX.WebUI.Models
{
	/// <summary>
	/// We may want to merge the WebUI and Widget versions of the model back into one model and validate depending on the context
	/// </summary>
	public class UploadBase : SenderRecipientBase
	{
		public ContextData Context { get; set; }


		public DataLayerProviderForUi Provider
		{
			get { return Context.Provider; }
		}

		/// <summary>
		/// Read only by ValidateMessage, where it decides whether a blank message fails.
		/// </summary>
		private bool IsWidget { get; set; }

		public long Id;

		/// <summary>
		/// Internally stored message The public Message property has a difference implementation
		/// when the model is used for the widget or the wui
		/// </summary>
		protected string message;

		/// <summary>
		/// Chains to the parameterless constructor first, so the default expiry and download limit
		/// are already in place when Context is assigned.
		/// </summary>
		public UploadBase(ContextData context) : this()
		{
			Context = context;
		}

		/// <summary>
		/// Maps file Guid to file name. LoadFrom and CopyTo add only Guids not already present, so
		/// repeated calls never hit a duplicate key, and existing entries are never removed.
		/// </summary>
		public IDictionary<string, string> Files = new SortedList<string, string>();
		
		/// <summary>
		/// ExpireAfter is copied to DraftExpirationDays, so a new upload defaults to 3 days and 10
		/// downloads per recipient.
		/// </summary>
		public UploadBase()
		{
			// set some standard options as default
			ExpireAfter = 3;
			MaxDownloadsPerRecipient = 10;
		}

		/// <summary>
		/// Overridden only to attach validation: the field is required, holds up to 4000
		/// characters, and every listed address must pass ValidateRecipient.
		/// </summary>
		[Required(ErrorMessage = "[RecipientRequired]")]
		[StringLength(4000, ErrorMessage = "[RecipientTooLong]")]
		[CustomValidation(typeof(UploadBase), "ValidateRecipient")]
		public override string To
		{
			get { return base.To; }
			set { base.To = value; }
		}

		public Widget Widget { get; set; }

		[Required(ErrorMessage="[NameRequired]")]
		[StringLength(200, ErrorMessage = "[NameTooLong]")]
		public string FromName { get; set; }

		[Required(ErrorMessage = "[EmailAddressRequired]")]
		[CustomValidation(typeof(UploadBase), "ValidateSender")]
		public override string From
		{
			get { return base.From; }
			set { base.From = value; }
		}

		[Required(ErrorMessage = "[SubjectRequired]")]
		[StringLength(1000, ErrorMessage = "[SubjectTooLong]")]
		public string Subject { get; set; }

		[DefaultValue(DownloadAuthenticationMode.Password)]
		public DownloadAuthenticationMode AuthenticationMode { get; set; }

		/// <summary>
		/// The lower bound 1E-20 rejects zero and negative values but still allows fractional
		/// expiry such as 0.5.
		/// </summary>
		[Required(ErrorMessage = "[ExpirationRequired]")]
		[Range(1E-20, 100000, ErrorMessage = "[InvalidExpiration]")]
		[DataType("double", ErrorMessage = "[InvalidExpiration]")]
		[DisplayName("[ExpireAfterSimple]")]
		public double ExpireAfter { get; set; }

		/// <summary>
		/// The pattern allows only a positive integer, optionally with leading zeros, so together
		/// with Range the accepted values are 1 to 100000; 0 and -1 both fail.
		/// </summary>
		[Required(ErrorMessage = "[MaxLimitRequired]")]
		[Range(0, 100000, ErrorMessage = "[InvalidMaxDownloads]")]
		[RegularExpression(@"^\s*0*[1-9][0-9]*\s*$", ErrorMessage = "[InvalidMaxDownloads]")]
		[DataType("int", ErrorMessage = "[InvalidMaxDownloads]")]
		[DisplayName("[MaxDownloads]:")]
		public int MaxDownloadsPerRecipient { get; set; }

		[DisplayName("[SendDownloadNotice]:")]
		public DownloadNotice DownloadNotice { get; set; }

		[DisplayName("[SuccessNotificationOption]")]
		public bool UploadSuccess { get; set; }

		[DisplayName("[FailNotificationOption]")]
		public bool UploadFailure { get; set; }

		public static ValidationResult ValidateRecipient(object value, ValidationContext context)
		{
			return ValidateEmail(value, "{Recipient}");
		}

		public static ValidationResult ValidateSender(object value, ValidationContext context)
		{
			return ValidateEmail(value, "{Sender}");
		}

		/// <summary>
		/// Splits the value with SplitRecipients and tests each entry on its own. An entry may be a
		/// bare address, or an address in angle brackets, optionally preceded by a quoted display
		/// name. The first entry that fails returns an error that names it, with the destination
		/// label between placeholder tokens. For example, "x@host" fails because it lacks a dot and
		/// a 2 to 6 letter suffix. Success is returned only when every entry matches.
		/// </summary>
		public static ValidationResult ValidateEmail(object value, string emailDestination)
		{
			var emails = SplitRecipients((string) value);

			foreach (var email in emails)
			{
				var extractedEmail = RegexHelper.MatchFirst(@"^(?:(?:""[^""]*""\s*)?\s*(?:(?<email>[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,6})|<(?<email>[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,6})>))$", email);

				if (extractedEmail == null)
					return
						new ValidationResult(email + " {IsAnInvalid} " + emailDestination + " {Address}");
			}

			return ValidationResult.Success;
		}

		/// <summary>
		/// Only when uploading a file through the widget is the Message required
		/// when uploading a file from the web the optional message is defined in the subject line
		/// </summary>
		public static ValidationResult ValidateMessage(object value, ValidationContext context)
		{
			// A blank or whitespace message fails only for widget uploads; in every other case
			// this returns success.
			var message = (string) value;

			if (string.IsNullOrWhiteSpace(message))
			{
				var upload = (UploadBase) context.ObjectInstance;

				if (upload.IsWidget)
					return new ValidationResult("{MessageRequired}");
			}

			return ValidationResult.Success;
		}

		/// <summary>
		/// Copies the draft fields from the stored transfer. Any YesNoByte value other than No
		/// becomes true.
		/// </summary>
		internal void LoadFrom(FilesTransfer filesTransfer)
		{
			Id = filesTransfer.Id;
			Subject = filesTransfer.Subject;
			message = filesTransfer.Body;
			To = filesTransfer.DraftTo;
			AuthenticationMode = filesTransfer.DownloadAuthenticationMode;
			DownloadNotice = filesTransfer.DownloadNotice;
			UploadSuccess = filesTransfer.UploadSuccess != YesNoByte.No;
			UploadFailure = filesTransfer.UploadFailure != YesNoByte.No;
			ExpireAfter = filesTransfer.DraftExpirationDays;
			MaxDownloadsPerRecipient = filesTransfer.DraftMaxDownloads;

			filesTransfer.GetAllFiles().ForEach(file =>
				{
					if (!Files.ContainsKey(file.Guid))
						Files.Add(file.Guid, file.FileName);
				});
		}

		/// <summary>
		/// Writes the model onto the transfer but does not persist it; SaveTransfer and
		/// UploadCommon do that afterwards. Like LoadFrom, it also merges the transfer's files into
		/// Files.
		/// </summary>
		internal void CopyTo(FilesTransfer filesTransfer)
		{
			filesTransfer.Subject = Subject;
			filesTransfer.Body = message;
			filesTransfer.DraftTo = To;
			filesTransfer.DownloadAuthenticationMode = AuthenticationMode;
			filesTransfer.DownloadNotice = DownloadNotice;
			filesTransfer.UploadSuccess = UploadSuccess ? YesNoByte.Yes : YesNoByte.No;
			filesTransfer.UploadFailure = UploadFailure ? YesNoByte.Yes : YesNoByte.No;
			filesTransfer.DraftExpirationDays = ExpireAfter;
			filesTransfer.DraftMaxDownloads = MaxDownloadsPerRecipient;

			filesTransfer.GetAllFiles().ForEach(file =>
			{
				if (!Files.ContainsKey(file.Guid))
					Files.Add(file.Guid, file.FileName);
			});
		}

		/// <summary>
		/// Maps the three known values to localization keys; any other value falls back to its enum
		/// name.
		/// </summary>
		public static string NiceDownloadString(DownloadNotice downloadNotice)
		{
			switch (downloadNotice)
			{
				case DownloadNotice.None:
					return "[DownloadNoticeNone]";
				case DownloadNotice.EveryDownload:
					return "[DownloadNoticeEveryDownload]";
				case DownloadNotice.FirstDownload:
					return "[DownloadNoticeFirstDownload]";
				default:
					return downloadNotice.ToString();
			}
		}

		public void Submit(long id, UserAction userAction)
		{
			switch (userAction)
			{
				case UserAction.Discard:
					DiscardTransfer(id);
					break;
				case UserAction.Save:
					SaveTransfer(id);
					break;
				case UserAction.Send:
					SendTransfer(id);
					break;
				default:
					// Any action other than Discard, Save or Send throws instead of being ignored.
					throw MftContext.ForWebUi.GenericContext("Unknown").ToException();
			}
		}

		/// <summary>
		/// Each file is deleted from disk before its record. The first disk failure throws, which
		/// leaves the transfer and any unprocessed files in place, while records of files already
		/// handled are gone. The transfer itself is deleted only after every file is removed.
		/// </summary>
		internal void DiscardTransfer(long id)
		{
			var filesTransfer = Provider.FilesTransferProvider.GetById( id);
			
			foreach (var file in filesTransfer.GetAllFiles())
			{
				if (FileIO.TryDelete(file.GetFullSourcePath()))
					file.Delete();
				else
				{
					throw MftContext.ForWebUi.FailedToDeleteFile(
						file.FileName, file.FilesTransferId.ToString()).ToWebUiException();
				}
			}

			filesTransfer.Delete();
		}

		private void SaveTransfer(long id)
		{
			var filesTransfer = Provider.FilesTransferProvider.GetById(id);
			CopyTo(filesTransfer);
			// Saving sets the transfer's availability to Normal before Update persists it.
			filesTransfer.AvailabilityState = AvailabilityState.Normal;
			filesTransfer.Update();
		}

		private void SendTransfer(long id)
		{
			var filesTransfer = Provider.FilesTransferProvider.GetById( id);

			// log upload
			ObdeRen.LoggingAndExceptions.Context.ObjectDump(this);

			// Hands the model, the loaded transfer and the context's domain, company and current
			// user to the shared send routine.
			UploadCommon.SendTransfer(this, filesTransfer, Provider, Context.Domain, Context.Company, true, Context.CurrentUser);
		}
	}
}
