/*
 * Collects SQL Server parameters by name, type, value and optional direction, and returns them as
 * an array.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ObdeRen.DataAccess
{
    public class SqlParameterArray
    {
        /// <summary>
        /// Builds a new array from the list on each read, so adding to the returned array does not
        /// change the collection.
        /// </summary>
        public SqlParameter[] Parameters { get { return this.parameters.ToArray(); } }

        private List<SqlParameter> parameters = new List<SqlParameter>();

        public SqlParameterArray()
        {
        }

        public void Add(string name, SqlDbType type, object value)
        {
            this.Add(name, type, value, null);
        }

        /// <summary>
        /// A null direction leaves the parameter's default direction in place; passing Output or
        /// ReturnValue sets it explicitly.
        /// </summary>
        public void Add(string name, SqlDbType type, object value, ParameterDirection? direction)
        {
            SqlParameter parameter = new SqlParameter(name, type);
            parameter.Value = value;
            if (direction.HasValue)
            {
                parameter.Direction = direction.Value;
            }
            this.parameters.Add(parameter);
        }
    }
}
