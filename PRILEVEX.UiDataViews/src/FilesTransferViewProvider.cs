/*
 * Loads lists of FilesTransferView rows for the inbox, outbox, composing and deleted views. Most
 * take one email id, while the compliance-officer and deleted variants take none. Each public
 * entry point chooses between an unfiltered stored procedure and a matching filter procedure. When
 * a search term is given, it first runs LuceneSearch.Search, packs the matching transfer ids into
 * a space-separated string with GetFileTransferIds, and passes that string as the filter
 * parameter. Every query method prepares one stored procedure on the provider from the base class,
 * maps rows through FilesTransferView's record filler, and wraps a DataAccessException in a data
 * layer exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.Localization;
using PRILEVEX.Logging;
using PRILEVEX.Search;

namespace PRILEVEX.UiDataViews
{
    /// <summary>
    /// Holds no state beyond the data provider passed to the base; every query prepares its own
    /// stored procedure call.
    /// </summary>
    public class FilesTransferViewProvider : DataAccessAware
    {
        #region Existing Constructors

        internal FilesTransferViewProvider(DataAccessProvider dataProvider)
            : base(dataProvider)
        {

        }
        #endregion

        #region Inbox
        /// <summary>
        /// Reads email.Id directly, so a null email throws a NullReferenceException; of the Email
        /// overloads, only GetComposingFor(Email, string) checks for null.
        /// </summary>
        public List<FilesTransferView> GetInboxFor(Email email)
        {
            return this.GetInboxFor(email.Id);
        }

        public List<FilesTransferView> GetInboxFor(long emailId)
        {
            return GetInboxFor(emailId, this.underlyingDataAccessProvider);
        }

        /// <summary>
        /// Forwards to the protected GetInboxFor(long, string), which decides between the filtered
        /// and unfiltered inbox.
        /// </summary>
        public List<FilesTransferView> GetInboxFor(Email email, string term)
        {
            return this.GetInboxFor(email.Id, term);
        }


        /// <summary>
        /// A null, empty or whitespace term returns the unfiltered inbox. Any other term is
        /// searched first and the resulting id string becomes the filter, so a term that matches
        /// nothing still takes the filtered procedure, with a filter of two spaces.
        /// </summary>
        public List<FilesTransferView> GetInboxForEveryone(string term)
        {
            if (string.IsNullOrWhiteSpace(term))
            {
                return GetInboxForComplianceOfficer(underlyingDataAccessProvider);
            }
            else
            {
                var searchResults = GetFileTransferIds(term);
                return GetFilteredInboxForComplianceOfficer(searchResults, underlyingDataAccessProvider);
            }
        }

        /// <summary>
        /// Only a null term takes the unfiltered path; an empty or whitespace term still goes
        /// through the search and the filter procedure, unlike the compliance-officer methods,
        /// which test with IsNullOrWhiteSpace.
        /// </summary>
        protected List<FilesTransferView> GetInboxFor(long emailId, string term)
        {
            if (term != null)
            {
                var searchResults = GetFileTransferIds(term);
                return GetFilteredInboxFor(emailId, searchResults, underlyingDataAccessProvider);
            }
            else
            {
                return GetInboxFor(emailId, underlyingDataAccessProvider);
            }
        }

        /// <summary>
        /// Binds only the email id; the inbox procedure gets no expiration parameters, unlike the
        /// unfiltered outbox ones.
        /// </summary>
        protected List<FilesTransferView> GetInboxFor(long emailId, DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftFilesTransferViewInbox");
                sp.AddParam("emailId", DbType.Int64, emailId);
                var fillers = sp.ExecuteReaderTo<FilesTransferView,FillerFromRecord<FilesTransferView>>();
                return fillers;
            }
            catch (DataAccessException dataSpException)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFilesTransferViewInbox", dataSpException).ToDataLayerException();
            }
        }

        /// <summary>
        /// Every caller in this class passes the space-padded id string from GetFileTransferIds as
        /// term, not the raw search text.
        /// </summary>
        protected List<FilesTransferView> GetFilteredInboxFor(long emailId, string term, DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftFilesTransferViewInboxFilter");
                sp.AddParam("emailId", DbType.Int64, emailId);
                sp.AddParam("filter", DbType.String, term);
                var fillers = sp.ExecuteReaderTo<FilesTransferView, FillerFromRecord<FilesTransferView>>();
                return fillers;
            }
            catch (DataAccessException dataSpException)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFilesTransferViewInboxFilter", dataSpException).ToDataLayerException();
            }
        }

        /// <summary>
        /// No parameter narrows this query by email.
        /// </summary>
        protected List<FilesTransferView> GetInboxForComplianceOfficer(DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftFilesTransferViewInbox_ComplianceOfficer");
                var fillers = sp.ExecuteReaderTo<FilesTransferView, FillerFromRecord<FilesTransferView>>();
                return fillers;
            }
            catch (DataAccessException dataSpException)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFilesTransferViewInbox_ComplianceOfficer", dataSpException).ToDataLayerException();
            }
        }

        /// <summary>
        /// Binds the padded id string as its only parameter.
        /// </summary>
        protected List<FilesTransferView> GetFilteredInboxForComplianceOfficer(string term, DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftFilesTransferViewInboxFilter_ComplianceOfficer");
                sp.AddParam("filter", DbType.String, term);
                var fillers = sp.ExecuteReaderTo<FilesTransferView, FillerFromRecord<FilesTransferView>>();
                return fillers;
            }
            catch (DataAccessException dataSpException)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFilesTransferViewInboxFilter_ComplianceOfficer", dataSpException).ToDataLayerException();
            }
        }

        #endregion

        #region Outbox
        /// <summary>
        /// Reads email.Id with no null check.
        /// </summary>
        public List<FilesTransferView> GetOutboxFor(Email email)
        {
            return this.GetOutboxFor(email.Id);
        }

        public List<FilesTransferView> GetOutboxFor(long emailId)
        {
            return GetOutboxFor(emailId, this.underlyingDataAccessProvider);
        }

        public List<FilesTransferView> GetOutboxFor(Email email, string term)
        {
            return this.GetOutboxFor(email.Id, term);
        }

        /// <summary>
        /// Public, unlike GetInboxFor(long, string); like it, only a null term skips the search.
        /// </summary>
        public List<FilesTransferView> GetOutboxFor(long emailId, string term)
        {
            if (term != null)
            {
                var searchResults = GetFileTransferIds(term);
                return GetFilteredOutboxFor(emailId, searchResults,underlyingDataAccessProvider);
            }
            else
            {
                return GetOutboxFor(emailId, underlyingDataAccessProvider);
            }
        }
        protected List<FilesTransferView> GetOutboxFor(long emailId, DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftFilesTransferViewOutbox");
                sp.AddParam("emailId", DbType.Int64, emailId);
                // Adds Config's expiration parameters to the command. Of the outbox procedures,
                // only the two unfiltered ones call this; the filtered ones bind just the email id
                // and filter.
                Config.AddExpirationParams(sp);
                var fillers = sp.ExecuteReaderTo<FilesTransferView,FillerFromRecord<FilesTransferView>>();
                return fillers;
            }
            catch (DataAccessException dataSpException)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFilesTransferViewOutbox", dataSpException).ToDataLayerException();
            }
        }


        /// <summary>
        /// Same rule as GetInboxForEveryone: a null or whitespace term lists everything, and
        /// otherwise the search ids become the filter.
        /// </summary>
        public List<FilesTransferView> GetOutboxForComplianceOfficer(String term)
        {
            if (string.IsNullOrWhiteSpace(term))
            {
                return GetOutboxForComplianceOfficer(underlyingDataAccessProvider);
            }
            else
            {
                var searchResults = GetFileTransferIds(term);
                return GetFilteredOutboxForComplianceOfficer(searchResults, underlyingDataAccessProvider);
            }
        }

        /// <summary>
        /// Binds no email id, only Config's expiration parameters.
        /// </summary>
        protected List<FilesTransferView> GetOutboxForComplianceOfficer(DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftFilesTransferViewOutbox_ComplianceOfficer");
                Config.AddExpirationParams(sp);
                var fillers = sp.ExecuteReaderTo<FilesTransferView, FillerFromRecord<FilesTransferView>>();
                return fillers;
            }
            catch (DataAccessException dataSpException)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFilesTransferViewOutbox_ComplianceOfficer", dataSpException).ToDataLayerException();
            }
        }

        /// <summary>
        /// The filter here is the padded id string, and no expiration parameters are added.
        /// </summary>
        protected List<FilesTransferView> GetFilteredOutboxFor(long emailId, string term, DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftFilesTransferViewOutboxFilter");

                sp.AddParam("emailId", DbType.Int64, emailId);
                sp.AddParam("filter", DbType.String, term);
                var fillers = sp.ExecuteReaderTo<FilesTransferView, FillerFromRecord<FilesTransferView>>();
                return fillers;
            }
            catch (DataAccessException dataSpException)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFilesTransferViewOutboxFilter", dataSpException).ToDataLayerException();
            }
        }

        protected List<FilesTransferView> GetFilteredOutboxForComplianceOfficer(string term, DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftFilesTransferViewOutboxFilter_ComplianceOfficer");
                sp.AddParam("filter", DbType.String, term);
                var fillers = sp.ExecuteReaderTo<FilesTransferView, FillerFromRecord<FilesTransferView>>();
                return fillers;
            }
            catch (DataAccessException dataSpException)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFilesTransferViewOutboxFilter_ComplianceOfficer", dataSpException).ToDataLayerException();
            }
        }

        #endregion

        #region Composing

        /// <summary>
        /// Reads email.Id with no null check.
        /// </summary>
        public List<FilesTransferView> GetComposingFor(Email email)
        {
            return this.GetComposingFor(email.Id);
        }

        /// <summary>
        /// The only Email overload with a null check: a null email gives an empty list and no query
        /// runs.
        /// </summary>
        public List<FilesTransferView> GetComposingFor(Email email, string term)
        {
            if (email != null)
            {
                return this.GetComposingFor(email.Id, term);
            }
            else
            {
                return new List<FilesTransferView>();
            }
        }

        public List<FilesTransferView> GetComposingFor(long emailId)
        {
            return GetComposingFor(emailId, this.underlyingDataAccessProvider);
        }
        /// <summary>
        /// Only a null term skips the search, as in the inbox and outbox overloads.
        /// </summary>
        public List<FilesTransferView> GetComposingFor(long emailId, string term)
        {
            if (term != null)
            {
                var searchResults = GetFileTransferIds(term);
                return GetFilteredComposingFor(emailId, searchResults, underlyingDataAccessProvider);
            }
            else
            {
                return GetComposingFor(emailId, underlyingDataAccessProvider);
            }
        }
        protected List<FilesTransferView> GetComposingFor(long emailId, DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftFilesTransferViewComposing");
                sp.AddParam("emailId", DbType.Int64, emailId);
                var fillers = sp.ExecuteReaderTo<FilesTransferView, FillerFromRecord<FilesTransferView>>();
                return fillers;
            }
            catch (DataAccessException dataSpException)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFilesTransferViewComposing", dataSpException).ToDataLayerException();
            }
        }

        /// <summary>
        /// The filter here is the padded id string built by GetFileTransferIds in
        /// GetComposingFor(long, string).
        /// </summary>
        protected List<FilesTransferView> GetFilteredComposingFor(long emailId, string filter, DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftFilesTransferViewComposingFilter");
                sp.AddParam("emailId", DbType.Int64, emailId);
                sp.AddParam("filter", DbType.String, filter);

                var fillers = sp.ExecuteReaderTo<FilesTransferView, FillerFromRecord<FilesTransferView>>();
                return fillers;
            }
            catch (DataAccessException dataSpException)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFilesTransferViewComposing", dataSpException).ToDataLayerException();
            }
        }

        #endregion

        #region Deleted 

        /// <summary>
        /// Deleted transfers are listed without any email id; a non-null term, even an empty one,
        /// goes through the search and the filter procedure.
        /// </summary>
        public List<FilesTransferView> GetAllDeleted(string term)
        {
            if (term != null)
            {
                var searchResults = GetFileTransferIds(term);
                return GetAllFilteredDeleted(searchResults, underlyingDataAccessProvider);
            }
            else
            {
                return GetAllDeleted(underlyingDataAccessProvider);
            }
        }

        /// <summary>
        /// Takes no parameters, so this general deleted query is not narrowed by email.
        /// </summary>
        protected List<FilesTransferView> GetAllDeleted(DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftFilesTransferViewDeletedGeneral");
                var fillers = sp.ExecuteReaderTo<FilesTransferView, FillerFromRecord<FilesTransferView>>();
                return fillers;
            }
            catch (DataAccessException dataSpException)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFilesTransferViewDeletedGeneral", dataSpException).ToDataLayerException();
            }
        }

        /// <summary>
        /// Binds the search id string as its only parameter.
        /// </summary>
        protected List<FilesTransferView> GetAllFilteredDeleted(string filter, DataAccessProvider daProvider)
        {
            try
            {
                var sp = daProvider.PrepareStoredProcedure("mftFilesTransferViewDeletedGeneralFilter");
                sp.AddParam("filter", DbType.String, filter);
                var fillers = sp.ExecuteReaderTo<FilesTransferView, FillerFromRecord<FilesTransferView>>();
                return fillers;
            }
            catch (DataAccessException dataSpException)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftFilesTransferViewOutboxFilter", dataSpException)
                    .ToDataLayerException();
            }
        }
        #endregion

        /// <summary>
        /// Runs LuceneSearch.Search on the term and joins each result's FileTransferId with single
        /// spaces, then adds one space at each end so every id, first and last included, sits
        /// between spaces. For example, ids 7 and 12 give " 7 12 ", and no results give two spaces.
        /// </summary>
        public string GetFileTransferIds(String searchTerm, string company = "")
        {
            var searchResults = LuceneSearch.Search(searchTerm, "");
            return " " + string.Join(" ", searchResults.Select(r => r.FileTransferId)) + " ";
        }
    }
}
