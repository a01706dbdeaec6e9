using System;
using System.Text;

namespace QuariTo.Common
{
    public class EmailAddress : IEmailAddress
    {
        private string _emailAddress;           

        public EmailAddress(string emailAddress)
        {
            _emailAddress = emailAddress;
        }

        public EmailAddress(string displayName, string emailAddress)
        {
            _emailAddress = string.Format("\"{0}\" <{1}>", displayName, emailAddress);
        }


        public string DisplayName
        {
            get { return GetDisplayName(_emailAddress); }
        }

        public string Address
        {
            get { return GetAddress(_emailAddress); }
        }

        public string EmailDomain
        {
            get { return GetDomain(Address); }
        }

        private string GetDomain(string address)
        {
            // Splits at the first "@"; an address with no "@" is returned whole as its own domain.
            int atPos = address.IndexOf("@");

            if (atPos == -1)
                return address;

            return address.Substring(atPos + 1);
        }

        /// <summary>
        /// Collects the text inside each pair of double quotes, joining several quoted parts with
        /// commas; with no quoted text the whole string comes back.
        /// </summary>
        private string GetDisplayName(string address)
        {
            StringBuilder result = new StringBuilder();

            bool lookForClosingQuote = false;
            foreach (char ch in address)
            {
                if (ch == '"')
                {
                    if (lookForClosingQuote == false)
                    {
                        // Adds the comma only before a second or later quoted part, so the first
                        // part has none.
                        if (result.Length > 0)
                            result.Append(',');
                    }

                    lookForClosingQuote = !lookForClosingQuote;
                }
                else if (lookForClosingQuote)
                    result.Append(ch);
            }
            
            if (result.Length > 0)
                return result.ToString();

            return address;
        }

        /// <summary>
        /// Collects every character between '&lt;' and '&gt;', so two bracketed parts run together
        /// with no separator; with none, the whole string is returned.
        /// </summary>
        private string GetAddress(string address)
        {
            StringBuilder result = new StringBuilder();

            bool lookForClosingChar = false;
            foreach (char ch in address)
            {
                if (ch == '<')
                    lookForClosingChar = true;
                else if (ch == '>')
                    lookForClosingChar = false;
                else if (lookForClosingChar)
                    result.Append(ch);
            }

            if (result.Length > 0)
                return result.ToString();

            return address;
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


        public override string ToString()
        {
            // Returns the string as stored, including any display name and brackets.
            return this._emailAddress;
        }
    }
}
