/*
 * Keeps filter expressions in the order they were added and writes them to and reads them from
 * XML. The Add overloads either build a FilterExpression from its parts or append an existing one
 * at the end. Enumeration walks the linked list from its first node to its last. ReadXml and
 * WriteXml go through XmlChunkReader and XmlChunkWriter and handle each entry with an
 * XmlSerializer for FilterExpression.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace QuariTo.Common
{
	[Serializable()]
	public class FilterExpressionList : IEnumerable<IFilterExpression>, IXmlSerializable
	{
		private LinkedList<IFilterExpression> _list;

		public FilterExpressionList()
		{
			_list = new LinkedList<IFilterExpression>();
		}

		public IFilterExpression Add(string value, FilterExpressionTypeEnum type, bool caseSensitive)
		{
			FilterExpression fe = new FilterExpression(value, type, caseSensitive);
			this.Add(fe);
			return fe;
		}

		public IFilterExpression Add(string value, bool isRegex, bool hasWildcard, bool caseSensitive)
		{
			FilterExpressionTypeEnum type = FilterExpressionTypeEnum.Text;
			// isRegex wins over hasWildcard: if both are true the type is RegularExpression, and
			// if neither is, it is Text.
			if(isRegex)
				type = FilterExpressionTypeEnum.RegularExpression;
			else if(hasWildcard)
				type = FilterExpressionTypeEnum.Wildcard;
			else
				type = FilterExpressionTypeEnum.Text;

			FilterExpression fe = new FilterExpression(value, type, caseSensitive);
			this.Add(fe);
			return fe;
		}

		public void Add(IFilterExpression fe)
		{
			_list.AddLast(fe);
		}

		#region IEnumerable<IFilterExpression> Members

		public IEnumerator<IFilterExpression> GetEnumerator()
		{
			LinkedListNode<IFilterExpression> node = _list.First;
			while (node != null)
			{
				IFilterExpression kvp = node.Value;
				yield return kvp;
				node = node.Next;
			}
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			XmlSerializer feSerializer = new XmlSerializer(typeof(FilterExpression));
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				using (XmlChunkReader chunk = new XmlChunkReader(reader))
				{
					// Elements named FilterExpression are deserialized and appended. Any other
					// element is passed over by a single Read.
					while (chunk.MoveToContent() == XmlNodeType.Element)
					{
						switch (chunk.Name)
						{
							case "FilterExpression":
								this.Add((IFilterExpression)feSerializer.Deserialize(chunk));
								break;
							default:
								chunk.Read();
								break;
						}
					}
					// Consumes the end tag once no further element is found.
					chunk.ReadEndElement();
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			XmlSerializer feSerializer = new XmlSerializer(typeof(FilterExpression));

			using (XmlChunkWriter chunk = new XmlChunkWriter(writer))
			{
				// The foreach casts each entry to FilterExpression, so an entry of another
				// IFilterExpression type throws InvalidCastException here.
				foreach(FilterExpression fe in _list)
					feSerializer.Serialize(chunk, fe);
			}
		}

		#endregion
	}
}
