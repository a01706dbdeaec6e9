using System;
using System.Collections.Generic;
using System.IO;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Rows of one table as column name/value dictionaries, looked up through named indexes.
    /// </summary>
    public interface IDataTable : IDisposable
    {
        IDataSession Session { get; }
        List<IDictionary<string, object>> Rows { get; }
        List<IDictionary<String, object>> GetRowsByIndex(String index);
        List<IDictionary<String, object>> GetRowsByIndex(String index, Object value);
        List<IDictionary<String, object>> GetRowsByIndex(String index, Object[] value);
        IDictionary<String, object> GetById(String index, Object value);
        void AddRow(IDictionary<string, object> row);
        void UpdateRow(String index, Object value, IDictionary<string, object> row);
        void Delete(String index, Object value);
        void DeleteAll();
        long GetValueLength(String index, Object value, String column);
        byte[] ReadChunk(String index, Object value, String column, long offset, int length);
        Stream GetValueStream(String index, Object value, String column);
    }
}
