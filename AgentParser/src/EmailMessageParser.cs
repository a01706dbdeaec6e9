using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using PRILEVEX.Agent;

namespace PRILEVEX.AgentParser
{
    /// <summary>
    /// Reads the fork's MIME content; the edits change the parsed message and UpdateForkContent writes it back to the
    /// fork. EmailMessageParserLoader creates it by name with the fork as the only constructor argument.
    /// </summary>
    public class EmailMessageParser : IEmailMessageParser
    {
        private readonly IEmailMessageFork _fork;
        private readonly MimeMessage _message;

        public EmailMessageParser(IEmailMessageFork fork)
        {
            _fork = fork;
            _message = MimeMessage.Load(new MemoryStream(fork.Content));
        }

        public IEmailMessageFork Fork { get { return _fork; } }

        public void UpdateForkContent()
        {
            using (var stream = new MemoryStream())
            {
                _message.WriteTo(stream);
                _fork.Content = stream.ToArray();
            }
        }

        public IEmailAddress From
        {
            get { return _message.From.Mailboxes.Select(m => new EmailAddress(m.Name, m.Address)).FirstOrDefault(); }
        }

        public IRecipientList To { get { return Recipients(_message.To); } }
        public IRecipientList Cc { get { return Recipients(_message.Cc); } }
        public IRecipientList ReplyTo { get { return Recipients(_message.ReplyTo); } }
        public DateTime DateSent { get { return _message.Date.LocalDateTime; } }
        public string Subejct { get { return _message.Subject; } }

        public int EmailBodyFormat
        {
            get { return (int)(HtmlBody != null ? EmailBodyTypeEnum.Html : RtfBody != null ? EmailBodyTypeEnum.Rtf : EmailBodyTypeEnum.Plain); }
        }

        public string HtmlBody { get { return Body(p => p.IsHtml)?.Text; } }
        public string RtfBody { get { return Body(p => p.IsRichText)?.Text; } }
        public string PlainTextBody { get { return Body(p => p.IsPlain)?.Text; } }

        /// <summary>
        /// Every leaf part but the text bodies; an attached message counts as one attachment.
        /// </summary>
        public IEnumerable<IEmailAttachment> Attachments
        {
            get
            {
                var attachments = new List<IEmailAttachment>();
                Collect(_message.Body, null, attachments);
                return attachments;
            }
        }

        public void AddAttachment(string contentType, string name, Stream stm)
        {
            var content = new MemoryStream();
            stm.CopyTo(content);
            content.Position = 0;
            var mixed = _message.Body as Multipart;
            if (mixed == null || mixed.ContentType.MediaSubtype != "mixed")
            {
                mixed = new Multipart("mixed") { _message.Body };
                _message.Body = mixed;
            }
            mixed.Add(new MimePart(ContentType.Parse(contentType))
            {
                Content = new MimeContent(content),
                ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                ContentTransferEncoding = ContentEncoding.Base64,
                FileName = name
            });
        }

        public void RemoveAttachment(IEmailAttachment attachment)
        {
            var a = (EmailAttachment)attachment;
            if (a.Parent != null)
                a.Parent.Remove(a.Entity);
            else
                _message.Body = new TextPart("plain") { Text = "" };
        }

        public RuleActionResultEnum AddSubjectTag(string tag, bool replaceSubject)
        {
            _message.Subject = replaceSubject ? tag : tag + " " + _message.Subject;
            return RuleActionResultEnum.Success;
        }

        public RuleActionResultEnum ReplacePlainTextBody(string newBody) { return Edit(p => p.IsPlain, text => newBody); }
        public RuleActionResultEnum ReplaceHtmlTextBody(string newBody) { return Edit(p => p.IsHtml, text => newBody); }
        public RuleActionResultEnum ReplaceRtfTextBody(string newBody) { return Edit(p => p.IsRichText, text => newBody); }

        public RuleActionResultEnum AddPlainTextTemplate(string template, TemplatePositionEnum position)
        {
            return AddTemplate(p => p.IsPlain, "text/plain", template, position, text => 0, text => text.Length);
        }

