using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using PRILEVEX.Agent;
using PRILEVEX.Conditions;
using PRILEVEX.Conditions.Types;
using Xunit;

namespace PRILEVEX.Tests
{
    public class ConditionsTests
    {
        class Attachment : IEmailAttachment
        {
            public Attachment(int size, bool inline = false) { Content = new byte[size]; IsInline = inline; }
            public string ContentType => "application/octet-stream";
            public string DisplayName => "a";
            public string ShortName => "a";
            public bool IsInline { get; }
            public bool IsEmbedded => false;
            public bool IsEmailMessage => false;
            public byte[] Content { get; }
            public string ContentId => null;
        }

        internal class Message : IEmailMessageParser
        {
            public int Priority { get; set; }
            public int Sensitivity { get; set; }
            public IEnumerable<IEmailAttachment> Attachments { get; set; } = new IEmailAttachment[0];
            public IEmailMessageFork Fork => null;
            public IEmailAddress From => null;
            public IRecipientList To => null;
            public IRecipientList Cc => null;
            public IRecipientList ReplyTo => null;
            public DateTime DateSent => DateTime.Now;
            public string Subejct => "";
            public int EmailBodyFormat => 0;
            public string HtmlBody => "";
            public string RtfBody => "";
            public string PlainTextBody => "";
            public void UpdateForkContent() { }
            public void AddAttachment(string contentType, string name, Stream stm) { }
            public void RemoveAttachment(IEmailAttachment attachment) { }
            public RuleActionResultEnum AddSubjectTag(string tag, bool replaceSubject) => throw new NotSupportedException();
            public RuleActionResultEnum ReplacePlainTextBody(string newBody) => throw new NotSupportedException();
            public RuleActionResultEnum AddPlainTextTemplate(string template, TemplatePositionEnum position) => throw new NotSupportedException();
            public RuleActionResultEnum ReplaceHtmlTextBody(string newBody) => throw new NotSupportedException();
            public RuleActionResultEnum AddHtmlTemplate(string template, TemplatePositionEnum position) => throw new NotSupportedException();
            public RuleActionResultEnum ReplaceHtmlTextBodyContentId(string oldContentId, string newContentId) => throw new NotSupportedException();
            public RuleActionResultEnum ReplaceRtfTextBody(string newBody) => throw new NotSupportedException();
            public RuleActionResultEnum AddRtfTemplate(string template, TemplatePositionEnum position) => throw new NotSupportedException();
            public void Dispose() { }
        }

        static ConditionBase RoundTrip(ConditionBase condition)
        {
            var copy = ConditionBase.Deserialize(condition.SerializeToString());
            Assert.IsType(condition.GetType(), copy);
            return copy;
        }

        [Fact]
        public void PriorityMatchesCheckedFlagsAfterRoundTrip()
        {
            var condition = new PriorityCondition();
            Assert.True(condition.Update(new NameValueCollection { { "value", "High,Low" } }));
            var copy = (PriorityCondition)RoundTrip(condition);

            Assert.Equal(Priority.High | Priority.Low, copy.Priority);
            Assert.True(copy.IsMatch(new Message { Priority = 1 }, true, true));
            Assert.True(copy.IsMatch(new Message { Priority = 2 }, true, true));
            Assert.False(copy.IsMatch(new Message { Priority = 0 }, true, true));
            Assert.False(copy.IsMatch(new Message { Priority = 7 }, true, true));
            Assert.Equal(ConditionType.Priority, copy.GetConditionType());
            Assert.Equal(typeof(PriorityCondition), DataLayer.Schema.RuleCondition.GetConditionTypeFromConditionClassName("Priority"));
        }

        [Fact]
        public void SensitivityMatchesCheckedFlagsAfterRoundTrip()
        {
            var copy = (SensitivityCondition)RoundTrip(new SensitivityCondition { Sensitivity = Sensitivity.Private | Sensitivity.Confidential });

            Assert.True(copy.IsMatch(new Message { Sensitivity = 2 }, true, true));
            Assert.True(copy.IsMatch(new Message { Sensitivity = 3 }, true, true));
            Assert.False(copy.IsMatch(new Message { Sensitivity = 0 }, true, true));
            Assert.False(copy.IsMatch(new Message { Sensitivity = 1 }, true, true));
        }

        [Fact]
        public void AttachmentCountCountsOnlyIncludedKindsAfterRoundTrip()
        {
            var condition = new AttachmentCountCondition();
            Assert.True(condition.Update(new NameValueCollection { { "sizeMode", "Between" }, { "lowerValue", "3" }, { "upperValue", "2" } }));
            var copy = (AttachmentCountCondition)RoundTrip(condition);
            var message = new Message { Attachments = new[] { new Attachment(1), new Attachment(1), new Attachment(1, inline: true) } };

            Assert.Equal(2m, copy.LowerNumber.Value);
            Assert.True(copy.IsMatch(message, true, true));
            Assert.True(copy.IsMatch(message, false, true));
            Assert.False(copy.IsMatch(message, true, false));
        }

        [Fact]
        public void AttachmentSizeComparesBytesPerAttachmentOrCumulatedAfterRoundTrip()
        {
            var condition = new AttachmentSizeCondition();
            Assert.True(condition.Update(new NameValueCollection
                { { "sizeMode", "GreaterThan" }, { "lowerValue", "1.5" }, { "lowerUnit", "KB" }, { "isCumulative", "true,false" } }));
            var copy = (AttachmentSizeCondition)RoundTrip(condition);
            var message = new Message { Attachments = new[] { new Attachment(1000), new Attachment(1000) } };

            Assert.Equal(FileSizeUnit.KB, copy.LowerNumber.Unit);
            Assert.True(copy.IsMatch(message, true, true));
            copy.IsCumulative = false;
            Assert.False(copy.IsMatch(message, true, true));
            Assert.True(copy.IsMatch(new Message { Attachments = new[] { new Attachment(1537) } }, true, true));
        }
    }
}
