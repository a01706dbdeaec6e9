using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;
using Microsoft.Samples.GZipEncoder;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Agent;
using PRILEVEX.AgentCommunication.Schema;
using PRILEVEX.AgentCommunication.WCF;
using PRILEVEX.AgentStorage;
using PRILEVEX.Logging;
using PRILEVEX.Util;

namespace PRILEVEX.AgentCommunication {
	partial class Program {
		/// <summary>
		/// The agent service: its store under the data path (registry AgentDataPath, else appSetting agentDataPath), the
		/// WCF service for the server, then the named pipe that answers the mail server's requests until the process ends.
		/// </summary>
		static void Main(string[] args) {
			try {
				MftContext.ForAgent.StartingAgentService().Log();
				var dataPath = RegistrySettings.GetSetting(RegistrySettingEnum.AgentDataPath, ConfigurationManager.AppSettings["agentDataPath"]);
				if(string.IsNullOrEmpty(dataPath)) {
					MftContext.ForAgent.AgentESENTDataPathNotSet().Log();
					return;
				}
				var dataSessionManager = OpenStorage(dataPath);
				WcfManager.StartWcfService(dataSessionManager);
				RunPipeServer(ConfigurationManager.AppSettings["pipeName"], dataSessionManager);
			} catch(Exception e) {
				MftContext.ForAgent.StartingAgentServiceFailed(e).Log();
			}
		}

		private static void SerializationTest() {
		}

		/// <summary>
		/// Walks the outgoing message flow: store the message, attach files, then render the
		/// subject and the link list.
		/// </summary>
		private static void MessageTest() {
			var subject = "";
			var sender = "";
			var recipient = "";
			var bodyStr = "";
			var fileName1 = "";
			var content1 = new byte[0];
			var fileName2 = "";
			var content2 = new byte[0];
			var htmlFileList = "";
			var plainFileList = "";
			var htmlBody = "";
			var plainBody = "";
			var originalBody = "";
			MessageData message = null;

			try {
				try {
					message = MessageData.Create(subject, sender, new List<string> {recipient}, bodyStr, null, null);
					message.AttachFile(fileName1, content1);
					message.AttachFile(fileName2, content2);

					if(message.IsSubjectChanged) {
						ChangeSubjectTo(message.RenderSubject());
					}

					// IsWholeBodyAlteration always returns false, so only the file list branch
					// runs here.
					if(message.IsWholeBodyAlteration) {
						htmlBody = message.RenderBody(originalBody, EmailBodyTypeEnum.Html);
						plainBody = message.RenderBody(originalBody, EmailBodyTypeEnum.Plain);
					} else {
						htmlFileList = message.RenderFileList(EmailBodyTypeEnum.Html);
						plainFileList = message.RenderFileList(EmailBodyTypeEnum.Plain);
					}
				} catch(Exception) {
					// On any failure, the message is deleted together with its file metadata and
					// content rows.
					if(message != null) {
						message.DeleteWithFilesAndContent();
						message = null;
					}
				}
			} finally {
				// This runs after the catch as well, but a deleted message is cleared there, so
				// MarkAsReady follows only the success path.
				if(message != null) {
					message.MarkAsReady();
				}
			}
		}
	}
}