        /// <summary>
        /// The template goes inside the BODY element.
        /// </summary>
        public RuleActionResultEnum AddHtmlTemplate(string template, TemplatePositionEnum position)
        {
            return AddTemplate(p => p.IsHtml, "text/html", template, position,
                text => new HtmlBodyProperties(text).BodyStart, text => new HtmlBodyProperties(text).BodyEnd);
        }

        /// <summary>
        /// Prepended after the first \pard (else after the header), appended before the closing brace.
        /// </summary>
        public RuleActionResultEnum AddRtfTemplate(string template, TemplatePositionEnum position)
        {
            return AddTemplate(p => p.IsRichText, "text/rtf", template, position,
                text => text.Contains("\\pard ") ? text.IndexOf("\\pard ") + 6 : Math.Max(text.IndexOf(' '), 0), text => Math.Max(text.LastIndexOf('}'), 0));
        }

        public RuleActionResultEnum ReplaceHtmlTextBodyContentId(string oldContentId, string newContentId)
        {
            var html = HtmlBody;
            if (html == null || !html.Contains("cid:" + oldContentId)) return RuleActionResultEnum.SuccessSkipped;
            return ReplaceHtmlTextBody(html.Replace("cid:" + oldContentId, "cid:" + newContentId));
        }

        /// <summary>
        /// 0 Normal, 1 High, 2 Low, from the Importance, X-Priority or Priority header.
        /// </summary>
        public int Priority
        {
            get
            {
                if (_message.Importance == MessageImportance.High || _message.XPriority < XMessagePriority.Normal || _message.Priority == MessagePriority.Urgent) return 1;
                if (_message.Importance == MessageImportance.Low || _message.XPriority > XMessagePriority.Normal || _message.Priority == MessagePriority.NonUrgent) return 2;
                return 0;
            }
        }

        /// <summary>
        /// 0 Normal, 1 Personal, 2 Private, 3 Confidential, from the Sensitivity header (RFC 2156).
        /// </summary>
        public int Sensitivity
        {
            get { return Array.IndexOf(new[] { "personal", "private", "company-confidential" }, (_message.Headers[HeaderId.Sensitivity] ?? "").Trim().ToLowerInvariant()) + 1; }
        }

        public void Dispose()
        {
            _message.Dispose();
        }

        private static IRecipientList Recipients(InternetAddressList addresses)
        {
            var list = new RecipientList();
            list.AddRange(addresses.Mailboxes.Select(m => (IEmailAddress)new EmailAddress(m.Name, m.Address)));
            return list;
        }

        private TextPart Body(Func<TextPart, bool> type)
        {
            return _message.BodyParts.OfType<TextPart>().FirstOrDefault(p => type(p) && !p.IsAttachment);
        }

        private void Collect(MimeEntity entity, Multipart parent, List<IEmailAttachment> attachments)
        {
            var multipart = entity as Multipart;
            if (multipart != null)
            {
                foreach (var child in multipart) Collect(child, multipart, attachments);
            }
            else if (entity != null && (!(entity is TextPart) || entity.IsAttachment || entity.ContentDisposition?.FileName != null))
            {
                var html = HtmlBody;
                attachments.Add(new EmailAttachment(entity, parent, entity.ContentId != null && html != null && html.Contains("cid:" + entity.ContentId)));
            }
        }

        private RuleActionResultEnum Edit(Func<TextPart, bool> type, Func<string, string> change)
        {
            try
            {
                var part = Body(type);
                if (part == null) return RuleActionResultEnum.SuccessSkipped;
                part.SetText(Encoding.UTF8, change(part.Text));
                return RuleActionResultEnum.Success;
            }
            catch (Exception)
            {
                return RuleActionResultEnum.Failure;
            }
        }

        private RuleActionResultEnum AddTemplate(Func<TextPart, bool> type, string contentType, string template, TemplatePositionEnum position,
            Func<string, int> start, Func<string, int> end)
        {
            if (position == TemplatePositionEnum.Attach)
            {
                AddAttachment(contentType + "; charset=utf-8", "template" + (contentType == "text/plain" ? ".txt" : "." + contentType.Substring(5)), new MemoryStream(Encoding.UTF8.GetBytes(template)));
                return RuleActionResultEnum.Success;
            }
            return Edit(type, text => text.Insert(position == TemplatePositionEnum.Prepend ? start(text) : end(text), template));
        }
    }
}
