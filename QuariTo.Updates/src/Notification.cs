/*
 * Immutable record of one update notification: the product and version range it targets, the
 * window in which it is live, how it is delivered and formatted, its text, and the components it
 * concerns. Notifications builds these from XML and writes them back out, and the two lookup
 * methods scan the component list for a matching code or type.
 */
using System;
using System.Collections.Generic;

namespace QuariTo.Updates
{
	/// <summary>
	/// Members are written to and parsed from the XML type attribute by name, so renaming one
	/// breaks existing feeds.
	/// </summary>
	public enum NotificationTypeEnum
	{
		Email
	}

	public enum NotificationFormatEnum
	{
		PlainText,
		Html
	}

	[Serializable]
	public class Notification
	{
		#region Properties
		private Guid _id;
		private bool _active;
		private string _product;
		private Version _minVersion;
		private Version _maxVersion;
		private DateTime _startDate;
		private DateTime _expiryDate;
		private NotificationTypeEnum _type;
		private NotificationFormatEnum _format;
		private string _subject;
		private string _body;
		private List<Component> _components;
		#endregion

		#region Constructors
		public Notification(System.Guid id, bool active, string product, Version minVersion, Version maxVersion, DateTime startDate, DateTime expiryDate, NotificationTypeEnum type, NotificationFormatEnum format, String subject, String body, List<Component> components)
		{
			_id = id;
			_active = active;
			_product = product;
			_minVersion = minVersion;
			_maxVersion = maxVersion;
			_startDate = startDate;
			_expiryDate = expiryDate;
			_type = type;
			_format = format;
			_subject = subject;
			_body = body;
			// The caller's list is stored as given, and the Components getter returns that same
			// list, so later changes made through either reference show up here.
			_components = components;
		}
		#endregion

		#region Accessors
		public System.Guid Id
		{
			get { return _id; }
		}

		public Boolean Active
		{
			get { return _active; }
		}

		public String Product
		{
			get { return _product; }
		}

		public Version MinVersion
		{
			get { return _minVersion; }
		}

		public Version MaxVersion
		{
			get { return _maxVersion; }
		}

		public DateTime StartDate
		{
			get { return _startDate; }
		}

		public DateTime ExpiryDate
		{
			get { return _expiryDate; }
		}

		public NotificationTypeEnum Type
		{
			get { return _type; }
		}

		public NotificationFormatEnum Format
		{
			get { return _format; }
		}

		public String Subject
		{
			get { return _subject; }
		}

		public String Body
		{
			get { return _body; }
		}

		public List<Component> Components
		{
			get { return _components; }
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Linear scan with case-sensitive ordinal comparison, stopping at the first match; an
		/// empty list gives false, while a null list or a component with a null Code throws.
		/// </summary>
		public bool ContainsComponentCode(string code)
		{
			foreach (Component c in Components)
			{
				if (c.Code.Equals(code))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same scan as ContainsComponentCode, but against each component's Type.
		/// </summary>
		public bool ContainsComponentType(string type)
		{
			foreach (Component c in Components)
			{
				if (c.Type.Equals(type))
				{
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}
