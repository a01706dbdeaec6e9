/*
 * Binds one Config row to a typed view T. It parses the row's value into the Fields collection and
 * serializes Fields back before each write. Properties creates T once and sets its InnerConfig to
 * this wrapper, so setters on T edit Fields directly. Update runs the view's OnBeforeWrite hook,
 * copies Fields into the row and saves it; Reload rereads the row and parses it again.
 */
namespace PRILEVEX.DataLayer.Schema.Configs {
    using System;

    using ObdeRen.DataAccess;
    using Types;
using ObdeRen.Util;

    public class ConfigGeneric<T> where T : IConfig<T>, new () {
        Config config;
        T properties;

        Config Config {
            get {
                return config;
            }
            // Assigning a row always parses its value into Fields.
            set {
                config = value;
                this.OnLoad ();
            }
        }

        public DataAccessProvider InnerProvider {
            get {
                return Config.UnderlyingDataAccessProvider;
            }
        }

        void OnLoad () {
            Fields.LoadFromString (config.PropertyValue);
        }

        public static ConfigGeneric<T> GetByPropertyName (ConfigEntries propertyName, DataAccessProvider daProvider) {
            var conf = Config.GetByPropertyName (propertyName, daProvider);
            return new ConfigGeneric<T> { Config = conf };
        }

        public void Update () {
            this.OnBeforeAnyWrite ();
            this.config.Update ();
        }

        public void Reload () {
            this.config.Reload ();
            this.OnLoad ();
        }

        /// <summary>
        /// The hook runs before serialization, so values it sets, such as LastUpdate, are included
        /// in the saved text.
        /// </summary>
        private void OnBeforeAnyWrite () {
            var p = this.Properties;
            p.OnBeforeWrite ();
            this.config.PropertyValue = this.Fields.ToString ();
        }

        public T Properties {
            get {
                return this.properties ?? (this.properties = new T () { InnerConfig = this });
            }
        }

        public static implicit operator T (ConfigGeneric<T> configGeneric) {
            return configGeneric.Properties;
        }

        public NameValueCollectionString Fields = new NameValueCollectionString();

        public void SetConfigPropertyValue_FOR_UNITTESTING (string value) {
            if (config == null) {
                this.config = new Config (0, String.Empty, value, null);
            }
            else {
                config.PropertyValue = value;
            }
            this.OnLoad ();
        }
    }
}
