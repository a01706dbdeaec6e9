/*
 * Abstract base for message conditions and their XML persistence. Subclasses supply form parsing
 * (Update), matching against a parsed email (IsMatch), a description and the render kind. The base
 * turns any instance into XML whose root element is named after its runtime class, and turns such
 * XML back into an instance. Deserializing from text reads that root element name first to pick
 * the concrete type, then runs XmlSerializer for that type. The text must therefore come from
 * SerializeToString or from a document whose root element is the class name.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Agent;
using PRILEVEX.Conditions.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.Conditions
{
	/// <summary>
	/// These attributes list the concrete subclasses, so XmlSerializer and data-contract
	/// serializers know which types may appear where ConditionBase is declared.
	/// </summary>
	[Serializable]
    [KnownType(typeof(AttachmentCountCondition))]
    [XmlInclude(typeof(PriorityCondition))]
    [KnownType(typeof(PriorityCondition))]
    [XmlInclude(typeof(AttachmentSizeCondition))]
    [XmlInclude(typeof(AttachmentCountCondition))]
    [XmlInclude(typeof(PRILEVEX.Conditions.Types.Number))]
    [KnownType(typeof(PRILEVEX.Conditions.Types.Number))]
    [XmlInclude(typeof(SensitivityCondition))]
    [KnownType(typeof(SensitivityCondition))]
    [KnownType(typeof(AttachmentSizeCondition))]
	public abstract class ConditionBase
	{
		/// <summary>
		/// Namespace prepended to a root element name to form a full type name for Type.GetType.
		/// </summary>
		private const string ConditionPrefix = "PRILEVEX.Conditions.";
		
		/// <summary>
		/// Subclasses set this when Update rejects input; it is not written to XML.
		/// </summary>
		[XmlIgnore]
		public string ValidationMessage { get; protected set; }

		/// <summary>
		/// Map web/gui parameters to condition parameters
		/// </summary>
		/// <param name="data">data posted from web page</param>
		/// <returns>result, false if parameters are wrong</returns>
		public abstract bool Update(NameValueCollection data);
		public abstract ConditionRender RenderEngine { get; }

		/// <summary>
		/// Verify if the specified message match with the condition parametrs
		/// </summary>
		/// <param name="parser">Email message to check</param>
		/// <param name="includeInline">include inline attachments</param>
		/// <param name="includeStandard">include standard attachments</param>
		/// <returns>false - if the condition fails</returns>
		public abstract bool IsMatch(IEmailMessageParser parser, bool includeInline, bool includeStandard);

		/// <summary>
		/// Human redable condition description
		/// </summary>
		[XmlIgnore]
		public abstract string Description { get; }

		#region constructors
		protected ConditionBase() {}
		#endregion

		internal byte[] SerializeToBytes()
		{
			byte[] result;

			using (MemoryStream ms = new MemoryStream())
			{
				// The serializer is built for GetType(), not ConditionBase, so the root element is
				// the subclass name (e.g. <AttachmentSizeCondition>), which
				// GetConditionTypeFromXml relies on when reading it back.
				XmlSerializer serializer = new XmlSerializer(GetType());
				serializer.Serialize(ms, this);
				result = ms.ToArray();
			}

			return result;
		}
		
		public string SerializeToString()
		{
			// The bytes become text through ASCII, and Deserialize(string) turns the text back
			// into bytes with the same encoding.
			return System.Text.Encoding.ASCII.GetString(SerializeToBytes());
		}

		public string SerializeToXmlEncodedString()
		{
			// HtmlEncode escapes markup so the XML can sit inside a page, e.g. <PriorityCondition>
			// becomes &lt;PriorityCondition&gt;; DeserializeXmlEncodedString reverses this with
			// HtmlDecode.
			return HttpUtility.HtmlEncode(SerializeToString());
		}

		/// <summary>
		/// The concrete type is taken from the root element name, e.g. &lt;PriorityCondition&gt;
		/// gives PRILEVEX.Conditions.PriorityCondition.
		/// </summary>
		public static ConditionBase Deserialize(string serializedT)
		{
			Type conditionType = GetConditionTypeFromXml(serializedT);
			return Deserialize(System.Text.Encoding.ASCII.GetBytes(serializedT), conditionType);
		}
		
		public static ConditionBase DeserializeXmlEncodedString(string serializedT)
		{
			return Deserialize(HttpUtility.HtmlDecode(serializedT));
		}

		public static ConditionBase Deserialize(byte[] serializedT, Type conditionType)
		{
			object result;

			using (MemoryStream ms = new MemoryStream(serializedT))
			{
				XmlSerializer serializer = new XmlSerializer(conditionType);
				result = serializer.Deserialize(ms);
			}

			// The cast assumes conditionType derives from ConditionBase.
			return (ConditionBase)result;
		}

		public static ConditionBase New(Type type)
		{
			// Activator.CreateInstance needs a parameterless constructor; the AttachmentCount,
			// AttachmentSize, Priority and Sensitivity conditions all have one.
			return (ConditionBase)Activator.CreateInstance(type);
		}

		public ConditionType GetConditionType()
		{
			string className = GetType().Name;
			ConditionType res;
            // The nine-character suffix is dropped, so AttachmentCountCondition gives
            // "AttachmentCount", which parses to ConditionType.AttachmentCount; a name without the
            // suffix, or with no matching member, falls through to the throw.
            if (className.EndsWith("Condition") && 
                Enum.TryParse(className.Substring(0, className.Length - "Condition".Length), out res))
			{
				return res;
			}
			throw MftContext.ForDataLayer.GenericContext("Failed to load condition type " + className).ToException();
		}
		
		static Type GetConditionTypeFromXml(string xmlDocumentString)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, loading fetches no external DTDs or entities; only the root
			// element name is used.
			doc.XmlResolver = null;
			doc.LoadXml(xmlDocumentString);
			string documentRootElementName = doc.DocumentElement.Name;
			return GetConditionTypeFromConditionClassName(documentRootElementName);
		}

		public static Type GetConditionTypeFromConditionClassName(string conditionClassName)
		{
			// Type.GetType with a namespace-qualified name and no assembly looks in the executing
			// assembly and mscorlib, and returns null when nothing matches.
			return Type.GetType(ConditionPrefix + conditionClassName);
		}
	}
}
