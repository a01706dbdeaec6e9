/*
 * Chooses and builds a provider for a connection string and a connector type, then hands out
 * command objects bound to it. NewProvider maps each DataAccessConnectorType value to a MySQL or
 * SQL Server subclass and records the chosen type on it. Each subclass creates its matching
 * StoredProcedure subclass for stored procedures or for raw SQL text. Each subclass also checks
 * reachability by opening and disposing a real connection.
 */
using ObdeRen.LoggingAndExceptions;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace ObdeRen.DataAccess
{
    public abstract class DataAccessProvider
    {
        #region Properties

        /// <summary>
        /// Set by each subclass constructor and read by the StoredProcedure subclasses to build
        /// their own connections.
        /// </summary>
        protected string connectionString;

        internal string ConnectionString { get { return this.connectionString; } }

        /// <summary>
        /// Assigned by NewProvider through an object initializer right after construction, so a
        /// provider built directly with its constructor keeps the enum's default, MySQLConnector.
        /// </summary>
        public DataAccessConnectorType TypeOfProvider { get; protected set; }

        #endregion

        public abstract StoredProcedure PrepareStoredProcedure(string procedureName);
        public abstract StoredProcedure PrepareTextCommand(string commandText);
        public abstract bool CanConnect();

        /// <summary>
        /// A value outside the two cases, for example a cast integer, falls out of the switch and
        /// throws the ConnectorNotSupported data-access exception with the value's name.
        /// </summary>
        public static DataAccessProvider NewProvider(string connectionString, DataAccessConnectorType connectorType)
        {
            switch (connectorType)
            {
                case DataAccessConnectorType.MSSQLConnector:
                    return new MsSqlAccessProvider(connectionString) { TypeOfProvider = connectorType };
                case DataAccessConnectorType.MySQLConnector:
                    return new MySqlAccessProvider(connectionString) { TypeOfProvider = connectorType };
            }
            throw Context.ForDataAccess.ConnectorNotSupported(connectorType.ToString(), null).ToDataAccessException();
        }
    }

    public enum DataAccessConnectorType
    {
        MySQLConnector,
        MSSQLConnector
    }

    public class MySqlAccessProvider : DataAccessProvider
    {
        /// <summary>
        /// Only stores the string and does not open a connection, so a bad string first surfaces on
        /// CanConnect or on the first execute.
        /// </summary>
        public MySqlAccessProvider(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public override StoredProcedure PrepareStoredProcedure(string procedureName)
        {
            return new MySqlStoredProcedure(procedureName, this);
        }

        public override StoredProcedure PrepareTextCommand(string commandText)
        {
            // The same MySqlStoredProcedure type serves raw SQL; only the command type changes
            // from the default StoredProcedure to Text.
            return new MySqlStoredProcedure(commandText, this, CommandType.Text);
        }

        /// <summary>
        /// Every exception is swallowed, whether from a malformed connection string or an
        /// unreachable server, so false does not say which one happened.
        /// </summary>
        public override bool CanConnect()
        {
            try
            {
                using (DbConnection cn = new MySqlConnection(this.connectionString))
                {
                    cn.Open();
                }
                return true;
            }
            catch { return false; }
        }
    }

    /// <summary>
    /// Has no access modifier, so it is internal, and code outside this assembly reaches it only
    /// through NewProvider.
    /// </summary>
    class MsSqlAccessProvider : DataAccessProvider
    {
        public MsSqlAccessProvider(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public override StoredProcedure PrepareStoredProcedure(string procedureName)
        {
            return new MsSqlStoredProcedure(procedureName, this);
        }

        public override StoredProcedure PrepareTextCommand(string commandText)
        {
            return new MsSqlStoredProcedure(commandText, this, CommandType.Text);
        }

        /// <summary>
        /// Same check as the MySQL version, with a SqlConnection; the using block disposes the
        /// connection before true is returned.
        /// </summary>
        public override bool CanConnect()
        {
            try
            {
                using (DbConnection cn = new SqlConnection(this.connectionString))
                {
                    cn.Open();
                }
                return true;

            }
            catch { return false; }
        }
    }
}
