/*
 * Holds a data-access provider for derived classes, which read it through the protected field; the
 * public property is write-only and is how callers inject the provider after construction.
 */
using System.Data.SqlClient;
using ObdeRen.LoggingAndExceptions;

namespace ObdeRen.DataAccess
{
    public class DataAccessAware
    {
        protected DataAccessProvider underlyingDataAccessProvider;
        public DataAccessProvider UnderlyingDataAccessProvider
        {
            set
            {
                this.underlyingDataAccessProvider = value;
            }
        }

        public DataAccessAware()
        {
        }

        protected DataAccessAware(DataAccessProvider dataProvider)
        {
            this.underlyingDataAccessProvider = dataProvider;
        }
    }
}
