/*
 * Downloads an RSS feed and parses it into plain string dictionaries. The constructor loads the
 * URL into an XmlDocument with DTDs ignored and any given credentials set on the resolver, then
 * builds one RssChannel per rss/channel element. Each channel keeps its title, a culture from its
 * language element, each non-item child as a name-to-text property, and one RssItem per item
 * child, whose own children become properties in the same way.
 */
using System;
using System.Net;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace QuariTo.Common
{
    [Serializable]
    public class RssDocument
    {
        public readonly List<RssChannel> Channels;

        /// <summary>
        /// Class constructor
        /// </summary>
        public RssDocument(Uri url)
            : this(url, null)
        { }
        public RssDocument(Uri url, ICredentials credentials)
        {
            this.Channels = new List<RssChannel>();

            // Load the XmlDocument with the RSS Document
            using(XmlTextReader textReader = new XmlTextReader(url.ToString()))
            {
                textReader.DtdProcessing = DtdProcessing.Ignore;
                XmlUrlResolver resolver = new XmlUrlResolver();
                resolver.Credentials = credentials == null ? null : credentials.GetNetworkCredential();
                textReader.XmlResolver = resolver;
                XmlDocument doc = new XmlDocument();
                doc.Load(textReader);
                foreach(XmlNode channel in doc.SelectNodes("rss/channel"))
                    this.Channels.Add(new RssChannel(channel));
            }
        }
        public class RssItem
        {
            public readonly Dictionary<string, string> Properties;

            public RssItem(XmlNode node)
            {
                this.Properties = new Dictionary<string, string>();
                foreach(XmlNode child in node.ChildNodes)
                    this.Properties[child.Name] = child.InnerText;
            }
        }
        public class RssChannel
        {
            public readonly string Name;
            public readonly CultureInfo Culture;

            public readonly Dictionary<string, string> Properties;
            public List<RssItem> Items;

            public RssChannel(XmlNode node)
            {
                this.Properties = new Dictionary<string, string>();
                this.Items = new List<RssItem>();

                // The indexer returns null when there is no title element, so this line then
                // throws.
                this.Name = node["title"].InnerText;
                this.Culture = CultureInfo.CurrentUICulture;
                // Falls back to the current UI culture when the language element is missing or
                // does not name a known culture.
                try
                { this.Culture = CultureInfo.GetCultureInfo(node["language"].InnerText); }
                catch
                { }

                foreach(XmlNode child in node.ChildNodes)
                {
                    // Item elements match in any casing, but other property keys keep the
                    // element's own casing.
                    switch(child.Name.ToLower())
                    {
                        case "item":
                            this.Items.Add(new RssItem(child));
                            break;
                        default:
                            this.Properties[child.Name] = child.InnerText;
                            break;
                    }
                }
            }
        }
    }
}
