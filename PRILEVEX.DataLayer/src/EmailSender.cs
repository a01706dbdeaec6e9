/*
 * Wraps one MailMessage built at construction and sends it through a freshly configured SmtpClient
 * on each TrySend, reporting failure as a logged error plus an out exception; Send turns that
 * failure into a throw. Messages are UTF-8, carry an HTML alternate view and, when a plain body is
 * given, a plain-text view as well. A static set shared by all instances records clients allowed
 * to pass certificate validation despite SSL errors; TrySend adds its client before sending when
 * the config asks for it, and always removes it afterwards. A successful send clears the message,
 * so each instance sends at most once.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.Util;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer
{
    public class EmailSender
    {
        /// <summary>
        /// Built by EmailInit and set to null after a successful send, so a later TrySend on the
        /// same instance hands null to SmtpClient.Send, which throws and is reported as a failure.
        /// </summary>
        MailMessage message = new MailMessage();

        /// <summary>
        /// Shared across threads and instances, so every read or write takes a lock on the set
        /// itself.
        /// </summary>
        private static readonly HashSet<object> clientsIgnoringCertificate = new HashSet<object>();

        /// <summary>
        /// A null or empty to or cc yields an empty list, so the message simply gets no To or CC
        /// entry for it.
        /// </summary>
        public EmailSender(string subject, string richBody, string plainBody, string fromAddress, string fromName,
                                string to, string cc)
        {
            var toList = new List<string>(1);
            if (!string.IsNullOrEmpty(to))
            {
                toList.Add(to);
            }

            var ccList = new List<string>(1);
            if (!string.IsNullOrEmpty(cc))
            {
                ccList.Add(cc);
            }

            this.EmailInit(subject, richBody, plainBody, fromAddress, fromName, toList, ccList);
        }

        public EmailSender(string subject, string richBody, string plainBody, string fromAddress, string fromName,
                                List<string> to, List<string> cc)
        {
            this.EmailInit(subject, richBody, plainBody, fromAddress, fromName, to, cc);
        }

        private void EmailInit(string subject, string richBody, string plainBody, string fromAddress, string fromName,
                                 List<string> to, List<string> cc)
        {
            this.message.Subject = Util.AvoidNull(subject);
            this.message.From = new MailAddress(Util.AvoidNull(fromAddress), Util.AvoidNull(fromName));
            // Each string goes through MailAddressCollection.Add, which parses it and throws on a
            // malformed address, so bad input fails at construction rather than at send time.
            to.ForEach(this.message.To.Add);
            cc.ForEach(this.message.CC.Add);

            this.message.BodyEncoding = Encoding.UTF8;
            this.message.SubjectEncoding = Encoding.UTF8;

            // With a blank plain body the main body is the HTML text; otherwise the plain text
            // becomes the main body and the HTML is still offered through the alternate view added
            // below.
            if (string.IsNullOrWhiteSpace(plainBody))
            {
                this.message.Body = Util.AvoidNull(richBody + "\n\n"); // set the HTML part
                message.IsBodyHtml = true;
            }
            else
            {
                this.message.Body = Util.AvoidNull(plainBody + "\n\n"); // set the plain text part
                message.IsBodyHtml = false;
            }

            this.message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(richBody,
                                                                                        Encoding.UTF8, "text/html"));
            if (!string.IsNullOrWhiteSpace(plainBody))
            {
                this.message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(plainBody,
                                                                                            Encoding.UTF8, "text/plain"));
            }
        }

        /// <summary>
        /// Accepts any certificate without SSL policy errors; with errors it accepts only when the
        /// sender object the callback receives is registered in the shared set, and rejects a null
        /// sender outright.
        /// </summary>
        public static bool RemoteCertificateValidationCB(object sender, X509Certificate certificate,
                                                            X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }

            if (sender == null)
            {
                return false;
            }

            lock (clientsIgnoringCertificate)
            {
                return clientsIgnoringCertificate.Contains(sender);
            }
        }

        /// <summary>
        /// Wrapper that converts the false result of TrySend into throwing the captured exception.
        /// </summary>
        public void Send(SmtpConfig smtpConfig)
        {
            Exception ex;
            if (!this.TrySend(smtpConfig, out ex))
            {
                throw ex;
            }
        }

        public bool TrySend(SmtpConfig smtpConfig, out Exception exception)
        {
            SmtpClient smtpClient = new SmtpClient();

            try
            {
                // SmtpClient.Timeout is in milliseconds, so this allows ten seconds for the send.
                smtpClient.Timeout = 10000; 
                
                smtpClient.Host = smtpConfig.Host;

                // The callback is installed on ServicePointManager, which is process-wide, and
                // stays in place after this send; whether errors are tolerated is decided per
                // client by membership in the set.
                if (smtpConfig.IgnoreCertificate == true)
                {
                    lock (clientsIgnoringCertificate)
                    {
                        clientsIgnoringCertificate.Add(smtpClient);
                    }
                    ServicePointManager.ServerCertificateValidationCallback =
                    new RemoteCertificateValidationCallback(RemoteCertificateValidationCB);
                }

                // A zero or negative port leaves SmtpClient on its default port.
                if (smtpConfig.PortInt > 0)
                {
                    smtpClient.Port = smtpConfig.PortInt;
                }
                smtpClient.EnableSsl = smtpConfig.EnableSsl;

                // Explicit credentials are set only when a user name is configured; with a domain
                // the credential is built as domain plus user, otherwise as user and password
                // alone.
                if (!string.IsNullOrWhiteSpace(smtpConfig.Username))
                {
                    smtpClient.UseDefaultCredentials = false;
                    smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;

                    // Log the smtp in with CORP\userid
                    if (!string.IsNullOrWhiteSpace(smtpConfig.Domain))
                    {
                        smtpClient.Credentials = new NetworkCredential(smtpConfig.Username, smtpConfig.Password,
                                                                       smtpConfig.Domain);
                    }
                    else
                    {
                        smtpClient.Credentials = new NetworkCredential(smtpConfig.Username, smtpConfig.Password);
                    }
                }

                smtpClient.Send(message);
                this.message = null;

                exception = null;
                return true;
            }
            catch (Exception e)
            {
                var ctx = MftContext.GenericContext("Failed to send email message", e);
                ctx.Log(Severity.Error);
                exception = e;

                return false;
            }
            finally
            {
                // Runs on success and failure alike, so the client never stays registered as
                // allowed to ignore certificate errors.
                lock (clientsIgnoringCertificate)
                {
                    clientsIgnoringCertificate.Remove(smtpClient);
                }
            }
        }
    }
}
