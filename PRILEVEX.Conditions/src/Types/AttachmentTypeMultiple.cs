/*
 * Attachment kinds tested by IsAttachmentOfType; AnyAttachment accepts every attachment.
 */
namespace PRILEVEX.Conditions.Types
{
    public enum AttachmentTypeMultiple
    {
        AnyAttachment,
        InlineAttachment,
        StandardAttachment,
        Invalid
    }
}
