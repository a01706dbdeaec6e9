/*
 * Wraps an XmlReader positioned on an element and shows only that element's subtree, as if it were
 * a whole document. The first Read reports the start element the base reader is already on, and
 * later Reads are passed to the base reader until the matching end is reached. The state then
 * becomes Completed. Depth is measured from the starting element, and Close moves the base reader
 * past the rest of the chunk so the caller can read on after it.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Serialization;

namespace QuariTo.Common
{
	public class XmlChunkReader : XmlReader
	{
		private XmlReader baseReader;

		enum State 
		{
			Idle,
			InProcess,
            OnAttribute,
			Completed
		}

		/// <summary>
		/// The starting element's depth in the base reader; Read uses it to find that element's
		/// end.
		/// </summary>
		private int depth;
        private State state;
        /// <summary>
        /// Set on the first Read: an empty start element is its own end, so the next Read completes
        /// the chunk.
        /// </summary>
        private bool isRootElementEmpty;

		public XmlReader BaseReader
		{ 
			get { return baseReader; } 
		}

		public XmlChunkReader(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");

			if (reader.NodeType != XmlNodeType.Element) throw new ArgumentException();

			this.baseReader = reader;
			this.depth = baseReader.Depth;
            this.state = State.Idle;
		}

		public override int AttributeCount
		{
			get { return BaseReader.AttributeCount; }
		}

		public override String BaseURI
		{
			get { return BaseReader.BaseURI; }
		}

		/// <summary>
		/// Skip goes through this class's Read, so the loop ends once the chunk's end is consumed,
		/// with the base reader on the node after the element.
		/// </summary>
		public override void Close()
		{
			// does not close base reader
			if (state == State.Idle) Read();
			while (state != State.Completed)
				Skip(); // skip the rest of chunk
		}

		public override int Depth
		{
			// A start element at base depth 3 reports 0, and its child at depth 4 reports 1.
			get { return BaseReader.Depth-depth; }
		}

		public override bool EOF
		{
			get { return state == State.Completed; }
		}

		public override string GetAttribute(int i)
		{
			return BaseReader.GetAttribute(i);
		}

		public override string GetAttribute(string name, string namespaceURI)
		{
			return BaseReader.GetAttribute(name, namespaceURI);
		}

		public override string GetAttribute(string name)
		{
			return BaseReader.GetAttribute(name);
		}

		public override bool HasValue
		{
			get { return BaseReader.HasValue; }
		}

		public override bool IsEmptyElement
		{
			get { return BaseReader.IsEmptyElement; }
		}

		public override string LocalName
		{
			get { return BaseReader.LocalName; }
		}

		public override string LookupNamespace(string prefix)
		{
			return BaseReader.LookupNamespace(prefix);
		}

		/// <summary>
		/// Records the new state only when the base reader actually moved, and returns that result.
		/// </summary>
		private bool ChangeStateIfTrue(bool check, State newState)
		{
			if (check) state = newState;
			return check;
		}

		public override bool MoveToAttribute(string name, string ns)
		{
			return ChangeStateIfTrue(BaseReader.MoveToAttribute(name, ns), State.OnAttribute);
		}

		public override bool MoveToAttribute(string name)
		{
			return ChangeStateIfTrue(BaseReader.MoveToAttribute(name), State.OnAttribute);
		}

		public override bool MoveToElement()
		{
            return ChangeStateIfTrue(BaseReader.MoveToElement(), State.InProcess);
		}

		public override bool MoveToFirstAttribute()
		{
			return ChangeStateIfTrue(BaseReader.MoveToFirstAttribute(), State.OnAttribute);
		}

		public override bool MoveToNextAttribute()
		{
			return BaseReader.MoveToNextAttribute();
		}

		public override XmlNameTable NameTable
		{
			get { return BaseReader.NameTable; }
		}

		public override string NamespaceURI
		{
			get { return BaseReader.NamespaceURI; }
		}

		/// <summary>
		/// Do not adjust to chunk-based node types as chunk might contain a fragment.
		/// </summary>
		public override XmlNodeType NodeType
		{
			get { return BaseReader.NodeType; }
		}

		public override string Prefix
		{
			get { return BaseReader.Prefix; }
		}

		/// <summary>
		/// The first Read returns true without moving. Later Reads stop at the first node at the
		/// start depth that is the end tag, or any node after an empty root. They then set
		/// Completed, move the base reader past that node and return false, so the end tag is never
		/// reported.
		/// </summary>
		public override bool Read()
		{
			switch (state)
			{
                case State.Idle:
                    state = State.InProcess;
                    isRootElementEmpty = BaseReader.IsEmptyElement;
                    return true;
                case State.OnAttribute:
                    BaseReader.MoveToElement(); // leave the attribute, then apply chunk bounds
                    state = State.InProcess;
                    goto default;
                case State.Completed:
                    return false; // can't read after the last element has been read
                default:
                    if (BaseReader.Depth == depth && 
                        (isRootElementEmpty || 
                        BaseReader.NodeType == XmlNodeType.EndElement))
                    {
                        // don't use wrapper. this EndElement belongs to a parent (or grandparent, etc.) element
                        state = State.Completed;
                        BaseReader.Read();
                        return false;
                    }
                    else
                    {
                        bool readResult = BaseReader.Read();
                        if (!readResult) state = State.Completed; // when wrapper.Read() is false we are done
                        return readResult;
                    }
			}
		}

		public override bool ReadAttributeValue()
		{
			// no attribute value chunk bound check
			return BaseReader.ReadAttributeValue(); 
		}

		/// <summary>
		/// Idle reports Initial and Completed reports EndOfFile, so the chunk looks like a
		/// standalone document; in between, the base reader's state is passed through.
		/// </summary>
		public override ReadState ReadState
		{
			get 
			{ 
				switch (state) 
				{
					case State.Idle:
						return System.Xml.ReadState.Initial;
					case State.Completed:
						return System.Xml.ReadState.EndOfFile;
					default:
                        return BaseReader.ReadState;
				}
			}
		}

		public override void ResolveEntity()
		{
			BaseReader.ResolveEntity();
		}

		public override string Value
		{
			get { return BaseReader.Value; }
		}
	}
}
