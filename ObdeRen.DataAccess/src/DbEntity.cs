using System;
using System.Linq;
using System.Data;

namespace ObdeRen.DataAccess
{
    /// <summary>
    /// Implemented by types that can build an entity from the current row of a reader; the provider
    /// property lets the created entity run its own commands.
    /// </summary>
    public interface DbEntity
    {
        /// <summary>
        /// Loads the entity properties from the underlying datarecord
        /// This method is used when loading entities from database
        /// and should be avoided as means of data loading in other scenarios.
        /// </summary>
        /// <param name="dataRecord">The IDataRecord containing the data</param>
        /// <returns>Object representing the db entity.</returns>
        object CreateFromRecord(IDataRecord dataRecord);

        DataAccessProvider UnderlyingDataAccessProvider { get; set; }
    }
}
