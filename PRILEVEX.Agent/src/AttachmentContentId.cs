namespace PRILEVEX.Agent
{
    /// <summary>
    /// Content id of an attachment and whether it is hidden.
    /// </summary>
    public class AttachmentContentId
    {
        public string ContentId { get; set; }
        public bool IsHidden { get; set; }

        public AttachmentContentId(string contentId, bool isHidden)
        {
            ContentId = contentId;
            IsHidden = isHidden;
        }
    }
}
