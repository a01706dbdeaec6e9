/*
 * Holds a sender and a recipient list, with To as a comma-separated view of ToList: setting it
 * splits and trims the text, and reading it joins the items back. GetCleanRecipientList reduces
 * each entry to a bare address.
 */
using ObdeRen.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PRILEVEX.Util
{
    public class SenderRecipientBase
    {
        public virtual string To
        {
            get
            {
                if (ToList != null)
                {
                    StringBuilder sb = new StringBuilder();
                    ToList.ForEach(item => sb.Append(item + ","));
                    // Each item gets a trailing comma, and trimming strips the last one plus any
                    // trailing spaces, so [a, b] reads as "a,b".
                    return sb.ToString().TrimEnd(" ,".ToCharArray());
                }
                return null;
            }
            set
            {
                ToList = SplitRecipients(value);
            }
        }

        protected static List<string> SplitRecipients(string value)
        {
            if (value == null)
                return new List<string>();
            // Empty pieces are dropped before trimming, so "a, ,b" keeps a whitespace-only piece
            // that becomes an empty string.
            List<string> items = value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
            var trimmedItems = new List<string>();
            items.ForEach(item => trimmedItems.Add(item.Trim()));
            return trimmedItems;
        }

        private string fromValue;

        public virtual String From
        {
            get { return fromValue; }
            set { fromValue = value; }
        }

        public List<string> ToList = new List<string>();

        public SenderRecipientBase() { }

        public SenderRecipientBase(string from, string to)
        {
            From = from;
            To = to;
        }

        public List<string> GetCleanRecipientList()
        {
            List<string> cleanList = new List<string>();
            ToList.ForEach(item => cleanList.Add(RegexHelper.MatchFirst(@"^\s*(?<match>[^<>\s]+)\s*$|" +
                    @"^[^<]*<\s*(?<match>[^<>\s]+)\s*>\s*$|", item)));
            return cleanList;
        }

    }
}
