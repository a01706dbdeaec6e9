using System;
using System.Text;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Address with an optional display name. Equality and hashing ignore case and depend only on
    /// the address part.
    /// </summary>
    [Serializable()]
    public class EmailAddress:IEmailAddress
    {
        private string _displayName;
        private string _emailAddress;

        public EmailAddress(string emailAddress)
        {
            _displayName = GetDisplayName(emailAddress);
            _emailAddress = GetAddress(emailAddress);
        }

        public EmailAddress(string displayName, string emailAddress)
        {
            _displayName = displayName;
            _emailAddress = emailAddress;
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            private set
            {
                _displayName = value;
            }
        }

        public string Address
        {
            get
            {
                return _emailAddress;
            }
            private set
            {
                _emailAddress = value;
            }
        }

        public string EmailDomain
        {
            get
            {
                return GetDomain(Address);
            }
        }

        public string EmailLocalPart
        {
            get
            {
                int d = Address.IndexOf("@");

                if (d == -1)
                {
                    return Address;
                }
                else
                {
                    return Address.Substring(0, d);
                }
            }
        }

        public int AddressHash
        {
            get
            {
                return Address.ToLower().GetHashCode();
            }
        }

        public int DomainHash
        {
            get
            {
                return EmailDomain.ToLower().GetHashCode();
            }
        }

        /// <summary>
        /// An empty address or "&lt;&gt;" is treated as the null sender.
        /// </summary>
        public bool IsPostmaster
        {
            get
            {
                return (string.IsNullOrEmpty(_emailAddress) || _emailAddress.Equals("<>"));
            }
        }

        public override string ToString()
        {
            return string.Format("\"{0}\" <{1}>", DisplayName, _emailAddress);
        }

        /// <summary>
        /// Joins every character found inside angle brackets. Several bracketed parts are
        /// concatenated with no separator. If no brackets are found, the input is returned
        /// unchanged.
        /// </summary>
        private string GetAddress(string address)
        {
            StringBuilder result = new StringBuilder();
            bool v = false;

            foreach (char c in address)
            {
                if (c == '<')
                {
                    v = true;
                }
                else if (c == '>')
                {
                    v = false;
                }
                else if (v)
                {
                    result.Append(c);
                }
            }

            if (result.Length > 0)
            {
                return result.ToString();
            }
            else
            {
                return address;
            }
        }

        /// <summary>
        /// Collects the text inside double quotes. Separate quoted runs are joined with commas, so
        /// "\"A\" \"B\"" gives "A,B". If there are no quotes, the whole input is returned.
        /// </summary>
        private string GetDisplayName(string address)
        {
            StringBuilder result = new StringBuilder();
            bool v = false;

            foreach (char c in address)
            {
                if (c == '"')
                {
                    if (!v && result.Length > 0)
                    {
                        result.Append(',');
                    }

                    v = !v;
                }
                else if (v)
                {
                    result.Append(c);
                }
            }

            if (result.Length > 0)
            {
                return result.ToString();
            }
            else
            {
                return address;
            }
        }

        private string GetDomain(string address)
        {
            int ampLoc = address.IndexOf("@");

            // With no "@", the whole address counts as the domain.
            if (ampLoc == -1)
            {
                return address;
            }
            else
            {
                return address.Substring(ampLoc + 1);
            }
        }

        /// <summary>
        /// Compares only the lower-cased address hashes, so different display names still compare
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is EmailAddress)
            {
                return (obj as IEmailAddress).AddressHash == this.AddressHash;
            }
            else
            {
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            return AddressHash;
        }

    }
}
