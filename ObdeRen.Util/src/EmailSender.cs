/*
 * Builds one mail message with an HTML body and a plain-text alternate view, then sends it over
 * SMTP. Both constructors feed EmailInit, which fills the message field; the single-address
 * constructor wraps its recipients in lists. Send uses the given host, otherwise the "smtp" app
 * setting, then clears the field.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Mail;
using System.Net.Mime;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace ObdeRen.Util
{
	public class EmailSender{

		private MailMessage message = new MailMessage();

		/// <summary>
		/// A null or empty to or cc gives an empty list, so no recipient of that kind is added.
		/// </summary>
		public EmailSender(string subject, string richBody, string plainBody, string fromAddress, string fromName, string to, string cc){
			List<string> toList = new List<string>(1);
			if (!String.IsNullOrEmpty(to)){
				toList.Add(to);
			}

			List<string> ccList = new List<string>(1);
			if (!String.IsNullOrEmpty(cc)){
				ccList.Add(cc);
			}

			EmailInit(subject, richBody, plainBody, fromAddress, fromName, toList, ccList);
		}

		public EmailSender(string subject, string richBody, string plainBody, string fromAddress, string fromName, List<string> to, List<string> cc){
			EmailInit(subject, richBody, plainBody, fromAddress, fromName, to, cc);
		}

		private void EmailInit(string subject, string richBody, string plainBody, string fromAddress, string fromName, List<string> to, List<string> cc){
			message.Subject = Util.AvoidNull(subject);
			message.From = new MailAddress(Util.AvoidNull(fromAddress), Util.AvoidNull(fromName));

			to.ForEach(message.To.Add); // individual recipient addresses
			cc.ForEach(message.CC.Add); // individual recipient addresses

			message.Body = Util.AvoidNull(richBody + "\n\n");
			message.IsBodyHtml = true;

			// The plain-text body goes in an alternate view, alongside the HTML body.
			message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(plainBody, new ContentType("text/plain")));
		}

		public void Send(string smtpHost = null){
			var sc = new SmtpClient();
			try{
				// An explicit host wins; without one, the "smtp" app setting is read, and any
				// error there is ignored so the client keeps its default host.
				sc.Host = smtpHost??ConfigurationManager.AppSettings.Get("smtp");
			}catch (Exception){ /* do nothing - there was no configuration key for "smtp" */ }
			sc.Send(message);
			message = null; // recycle object or future sends will contain duplicate recipients
		}

		/// <summary>
		/// Accepts the server certificate only when SSL validation reported no policy errors.
		/// </summary>
		public static bool RemoteCertificateValidationCB(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors){
			string certificateIssuer = certificate.Issuer.ToString()		;
            return sslPolicyErrors == SslPolicyErrors.None;
		}
	}
}
