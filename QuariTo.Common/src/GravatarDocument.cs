/*
 * Loads a Gravatar XML profile, either from a URL given directly or from one built from an email
 * address, and copies its fields into read-only properties. The constructor reads the whole
 * document at once, so later property reads never touch the network. Scalar fields go through
 * GetNodeValue, which turns a missing element into an empty string, and the photo list goes
 * through GetNodeValues. The nested GravatarName class holds the three name parts that the
 * constructor fills.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml;

#endregion

namespace QuariTo.Common {
    [Serializable]
    public class GravatarDocument {
        #region Constants

        /// <summary>
        /// The {0} placeholder takes the hash value; the first constructor fills it from the email
        /// address.
        /// </summary>
        private const string GRAVATAR_PROFILE_URL = "http://www.gravatar.com/{0}.xml";
        private const string GRAVATAR_IMAGE_URL = "http://www.gravatar.com/avatar/{0}";

        #endregion

        #region Private Fields

        private string _id;
        private string _hash;
        private Uri _url;
        private string _username;
        private Uri _thumbnail;
        private Uri[] _photos;
        private GravatarName _name;
        private string _displayName;
        private string _notes;
        private string _location;
        #endregion

        #region Constructors

        /// <summary>
        /// Builds the profile URL from Encryption.HashMD5 of the address and then hands it to the
        /// Uri constructor, which does all the loading.
        /// </summary>
        public GravatarDocument(IEmailAddress emailAddress)
            : this(new Uri(String.Format(GRAVATAR_PROFILE_URL, Encryption.HashMD5(emailAddress.Address)))) {}

        public GravatarDocument(Uri url) {
            using (XmlTextReader reader = new XmlTextReader(url.ToString())) {
                // Any DOCTYPE in the response is skipped rather than processed, so no DTD is
                // fetched or expanded while loading.
                reader.DtdProcessing = DtdProcessing.Ignore;

                XmlDocument xmlDoc = new XmlDocument();

                xmlDoc.Load(reader);

                // Each path is relative to the document root and only its first match is read, so
                // only the first entry of a multi-entry response is used.
                this._id = GetNodeValue(xmlDoc, "response/entry/id");
                this._hash = GetNodeValue(xmlDoc, "response/entry/hash");
                // profileUrl and thumbnailUrl must be present and form an absolute URI, because an
                // empty string from GetNodeValue cannot be turned into a Uri.
                this._url = new Uri(GetNodeValue(xmlDoc, "response/entry/profileUrl"));
                this._username = GetNodeValue(xmlDoc, "response/entry/preferredUsername");
                this._thumbnail = new Uri(GetNodeValue(xmlDoc, "response/entry/thumbnailUrl"));
                this._photos = GetNodeValues(xmlDoc, "response/entry/photos/value");

                this._name = new GravatarName();
                this._name.FirstName = GetNodeValue(xmlDoc, "response/entry/name/givenName");
                this._name.LastName = GetNodeValue(xmlDoc, "response/entry/name/familyName");
                this._name.FormattedName = GetNodeValue(xmlDoc, "response/entry/name/formatted");

                this._displayName = GetNodeValue(xmlDoc, "response/entry/displayName");
                this._notes = GetNodeValue(xmlDoc, "response/entry/aboutMe");
                this._location = GetNodeValue(xmlDoc, "response/entry/currentLocation");
            }
        }

        #endregion

        #region Public Methods and Properties

        public string Id {
            get { return this._id; }
        }

        public string Hash {
            get { return this._hash; }
        }

        public Uri Url {
            get { return this._url; }
        }

        public string Username {
            get { return this._username; }
        }

        public Uri Thumbnail {
            get { return this._thumbnail; }
        }

        public Uri[] Photos {
            get { return this._photos; }
        }

        public GravatarName Name {
            get { return this._name; }
        }

        public string DisplayName {
            get { return this._displayName; }
        }

        public string Notes {
            get { return this._notes; }
        }

        public string Location {
            get { return this._location; }
        }

        /// <summary>
        /// Uses the hash read from the profile, not one computed locally, so it matches whatever
        /// the service returned.
        /// </summary>
        public Uri ImageUrl {
            get { return new Uri(String.Format(GRAVATAR_IMAGE_URL, this._hash)); }
        }

        #endregion

        #region Private Methods and Properties

        /// <summary>
        /// InnerText joins the text of all descendants of the first matching element; a missing
        /// path yields "" instead of null, so the string properties are never null.
        /// </summary>
        private string GetNodeValue(XmlDocument xmlDoc, string path) {
            XmlElement element = xmlDoc.SelectSingleNode(path) as XmlElement;

            if (element != null) return element.InnerText;
            else return "";
        }

        /// <summary>
        /// Every matching element becomes one Uri in document order, and each value must be an
        /// absolute URI. No matches gives an empty array, not null.
        /// </summary>
        private Uri[] GetNodeValues(XmlDocument xmlDoc, string path) {
            List<Uri> list = new List<Uri>();

            foreach (XmlElement element in xmlDoc.SelectNodes(path)) list.Add(new Uri(element.InnerText));

            return list.ToArray();
        }

        #endregion
        #region Public Types and Enums
        /// <summary>
        /// A plain holder whose setters exist so the outer constructor can fill it field by field.
        /// </summary>
        [Serializable]
        public class GravatarName {
            #region Constructors

            public GravatarName() {}

            #endregion

            #region Private Fields

            private string _firstName;
            private string _lastName;
            private string _formattedName;

            #endregion

            #region Public Methods and Properties

            public string FirstName {
                get { return this._firstName; }
                set { this._firstName = value; }
            }

            public string LastName {
                get { return this._lastName; }
                set { this._lastName = value; }
            }

            public string FormattedName {
                get { return this._formattedName; }
                set { this._formattedName = value; }
            }

            #endregion
        }
        #endregion
    }
}
