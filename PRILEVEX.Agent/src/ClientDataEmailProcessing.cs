using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Request that carries one message to the processing service and returns its forks and result.
    /// It is serialized whole, so every field type must stay serializable.
    /// </summary>
    [Serializable()]
    public class ClientDataEmailProcessing:IClientDataEmailProcessing
    {
        private TransportAgentTypeEnum _origin;
        private IEmailAddress _sender;
        private IRecipientList _recipients;
        private DateTime _dateArrived;
        private byte[] _content;
        private IEmailMessageForkList _forkList;
        private RuleProcessorResultEnum _result;

        public ClientDataEmailProcessing(TransportAgentTypeEnum origin, IEmailAddress sender, IRecipientList recipients, DateTime dateArrived, byte[] content)
        {
            _origin = origin;
            _sender = sender;
            _recipients = recipients;
            _dateArrived = dateArrived;
            _content = content;
            // Starts with an empty fork list and NoModifications, so a reply that adds no forks
            // reads as "leave the message unchanged".
            _forkList = new EmailMessageForkList();
            _result = RuleProcessorResultEnum.NoModifications;
        }

        public TransportAgentTypeEnum Origin
        {
            get
            {
                return _origin;
            }
        }

        public IEmailAddress Sender
        {
            get
            {
                return _sender;
            }
        }

        public IRecipientList Recipients
        {
            get
            {
                return _recipients;
            }
        }

        public DateTime DateArrived
        {
            get
            {
                return _dateArrived;
            }
        }

        public byte[] Content
        {
            get
            {
                return _content;
            }
        }

        public IEmailMessageForkList Forks
        {
            get
            {
                return _forkList;
            }
            set
            {
                _forkList = value;
            }
        }

        public RuleProcessorResultEnum Result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
            }
        }

        /// <summary>
        /// Fixed per class so the receiver can tell which request type the serialized bytes hold.
        /// </summary>
        public ClientDataRequestTypeEnum Type
        {
            get
            {
                return ClientDataRequestTypeEnum.EmailProcessing;
            }
        }

        public string TableName
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Packs the whole object graph with BinaryFormatter. Fork fields marked NonSerialized
        /// (rule and parser) are not carried across.
        /// </summary>
        public byte[] Serialize()
        {
            byte[] byteArr = null;
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter b = new BinaryFormatter();

                //not the best but due to the changes in .Net 2.0 we should only use the "Simple" formatting. 
                b.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                

                // Serializes this instance, including sender, recipients, content and every fork
                // with its own content copy.
                b.Serialize(ms, this);
                byteArr = ms.ToArray();
            }

            return byteArr;

        }        
    }
}
