using System.IO;
using MimeKit;
using PRILEVEX.Agent;

namespace PRILEVEX.AgentParser
{
    /// <summary>
    /// One attachment part of the parsed message and the multipart that holds it (null for a message that is only the
    /// attachment). Inline means not marked as attachment; embedded means the HTML body shows it by its content id.
    /// </summary>
    public class EmailAttachment : IEmailAttachment
    {
        public EmailAttachment(MimeEntity entity, Multipart parent, bool isEmbedded)
        {
            Entity = entity;
            Parent = parent;
            IsEmbedded = isEmbedded;
        }

        public MimeEntity Entity { get; private set; }
        public Multipart Parent { get; private set; }
        public bool IsEmbedded { get; private set; }

        public string ContentType { get { return Entity.ContentType.MimeType; } }

        public string DisplayName
        {
            get { return Entity.ContentDisposition?.FileName ?? Entity.ContentType.Name ?? (IsEmailMessage ? ((MessagePart)Entity).Message.Subject + ".eml" : "attachment"); }
        }

        public string ShortName { get { return Path.GetFileName(DisplayName); } }
        public bool IsInline { get { return !Entity.IsAttachment; } }
        public bool IsEmailMessage { get { return Entity is MessagePart; } }
        public string ContentId { get { return Entity.ContentId; } }

        public byte[] Content
        {
            get
            {
                using (var stream = new MemoryStream())
                {
                    if (IsEmailMessage)
                        ((MessagePart)Entity).Message.WriteTo(stream);
                    else
                        ((MimePart)Entity).Content.DecodeTo(stream);
                    return stream.ToArray();
                }
            }
        }
    }
}
