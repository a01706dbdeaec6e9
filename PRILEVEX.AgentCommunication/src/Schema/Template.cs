/*
 * Stores mail templates with a sender, recipient, subject and body, keyed by the TemplateType name
 * held in Guid. Type converts between that key and the enum, and Get looks up a template by its
 * type.
 */
namespace PRILEVEX.AgentCommunication.Schema
{
    using System;

    using PRILEVEX.Agent;
    using PRILEVEX.DataLayer.Schema.Types;
    using PRILEVEX.Logging;

    [Serializable]
    public class Template : Schema<Template>
    {
        public TemplateType Type
        {
            get
            {
                TemplateType result;
                // Parses the key without regard to case. A Guid that names no TemplateType throws
                // an agent exception rather than falling back to a default.
                if (Enum.TryParse(this.Guid, true, out result))
                {
                    return result;
                }
                throw MftContext.ForAgent.InvalidTemplateType().ToAgentException();
            }
            set
            {
                this.Guid = value.ToString();
            }
        }

        public String Sender { get; set; }

        public String Recipient { get; set; }

        public String Subject { get; set; }

        public String Body { get; set; }

        public Template()
        { }

        public Template(TemplateType type, String sender, String recipient, String subject, String body)
        {
            this.Type = type;
            this.Sender = sender;
            this.Recipient = recipient;
            this.Subject = subject;
            this.Body = body;
        }

        public static Template Get(TemplateType type, IDataSession dataSession)
        {
            // Looks up by the enum name, which is the same key the Type setter writes.
            return Get(type.ToString(), dataSession);
        }
    }
}
