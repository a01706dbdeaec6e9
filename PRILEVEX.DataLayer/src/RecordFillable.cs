using System.Data;

namespace PRILEVEX.DataLayer
{
    /// <summary>
    /// A row class that FillerFromRecord fills from the current record of a reader.
    /// </summary>
    public interface RecordFillable
    {
        void FillFromRecord(IDataRecord dataRecord);
    }

    /// <summary>
    /// A row or view with a numeric id, used as the grid key in the web UI.
    /// </summary>
    public interface IdAble
    {
        long GetId();
    }
}
