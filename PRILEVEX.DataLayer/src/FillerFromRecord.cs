/*
 * Acts as a record factory for any T that is DataAccessAware and RecordFillable: it creates T,
 * gives it the stored provider and fills it from the data record.
 */
using System.Data;
using ObdeRen.DataAccess;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer
{
    public class FillerFromRecord<T> : DbEntity where T : DataAccessAware, RecordFillable, new()
    {
        private DataAccessProvider underlyingProvider;

        object DbEntity.CreateFromRecord(IDataRecord dataRecord)
        {
            T newEntity = new T();
            newEntity.UnderlyingDataAccessProvider = underlyingProvider;
            newEntity.FillFromRecord(dataRecord);
            return newEntity;
        }

        /// <summary>
        /// Write-only in practice: the setter stores the provider for new entities, while any read
        /// throws a data-layer exception.
        /// </summary>
        public DataAccessProvider UnderlyingDataAccessProvider
        {
            get { throw MftContext.ForDataLayer.UnauthorizedCallException().ToDataLayerException(); }
            set
            {
                this.underlyingProvider = value;
            }
        }
    }
}
