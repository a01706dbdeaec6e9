/*
 * Keeps named configuration values as Security records, where the Guid is the SecurityEntries name
 * and the Value is a string. GetRecord returns the stored record, or an unsaved new one with a
 * null Value. The RecordsExtensions methods read and write values through it, and each write
 * replaces the record by deleting it and then inserting it.
 */
namespace PRILEVEX.AgentCommunication.Schema
{
    using System;

    using PRILEVEX.Agent;
    using PRILEVEX.Logging;

    [Serializable]
    public class Security : Schema<Security>
    {
        public String Value { get; set; }

        public bool BoolValue
        {
            get
            {
                // A missing value reads as false. Otherwise Boolean.Parse accepts True or False in
                // any case and throws FormatException on other text, and the setter stores True or
                // False.
                return this.Value != null ? Boolean.Parse(this.Value) : false;
            }
            set
            {
                this.Value = value.ToString();
            }
        }

        public static Security GetRecord(SecurityEntries recordType, IDataSession dataSession)
        {
            // Falls back to a new record that is not inserted, so reading an absent entry gives a
            // null Value without creating the entry.
            return Get(recordType.ToString(), dataSession) ?? new Security(recordType, dataSession);
        }

        public Security()
        { }

        public Security(SecurityEntries record, IDataSession dataSession, String value = null)
            : this(record.ToString(), dataSession, value)
        { }

        public Security(String key, IDataSession dataSession, String value = null)
        {
            this.Guid = key;
            this.Value = value;
            this.dataSession = dataSession;
        }

        public static implicit operator String(Security schema)
        {
            // Lets a record be used directly as its string Value.
            return schema.Value;
        }
    }

    public static class RecordsExtensions
    {
        public static Security GetRecord(this SecurityEntries record, IDataSession dataSession)
        {
            return Security.GetRecord(record, dataSession);
        }

        public static String GetValue(this SecurityEntries record, IDataSession dataSession)
        {
            return record.GetRecord(dataSession).Value;
        }

        public static bool GetBoolValue(this SecurityEntries record, IDataSession dataSession)
        {
            return record.GetRecord(dataSession).BoolValue;
        }

        /// <summary>
        /// Stores the flag as True or False text, the form that BoolValue parses.
        /// </summary>
        public static Security SetRecord(this SecurityEntries record, bool value, IDataSession dataSession, bool setOnlyIfEmpty = false)
        {
            return record.SetRecord(value.ToString(), dataSession, setOnlyIfEmpty);
        }

        public static Security SetRecord(this SecurityEntries record, String value, IDataSession dataSession, bool setOnlyIfEmpty = false)
        {
            var entry = record.GetRecord(dataSession);

            // With setOnlyIfEmpty false the value is always written. With true it is written only
            // when the current Value is null or empty.
            if (!setOnlyIfEmpty || String.IsNullOrEmpty(record.GetRecord(dataSession).Value))
            {
                // Deleting and then inserting replaces whatever is stored under the same key with
                // the new value.
                entry.TryDelete();

                entry.Value = value;
                entry.Insert();

                MftContext.ForAgent.GenericContext("Config set " + record + "=" + value).Log();

                return entry;
            }

            // Null tells the caller that the existing value was kept.
            return null;
        }
    }
}
