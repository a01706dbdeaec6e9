using System;
using System.Text;
using System.IO;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Splits an HTML body into the part before the body content, the body content and the part
    /// after it. Tags are searched in an upper-cased copy, while the text is cut from the original
    /// so its case is kept.
    /// </summary>
    public class HtmlBodyProperties
    {
        private string _htmlBody;
        private string _orgHtmlBody;

        public HtmlBodyProperties(string htmlBody)
        {
            _orgHtmlBody = htmlBody;
            // ToUpper keeps the same length for ordinary text, so indexes found in _htmlBody are
            // used directly on _orgHtmlBody.
            _htmlBody = _orgHtmlBody.ToUpper();
        }

        public HtmlBodyProperties(Stream stm, Encoding encoding)
        {
            using (StreamReader reader = new StreamReader(stm, encoding))
            {
                _orgHtmlBody = reader.ReadToEnd();
            }

            _htmlBody = _orgHtmlBody.ToUpper();
        }

        public string HtmlBody
        {
            get { return _htmlBody; }
        }

        public string BeforeBodyContent
        {
            get
            {
                return _orgHtmlBody.Substring(0, BodyStart);
            }
        }

        public string BodyContent
        {
            get
            {
                // With no closing tag, BodyEnd is the full length, so the content runs to the end.
                // For "<html><body>Hi</body></html>", BodyStart is 12, BodyEnd is 14 and the
                // content is "Hi".
                return _orgHtmlBody.Substring(BodyStart, BodyEnd - BodyStart);
            }
        }

        public string AfterBodyContent
        {
            get
            {
                return _orgHtmlBody.Substring(BodyEnd);
            }
        }

        /// <summary>
        /// Index just past the opening BODY tag, or past the HTML tag if there is no BODY tag. It
        /// is 0 when neither exists, so all text counts as body.
        /// </summary>
        public int BodyStart
        {
            get
            {
                int bodyStart = -1;

                if (_htmlBody.Contains("<BODY"))
                {
                    bodyStart = _htmlBody.IndexOf("<BODY");
                }
                else
                {
                    bodyStart = _htmlBody.IndexOf("<HTM");
                }

                if (bodyStart == -1)
                {
                    return 0;
                }

                int tagEnd = _htmlBody.IndexOf(">", bodyStart);

                // An unclosed tag only skips its "<", so Substring stays in range.
                if (tagEnd == -1)
                {
                    return bodyStart + 1;
                }
                else
                {
                    return tagEnd + 1;
                }
            }
        }

        /// <summary>
        /// Index of the closing BODY tag, then of the closing HTML tag, otherwise the text length.
        /// It is searched from the start of the text, not from BodyStart.
        /// </summary>
        public int BodyEnd
        {
            get
            {
                if (_htmlBody.Contains("</BODY"))
                {
                    return _htmlBody.IndexOf("</BODY");
                }
                else if (_htmlBody.Contains("</HTM"))
                {
                    return _htmlBody.IndexOf("</HTM");
                }
                else
                {
                    return _htmlBody.Length;
                }
            }
        }

    }
}
