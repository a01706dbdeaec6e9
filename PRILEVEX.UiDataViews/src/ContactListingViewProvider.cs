/*
 * Lists contact rows for the web interface by running stored procedures through the data access
 * provider inherited from DataAccessAware. The private helpers GetByType, GetByTypeAndManager and
 * GetByTypeAndUserWithCommunication each prepare one procedure, add a type flag value and
 * sometimes an id, and read the result into ContactListingView objects. The public methods choose
 * the flag combination, then filter, merge or deduplicate those lists. Only DataAccessException is
 * caught and rethrown as a data layer exception naming the procedure, and the class adds no fields
 * of its own.
 */
using System.Collections.Generic;
using System.Linq;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.Util;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.UiDataViews
{
    /// <summary>
    /// Runs the contact view stored procedures and wraps data access failures in data layer
    /// exceptions naming the procedure.
    /// </summary>
    public class ContactListingViewProvider : DataAccessAware
    {
        /// <summary>
        /// Internal, so only code in this assembly, such as DataLayerProviderForUi, builds one,
        /// passing the shared data access provider.
        /// </summary>
        internal ContactListingViewProvider( DataAccessProvider dataProvider )
            : base( dataProvider )
        {
        }

        /// <summary>
        /// All contacts, excluding those that are still invitations.
        /// </summary>
        public List<ContactListingView> GetAllContacts()
        {
            // The type filter is a flag set, so rows of combined types can come back; those also
            // flagged Invitation are dropped here.
            return GetByType( UserType.CustomerContact ).Where( u => !u.UserType.IsEqualTo( UserType.Invitation ) ).ToList();
        }

        /// <summary>
        /// Company users and direct reports, including their invitations, merged from four separate
        /// procedure calls.
        /// </summary>
        public List<ContactListingView> GetAllUsersAndUp()
        {
            var allInMyCompanyAndDirectReports = new List<ContactListingView>();

            // Four queries can return the same person under several types, so the merged list is
            // reduced to the first row per Id.
            allInMyCompanyAndDirectReports.AddRange( GetByType( UserType.MyCompanyUser ) );
            // Because only the first row per Id survives, the order of these calls decides which
            // row a person keeps; for example, someone returned as both MyCompanyUser and
            // DirectReport keeps the MyCompanyUser row.
            allInMyCompanyAndDirectReports.AddRange( GetByType( UserType.MyCompanyUserInvitation ) );
            allInMyCompanyAndDirectReports.AddRange( GetByType( UserType.DirectReport ) );
            allInMyCompanyAndDirectReports.AddRange( GetByType( UserType.DirectReportInvitation ) );

            allInMyCompanyAndDirectReports = allInMyCompanyAndDirectReports.DistinctBy( c => c.Id, null ).ToList();

            return allInMyCompanyAndDirectReports;
        }

        /// <summary>
        /// All invited contacts.
        /// </summary>
        public List<ContactListingView> GetAllContactInvitations()
        {
            // Passes the combined Invitation and CustomerContact flags as one type value.
            return GetByType( UserType.Invitation.Add( UserType.CustomerContact ) );
        }

        /// <summary>
        /// User invitations from two sources: invitation rows and company users or direct reports
        /// still pending registration.
        /// </summary>
        public List<ContactListingView> GetAllUserInvitations()
        {
            // Invitations that are also customer contacts are excluded, then company users and
            // direct reports still pending registration are appended; the two parts are not
            // deduplicated against each other.
            var allUserInvitations = GetByType( UserType.Invitation ).Where( user => !user.UserType.IsEqualTo( UserType.CustomerContact ) ).ToList();
            // This calls GetAllUsersAndUp, so one call of this method runs five stored procedures
            // in all.
            var contactsWhichAreInvitation = GetAllUsersAndUp().Where( u => u.UserStatus == UserStatus.PendingRegistration ).ToList();

            allUserInvitations.AddRange( contactsWhichAreInvitation );

            return allUserInvitations;
        }

        /// <summary>
        /// The User overloads read manager.Id before any query runs, so a null manager fails with a
        /// NullReferenceException that is not wrapped as a data layer exception.
        /// </summary>
        public List<ContactListingView> GetContactsByManager( User manager )
        {
            // Throws on a null manager.
            return GetByTypeAndManager( UserType.CustomerContact, manager.Id ).Where( u => !u.UserType.IsEqualTo( UserType.Invitation ) ).ToList();
        }

        /// <summary>
        /// Unlike GetContactsByManager, no Invitation filter is applied, because the combined flags
        /// are what this query asks for.
        /// </summary>
        public List<ContactListingView> GetAllInvitations( User manager )
        {
            return GetByTypeAndManager( UserType.Invitation.Add( UserType.CustomerContact ), manager.Id );
        }

        /// <summary>
        /// Contacts of the given user, fetched through a dedicated procedure that takes only the
        /// user id and no type flags.
        /// </summary>
        public List<ContactListingView> GetContactsByUserIdWithCommunication( User user )
        {
            try
            {
                var sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftContactViewByUserIdWithCommunication");

                // user.Id is read inside the try block, but a null user raises a
                // NullReferenceException, which the DataAccessException handler does not catch.
                sp.AddParam("userId", System.Data.DbType.Int64, user.Id);

                return sp.ExecuteReaderTo<ContactListingView, FillerFromRecord<ContactListingView>>();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftContactViewByUserIdWithCommunication", ex).ToDataLayerException();
            }
        }

        /// <summary>
        /// Invitations of the given user through their own procedure; failures are wrapped the same
        /// way as in the other queries.
        /// </summary>
        public List<ContactListingView> GetInvitationsByUserId(User user)
        {
            try
            {
                var sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftInvitationViewByUserId");

                sp.AddParam("userId", System.Data.DbType.Int64, user.Id);

                return sp.ExecuteReaderTo<ContactListingView, FillerFromRecord<ContactListingView>>();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftInvitationViewByUserId", ex).ToDataLayerException();
            }
        }

        /// <summary>
        /// Same filtering as the User overload, for callers that already hold only the id.
        /// </summary>
        public List<ContactListingView> GetContactsByManager( long managerId )
        {
            return GetByTypeAndManager( UserType.CustomerContact, managerId ).Where( u => !u.UserType.IsEqualTo( UserType.Invitation ) ).ToList();
        }

        public List<ContactListingView> GetAllInvitations( long managerId )
        {
            return GetByTypeAndManager( UserType.Invitation.Add( UserType.CustomerContact ), managerId );
        }

        /// <summary>
        /// Throws on a null user before any query runs.
        /// </summary>
        public List<ContactListingView> GetInvitationsByUserWithCommunication( User user )
        {
            return GetByTypeAndUserWithCommunication( UserType.Invitation.Add( UserType.CustomerContact ), user.Id );
        }

        /// <summary>
        /// Runs the type-filtered contact procedure; the caller decides how to filter or merge the
        /// rows it returns.
        /// </summary>
        private List<ContactListingView> GetByType( UserType userType )
        {
            try
            {
                var sp = underlyingDataAccessProvider.PrepareStoredProcedure( "mftContactViewByType" );

                // The UserType value is sent as a 32-bit integer, so a combined flag value such as
                // Invitation added to CustomerContact travels as one number.
                sp.AddParam( "type", System.Data.DbType.Int32, userType );

                var contactViewList = sp.ExecuteReaderTo<ContactListingView, FillerFromRecord<ContactListingView>>();

                return contactViewList;
            }
            catch ( DataAccessException ex )
            {
                // Wrapping the failure keeps callers on the data layer exception type and records
                // which procedure failed.
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftContactViewByType", ex).ToDataLayerException();
            }
        }

        /// <summary>
        /// Same as GetByType, narrowed to one manager through the extra 64-bit managerId parameter.
        /// </summary>
        private List<ContactListingView> GetByTypeAndManager( UserType userType, long managerId )
        {
            try
            {
                var sp = underlyingDataAccessProvider.PrepareStoredProcedure( "mftContactViewByTypeAndManager" );

                sp.AddParam("type", System.Data.DbType.Int32, userType);
                sp.AddParam("managerId", System.Data.DbType.Int64, managerId );

                return sp.ExecuteReaderTo<ContactListingView, FillerFromRecord<ContactListingView>>();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftContactViewByTypeAndManager", ex).ToDataLayerException();
            }
        }

        /// <summary>
        /// Backs GetInvitationsByUserWithCommunication; same pattern as GetByTypeAndManager, but
        /// with a procedure that returns communication data.
        /// </summary>
        private List<ContactListingView> GetByTypeAndUserWithCommunication(UserType userType, long userId)
        {
            try
            {
                var sp = underlyingDataAccessProvider.PrepareStoredProcedure("mftContactViewByTypeAndUserIdWithCommunication");

                sp.AddParam("type", System.Data.DbType.Int32, userType);
                // The user id goes into the parameter named managerId, which is the name this
                // procedure takes.
                sp.AddParam("managerId", System.Data.DbType.Int64, userId);

                return sp.ExecuteReaderTo<ContactListingView, FillerFromRecord<ContactListingView>>();
            }
            catch (DataAccessException ex)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftContactViewByTypeAndUserIdWithCommunication", ex).ToDataLayerException();
            }
        }
    }
}
