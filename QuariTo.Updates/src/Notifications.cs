/*
 * Fetches an XML feed of update notifications from a URI and parses each update element into a
 * Notification, optionally keeping only those that match a product, a version window and the
 * current time. It also writes lists back as XML, either to a file or by upload. Reading goes
 * through DownloadXml, and writing goes through CreateXmlDocuemt and then SaveXml or UploadXml, so
 * both directions share one element and attribute layout. The optional proxy URI and credentials
 * given at construction are installed before each download or upload.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Net;

namespace QuariTo.Updates
{
	public class Notifications
	{
		#region Properties
		private Uri _uri;
		private Uri _proxyUri;
		private Common.ICredentials _proxyCredentials;
		#endregion

		#region Constructors
		public Notifications(Uri uri)
		{
			_uri = uri;
			_proxyUri = null;
			_proxyCredentials = null;
		}

		public Notifications(Uri uri, Uri proxyUri, Common.ICredentials proxyCredentials) :
			this(uri)
		{
			_proxyUri = proxyUri;
			_proxyCredentials = proxyCredentials;
		}
		#endregion

		#region Public Methods
		public IEnumerable<Notification> GetNotifications()
		{
			List<Notification> notifications = new List<Notification>();
			XmlDocument doc = DownloadXml();
			// Every child node of the root is cast to XmlElement, so a comment or text node among
			// the updates throws InvalidCastException.
			foreach (XmlElement updateElem in doc.DocumentElement)
			{
				// SelectSingleNode takes the first child of that name; a missing subject or body
				// becomes an empty string, and a missing components element becomes an empty list.
				XmlElement subjectElem = (XmlElement)updateElem.SelectSingleNode("subject");
				XmlElement bodyElem = (XmlElement)updateElem.SelectSingleNode("body");
				XmlElement componentsElem = (XmlElement)updateElem.SelectSingleNode("components");

				List<Component> components = new List<Component>();
				if (componentsElem != null)
				{
					foreach (XmlElement componentElem in componentsElem)
					{
						components.Add(new Component(componentElem.GetAttribute("code"), componentElem.GetAttribute("type")));
					}
				}

				// Each attribute must be present and parse: GetAttribute returns an empty string
				// when it is missing, and the Guid constructor, Convert.ToInt32, the Version
				// constructor and the case-sensitive Enum.Parse all throw on that. One bad update
				// therefore aborts the whole call. Active is true only for the exact value 1.
				notifications.Add(new Notification(new Guid(updateElem.GetAttribute("id")), Convert.ToInt32(updateElem.GetAttribute("active")) == 1, updateElem.GetAttribute("product"), new Version(updateElem.GetAttribute("minVersion")), new Version(updateElem.GetAttribute("maxVersion")), Common.DateTimeUtils.StrDateToDate(updateElem.GetAttribute("startDate")), Common.DateTimeUtils.StrDateToDate(updateElem.GetAttribute("expiryDate")), (NotificationTypeEnum)Enum.Parse(typeof(NotificationTypeEnum), updateElem.GetAttribute("type")), (NotificationFormatEnum)Enum.Parse(typeof(NotificationFormatEnum), updateElem.GetAttribute("format")), subjectElem != null ? subjectElem.InnerText : "", bodyElem != null ? bodyElem.InnerText : "", components));
			}
			return notifications;
		}

		/// <summary>
		/// Keeps updates that are active, whose product equals productName ignoring case, whose own
		/// version range lies inside the caller's, and whose start and expiry bracket the local
		/// time inclusively. With a caller range of 1.0 to 2.0, an update for 1.2 to 1.5 passes,
		/// but one for 0.9 to 1.5 fails because 1.0 &lt;= 0.9 is false.
		/// </summary>
		public List<Notification> GetNotifications(string productName, Version minVersion, Version maxVersion)
		{
			List<Notification> notifications = new List<Notification>();
			XmlDocument doc = DownloadXml();
			foreach (XmlElement updateElem in doc.DocumentElement)
			{
				// The conditions short-circuit, so an inactive or other-product update is skipped
				// before its versions or dates are parsed; DateTime.Now is read separately for
				// each bound.
				if (Convert.ToInt32(updateElem.GetAttribute("active")) == 1 &&
					String.Compare(productName, updateElem.GetAttribute("product"), true) == 0 &&
					minVersion <= new Version(updateElem.GetAttribute("minVersion")) &&
					maxVersion >= new Version(updateElem.GetAttribute("maxVersion")) &&
					DateTime.Now >= Common.DateTimeUtils.StrDateToDate(updateElem.GetAttribute("startDate")) &&
					DateTime.Now <= Common.DateTimeUtils.StrDateToDate(updateElem.GetAttribute("expiryDate")))
				{
					XmlElement subjectElem = (XmlElement)updateElem.SelectSingleNode("subject");
					XmlElement bodyElem = (XmlElement)updateElem.SelectSingleNode("body");
					XmlElement componentsElem = (XmlElement)updateElem.SelectSingleNode("components");

					List<Component> components = new List<Component>();
					if (componentsElem != null)
					{
						foreach (XmlElement componentElem in componentsElem)
						{
							components.Add(new Component(componentElem.GetAttribute("code"), componentElem.GetAttribute("type")));
						}
					}

					notifications.Add(new Notification(new Guid(updateElem.GetAttribute("id")), Convert.ToInt32(updateElem.GetAttribute("active")) == 1, updateElem.GetAttribute("product"), new Version(updateElem.GetAttribute("minVersion")), new Version(updateElem.GetAttribute("maxVersion")), Common.DateTimeUtils.StrDateToDate(updateElem.GetAttribute("startDate")), Common.DateTimeUtils.StrDateToDate(updateElem.GetAttribute("expiryDate")), (NotificationTypeEnum)Enum.Parse(typeof(NotificationTypeEnum), updateElem.GetAttribute("type")), (NotificationFormatEnum)Enum.Parse(typeof(NotificationFormatEnum), updateElem.GetAttribute("format")), subjectElem != null ? subjectElem.InnerText : "", bodyElem != null ? bodyElem.InnerText : "", components));
				}
			}
			return notifications;
		}

		public void SaveNotifications(string fileName, IEnumerable<Notification> notifications)
		{
			SaveXml(fileName, CreateXmlDocuemt(notifications));
		}

		public void UploadNotifications(IEnumerable<Notification> notifications)
		{
			UploadXml(CreateXmlDocuemt(notifications));
		}
		#endregion

		#region Private methods
		private XmlDocument CreateXmlDocuemt(IEnumerable<Notification> notifications)
		{
			XmlDocument doc = new XmlDocument();
			// Declares UTF-8, which matches the encoding UploadXml uses for the bytes it sends.
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
			XmlElement updatesElem = (XmlElement)doc.AppendChild(doc.CreateElement("updates"));
			foreach (Notification notification in notifications)
			{
				XmlElement updateElem = (XmlElement)updatesElem.AppendChild(doc.CreateElement("update"));
				updateElem.SetAttribute("id", notification.Id.ToString());
				updateElem.SetAttribute("product", notification.Product);
				// Written as 1 or 0 because the reader treats only 1 as active.
				updateElem.SetAttribute("active", notification.Active ? "1" : "0");
				updateElem.SetAttribute("minVersion", notification.MinVersion.ToString());
				updateElem.SetAttribute("maxVersion", notification.MaxVersion.ToString());
				updateElem.SetAttribute("type", notification.Type.ToString());
				updateElem.SetAttribute("format", notification.Format.ToString());
				// Dates are written to the second on a 24-hour clock, so 14:05:09 ends in 140509
				// and fractional seconds are lost on a round trip.
				updateElem.SetAttribute("startDate", notification.StartDate.ToString("yyyyMMddHHmmss"));
				updateElem.SetAttribute("expiryDate", notification.ExpiryDate.ToString("yyyyMMddHHmmss"));

				// The components element is always written, even when it is empty; a null
				// Components list throws here.
				XmlElement componentsElem = (XmlElement)updateElem.AppendChild(doc.CreateElement("components"));
				foreach (Component component in notification.Components)
				{
					XmlElement componentElem = (XmlElement)componentsElem.AppendChild(doc.CreateElement("component"));
					componentElem.SetAttribute("code", component.Code);
					componentElem.SetAttribute("type", component.Type);
				}

				XmlElement subjectElem = (XmlElement)updateElem.AppendChild(doc.CreateElement("subject"));
				subjectElem.InnerText = notification.Subject;

				XmlElement bodyElem = (XmlElement)updateElem.AppendChild(doc.CreateElement("body"));
				bodyElem.InnerText = notification.Body;
			}
			return doc;
		}

		private XmlDocument DownloadXml()
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, LoadXml does not fetch any external DTD or entity that the feed
			// refers to.
			doc.XmlResolver = null;
			// GlobalProxySelection.Select sets the default proxy for the whole process, and it
			// stays set after this call; without a proxy URI, whatever default already exists is
			// used.
			if (_proxyUri != null)
			{
				WebProxy p = new WebProxy(_proxyUri);
				if (_proxyCredentials != null)
				{
					p.Credentials = _proxyCredentials.GetNetworkCredential();
				}
				else
				{
					// Without supplied credentials, the proxy is authenticated as the current
					// process's user.
					p.Credentials = CredentialCache.DefaultCredentials;
				}
				GlobalProxySelection.Select = p;
			}
			using (WebDownload webClient = new WebDownload())
			{
				// Five seconds, overriding WebDownload's one-minute default; a slower response
				// makes DownloadData throw a WebException.
				webClient.Timeout = 5000;
				byte[] data = webClient.DownloadData(_uri);
				// The bytes are decoded as UTF-8 whatever encoding the feed's declaration names.
				doc.LoadXml(Encoding.UTF8.GetString(data));
			}
			return doc;
		}

		private void UploadXml(XmlDocument xmlDoc)
		{
			if (_proxyUri != null)
			{
				WebProxy p = new WebProxy(_proxyUri);
				if (_proxyCredentials != null)
				{
					p.Credentials = _proxyCredentials.GetNetworkCredential();
				}
				else
				{
					p.Credentials = CredentialCache.DefaultCredentials;
				}
				GlobalProxySelection.Select = p;
			}
			using (WebClient webClient = new WebClient())
			{
				// A null method lets WebClient pick its default, which is POST for HTTP; this
				// client has no custom timeout.
				webClient.UploadData(_uri, null, Encoding.UTF8.GetBytes(xmlDoc.OuterXml));
			}
		}

		private void SaveXml(string fileName, XmlDocument xmlDoc)
		{
			// A null encoding makes XmlTextWriter write UTF-8, and indented output keeps the saved
			// file readable by hand.
			using (XmlTextWriter writer = new XmlTextWriter(fileName, null))
			{
				writer.Formatting = Formatting.Indented;
				xmlDoc.Save(writer);
			}
		}
		#endregion
	}
}
