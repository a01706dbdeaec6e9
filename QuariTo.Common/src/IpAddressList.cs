/*
 * Keeps an ordered list of IP address masks along with a flag saying whether the list includes or
 * excludes addresses, and lets callers enumerate the masks. Every Add overload ends in the one
 * that appends to a linked list, so enumeration order matches insertion order. Custom XML
 * serialization writes the flag as an IncludeList element followed by one serialized IpAddressMask
 * per entry. On reading, it collects IpAddressMask elements found inside an IncludeList element.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

#endregion

namespace QuariTo.Common {
    [Serializable]
    public class IpAddressList : IEnumerable<IIpAddressMask>, IXmlSerializable {
        #region Private Fields

        /// <summary>
        /// True when built with the parameterless constructor.
        /// </summary>
        private bool _includeList;
        private LinkedList<IIpAddressMask> _list;

        #endregion

        #region Constructors

        public IpAddressList()
            : this(true) {}

        public IpAddressList(bool includeList) {
            _list = new LinkedList<IIpAddressMask>();
            _includeList = includeList;
        }

        #endregion

        #region Public Methods and Properties

        public bool IncludeList {
            get { return _includeList; }
            set { _includeList = value; }
        }

        /// <summary>
        /// Returns the mask it creates so the caller can keep a reference to the same object stored
        /// in the list.
        /// </summary>
        public IIpAddressMask Add(System.Net.IPAddress ipAddress1) {
            IIpAddressMask ipm = new IpAddressMask(ipAddress1);

            Add(ipm);

            return ipm;
        }

        public IIpAddressMask Add(IpAddressMaskTypeEnum type, System.Net.IPAddress ipAddress1, System.Net.IPAddress ipAddress2) {
            IIpAddressMask ipm = new IpAddressMask(type, ipAddress1, ipAddress2);

            Add(ipm);

            return ipm;
        }

        /// <summary>
        /// Appends without checking for duplicates, so the same range may appear more than once.
        /// </summary>
        public void Add(IIpAddressMask ipm) {
            _list.AddLast(ipm);
        }

        #endregion

        #region IEnumerable<IIpAddressMask> Members

        public IEnumerator<IIpAddressMask> GetEnumerator() {
            // Walks the nodes by hand rather than through the list's own enumerator, so there is
            // no modification check; a mask appended during enumeration is reached, because the
            // last node's Next then points to it.
            for (LinkedListNode<IIpAddressMask> node = _list.First; node != null; node = node.Next) {
                IIpAddressMask ipm = node.Value;

                yield return ipm;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema() {
            return null;
        }

        /// <summary>
        /// The outer loop visits each child element of the current element. Elements other than
        /// IncludeList are stepped over with a plain Read, and the final ReadEndElement consumes
        /// the closing tag.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader) {
            XmlSerializer serializer = new XmlSerializer(typeof(IpAddressMask));

            if ((reader.MoveToContent() == System.Xml.XmlNodeType.Element)) {
                using (XmlChunkReader chunkReader = new XmlChunkReader(reader)) {
                    while ((chunkReader.MoveToContent() == System.Xml.XmlNodeType.Element)) {
                        switch (chunkReader.Name) {
                            // Within IncludeList, each IpAddressMask child is deserialized and
                            // appended, other children are skipped, and ReadEndElement then closes
                            // IncludeList.
                            case "IncludeList": {
                                    using (XmlChunkReader chunkReader2 = new XmlChunkReader(chunkReader)) {
                                        while ((chunkReader2.MoveToContent() == System.Xml.XmlNodeType.Element)) {
                                            switch (chunkReader2.Name) {
                                                case "IpAddressMask": {
                                                        Add((IIpAddressMask)serializer.Deserialize(chunkReader2));
                                                        break;
                                                    }

                                                default: {
                                                        chunkReader2.Read();

                                                        break;
                                                    }
                                            }
                                        }
                                    }

                                    chunkReader.ReadEndElement();

                                    break;
                                }

                            default: {
                                    chunkReader.Read();

                                    break;
                                }
                        }
                    }

                    chunkReader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// The serializer targets the concrete IpAddressMask type, so every entry must be that
        /// type, or Serialize throws.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer) {
            XmlSerializer serializer = new XmlSerializer(typeof(IpAddressMask));

            using (XmlChunkWriter chunkWriter = new XmlChunkWriter(writer)) {
                chunkWriter.WriteElementString("IncludeList", System.Xml.XmlConvert.ToString(IncludeList));

                foreach (IIpAddressMask ipm in _list) {
                    serializer.Serialize(chunkWriter, ipm);
                }
            }
        }

        #endregion
    }
}
