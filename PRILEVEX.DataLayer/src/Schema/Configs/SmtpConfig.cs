/*
 * Typed view of the outgoing-mail settings: host, port, SSL and certificate flags, credentials and
 * domain. Saving it through the wrapper also touches the install-setup entry, because
 * OnBeforeWrite marks SMTP as set there while setup is still incomplete.
 */
namespace PRILEVEX.DataLayer.Schema.Configs {

    using Microsoft.Samples.GZipEncoder;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    public class SmtpConfig : IConfig<SmtpConfig> {
        internal enum Fields {
            Host,
            Port,
            EnableSsl,
            Username,
            Password,
            Domain,
            IgnoreCertificate,
            IsCorrectlyConfigured,
        }

        public SmtpConfig () {
            this.InnerConfig = new ConfigGeneric<SmtpConfig> ();
        }

        [DisplayName ("[Host]")]
        [Required (ErrorMessage = "[HostRequired]")]
        public string Host {
            get {
                return this.InnerConfig.Fields.GetString (Fields.Host);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.Host, value);
            }
        }

        [DisplayName ("[Port]")]
        public string Port {
            get {
                return this.InnerConfig.Fields.GetString (Fields.Port);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.Port, value);
            }
        }

        /// <summary>
        /// Parses Port and gives -1 when it is blank or not an integer. "25" gives 25, while "" and
        /// "smtp" give -1. Any other int, negative or above 65535, is returned as parsed.
        /// </summary>
        public int PortInt {
            get {
                if (string.IsNullOrWhiteSpace (Port)) return -1;
                int value = -1;
                if (int.TryParse (Port, out value)) return value;
                return -1;
            }
        }


        [DisplayName ("[EnableSsl]")]
        public bool EnableSsl {
            get {
                return this.GetBoolProperty (Fields.EnableSsl);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.EnableSsl, value.ToString ());
            }
        }

        public bool IsCorrectlyConfigured {
            get {
                return this.GetBoolProperty (Fields.IsCorrectlyConfigured);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.IsCorrectlyConfigured, value.ToString ());
            }
        }

        [DisplayName ("[IgnoreCertificate]")]
        public bool IgnoreCertificate {
            get {
                return this.GetBoolProperty(Fields.IgnoreCertificate);
            }
            set {
                this.InnerConfig.Fields.Set(Fields.IgnoreCertificate, value.ToString());
            }
        }

        [DisplayName ("[Username]")]
        public string Username {
            get {
                return this.InnerConfig.Fields.GetString (Fields.Username);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.Username, value);
            }
        }

        [DisplayName ("[Domain]")]
        public string Domain {
            get {
                return this.InnerConfig.Fields.GetString (Fields.Domain);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.Domain, value);
            }
        }

        [DisplayName ("[Password]")]
        public string Password {
            get {
                // Decrypts the stored Base64 text; an empty field gives an empty string.
                var password = this.InnerConfig.Fields.GetString (Fields.Password);
                if (!string.IsNullOrEmpty(password))
                    return ContentEncryption.DecryptFromBase64(this.InnerConfig.Fields.GetString(Fields.Password));
                else return "";
            }
            set {
                // Unlike the Active Directory password, an empty string is stored as an empty
                // field here rather than encrypted.
                this.InnerConfig.Fields.Set (Fields.Password, string.IsNullOrEmpty(value) ? "" : ContentEncryption.EncryptToBase64(value));
            }
        }

        /// <summary>
        /// Stamps LastUpdate, then loads the install-setup entry with this wrapper's provider.
        /// While setup is incomplete, it sets IsSmtpSet and saves that entry at once. This runs
        /// before the SMTP row itself is written, so the install flag stays saved even if the SMTP
        /// update then fails. IsSetupComplete is not recomputed here; that is left to
        /// ReevaluateIsSetupComplete.
        /// </summary>
        public override void OnBeforeWrite () {
            base.OnBeforeWrite ();
            var install = Config.GetInstallSetupConfig (InnerConfig.InnerProvider).Properties;
            if (!install.IsSetupComplete) {
                install.IsSmtpSet = true;
                install.Update ();
            }
        }
    }
}
