using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Microsoft.Isam.Esent.Interop;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Agent;
using PRILEVEX.AgentCommunication.Schema;
using PRILEVEX.AgentStorage;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.AgentCommunication {
	partial class Program {
		private const string InstanceName = "PRILEVEX.Agent";

		/// <summary>
		/// The parser of the fork being processed on this thread, whose subject ChangeSubjectTo replaces.
		/// </summary>
		[ThreadStatic]
		private static IEmailMessageParser parser;

		private static void ChangeSubjectTo(string subject) {
			parser.AddSubjectTag(subject, true);
		}

		private static DataSessionManager OpenStorage(string dataPath) {
			MftContext.ForAgent.InitESENTInstance(InstanceName).Log();
			Directory.CreateDirectory(dataPath);
			var instance = new Instance(InstanceName);
			instance.Init();
			return new DataSessionManager(instance, Path.Combine(dataPath, "agent.edb"));
		}

		/// <summary>
		/// Each connection on the pipe carries one request (PipeStreamEx frames) and gets its answer on its own thread.
		/// </summary>
		private static void RunPipeServer(string pipeName, IDataSessionManager dataSessionManager) {
			MftContext.ForAgent.InitNamedPipe(pipeName).Log();
			while(true) {
				var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
				pipe.WaitForConnection();
				ThreadPool.QueueUserWorkItem(state => Answer(pipe, dataSessionManager));
			}
		}

		/// <summary>
		/// Replies with the processed request; a failed request gets no reply, which the client reads as null.
		/// </summary>
		private static void Answer(Stream pipe, IDataSessionManager dataSessionManager) {
			var start = DateTime.Now;
			using(pipe)
			using(var stream = new PipeStreamEx(pipe)) {
				try {
					var request = (IClientDataEmailProcessing)new BinaryFormatter().Deserialize(new MemoryStream(stream.Read()));
					using(var dataSession = dataSessionManager.GetSession()) {
						ProcessEmail(request, dataSession);
					}
					stream.Write(request.Serialize());
					MftContext.ForAgent.ClientRequestProcessed("" + request.Type, "" + (int)DateTime.Now.Subtract(start).TotalMilliseconds).Log();
				} catch(Exception e) {
					MftContext.ForAgent.ClientRequestProcessedFailed(e).Log();
				}
			}
		}

		/// <summary>
		/// Every recipient with a matching rule moves from the unmodified fork into the fork of its rule; each rule fork
		/// then has its attachments replaced by links.
		/// </summary>
		private static void ProcessEmail(IClientDataEmailProcessing request, IDataSession dataSession) {
			var unmodified = new EmailMessageFork(request.Forks, EmailMessageForkTypeEnum.NoModification, "", request.Recipients.Clone(), request.Content);
			using(var unmodifiedParser = unmodified.GetParser(request.Origin)) {
				foreach(var recipient in request.Recipients) {
					var rule = Rule.GetFirstMatchingRule(request.Sender, recipient, unmodifiedParser, dataSession);
					if(rule != null) {
						unmodified.Fork(rule.Guid, recipient, EmailMessageForkTypeEnum.Rule).Rule = rule;
					}
				}
			}
			if(unmodified.Recipients.Count == 0) {
				request.Forks.Delete(unmodified);
			}
			foreach(var fork in request.Forks.Where(fork => fork.Type == EmailMessageForkTypeEnum.Rule).ToList()) {
				ProcessFork(fork, request, dataSession);
				request.Result = RuleProcessorResultEnum.ProcessForks;
			}
		}

		/// <summary>
		/// The flow of MessageTest on one rule fork: the message and its files are stored, the attachments leave the
		/// fork and the link list goes on top of its bodies. A fork without attachments of the rule's type stays as it is.
		/// </summary>
		private static void ProcessFork(IEmailMessageFork fork, IClientDataEmailProcessing request, IDataSession dataSession) {
			var rule = (Rule)fork.Rule;
			MessageData message = null;
			using(parser = fork.GetParser(request.Origin)) {
				var attachments = parser.Attachments.Where(a => a.IsInline ? !a.IsEmbedded && rule.AttachmentType.IncludesInline() : rule.AttachmentType.IncludesStandard()).ToList();
				if(attachments.Count == 0) return;
				try {
					try {
						message = MessageData.Create(parser.Subejct, request.Sender.Address, fork.Recipients.Select(r => r.Address).ToList(), parser.PlainTextBody, rule, dataSession);
						foreach(var attachment in attachments) {
							message.AttachFile(attachment.DisplayName, attachment.Content);
							parser.RemoveAttachment(attachment);
						}
						if(message.IsSubjectChanged) {
							ChangeSubjectTo(message.RenderSubject());
						}
						parser.AddHtmlTemplate(message.RenderFileList(EmailBodyTypeEnum.Html), TemplatePositionEnum.Prepend);
						parser.AddPlainTextTemplate(message.RenderFileList(EmailBodyTypeEnum.Plain), TemplatePositionEnum.Prepend);
						parser.UpdateForkContent();
					} catch(Exception e) {
						MftContext.ForAgent.GenericContext("Replacing the attachments failed", e).Log(Severity.Error);
						if(message != null) {
							message.DeleteWithFilesAndContent();
						}
					}
				} finally {
					if(message != null) {
						message.MarkAsReady();
					}
				}
			}
		}
	}
}
