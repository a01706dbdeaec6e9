/*
 * Represents one outgoing mail whose attachments are moved into the store and replaced by links.
 * Create inserts the message at once so its Guid exists for AttachFile, which stores each file as
 * metadata plus encrypted content keyed to that Guid. RenderFileList reads the file metadata back
 * from the store and builds the link text for the mail body. MarkAsReady flags the record and
 * tells the server that new files are waiting. The delete methods remove the message with its
 * metadata, and optionally with the content records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using ObdeRen.Formatting;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Agent;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.AgentCommunication.Schema
{
	[Serializable]
	public class MessageData : Schema<MessageData>
	{
		/// <summary>
		/// This list is not serialized, so it is null on a message read back from the store; only
		/// the full constructor creates it, and GetFileMetas reads from the store instead.
		/// </summary>
		[NonSerialized]
		private List<FileAttachment> attachments;
		public List<FileAttachment> Attachments
		{
			get { return attachments; }
			set { attachments = value; }
		}
		public bool IsReadyForServerProcessing { get; set; }

		private string subject;
		public string Subject
		{
			get { return subject; }
			// Null becomes empty so IsSubjectChanged can always call Trim.
			set { subject = value ?? string.Empty; }
		}

		public string Body;

		public string Sender { get; set; }
		public List<string> Recipient = new List<string>();
		public string AppliedRuleName = string.Empty;
		public DownloadAuthenticationMode AuthenticationMode;
		public int AttachmentProcessing;
		public bool IsFailNotificationEnabled;
		public bool IsSuccessNotificationEnabled;
		public DownloadNotice DownloadNotificationMode;
		public double ExpirationDays;
		public int MaxDownloadsPerRecipient;

		public MessageData() { }

		public MessageData(string subject, string sender, List<string> recipientList, string body, Rule rule, IDataSession dataSession)
		{
			Subject = subject;
			Sender = sender;
			Recipient = recipientList;
			Body = body;
			InheritRuleSettings(rule);
			this.dataSession = dataSession;
			Attachments = new List<FileAttachment>();
		}

		private void InheritRuleSettings(Rule rule)
		{
			// Without a rule the settings keep their defaults: zero numbers, false flags and an
			// empty rule name.
			if(rule==null) return;

			ExpirationDays = rule.ExpirationDays;
			MaxDownloadsPerRecipient = rule.MaxDownloadsPerRecipient;
			AuthenticationMode = rule.AuthenticationMode;
			AttachmentProcessing = rule.AttachmentProcessing;
			IsFailNotificationEnabled = rule.IsFailNotificationEnabled;
			IsSuccessNotificationEnabled = rule.IsSuccessNotificationEnabled;
			DownloadNotificationMode = rule.DownloadNotificationMode;
			AppliedRuleName = rule.Name;
		}

		public static MessageData Create(string subject, string sender, List<string> recipientList, string body, Rule rule, IDataSession dataSession)
		{
			var message = new MessageData(subject, sender, recipientList, body, rule, dataSession);
			message.Insert();
			return message;
		}

		public FileMetaData AttachFile(string filename, byte[] content)
		{
			var fileAttachment = FileAttachment.CreateFileAttachment(filename, content, Guid, dataSession);
			fileAttachment.Insert();
			Attachments.Add(fileAttachment);
			return fileAttachment.Meta;
		}

		public void DeleteWithFileMetas()
		{
			// Content records stay in the store here; DeleteWithFilesAndContent below removes them
			// too.
			GetFileMetas().ForEach(fileMetaData => fileMetaData.Delete());
			Delete();
		}

		public void DeleteWithFilesAndContent()
		{
			GetFileMetas().ForEach(fileMetaData => fileMetaData.DeleteWithContent());
			Delete();
		}

		private const string FileListSeparatorHtml = "<br />";
		private const string FileListSeparatorPlain = "\n";

		public virtual List<FileMetaData> GetFileMetas()
		{
			return FileMetaData.GetByFk(Guid, dataSession);
		}

		public string RenderSubject()
		{
			return Subject;
		}

		public string RenderFileList(EmailBodyTypeEnum bodyType)
		{
			Context.Trace("Rendering file list "+bodyType);
			var sb = new StringBuilder();
			
			sb.Append("To ensure secure and instant delivery, Policy Patrol MFT has replaced the original attachment(s) with the following link(s):");
			// Html and Rtf get "<br/>" around the list and every other type gets a newline.
			// Between entries only Html uses "<br />", so Rtf entries are split by newlines. With
			// two Html files the text is: intro, <br/>, link one, <br />, link two, <br/>, then
			// "Original message:<br/><br/>".
			string separator;
			switch(bodyType)
			{
				case EmailBodyTypeEnum.Html:
				case EmailBodyTypeEnum.Rtf:
					separator = "<br/>";
					break;
				default:
					separator = FileListSeparatorPlain;
					break;
			}
			sb.Append(separator);
			
			var fileMetas = GetFileMetas();
			Context.Trace("Iterating through " + fileMetas.Count + " files");
			for(int i = 0; i < fileMetas.Count; i++)
			{
				var fileAttachment = fileMetas[i];
				// Only the Html branch encodes the file name and wraps the address in a link; the
				// plain line is name, size, then address.
				if(bodyType == EmailBodyTypeEnum.Html)
				{
					sb.Append(@"<a href=""" + Path.Combine(GetFileAccessAddress(), fileAttachment.Guid) + @""">" + HttpUtility.HtmlEncode(fileAttachment.FileName) + @"</a> (" + FileSize.ToNiceSize(fileAttachment.FileSize) + @")");
				}
				else
				{
					sb.Append(fileAttachment.FileName + " (" + FileSize.ToNiceSize(fileAttachment.FileSize) + ") " + Path.Combine(GetFileAccessAddress(), fileAttachment.Guid));
				}
				
				if(i < fileMetas.Count - 1)
				{
					sb.Append(bodyType == EmailBodyTypeEnum.Html ? FileListSeparatorHtml : FileListSeparatorPlain);
				}
			}
			sb.Append(separator);

			sb.Append("Original message:" + separator + separator);
			var itemStr = sb.ToString();
			// Newlines and tabs are escaped so the logged text stays on one line.
			MftContext.ForAgent.RenderFileList(Subject, itemStr.Replace("\n", "\\n").Replace("\t", "\\t")).Log();
			return itemStr;
		}

		protected virtual string GetFileAccessAddress()
		{
			return SecurityEntries.FileAccessAddress.GetValue(dataSession);
		}

		public bool IsSubjectChanged
		{
			// RenderSubject returns Subject as it is, so both sides match and the result is false
			// for any subject.
			get { return !Subject.Trim().Equals(RenderSubject().Trim());  }
		}
		
		public bool IsWholeBodyAlteration
		{
			get
			{
				// Always false, so MessageTest renders the file list rather than the body.
				return false;
			}
		}

		public string RenderBody(string originalHtmlBody, EmailBodyTypeEnum emailBodyTypeEnum)
		{
			MftContext.ForAgent.GenericContext("PRILEVEX.AgentCommunication.Schema.MessageData.RenderBody() not implemented").Log(Severity.Critical);
			throw new NotImplementedException();
		}

		public void MarkAsReady()
		{
			// The flag is persisted before the server is contacted, so the message stays marked
			// ready even when the notification fails.
			IsReadyForServerProcessing = true;
			Update();
			try
			{
				MftContext.ForAgent.GenericContext("Sending file ready notification to server").Log();
				var channel = new UploadManagerContractClient(SecurityEntries.ServerAddress.GetValue(dataSession) + "/ep3");

				// The new-files call is made only when IsAlive answers true. Any exception from
				// either call is logged and swallowed, so MarkAsReady does not throw on network
				// failures.
				if(channel.IsAlive((string)SecurityEntries.Company.GetRecord(dataSession)))
				{
					channel.IHazNewFiles(
						SecurityEntries.Company.GetValue(dataSession),
						SecurityEntries.AgentKey.GetValue(dataSession),
						SecurityEntries.ServerKey.GetValue(dataSession)
						);
				}
				else
				{
					MftContext.ForAgent.GenericContext("Failed to notify server because it is not alive").Log(Severity.Warning);
				}
			}
			catch(Exception)
			{
				MftContext.ForAgent.GenericContext("Failed to contact server").Log(Severity.Error);
			}
		}
	}
}
