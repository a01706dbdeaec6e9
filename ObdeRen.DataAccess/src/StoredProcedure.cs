/*
 * Runs one prepared command against one connection, with the command and connection created by the
 * provider-specific subclass. Callers add parameters with AddParam, then call one execute method.
 * Each execute method opens the connection, runs the command, closes the connection, and updates
 * static counters of calls and open connections. ExecuteReader is the exception: it leaves the
 * connection open for ExecuteReaderTo and ExecuteReaderToOne to close after reading. Any failure
 * closes the connection and rethrows as the data-access exception produced by Context.
 */
using ObdeRen.LoggingAndExceptions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace ObdeRen.DataAccess
{
    public abstract class StoredProcedure
    {
        #region Statistics

        /// <summary>
        /// Increased once at the start of each execute method. The setter writes a dot to the
        /// console whenever the new value is a multiple of 10000, for example going from 9999 to
        /// 10000.
        /// </summary>
        public static long DbCallsCount
        {
            get { return dbCallsCount; }
            set
            {
                dbCallsCount = value;
                if (dbCallsCount % 10000 == 0) Console.Write(".");
            }
        }
        static long dbCallsCount;

        /// <summary>
        /// Keeps maxOpenConnections as the peak of openConnections. Opening three connections
        /// without closing sets both to 3; one close then leaves open at 2 and max at 3.
        /// </summary>
        private static void ConnOpened()
        {
            openConnections++;
            if (maxOpenConnections < openConnections) maxOpenConnections = openConnections;
        }

        private static void ConnClosed()
        {
            openConnections--;
        }

        /// <summary>
        /// These counters are public and writable, so they stay accurate only while every
        /// ConnOpened has a matching ConnClosed.
        /// </summary>
        public static long openConnections;   // static counter - lost on program restart 
        public static long maxOpenConnections;  // static counter - lost on program restart 

        #endregion

        #region General Methods

        /// <summary>
        /// A decimal result is converted with Convert.ToInt64, which rounds half to even, so 2.5
        /// becomes 2. Any other type goes through ToString and long.TryParse, so an int 42 becomes
        /// "42" and then 42. A null or unparseable result throws UnableToCast, naming the source
        /// type or "null".
        /// </summary>
        public long ExecuteScalarToLong()
        {
            object ret = ExecuteScalar();
            if (ret != null)
            {
                // Safe for MYSQl !!! 
                if (ret.GetType() == typeof(decimal))
                {
                    return Convert.ToInt64((decimal)ret);
                }
                {
                    long value;
                    if (long.TryParse(ret.ToString(), out value))
                        return value;
                }
            }
            throw Context.ForDataAccess.UnableToCast(ret == null ? "null" : ret.GetType().ToString(), typeof(long).ToString(), null).ToDataAccessException(true);
        }

        /// <summary>
        /// Works like ExecuteScalarToLong for int. A decimal outside the int range makes
        /// Convert.ToInt32 throw OverflowException, which is not caught here. A string such as
        /// "3000000000" fails TryParse and throws UnableToCast.
        /// </summary>
        public int ExecuteScalarToInt()
        {
            object ret = ExecuteScalar();
            if (ret != null)
            {
                // Safe for MYSQl !!! 
                if (ret.GetType() == typeof(decimal))
                {
                    return Convert.ToInt32((decimal)ret);
                }
                {
                    int value;
                    if (int.TryParse(ret.ToString(), out value))
                        return value;
                }
            }
            throw Context.ForDataAccess.UnableToCast(ret == null ? "null" : ret.GetType().ToString(), typeof(int).ToString(), null).ToDataAccessException(true);
        }

        public object ExecuteScalar()
        {
            LogCall();
            DbCallsCount++;
            object result = null;
            try
            {
                // Opens the connection on every call, so the same instance can run again after the
                // close below.
                connection.Open();
                ConnOpened();
                result = command.ExecuteScalar();

            }
            catch (Exception e)
            {
                if (connection != null)
                {
                    connection.Close();
                    ConnClosed();
                }
                throw Context.ForDataAccess.UnableToExecuteSql(e).ToDataAccessException(true);
            }
            // The scalar is already read into result, so closing the connection before returning
            // is safe.
            connection.Close();
            ConnClosed();
            return result;
        }

        /// <summary>
        /// On success the connection stays open and counted, because the reader needs it. The
        /// data-reading helpers below close it afterwards.
        /// </summary>
        public IDataReader ExecuteReader()
        {
            LogCall();
            DbCallsCount++;

            IDataReader reader = null;
            try
            {
                connection.Open();
                ConnOpened();
                reader = command.ExecuteReader();
            }
            catch (Exception e)
            {
                if (connection != null)
                {
                    connection.Close();
                    ConnClosed();
                }
                throw Context.ForDataAccess.UnableToExecuteSql(e).ToDataAccessException(true);
            }
            return reader;
        }

        /// <summary>
        /// Creates a new Filler for each row and gives it the provider, so each entity can run its
        /// own queries later. Each Filler's CreateFromRecord result is cast to T; a result of
        /// another type throws InvalidCastException, which the catch below wraps. An empty result
        /// set returns an empty list.
        /// </summary>
        public List<T> ExecuteReaderTo<T, Filler>()
            where T : new()
            where Filler : DbEntity, new()
        {
            LogCall();
            DbCallsCount++;

            List<T> retList = new List<T>();
            try
            {
                IDataReader reader = ExecuteReader();
                while (reader.Read())
                {
                    Filler filler = new Filler();
                    filler.UnderlyingDataAccessProvider = provider;
                    T spEntity = (T)filler.CreateFromRecord(reader);
                    retList.Add(spEntity);
                }
                // Closes the reader before the connection, and ConnClosed balances the ConnOpened
                // call inside ExecuteReader.
                reader.Close();
                connection.Close();
                ConnClosed();
            }
            catch (Exception e)
            {
                if (connection != null)
                {
                    connection.Close();
                    ConnClosed();
                }
                throw Context.ForDataAccess.UnableToExecuteSql(e).ToDataAccessException(true);
            }
            return retList;
        }

        /// <summary>
        /// Reads only the first row and ignores any later rows. With no rows, it writes an Error
        /// trace and returns default(T), which is null for reference types.
        /// </summary>
        public T ExecuteReaderToOne<T, Filler>()
            where T : new()
            where Filler : DbEntity, new()
        {
            LogCall();
            DbCallsCount++;

            // Sits outside the try, so a failure inside ExecuteReader reaches the caller as
            // ExecuteReader's own exception, without a second wrap.
            IDataReader reader = ExecuteReader();
            T retObj = default(T);
            try
            {
                if (reader.Read())
                {
                    Filler filler = new Filler();
                    filler.UnderlyingDataAccessProvider = provider;
                    retObj = (T)filler.CreateFromRecord(reader);
                }
                else
                {
                    Context.ForDataAccess.StoredProcedureReturnedNoRowsInsteadOfOne(null).ToDataAccessException(true);
                    Context.Trace("Stored procedure returned no rows. One row expected of type " + typeof(T).FullName, Severity.Error);
                }
                reader.Close();
                connection.Close();
                ConnClosed();
                return retObj;
            }
            catch (Exception e)
            {
                if (connection != null)
                {
                    connection.Close();
                    ConnClosed();
                }
                throw Context.ForDataAccess.UnableToExecuteSql(e).ToDataAccessException(true);
            }
        }

        // returns number of affected rows
        public int ExecuteNonQuery()
        {
            LogCall();
            DbCallsCount++;

            int affectedRows = -1;
            try
            {
                connection.Open();
                ConnOpened();
                // The row count comes back from the database client unchanged. Because every
                // failure throws, the initial -1 is never returned by this method itself.
                affectedRows = command.ExecuteNonQuery();
                connection.Close();
                ConnClosed();
            }
            catch (Exception e)
            {
                if (connection != null)
                {
                    connection.Close();
                    ConnClosed();
                }
                throw Context.ForDataAccess.UnableToExecuteSql(e).ToDataAccessException(true);
            }
            return affectedRows;
        }

        /// <summary>
        /// Returns the same instance, so calls can be chained. Parameters must be added before an
        /// execute method runs the command.
        /// </summary>
        public abstract StoredProcedure AddParam(string paramName, DbType type, object value);

        #endregion

        #region Helper methods

        private void LogCall()
        {
        }

        #endregion

        protected StoredProcedure()
        {
        }

        /// <summary>
        /// Created once per instance in the subclass constructor and reused by every execute call
        /// on that instance.
        /// </summary>
        protected DbConnection connection;

        protected DbCommand command;

        /// <summary>
        /// Handed to each Filler so that the entities it creates are bound to the same provider.
        /// </summary>
        protected DataAccessProvider provider;
    }

    class MySqlStoredProcedure : StoredProcedure
    {
        /// <summary>
        /// Added to the front of every MySQL parameter name; AddParam("id", ...) sends "l_id". The
        /// field is static and writable, so changing it affects every parameter added afterwards.
        /// </summary>
        public static string paramPrefix = "l_";

        /// <summary>
        /// procedureName holds the SQL text when commandType is Text. Any error while creating the
        /// connection or command is rethrown as a generic Context exception.
        /// </summary>
        public MySqlStoredProcedure(string procedureName,
                                    DataAccessProvider provider,
                                    CommandType commandType = CommandType.StoredProcedure)
        {
            try
            {
                this.provider = provider;
                connection = new MySqlConnection(provider.ConnectionString);
                command = new MySqlCommand(procedureName, (MySqlConnection)connection);
                command.CommandType = commandType;
            }
            catch (Exception e)
            {
                throw Context.GenericContext("DataAccess kaboom!", e).ToException();
            }
        }

        public override StoredProcedure AddParam(string paramName, DbType type, object value)
        {
            MySqlParameter param = new MySqlParameter(paramPrefix + paramName, value);
            param.DbType = type;
            command.Parameters.Add(param);
            return this;
        }
    }

    class MsSqlStoredProcedure : StoredProcedure
    {
        /// <summary>
        /// Unlike the MySQL constructor, errors here are not wrapped and reach the caller as they
        /// are.
        /// </summary>
        public MsSqlStoredProcedure(string procedureName,
                                    DataAccessProvider provider,
                                    CommandType commandType = CommandType.StoredProcedure)
        {
            this.provider = provider;
            this.connection = new SqlConnection(provider.ConnectionString);
            this.command = new SqlCommand(procedureName, (SqlConnection)connection) { CommandType = commandType };
        }

        public override StoredProcedure AddParam(string paramName, DbType type, object value)
        {
            // The name is used unchanged, without the prefix the MySQL subclass adds.
            SqlParameter param = new SqlParameter(paramName, value) { DbType = type };
            command.Parameters.Add(param);
            return this;
        }
    }
}
