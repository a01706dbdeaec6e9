/*
 * Filters that decide whether an attachment counts for a given attachment kind. Inline means
 * IsInline and not IsEmbedded; standard means not IsInline. An embedded inline attachment
 * therefore passes only the filter that accepts all attachments.
 */
using PRILEVEX.Agent;
using PRILEVEX.Logging;

namespace PRILEVEX.Conditions.Types
{
	public static class AttachmentExtensions
	{
		public static bool IsAttachmentOfType(this AttachmentTypeMultiple type, IEmailAttachment emailAttachment)
		{
			switch (type)
			{
				case AttachmentTypeMultiple.InlineAttachment: if (!emailAttachment.IsInline || emailAttachment.IsEmbedded) return false; break;
				case AttachmentTypeMultiple.StandardAttachment: if (emailAttachment.IsInline) return false; break;
			}

			return true;
		}
		/// <summary>
		/// Used by the size and count conditions; AllAttachments has no case in the switch and so
		/// accepts every attachment.
		/// </summary>
		public static bool IsAttachmentIncluded(this AttachmentTypeSingle whatToInclude, IEmailAttachment emailAttachment)
		{
			switch (whatToInclude)
			{
				case AttachmentTypeSingle.InlineAttachmentsOnly:
					if (emailAttachment.IsEmbedded || !emailAttachment.IsInline) return false; break;
				case AttachmentTypeSingle.StandardAttachmentsOnly:
					if (emailAttachment.IsInline) return false; break;
			}

			return true;
		}
	}
}
