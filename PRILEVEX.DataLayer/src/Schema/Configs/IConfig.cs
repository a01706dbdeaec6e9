/*
 * Base for the typed setting views. It holds the link back to their ConfigGeneric wrapper and the
 * field helpers they share. Every write through the wrapper first calls OnBeforeWrite, which
 * stamps LastUpdate; an override that skips the base call loses that stamp.
 */
namespace PRILEVEX.DataLayer.Schema.Configs {

    using System;
    using System.Globalization;

    using ObdeRen.LoggingAndExceptions;

    public abstract class IConfig<T> where T : IConfig<T>, new () {

        public ConfigGeneric<T> InnerConfig { get; set; }

        static readonly string dateFormat = "yyyy-MM-dd HH:mm:ss";

        public virtual void OnBeforeWrite () {
            this.LastUpdate = DateTime.Now;
        }

        #region Last update time

        /// <summary>
        /// Stored as local time in the yyyy-MM-dd HH:mm:ss form, so milliseconds are dropped. A
        /// missing or unreadable field gives DateTime.MinValue.
        /// </summary>
        public DateTime LastUpdate {
            get {
                DateTime value;
                if (DateTime.TryParseExact (InnerConfig.Fields.GetString ("LastUpdate"), dateFormat, null, DateTimeStyles.None, out value)) {
                    return value;
                }
                else {
                    return DateTime.MinValue;
                }
            }
            set {
                this.InnerConfig.Fields.Set ("LastUpdate", value.ToString (dateFormat));
            }
        }
        #endregion

        public bool GetBoolProperty (Enum fieldName) {
            bool value;
            if(bool.TryParse (InnerConfig.Fields.GetString (fieldName), out value)) {
                return value;
            }
            else {
                return false;
            }
        }

        public virtual void Update () {
            this.InnerConfig.Update ();
        }


        public virtual void Reload() {
            this.InnerConfig.Reload ();
        }
    }
}
