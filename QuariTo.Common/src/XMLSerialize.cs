using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Text;

namespace QuariTo.Common
{
    public static class XMLSerialize
    {
        public static XmlNode ToNode2(Type type, object obj)
        {
            if(obj == null)
                return null;

            MemoryStream ms = new MemoryStream();
            XmlSerializer ser = new XmlSerializer(type);
            XmlDocument nodeDoc = new XmlDocument();

            ser.Serialize(ms, obj);
            ms.Position = 0;
            nodeDoc.Load(ms);

            return nodeDoc.DocumentElement;
        }
        public static XmlNode ToNode(Type type, object obj)
        {
            if(obj == null) return null;

            XmlSerializer ser = new XmlSerializer(type);
            StringBuilder sb = new StringBuilder();
            XmlDocument nodeDoc = new XmlDocument();

            ser.Serialize(new StringWriter(sb), obj);
            nodeDoc.LoadXml(sb.ToString());
            return nodeDoc.DocumentElement;
        }
        /// <summary>
        /// Removes each /ROOT child whose name matches the object's element and appends the new
        /// one, so a replaced element moves to the end. A null obj throws at nodeObj.Name, which is
        /// caught, and null is returned.
        /// </summary>
        public static XmlNode ReplaceNode(Type type, object obj, XmlDocument xmlDoc)
        {
            XmlNode nodeObj = XMLSerialize.ToNode(type, obj);
            try
            {
                string path = "/ROOT/" + nodeObj.Name;
                XmlNodeList nl = xmlDoc.SelectNodes(path);
                foreach(XmlNode n in nl)
                {
                    XmlNode parent = n.ParentNode;
                    parent.RemoveChild(n);
                }
                xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(nodeObj, true));
            }
            catch
            { /*Object did not exist - add to end of list*/ }
            return nodeObj;
        }
        /// <summary>
        /// Encodes OuterXml as UTF-16 with Encoding.Unicode, so ToObject must decode with the same
        /// encoding.
        /// </summary>
        public static byte[] ToBuffer(Type type, object obj)
        {
            // Convert the Object to an XML node
            XmlDocument xmlDoc = XMLSerialize.ToDocument(type, obj);

            // Convert it to a byte buffer
            return System.Text.Encoding.Unicode.GetBytes(xmlDoc.OuterXml);
        }
        /// <summary>
        /// Returns a declaration plus a ROOT element whose only child is the imported object
        /// element, the layout that FromDocument and ReplaceNode expect.
        /// </summary>
        public static XmlDocument ToDocument(Type type, object obj)
        {
            if(obj == null) return null;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, String.Empty));
            xmlDoc.AppendChild(xmlDoc.CreateElement("ROOT"));
            xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(ToNode(type, obj), true));
            return xmlDoc;
        }
        public static object ToObject(Type type, byte[] buf)
        {
            // Convert the buffer to an XML node
            XmlDocument xmlDoc = new XmlDocument();
            // With the resolver set to null, LoadXml does not fetch external resources that the
            // text refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(Encoding.Unicode.GetString(buf));

            // Load the Object
            return XMLSerialize.FromDocument(type, xmlDoc);
        }
        public static object FromDocument(Type type, XmlDocument doc)
        {
            if(doc == null) return null;
            return FromNode(type, doc.DocumentElement.FirstChild);
        }
        /// <summary>
        /// Copies the node into its own document, saves it as text and reloads it as an
        /// XPathDocument, then applies the XSLT read from xslString. It returns the StringWriter
        /// given to an indented writer that omits the XML declaration; a null node returns null.
        /// </summary>
        public static StringWriter Transform(string xslString, XmlNode node)
        {
            if(node == null) return null;

            // Convert the node to an XPathDocument:
            StringBuilder sb = new StringBuilder();
            XmlDocument xmlDoc = new XmlDocument();
            XslCompiledTransform myXslTrans = new XslCompiledTransform();
            StringReader stringReader = new StringReader(xslString);
            StringWriter output = new StringWriter();
            XmlWriterSettings outputSettings = new XmlWriterSettings();
            outputSettings.OmitXmlDeclaration = true;
            outputSettings.Indent = true;
            // Auto conformance lets the transform write a fragment or plain text instead of a
            // single-rooted document.
            outputSettings.ConformanceLevel = ConformanceLevel.Auto;
            XmlWriter writerOutput = null;

            xmlDoc.AppendChild(xmlDoc.ImportNode(node, true));
            xmlDoc.Save(new StringWriter(sb));
            XPathDocument xPathDoc = new XPathDocument(new StringReader(sb.ToString()));
            XmlReader xslReader = XmlReader.Create(stringReader);
            myXslTrans.Load(xslReader);

            writerOutput = XmlWriter.Create(output, outputSettings);
            myXslTrans.Transform(xPathDoc, writerOutput);

            return output;
        }
        public static XmlDocument ToDocument(object obj)
        {
            if(obj == null) return null;
            Type type = obj.GetType();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, String.Empty));
            xmlDoc.AppendChild(xmlDoc.CreateElement("ROOT"));
            xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(ToNode(type, obj), true));
            return xmlDoc;
        }
        public static object FromNode2(Type type, XmlNode node)
        {
            if(node == null) return null;

            MemoryStream ms = new MemoryStream();
            XmlSerializer ser = new XmlSerializer(type);
            XmlDocument nodeDoc = new XmlDocument();
            object obj = null;

            nodeDoc.AppendChild(nodeDoc.ImportNode(node, true));
            nodeDoc.Save(ms);
            ms.Position = 0;
            obj = ser.Deserialize(ms);
            return obj;
        }
        /// <summary>
        /// Puts the node at the root of a new document and round-trips it through text so
        /// XmlSerializer reads it as a whole document; the element name must be what the serializer
        /// for type expects.
        /// </summary>
        public static object FromNode(Type type, XmlNode node)
        {
            if(node == null) return null;

            StringBuilder sb = new StringBuilder();
            XmlSerializer ser = new XmlSerializer(type);
            XmlDocument nodeDoc = new XmlDocument();
            object obj = null;

            nodeDoc.AppendChild(nodeDoc.ImportNode(node, true));
            nodeDoc.Save(new StringWriter(sb));
            obj = ser.Deserialize(new StringReader((sb.ToString())));
            return obj;
        }
    }
}
