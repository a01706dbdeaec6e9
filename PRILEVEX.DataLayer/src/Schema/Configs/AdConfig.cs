/*
 * Typed view of the Active Directory settings entry, whose values live in the owning
 * ConfigGeneric's Fields collection under keys from the Fields enum. Each property reads and
 * writes only that collection; nothing reaches the database until Update is called. Flags are
 * stored as bool.ToString text and read back through GetBoolProperty, which gives false for
 * missing or unreadable fields. The password is held encrypted as Base64.
 */
namespace PRILEVEX.DataLayer.Schema.Configs {

    using Microsoft.Samples.GZipEncoder;
    using System.ComponentModel;

    public class AdConfig : IConfig<AdConfig> {

        internal enum Fields {
            UserName,
            Password,
            Address,
            IsEnabled,
            IsAutoLicensing,
            IsConfiguredCorrectly,
            IsServerSyncRunning,
            AdIsNotReachable
        }

        [DisplayName ("{Username}")]
        public string UserName {
            get {
                return this.InnerConfig.Fields.GetString (Fields.UserName);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.UserName, value);
            }
        }

        [DisplayName ("{Password}")]
        public string Password {
            // Decrypts the stored Base64 text. A missing or empty field gives an empty string
            // without calling decryption.
            get {
                var password = this.InnerConfig.Fields.GetString (Fields.Password);

                if (!string.IsNullOrEmpty(password))
                    return ContentEncryption.DecryptFromBase64(this.InnerConfig.Fields.GetString(Fields.Password));
                else return "";
            }
            // Only null is stored as an empty field; any other value, the empty string included,
            // goes through EncryptToBase64.
            set {
                this.InnerConfig.Fields.Set (Fields.Password, value != null ? ContentEncryption.EncryptToBase64 (value) : "");
            }
        }

        [DisplayName ("{ServerAddress}")]
        public string Address {
            get {
                return this.InnerConfig.Fields.GetString (Fields.Address);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.Address, value);
            }
        }

        [DisplayName ("{EnableSynchronization}")]
        public bool IsEnabled {
            get {
                return this.GetBoolProperty (Fields.IsEnabled);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.IsEnabled, value.ToString ());
            }
        }
        [DisplayName ("{AutomaticallyLicenseAdUsers}")]
        public bool IsAutoLicensing {
            get {
                return this.GetBoolProperty (Fields.IsAutoLicensing);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.IsAutoLicensing, value.ToString ());
            }
        }
        /// <summary>
        /// Backed by the IsConfiguredCorrectly field, not by a field named after the property.
        /// </summary>
        public bool IsCorrectlyConfigured {
            get {
                return this.GetBoolProperty (Fields.IsConfiguredCorrectly);
            }
            set {
                this.InnerConfig.Fields.Set (Fields.IsConfiguredCorrectly, value.ToString ());
            }
        }

        public bool IsServerSyncRunning {
            get {
                return this.GetBoolProperty(Fields.IsServerSyncRunning);
            }
            set {
                this.InnerConfig.Fields.Set(Fields.IsServerSyncRunning, value.ToString());
            }
        }

        public bool AdIsNotReachable {
            get {
                return this.GetBoolProperty(Fields.AdIsNotReachable);
            }
            set {
                this.InnerConfig.Fields.Set(Fields.AdIsNotReachable, value.ToString());
            }
        }

        /// <summary>
        /// Gives a standalone instance its own empty wrapper. When the object is created through
        /// ConfigGeneric.Properties, the object initializer replaces this with the owning wrapper.
        /// </summary>
        public AdConfig () {
            this.InnerConfig = new ConfigGeneric<AdConfig> ();
        }
    }
}
