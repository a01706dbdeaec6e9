/*
 * Validates a URL that a user enters for a tenant. BaseUrl is trimmed on assignment. IsValid first
 * checks the URL's shape against the tenant alias with a regex and then calls UrlIsValid, which
 * sends a live HEAD request. Each method reports failure through an out message built from
 * bracketed or braced keys.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Runtime.Remoting;
using System.Text.RegularExpressions;

namespace PRILEVEX.WebUI.Models
{
	public class ChangeUrl
	{
		public ChangeUrl() { }
		public ChangeUrl(string baseUrl)
		{
			BaseUrl = baseUrl;
		}

		private string baseUrl;
		[Required(ErrorMessage = "[UrlRequired]")]
		[DisplayName("[Url]")]
		public string BaseUrl
		{
			get { return baseUrl; }
			// Null or whitespace is stored as an empty string, so the getter never returns null
			// and Regex.Match below never receives null input.
			set { baseUrl = string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim(); }
		}


		public bool IsValid(string tenantAlias, out string errMsg)
		{
			var formatRegex = string.Format(@"(?<protocol>http[s]?)?://(?<tenant>{0})?(?<newUrl>\.?.*)?", tenantAlias);
			var match = Regex.Match(BaseUrl, formatRegex, RegexOptions.CultureInvariant);
			if (!match.Groups["protocol"].Success)
			{
				errMsg = "{InvalidUrlProtocol}";
				return false;
			}

			if (!match.Groups["tenant"].Success || match.Groups["tenant"].Value != tenantAlias)
			{
				errMsg = string.Format("[TenantUrlHasFixedFormat]: 'http(s)://{0}.'", tenantAlias);
				return false;
			}

			var group = match.Groups["newUrl"];
			if (!group.Success || group.Value == "." || string.IsNullOrWhiteSpace(group.Value))
			{
				errMsg = "{DomainRequired}";
				return false;
			}

			if (!UrlIsValid(BaseUrl, out errMsg))
			{
				return false;
			}

			return true;
		}

		public bool UrlIsValid(string url, out string errorMessage)
		{
			try
			{
				errorMessage = string.Empty;
				var request = WebRequest.Create(url) as HttpWebRequest;
				request.Timeout = 5000;
				request.Method = "HEAD";
				var response = request.GetResponse() as HttpWebResponse;
				var statusCode = (int)response.StatusCode;
				// Any status from 100 to 399 counts as reachable, and 500 to 510 gets its own
				// message. Anything else falls through to the generic "{InvalidUrl}" at the end.
				if (statusCode >= 100 && statusCode < 400)
					return true;

				if (statusCode >= 500 && statusCode <= 510)
				{
					errorMessage = string.Format("[InvalidUrl]: '{0}'", url);
					return false;
				}
			}
			catch (WebException webex)
			{
				if (webex.Status == WebExceptionStatus.ProtocolError) {
					errorMessage = "{ProtocolLevelError}";
					return false;
				}
				// A certificate that fails validation still returns true, but with the message
				// set, so IsValid also returns true while passing that message on.
				if (webex.Status == WebExceptionStatus.TrustFailure) {
					errorMessage = "{ServerCertificateNotValidated}";
					return true;
				}
				if (webex.Status == WebExceptionStatus.NameResolutionFailure) {
					errorMessage = string.Format("[TheUrl] '{0}' [CouldNotBeReached]. [NameResolutionFailure]. [ExceptionIs]: {1} ", url, webex.Message);
					return false;
				}

				errorMessage = string.Format("[UnhandledStatus] ({0}) [ReturnedForUrl] '{1}'. [ExceptionIs]: {2}", webex.Status, url, webex.Message);
				return false;
			} catch(Exception ex) {
				errorMessage = string.Format("[CouldNotTestUrl] '{0}'. [ExceptionIs]: {1}", url, ex.Message);
				return false;
			}

			errorMessage = "{InvalidUrl}";
			return false;
		}
	}
}
