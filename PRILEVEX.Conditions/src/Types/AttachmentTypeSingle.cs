/*
 * Selection the size and count conditions derive from their inline and standard flags.
 */
namespace PRILEVEX.Conditions.Types
{
    public enum AttachmentTypeSingle
    {
        AllAttachments,
        InlineAttachmentsOnly,
        StandardAttachmentsOnly,
        Invalid
    }
}
