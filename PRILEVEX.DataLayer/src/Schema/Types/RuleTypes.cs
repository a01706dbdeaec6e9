using System;

namespace PRILEVEX.DataLayer.Schema.Types
{
    // In a group of aliases the numbered name must be the one Enum.ToString() returns under Mono
    // (names are stored and localized); that depends on the whole list, so recheck after a change.

    /// <summary>
    /// The mails a rule applies to (mftRule.direction, TINYINT), seen from the included user.
    /// The agent's names (Sender, Recipient, InternalSender, InternalRecipient) are the same
    /// flags: Sender and Recipient need both parties to be MFT users.
    /// </summary>
    [Flags]
    public enum RuleDirection : byte
    {
        None = 0,
        Sender = InternallySent, InternallySent = 1,
        Recipient = InternallyReceived, InternallyReceived = 2,
        AllInternal = InternallySent | InternallyReceived,
        InternalSender = ExternallySent, ExternallySent = 4,
        AllSent = InternallySent | ExternallySent,
        InternalRecipient = ExternallyReceived, ExternallyReceived = 8,
        AllReceived = InternallyReceived | ExternallyReceived,
        AllExternal = ExternallySent | ExternallyReceived,
        All = AllInternal | AllExternal
    }

    public static class RuleDirectionExtensions
    {
        public static bool AppliesFor(this RuleDirection direction, RuleDirection flags)
        {
            return (direction & flags) != 0;
        }
    }

    /// <summary>
    /// Whether all or any of a rule's conditions (or exceptions) must match.
    /// </summary>
    public enum LogicOperator : byte
    {
        All = And, And = 0,
        Or = 1, Any = Or
    }

    public static class LogicOperatorExtensions
    {
        public static LogicOperator Negate(this LogicOperator value)
        {
            return value == LogicOperator.And ? LogicOperator.Or : LogicOperator.And;
        }
    }

    public enum RuleAction : byte
    {
        Keep = 0
    }

    /// <summary>
    /// Which attachments a rule replaces with links.
    /// </summary>
    public enum RuleAttachmentType : byte
    {
        AllAttachments = 0,
        InlineAttachmentsOnly = 1,
        StandardAttachmentsOnly = 2
    }

    public static class RuleAttachmentTypeExtensions
    {
        public static bool IncludesInline(this RuleAttachmentType type)
        {
            return type != RuleAttachmentType.StandardAttachmentsOnly;
        }

        public static bool IncludesStandard(this RuleAttachmentType type)
        {
            return type != RuleAttachmentType.InlineAttachmentsOnly;
        }
    }
}
