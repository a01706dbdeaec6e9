/*
 * Maps one widget row to and from the database through named stored procedures and exposes
 * UI-facing views of the same fields. Insert, Update and Delete each send the current property
 * values, or just the id, to a stored procedure. After the write they call OnAfterAnyWrite, which
 * reloads every widget and stores the count of enabled ones in the widget license config. Reads go
 * through GetById, GetByPublicGuid and GetAll, which build instances via
 * RecordFillable.FillFromRecord. Wrapper properties add display names and validation attributes,
 * translate YesNoByte flags to bools and validate the comma-separated recipient list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.Util;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace PRILEVEX.DataLayer.Schema
{
    /// <summary>
    /// A widget record that carries its own data-access provider, inherited from DataAccessAware,
    /// so instance methods such as Update, Reload and Delete can reach the database without being
    /// handed a provider.
    /// </summary>
    public class Widget : DataAccessAware, RecordFillable, IdAble
    {
        /// <summary>
        /// Only this class and subclasses set the id: FillFromRecord sets it from column 0, and
        /// Insert sets it to the database-assigned id unless keepOldId is true.
        /// </summary>
        public int Id { get; protected set; }
        public string Domain { get; set; }
        /// <summary>
        /// Each SetX method assigns its property and returns this, so calls can be chained, for
        /// example new Widget(p).SetName(n).SetDomain(d).Insert().
        /// </summary>
        public Widget SetDomain(string domain) { Domain = domain; return this; }
        public double DefaultExpireDuration { get; set; }
        public Widget SetDefaultExpireDuration(double defaultExpireDuration) { DefaultExpireDuration = defaultExpireDuration; return this; }
        public int DefaultMaxDownloads { get; set; }
        public Widget SetDefaultMaxDownloads(int defaultMaxDownloads) { DefaultMaxDownloads = defaultMaxDownloads; return this; }
        public string HtmlSnippet { get; set; }
        public Widget SetHtmlSnippet(string htmlSnippet) { HtmlSnippet = htmlSnippet; return this; }
        public string PublicGuid { get; set; }
        public Widget SetPublicGuid(string publicGuid) { PublicGuid = publicGuid; return this; }
        public WidgetAvailabilityState AvailabilityState { get; set; }
        public Widget SetAvailabilityState(WidgetAvailabilityState availabilityState) { AvailabilityState = availabilityState; return this; }
        public DateTime CreationDate { get; set; }
        public Widget SetCreationDate(DateTime creationDate) { CreationDate = creationDate; return this; }
        public int AgentId { get; set; }
        public Widget SetAgentId(int agentId) { AgentId = agentId; return this; }
        public YesNoByte CanChangeExpireDuration { get; set; }
        public Widget SetCanChangeExpireDuration(YesNoByte canChangeExpireDuration) { CanChangeExpireDuration = canChangeExpireDuration; return this; }
        public YesNoByte CanChangeMaxDownloads { get; set; }
        public Widget SetCanChangeMaxDownloads(YesNoByte canChangeMaxDownloads) { CanChangeMaxDownloads = canChangeMaxDownloads; return this; }
        public string Name { get; set; }
        public Widget SetName(string name) { Name = name; return this; }
        public YesNoByte DefaultUploadSuccess { get; set; }
        public Widget SetDefaultUploadSuccess(YesNoByte defaultUploadSuccess) { DefaultUploadSuccess = defaultUploadSuccess; return this; }
        public YesNoByte DefaultUploadFailure { get; set; }
        public Widget SetDefaultUploadFailure(YesNoByte defaultUploadFailure) { DefaultUploadFailure = defaultUploadFailure; return this; }
        public YesNoByte CanChangeUploadSuccess { get; set; }
        public Widget SetCanChangeUploadSuccess(YesNoByte canChangeUploadSuccess) { CanChangeUploadSuccess = canChangeUploadSuccess; return this; }
        public YesNoByte CanChangeUploadFailure { get; set; }
        public Widget SetCanChangeUploadFailure(YesNoByte canChangeUploadFailure) { CanChangeUploadFailure = canChangeUploadFailure; return this; }
        public DownloadNotice DefaultDownloadNotice { get; set; }
        public Widget SetDefaultDownloadNotice(DownloadNotice defaultDownloadNotice) { DefaultDownloadNotice = defaultDownloadNotice; return this; }
        public YesNoByte CanChangeDownloadNotice { get; set; }
        public Widget SetCanChangeDownloadNotice(YesNoByte canChangeDownloadNotice) { CanChangeDownloadNotice = canChangeDownloadNotice; return this; }
        public DownloadAuthenticationMode DownloadAuthenticationMode { get; set; }
        public Widget SetDownloadAuthenticationMode(DownloadAuthenticationMode downloadAuthenticationMode) { DownloadAuthenticationMode = downloadAuthenticationMode; return this; }
        public string Recipient { get; set; }
        public Widget SetRecipient(string recipient) { Recipient = recipient; return this; }

        /// <summary>
        /// Passes null as the provider, so an instance built this way needs ForceProvider before
        /// any member that touches the database, including Insert, Update, Reload, Delete and
        /// Agent.
        /// </summary>
        public Widget() : base(null) { }
        public Widget(DataAccessProvider dataProvider) : base(dataProvider) { }

        /// <summary>
        /// Takes every column value in the same order FillFromRecord reads them, plus the provider
        /// that later instance calls will use.
        /// </summary>
        internal Widget(int id, string domain, double defaultExpireDuration, int defaultMaxDownloads, string htmlSnippet, string publicGuid, WidgetAvailabilityState availabilityState, DateTime creationDate, int agentId, YesNoByte canChangeExpireDuration, YesNoByte canChangeMaxDownloads, string name, YesNoByte defaultUploadSuccess, YesNoByte defaultUploadFailure, YesNoByte canChangeUploadSuccess, YesNoByte canChangeUploadFailure, DownloadNotice defaultDownloadNotice, YesNoByte canChangeDownloadNotice, DownloadAuthenticationMode downloadAuthenticationMode, string recipient, DataAccessProvider dataProvider)
            : base(dataProvider)
        {
            Id = id;
            Domain = domain;
            DefaultExpireDuration = defaultExpireDuration;
            DefaultMaxDownloads = defaultMaxDownloads;
            HtmlSnippet = htmlSnippet;
            PublicGuid = publicGuid;
            AvailabilityState = availabilityState;
            CreationDate = creationDate;
            AgentId = agentId;
            CanChangeExpireDuration = canChangeExpireDuration;
            CanChangeMaxDownloads = canChangeMaxDownloads;
            Name = name;
            DefaultUploadSuccess = defaultUploadSuccess;
            DefaultUploadFailure = defaultUploadFailure;
            CanChangeUploadSuccess = canChangeUploadSuccess;
            CanChangeUploadFailure = canChangeUploadFailure;
            DefaultDownloadNotice = defaultDownloadNotice;
            CanChangeDownloadNotice = canChangeDownloadNotice;
            DownloadAuthenticationMode = downloadAuthenticationMode;
            Recipient = recipient;
        }

        /// <summary>
        /// Sends every field except Id to mftWidgetInsert and reads the new id as a scalar. The
        /// license recount runs before Id is assigned, so if that recount throws, the row already
        /// exists but this instance still holds its old Id. With keepOldId true the instance keeps
        /// its current Id, yet the new id is still returned, so the caller can see both.
        /// </summary>
        public int Insert(bool keepOldId = false)
        {
            try
            {
                var storedProcedure = underlyingDataAccessProvider.PrepareStoredProcedure("mftWidgetInsert");
                storedProcedure.AddParam("domain", DbType.String, Domain);
                storedProcedure.AddParam("defaultExpireDuration", DbType.Double, DefaultExpireDuration);
                storedProcedure.AddParam("defaultMaxDownloads", DbType.Int32, DefaultMaxDownloads);
                storedProcedure.AddParam("htmlSnippet", DbType.String, HtmlSnippet);
                storedProcedure.AddParam("publicGuid", DbType.String, PublicGuid);
                storedProcedure.AddParam("availabilityState", DbType.Int32, AvailabilityState);
                storedProcedure.AddParam("creationDate", DbType.DateTime, CreationDate);
                storedProcedure.AddParam("agentId", DbType.Int32, AgentId);
                storedProcedure.AddParam("canChangeExpireDuration", DbType.Byte, CanChangeExpireDuration);
                storedProcedure.AddParam("canChangeMaxDownloads", DbType.Byte, CanChangeMaxDownloads);
                storedProcedure.AddParam("name", DbType.String, Name);
                storedProcedure.AddParam("defaultUploadSuccess", DbType.Byte, DefaultUploadSuccess);
                storedProcedure.AddParam("defaultUploadFailure", DbType.Byte, DefaultUploadFailure);
                storedProcedure.AddParam("canChangeUploadSuccess", DbType.Byte, CanChangeUploadSuccess);
                storedProcedure.AddParam("canChangeUploadFailure", DbType.Byte, CanChangeUploadFailure);
                storedProcedure.AddParam("defaultDownloadNotice", DbType.Int32, DefaultDownloadNotice);
                storedProcedure.AddParam("canChangeDownloadNotice", DbType.Byte, CanChangeDownloadNotice);
                storedProcedure.AddParam("downloadAuthenticationMode", DbType.Int32, DownloadAuthenticationMode);
                storedProcedure.AddParam("recipient", DbType.String, Recipient);

                // The stored procedure is expected to return the new row's id as the first column
                // of the first row.
                int insertedId = storedProcedure.ExecuteScalarToInt();
                OnAfterAnyWrite(insertedId, underlyingDataAccessProvider);
                // For example, if an object with Id 7 is inserted with keepOldId true and the
                // database assigns 42, Id stays 7 and the method returns 42.
                if (!keepOldId) Id = insertedId;
                return insertedId;
            }
            catch (DataAccessException ex)
            {
                throw
                    MftContext.ForDataLayer
                    .FailedToExecuteStoredProcedure("mftWidgetInsert", ex)
                    .ToDataLayerException();
            }
        }

        /// <summary>
        /// Writes every field to the row identified by Id. Exactly one row must be affected, so an
        /// Id of 0 on an object that was never inserted or loaded ends in the wrong-row-count
        /// error.
        /// </summary>
        public virtual void Update()
        {
            try
            {
                var storedProcedure = underlyingDataAccessProvider.PrepareStoredProcedure("mftWidgetUpdate");
                storedProcedure.AddParam("widgetId", DbType.Int32, Id);
                storedProcedure.AddParam("domain", DbType.String, Domain);
                storedProcedure.AddParam("defaultExpireDuration", DbType.Double, DefaultExpireDuration);
                storedProcedure.AddParam("defaultMaxDownloads", DbType.Int32, DefaultMaxDownloads);
                storedProcedure.AddParam("htmlSnippet", DbType.String, HtmlSnippet);
                storedProcedure.AddParam("publicGuid", DbType.String, PublicGuid);
                storedProcedure.AddParam("availabilityState", DbType.Int32, AvailabilityState);
                storedProcedure.AddParam("creationDate", DbType.DateTime, CreationDate);
                storedProcedure.AddParam("agentId", DbType.Int32, AgentId);
                storedProcedure.AddParam("canChangeExpireDuration", DbType.Byte, CanChangeExpireDuration);
                storedProcedure.AddParam("canChangeMaxDownloads", DbType.Byte, CanChangeMaxDownloads);
                storedProcedure.AddParam("name", DbType.String, Name);
                storedProcedure.AddParam("defaultUploadSuccess", DbType.Byte, DefaultUploadSuccess);
                storedProcedure.AddParam("defaultUploadFailure", DbType.Byte, DefaultUploadFailure);
                storedProcedure.AddParam("canChangeUploadSuccess", DbType.Byte, CanChangeUploadSuccess);
                storedProcedure.AddParam("canChangeUploadFailure", DbType.Byte, CanChangeUploadFailure);
                storedProcedure.AddParam("defaultDownloadNotice", DbType.Int32, DefaultDownloadNotice);
                storedProcedure.AddParam("canChangeDownloadNotice", DbType.Byte, CanChangeDownloadNotice);
                storedProcedure.AddParam("downloadAuthenticationMode", DbType.Int32, DownloadAuthenticationMode);
                storedProcedure.AddParam("recipient", DbType.String, Recipient);

                int rowsAffected = storedProcedure.ExecuteNonQuery();
                // The license recount runs before the row-count check, so it still happens when
                // zero or several rows were changed.
                OnAfterAnyWrite(Id, underlyingDataAccessProvider);
                if (rowsAffected != 1)
                    throw
                        MftContext.ForDataLayer
                        .WrongNumberOfRowsAffectedByStoredProcedure("mftWidgetUpdate", rowsAffected)
                        .ToDataLayerException();
            }
            catch (DataAccessException ex)
            {
                throw
                    MftContext.ForDataLayer
                    .FailedToExecuteStoredProcedure("mftWidgetUpdate", ex)
                    .ToDataLayerException();
            }
        }

        /// <summary>
        /// Fetches a fresh copy by Id and copies every field except Id onto this instance, so
        /// references held elsewhere see the database values, and any unsaved edits are lost. It
        /// returns this for chaining.
        /// </summary>
        public virtual Widget Reload()
        {
            Widget selectedWidget = GetById(Id, underlyingDataAccessProvider);
            Domain = selectedWidget.Domain;
            DefaultExpireDuration = selectedWidget.DefaultExpireDuration;
            DefaultMaxDownloads = selectedWidget.DefaultMaxDownloads;
            HtmlSnippet = selectedWidget.HtmlSnippet;
            PublicGuid = selectedWidget.PublicGuid;
            AvailabilityState = selectedWidget.AvailabilityState;
            CreationDate = selectedWidget.CreationDate;
            AgentId = selectedWidget.AgentId;
            CanChangeExpireDuration = selectedWidget.CanChangeExpireDuration;
            CanChangeMaxDownloads = selectedWidget.CanChangeMaxDownloads;
            Name = selectedWidget.Name;
            DefaultUploadSuccess = selectedWidget.DefaultUploadSuccess;
            DefaultUploadFailure = selectedWidget.DefaultUploadFailure;
            CanChangeUploadSuccess = selectedWidget.CanChangeUploadSuccess;
            CanChangeUploadFailure = selectedWidget.CanChangeUploadFailure;
            DefaultDownloadNotice = selectedWidget.DefaultDownloadNotice;
            CanChangeDownloadNotice = selectedWidget.CanChangeDownloadNotice;
            DownloadAuthenticationMode = selectedWidget.DownloadAuthenticationMode;
            Recipient = selectedWidget.Recipient;

            return this;
        }

        /// <summary>
        /// Deletes the row with this instance's Id through its own provider. The object's
        /// properties are left as they were.
        /// </summary>
        public void Delete()
        {
            Delete(Id, underlyingDataAccessProvider);
        }

        /// <summary>
        /// Deletes by id and then recounts enabled widgets for the license. Any count other than
        /// one affected row, including zero for an id that does not exist, is reported as an error
        /// after the recount has already run.
        /// </summary>
        internal static void Delete(int id, DataAccessProvider daProvider)
        {
            try
            {
                var storedProcedure = daProvider.PrepareStoredProcedure("mftWidgetDelete");
                storedProcedure.AddParam("widgetId", DbType.Int32, id);

                int rowsAffected = storedProcedure.ExecuteNonQuery();
                OnAfterAnyWrite(id, daProvider);
                if (rowsAffected != 1)
                    throw
                        MftContext.ForDataLayer
                        .WrongNumberOfRowsAffectedByStoredProcedure("mftWidgetDelete", rowsAffected)
                        .ToDataLayerException();
            }
            catch (DataAccessException ex)
            {
                throw
                    MftContext.ForDataLayer
                    .FailedToExecuteStoredProcedure("mftWidgetDelete", ex)
                    .ToDataLayerException();
            }
        }

        /// <summary>
        /// Expects the procedure to yield the single row for the id. Each row is turned into a
        /// Widget by FillerFromRecord, which calls FillFromRecord.
        /// </summary>
        internal static Widget GetById(int id, DataAccessProvider daProvider)
        {
            try
            {
                var storedProcedure = daProvider.PrepareStoredProcedure("mftWidgetSelectById");
                storedProcedure.AddParam("widgetId", DbType.Int32, id);
                return storedProcedure.ExecuteReaderToOne<Widget, FillerFromRecord<Widget>>();
            }
            catch (DataAccessException ex)
            {
                throw
                    MftContext.ForDataLayer
                    .FailedToExecuteStoredProcedure("mftWidgetSelectById", ex)
                    .ToDataLayerException();
            }

        }

        /// <summary>
        /// Unlike the other reads, a DataAccessException here is swallowed and an empty list is
        /// returned, so callers cannot tell a failed query from a GUID that matches nothing.
        /// </summary>
        internal static List<Widget> GetByPublicGuid(string PublicGuid, DataAccessProvider daProvider)
        {
            try
            {
                var storedProcedure = daProvider.PrepareStoredProcedure("mftWidgetSelectByPublicGuid");
                storedProcedure.AddParam("publicGuid", DbType.String, PublicGuid);
                return storedProcedure.ExecuteReaderTo<Widget, FillerFromRecord<Widget>>();
            }
            catch (DataAccessException)
            {
                return new List<Widget>();
            }
        }

        /// <summary>
        /// Reads every widget row. UpdateLicenseCount also calls it after each write, so its cost
        /// grows with the size of the table.
        /// </summary>
        internal static List<Widget> GetAll(DataAccessProvider daProvider)
        {
            try
            {
                var storedProcedure = daProvider.PrepareStoredProcedure("mftWidgetSelectAll");
                return storedProcedure.ExecuteReaderTo<Widget, FillerFromRecord<Widget>>();
            }
            catch (DataAccessException ex)
            {
                throw
                    MftContext.ForDataLayer
                    .FailedToExecuteStoredProcedure("mftWidgetSelectAll", ex)
                    .ToDataLayerException();
            }
        }

        /// <summary>
        /// Fills this instance from one result row, using positions rather than names to read
        /// values. At least 20 columns are required, and the first 20 must have exactly these names
        /// in this order. Extra columns after index 19 are ignored.
        /// </summary>
        void RecordFillable.FillFromRecord(IDataRecord dataRecord)
        {
            // Checks the count first, so that GetName below cannot be called with an index past
            // the end of the record.
            if (dataRecord.FieldCount < 20)
                throw
                    MftContext.ForDataLayer
                    .UnexpectedColumnCountFromStoredProcedure("Widget", "20", dataRecord.FieldCount.ToString())
                    .ToDataLayerException();

            // The name comparison is exact and case-sensitive, so a renamed or reordered column in
            // the procedure's output fails here instead of silently filling the wrong property.
            if (
                dataRecord.GetName(0) != "widgetId"
                || dataRecord.GetName(1) != "domain"
                || dataRecord.GetName(2) != "defaultExpireDuration"
                || dataRecord.GetName(3) != "defaultMaxDownloads"
                || dataRecord.GetName(4) != "htmlSnippet"
                || dataRecord.GetName(5) != "publicGuid"
                || dataRecord.GetName(6) != "availabilityState"
                || dataRecord.GetName(7) != "creationDate"
                || dataRecord.GetName(8) != "agentId"
                || dataRecord.GetName(9) != "canChangeExpireDuration"
                || dataRecord.GetName(10) != "canChangeMaxDownloads"
                || dataRecord.GetName(11) != "name"
                || dataRecord.GetName(12) != "defaultUploadSuccess"
                || dataRecord.GetName(13) != "defaultUploadFailure"
                || dataRecord.GetName(14) != "canChangeUploadSuccess"
                || dataRecord.GetName(15) != "canChangeUploadFailure"
                || dataRecord.GetName(16) != "defaultDownloadNotice"
                || dataRecord.GetName(17) != "canChangeDownloadNotice"
                || dataRecord.GetName(18) != "downloadAuthenticationMode"
                || dataRecord.GetName(19) != "recipient"
            )
                throw
                    MftContext.ForDataLayer
                    .UnexpectedColumnNameFromStoredProcedure("Widget")
                    .ToDataLayerException();

            // Each NULL column falls back to the type's default: 0 for numbers, null for strings,
            // and the enum value whose underlying number is 0 for enum-typed fields.
            Id = dataRecord[0] != DBNull.Value ? dataRecord.GetInt32(0) : default(int);
            Domain = dataRecord[1] != DBNull.Value ? dataRecord.GetString(1) : default(string);
            DefaultExpireDuration = dataRecord[2] != DBNull.Value ? dataRecord.GetDouble(2) : default(double);
            DefaultMaxDownloads = dataRecord[3] != DBNull.Value ? dataRecord.GetInt32(3) : default(int);
            HtmlSnippet = dataRecord[4] != DBNull.Value ? dataRecord.GetString(4) : default(string);
            PublicGuid = dataRecord[5] != DBNull.Value ? dataRecord.GetString(5) : default(string);
            AvailabilityState = (WidgetAvailabilityState)(dataRecord[6] != DBNull.Value ? dataRecord.GetInt32(6) : default(int));
            // CreationDate is the one exception to default values: a NULL becomes a fixed fallback
            // date rather than DateTime.MinValue.
            CreationDate = dataRecord[7] != DBNull.Value ? dataRecord.GetDateTime(7) : new DateTime(1980, 1, 1);
            AgentId = dataRecord[8] != DBNull.Value ? dataRecord.GetInt32(8) : default(int);
            // YesNoByte columns are read as bytes and cast directly, so a stored byte that matches
            // no named value still becomes a YesNoByte holding that number.
            CanChangeExpireDuration = (YesNoByte)(dataRecord[9] != DBNull.Value ? dataRecord.GetByte(9) : default(byte));
            CanChangeMaxDownloads = (YesNoByte)(dataRecord[10] != DBNull.Value ? dataRecord.GetByte(10) : default(byte));
            Name = dataRecord[11] != DBNull.Value ? dataRecord.GetString(11) : default(string);
            DefaultUploadSuccess = (YesNoByte)(dataRecord[12] != DBNull.Value ? dataRecord.GetByte(12) : default(byte));
            DefaultUploadFailure = (YesNoByte)(dataRecord[13] != DBNull.Value ? dataRecord.GetByte(13) : default(byte));
            CanChangeUploadSuccess = (YesNoByte)(dataRecord[14] != DBNull.Value ? dataRecord.GetByte(14) : default(byte));
            CanChangeUploadFailure = (YesNoByte)(dataRecord[15] != DBNull.Value ? dataRecord.GetByte(15) : default(byte));
            DefaultDownloadNotice = (DownloadNotice)(dataRecord[16] != DBNull.Value ? dataRecord.GetInt32(16) : default(int));
            CanChangeDownloadNotice = (YesNoByte)(dataRecord[17] != DBNull.Value ? dataRecord.GetByte(17) : default(byte));
            DownloadAuthenticationMode = (DownloadAuthenticationMode)(dataRecord[18] != DBNull.Value ? dataRecord.GetInt32(18) : default(int));
            Recipient = dataRecord[19] != DBNull.Value ? dataRecord.GetString(19) : default(string);
        }

        /// <summary>
        /// Widens the int Id to long to satisfy IdAble.
        /// </summary>
        public long GetId() { return Id; }

        /// <summary>
        /// Exposes the flag as a bool. Any value other than No, including unnamed byte values,
        /// reads as true, and writing normalizes the flag to Yes or No. The same pattern is used by
        /// the other *Bool properties below.
        /// </summary>
        [DisplayName("[Editable]")]
        public bool CanChangeExpireDurationBool
        {
            get { return CanChangeExpireDuration != YesNoByte.No; }
            set { CanChangeExpireDuration = value ? YesNoByte.Yes : YesNoByte.No; }
        }

        [DisplayName("[Editable]")]
        public bool CanChangeMaxDownloadsBool
        {
            get { return CanChangeMaxDownloads != YesNoByte.No; }
            set { CanChangeMaxDownloads = value ? YesNoByte.Yes : YesNoByte.No; }
        }

        [DisplayName("[Editable]")]
        public bool CanChangeUploadSuccessBool
        {
            get { return CanChangeUploadSuccess != YesNoByte.No; }
            set { CanChangeUploadSuccess = value ? YesNoByte.Yes : YesNoByte.No; }
        }

        [DisplayName("[Editable]")]
        public bool CanChangeUploadFailureBool
        {
            get { return CanChangeUploadFailure != YesNoByte.No; }
            set { CanChangeUploadFailure = value ? YesNoByte.Yes : YesNoByte.No; }
        }

        [DisplayName("[Editable]")]
        public bool CanChangeDownloadNoticeBool
        {
            get { return CanChangeDownloadNotice != YesNoByte.No; }
            set { CanChangeDownloadNotice = value ? YesNoByte.Yes : YesNoByte.No; }
        }

        /// <summary>
        /// True when at least one of the five can-change flags is anything other than No. For
        /// example, if only CanChangeDownloadNotice is Yes, the result is true.
        /// </summary>
        public bool AreSettingsVisible
        {
            get
            {
                return
                    CanChangeExpireDurationBool
                    || CanChangeMaxDownloadsBool
                    || CanChangeUploadSuccessBool
                    || CanChangeUploadFailureBool
                    || CanChangeDownloadNoticeBool;
            }
        }

        /// <summary>
        /// Same bool view as the can-change flags, applied to the default upload-success flag.
        /// </summary>
        [DisplayName("[UploadSuccessNotification]")]
        public bool DefaultUploadSuccessBool
        {
            get { return DefaultUploadSuccess != YesNoByte.No; }
            set { DefaultUploadSuccess = value ? YesNoByte.Yes : YesNoByte.No; }
        }

        [DisplayName("[UploadFailureNotification]")]
        public bool DefaultUploadFailureBool
        {
            get { return DefaultUploadFailure != YesNoByte.No; }
            set { DefaultUploadFailure = value ? YesNoByte.Yes : YesNoByte.No; }
        }

        /// <summary>
        /// Uses the "g" format, which gives the short date and short time in the current culture,
        /// so the text depends on the thread's culture.
        /// </summary>
        public string CreationDateFormatted { get { return CreationDate.ToString("g"); } }

        /// <summary>
        /// A second name for Domain that carries required and maximum-length (1000) validation, so
        /// binding to it validates the same stored value that Insert and Update send as "domain".
        /// </summary>
        [DisplayName("[HostDomains]")]
        [Required(ErrorMessage = "[HostDomainRequired]")]
        [StringLength(1000, ErrorMessage = "[HostDomainTooLong]")]
        public string HostDomains
        {
            get { return Domain; }
            set { Domain = value; }
        }

        /// <summary>
        /// Copies only the fields a user may edit from another instance. Id, HtmlSnippet,
        /// PublicGuid, CreationDate and AgentId keep this instance's values. The expire-duration
        /// and max-downloads flags go through their bool views and are normalized to Yes or No,
        /// while the other flags are copied as raw YesNoByte values.
        /// </summary>
        public void LoadEditableFieldsFrom(Widget editedWidget)
        {
            AvailabilityState = editedWidget.AvailabilityState;
            CanChangeExpireDurationBool = editedWidget.CanChangeExpireDurationBool;
            CanChangeMaxDownloadsBool = editedWidget.CanChangeMaxDownloadsBool;
            CanChangeUploadSuccess = editedWidget.CanChangeUploadSuccess;
            CanChangeUploadFailure = editedWidget.CanChangeUploadFailure;
            CanChangeDownloadNotice = editedWidget.CanChangeDownloadNotice;
            DefaultExpireDuration = editedWidget.DefaultExpireDuration;
            DefaultMaxDownloads = editedWidget.DefaultMaxDownloads;
            DefaultUploadSuccess = editedWidget.DefaultUploadSuccess;
            DefaultUploadFailure = editedWidget.DefaultUploadFailure;
            DefaultDownloadNotice = editedWidget.DefaultDownloadNotice;
            DownloadAuthenticationMode = editedWidget.DownloadAuthenticationMode;
            Recipient = editedWidget.Recipient;
            Domain = editedWidget.Domain;
            Name = editedWidget.Name;
        }

        /// <summary>
        /// Each access runs a fresh lookup of the agent by AgentId through this instance's
        /// provider, and nothing is cached.
        /// </summary>
        public Agent Agent { get { return Agent.GetById(AgentId, underlyingDataAccessProvider); } }

        /// <summary>
        /// Turns a null Name or Domain into an empty string. Other string fields such as
        /// HtmlSnippet, PublicGuid and Recipient are left unchanged.
        /// </summary>
        public void DenullifyForInsert()
        {
            Name = Name ?? "";
            Domain = Domain ?? "";
        }

        /// <summary>
        /// Swaps the provider used by all later instance calls, including the Agent lookup. Static
        /// methods keep using the provider they are passed.
        /// </summary>
        public void ForceProvider(DataLayerProvider provider)
        {
            underlyingDataAccessProvider = provider.UnderlyingDataAccessProvider;
        }


        /// <summary>
        /// Pass-through view of AvailabilityState with a display name. Setting it does not recount
        /// the license; that only happens on the next Insert, Update or Delete.
        /// </summary>
        [DisplayName("[Availability]")]
        public WidgetAvailabilityState AvailabilityStateUi
        {
            get
            {
                return AvailabilityState;
            }
            set
            {
                AvailabilityState = value;
            }
        }

        /// <summary>
        /// Pass-through to DefaultExpireDuration with validation that accepts values from 0 through
        /// 100000 inclusive.
        /// </summary>
        [Required(ErrorMessage = "[ExpirationRequired]")]
        [DataType("double", ErrorMessage = "[InvalidExpiration]")]
        [Range(0d, 100000d, ErrorMessage = "[InvalidExpiration]")]
        [DisplayName("[ExpireAfter]")]
        public double DefaultExpireDurationUi
        {
            get
            {
                return DefaultExpireDuration;
            }
            set
            {
                DefaultExpireDuration = value;
            }
        }

        /// <summary>
        /// Pass-through to DefaultMaxDownloads. The pattern requires a nonzero digit after any
        /// leading zeros and at most seven digits, so together with the range, text input is
        /// accepted from 1 through 100000, and "0" or "000" fail the pattern.
        /// </summary>
        [DataType("int", ErrorMessage = "[InvalidMaxDownloads]")]
        [Required(ErrorMessage = "[MaxLimitRequired]")]
        [Range(0, 100000, ErrorMessage = "[InvalidMaxDownloads]")]
        [RegularExpression("^\\s*0*[1-9][0-9]{0,6}\\s*$", ErrorMessage = "[InvalidMaxDownloads]")]
        [DisplayName("[MaxDownloads]")]
        public int DefaultMaxDownloadsUi
        {
            get
            {
                return DefaultMaxDownloads;
            }
            set
            {
                DefaultMaxDownloads = value;
            }
        }

        /// <summary>
        /// Pass-through view of DefaultUploadSuccess as the raw YesNoByte, unlike
        /// DefaultUploadSuccessBool, which maps it to a bool.
        /// </summary>
        [DisplayName("[UploadSuccess]")]
        public YesNoByte DefaultUploadSuccessUi
        {
            get
            {
                return DefaultUploadSuccess;
            }
            set
            {
                DefaultUploadSuccess = value;
            }
        }

        /// <summary>
        /// Pass-through view of DefaultUploadFailure as the raw YesNoByte.
        /// </summary>
        [DisplayName("[UploadFailure]")]
        public YesNoByte DefaultUploadFailureUi
        {
            get
            {
                return DefaultUploadFailure;
            }
            set
            {
                DefaultUploadFailure = value;
            }
        }

        /// <summary>
        /// Pass-through view of DefaultDownloadNotice with a display name.
        /// </summary>
        [DisplayName("[SendDownloadNotice]")]
        public DownloadNotice DefaultDownloadNoticeUi
        {
            get
            {
                return DefaultDownloadNotice;
            }
            set
            {
                DefaultDownloadNotice = value;
            }
        }

        /// <summary>
        /// Pass-through view of DownloadAuthenticationMode with a display name.
        /// </summary>
        [DisplayName("[AuthenticationMode]")]
        public DownloadAuthenticationMode DownloadAuthenticationModeUi
        {
            get
            {
                return DownloadAuthenticationMode;
            }
            set
            {
                DownloadAuthenticationMode = value;
            }
        }

        /// <summary>
        /// Pass-through to Name that marks it required for form validation.
        /// </summary>
        [DisplayName("[Name]")]
        [Required(ErrorMessage = "[RecipientRequired]")]
        public string NameUi
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        /// <summary>
        /// Pass-through to Recipient. Required rejects an empty value, and ValidateRecipient then
        /// checks each comma-separated address.
        /// </summary>
        [DisplayName("[Recipient]")]
        [Required(ErrorMessage = "[RecipientRequired]")]
        [CustomValidation(typeof(Widget), "ValidateRecipient")]
        public string RecipientUi
        {
            get
            {
                return Recipient;
            }
            set
            {
                Recipient = value;
            }
        }
        /// <summary>
        /// Returns Success only if every item from SplitRecipients matches the address pattern, and
        /// stops at the first item that fails. A null value splits into no items and passes, which
        /// leaves the empty case to Required. A non-string value throws InvalidCastException at the
        /// cast.
        /// </summary>
        public static ValidationResult ValidateRecipient(object value, ValidationContext context)
        {
            var recipients = SplitRecipients((string)value);
            foreach (var recipient in recipients)
            {
                var match = RegexHelper.MatchFirst("^(?:(?:\"[^\"]*\"\\s*)?\\s*(?:(?<email>[A-Z0-9._%+-]+@[A-Z0-9.-]+\\.[A-Z]{2,5})|<(?<email>[A-Z0-9._%+-]+@[A-Z0-9.-]+\\.[A-Z]{2,5})>))$", recipient);
                if (match == null)
                {
                    // The message quotes the failing item and appends a brace-delimited token
                    // rather than literal text.
                    return new ValidationResult("'" + recipient + "' {IsInvalidRecipientAddress}");
                }
            }
            return ValidationResult.Success;
        }

        /// <summary>
        /// Splits this instance's Recipient with the same rules that validation uses.
        /// </summary>
        public List<string> SplitRecipients()
        {
            return SplitRecipients(Recipient);
        }

        private static List<string> SplitRecipients(string value)
        {
            if (value == null) return new List<string>();
            var items = value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
            var trimmedItems = new List<string>();
            items.ForEach(item => trimmedItems.Add(item.Trim()));
            return trimmedItems;
        }

        /// <summary>
        /// Shared hook that Insert, Update and the static Delete call after their stored procedure
        /// has run. The id argument is not used by the recount.
        /// </summary>
        private static void OnAfterAnyWrite(int id, DataAccessProvider daProvider)
        {
            UpdateLicenseCount(daProvider);
        }

        /// <summary>
        /// Recomputes the license usage from scratch: it loads all widgets, counts those whose
        /// AvailabilityState is Enabled, stores the count in Used and saves the config. For
        /// example, with five widgets of which three are Enabled, Used becomes 3, whatever the
        /// previous value was. A failure here surfaces from the write method even though that write
        /// has already reached the database.
        /// </summary>
        private static void UpdateLicenseCount(DataAccessProvider daProvider)
        {
            ConfigGeneric<LicenseConfig> license = Config.GetLicenseConfig<WidgetLicense>(daProvider);
            license.Properties.Used = GetAll(daProvider)
                .Count(widget => widget.AvailabilityState == WidgetAvailabilityState.Enabled);
            license.Update();
        }
    }
}
