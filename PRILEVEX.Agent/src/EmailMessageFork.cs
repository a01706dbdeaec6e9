using System;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// One copy of the message content plus the recipients who get that copy. The rule and the
    /// parser are local state and are dropped when serialized.
    /// </summary>
    [Serializable()]
    public class EmailMessageFork:IEmailMessageFork
    {
        private IEmailMessageForkList _parent;
        private EmailMessageForkTypeEnum _type;
        private string _key;
        private IRecipientList _recipients;
        private byte[] _content;

        [NonSerialized()]
        private object _rule;

        [NonSerialized()]
        private IEmailMessageParser _parser;        

        public EmailMessageFork(IEmailMessageForkList parent, EmailMessageForkTypeEnum type, string key, byte[] content)
            :this(parent, type, key, new RecipientList(), content)
        {
        }

        /// <summary>
        /// Adds itself to the parent list as it is built. A duplicate key, or a second
        /// NoModification fork, throws here from Add.
        /// </summary>
        public EmailMessageFork(IEmailMessageForkList parent, EmailMessageForkTypeEnum type, string key, IRecipientList recipients, byte[] content)
        {
            _parent = parent;
            _type = type;
            _key = key;
            _recipients = recipients;
            _content = content;
            _rule = null;
            _parent.Add(this);
        }

        public EmailMessageForkTypeEnum Type
        {
            get { return _type; }
        }

        public string Key
        {
            get { return _key; }
        }

        public IRecipientList Recipients
        {
            get { return _recipients; }
        }

        public byte[] Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }

        public IEmailMessageForkList Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Moves the given recipients out of this fork into the fork with this key. If no such fork
        /// exists, one is created with a cloned copy of the current content. Every address must
        /// already be in this fork; the first missing one throws, but any moves made before it are
        /// kept.
        /// </summary>
        public IEmailMessageFork Fork(string key, IRecipientList recipientList, EmailMessageForkTypeEnum type)
        {
            IEmailMessageFork fork = null;

            // Only Rule-type forks are found by key, so a NoModification key always leads to a new
            // fork.
            if (_parent.Exists(key))
            {
                fork = _parent.Get(key);
            }
            else
            {
                // Clone gives the new fork its own array, so later edits to one fork's content do
                // not show in the other.
                fork = new EmailMessageFork(_parent, type, key, (byte[])_content.Clone());
            }

            foreach (IEmailAddress address in recipientList)
            {
                if (!_recipients.Exists(address))
                {
                    throw new Exception(string.Format("Email address '{0}' not found in recipient list. All recipient email addresses must be present in current fork.", address.Address));
                }
                else
                {
                    _recipients.Remove(address);
                    fork.Recipients.Add(address);
                }
            }

            return fork;
        }

        public IEmailMessageFork Fork(string key, IEmailAddress emailAddress, EmailMessageForkTypeEnum type)
        {
            IRecipientList rl = new RecipientList();
            rl.Add(emailAddress);
            return Fork(key, rl, type);
        }

        /// <summary>
        /// The parser is created once per fork and cached. Later calls return it even if a
        /// different origin is passed.
        /// </summary>
        public IEmailMessageParser GetParser(TransportAgentTypeEnum origin)
        {
            if (_parser == null)
            {
                _parser = EmailMessageParserLoader.LoadParser(origin, this);
            }

            return _parser;
        }

        public object Rule
        {
            get
            {
                return _rule;
            }
            set
            {
                _rule = value;
            }
        }
    }
}
