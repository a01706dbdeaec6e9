using System;
using System.Collections.Generic;
using System.IO;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Version-specific reader and editor for a fork's content. UpdateForkContent writes the edits
    /// back to the fork.
    /// </summary>
    public interface IEmailMessageParser:IDisposable
    {
        IEmailMessageFork Fork { get; }

        void UpdateForkContent();

        IEmailAddress From { get; }
        IRecipientList To { get; }
        IRecipientList Cc { get; }
        IRecipientList ReplyTo { get; }
        DateTime DateSent { get; }
        string Subejct { get; }
        int EmailBodyFormat { get; }
        string HtmlBody { get; }
        string RtfBody { get; }
        string PlainTextBody { get; }
        IEnumerable<IEmailAttachment> Attachments { get; }

        void AddAttachment(string contentType, string name, Stream stm);
        void RemoveAttachment(IEmailAttachment attachment);

        /// <summary>
        /// Edits return Success, SuccessSkipped or Failure instead of throwing.
        /// </summary>
        RuleActionResultEnum AddSubjectTag(string tag, bool replaceSubject);

        RuleActionResultEnum ReplacePlainTextBody(string newBody);
        RuleActionResultEnum AddPlainTextTemplate(string template, TemplatePositionEnum position);

        RuleActionResultEnum ReplaceHtmlTextBody(string newBody);
        RuleActionResultEnum AddHtmlTemplate(string template, TemplatePositionEnum position);
        RuleActionResultEnum ReplaceHtmlTextBodyContentId(string oldContentId, string newContentId);

        RuleActionResultEnum ReplaceRtfTextBody(string newBody);
        RuleActionResultEnum AddRtfTemplate(string template, TemplatePositionEnum position);

        int Priority { get; }
        int Sensitivity { get; }
    }
}
