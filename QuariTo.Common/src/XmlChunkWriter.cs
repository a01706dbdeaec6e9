using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace QuariTo.Common
{
	public class XmlChunkWriter : XmlWriter
	{
		const string XmlnsPrefix = "xmlns";
		const string XmlnsXsiName = "xsi";
		const string XmlnsXsdName = "xsd";

		enum State
		{
			Idle,
            InProcess,
			SkipAttribute,
			Completed
		}

		XmlWriter baseWriter;
		bool skipXsiNsAttributes;
        
		int depth;
		State state;

		public XmlWriter BaseWriter
		{
			get 
			{
				if (state == State.Completed) 
					throw new InvalidOperationException();
                return baseWriter;
			}
		}

		public XmlChunkWriter(XmlWriter writer) : this(writer, true) {}
		public XmlChunkWriter(XmlWriter writer, bool skipXsiNsAttributes) 
		{
			if (writer == null) throw new ArgumentNullException("writer");

			baseWriter = writer;
			this.skipXsiNsAttributes = skipXsiNsAttributes;
			this.depth = 0;
			this.state = State.Idle;
		}
		
		public override void Close()
		{
			BaseWriter.Flush();
			state = State.Completed;
		}

		public override void Flush()
		{
			BaseWriter.Flush();
		}

		public override string LookupPrefix(string ns)
		{
			return BaseWriter.LookupPrefix(ns);
		}

		public override void WriteBase64(byte[] buffer, int index, int count)
		{
			BaseWriter.WriteBase64(buffer, index, count);
		}

		public override void WriteCData(string text)
		{
			BaseWriter.WriteCData(text);
		}

		public override void WriteCharEntity(char ch)
		{
			if (state == State.SkipAttribute) return;
			BaseWriter.WriteCharEntity(ch);
		}

		public override void WriteChars(char[] buffer, int index, int count)
		{
			if (state == State.SkipAttribute) return;
			BaseWriter.WriteChars(buffer, index, count);
		}

		public override void WriteComment(string text)
		{
			BaseWriter.WriteComment(text);
		}

		public override void WriteDocType(string name, string pubid, string sysid, string subset)
		{
			// do not write
		}

		public override void WriteEndAttribute()
		{
			// BaseWriter exception will be thrown if unbalanced
			if (state == State.SkipAttribute) 
				state = State.InProcess;
			else 
				BaseWriter.WriteEndAttribute();
		}

		public override void WriteEndDocument()
		{
			// do not write document end
		}

		public override void WriteEndElement()
		{
			// BaseWriter exception will be thrown if unbalanced 
			// (including an attribute or a content container being open)
			BaseWriter.WriteEndElement();
			depth--;
		}

		public override void WriteEntityRef(string name)
		{
			if (state == State.SkipAttribute) return;
			BaseWriter.WriteEntityRef(name);
		}

		public override void WriteFullEndElement()
		{
			// BaseWriter exception will be thrown if unbalanced 
			// (including an attribute or a content container being open)
			BaseWriter.WriteFullEndElement();
			depth--;
		}

		public override void WriteProcessingInstruction(string name, string text)
		{
			// BaseWriter exception will be thrown if writing document attributes outside of element
			BaseWriter.WriteProcessingInstruction(name, text);
		}

		public override void WriteRaw(string data)
		{
			// BaseWriter exception will be thrown if writing a content outside of element
			BaseWriter.WriteRaw(data);
		}

		public override void WriteRaw(char[] buffer, int index, int count)
		{
			// BaseWriter exception will be thrown if writing a content outside of element
			BaseWriter.WriteRaw(buffer, index, count);
		}

		protected virtual bool IsXsiAttribute(string prefix, string localName, string ns)
		{
			return 
				prefix == XmlnsPrefix && 
				(localName == XmlnsXsiName || localName == XmlnsXsdName); 
		}

		public override void WriteStartAttribute(string prefix, string localName, string ns)
		{
			if (depth == 1 && skipXsiNsAttributes && IsXsiAttribute(prefix, localName, ns))
			{
				state = State.SkipAttribute;
			}
			else 
				BaseWriter.WriteStartAttribute(prefix, localName, ns);
		}

		public override void WriteStartDocument(bool standalone)
		{
			// do not write document start
		}

		public override void WriteStartDocument()
		{
			// do not write document start
		}

		public override void WriteStartElement(string prefix, string localName, string ns)
		{
			// BaseWriter exception will be thrown if writing a content outside of element
			BaseWriter.WriteStartElement(prefix, localName, ns);
			state = State.InProcess;
			depth++;
		}

		public override WriteState WriteState
		{
			get 
			{ 
				switch (state) 
				{
                    case State.Idle:
                        return WriteState.Start;
                    case State.InProcess:
                        return BaseWriter.WriteState;
                    case State.SkipAttribute:
                        return WriteState.Attribute;
                    case State.Completed:
                        return WriteState.Closed;
				}
				return BaseWriter.WriteState; // never met
			}
		}

		public override void WriteString(string text)
		{
			if (state == State.SkipAttribute) return;
			BaseWriter.WriteString(text);
		}

		public override void WriteSurrogateCharEntity(char lowChar, char highChar)
		{
			if (state == State.SkipAttribute) return;
			BaseWriter.WriteSurrogateCharEntity(lowChar, highChar);
		}

		public override void WriteWhitespace(string ws)
		{
			// BaseWriter exception will be thrown if writing a content outside of element
			BaseWriter.WriteWhitespace(ws);
		}
	}
}
