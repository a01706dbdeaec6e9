/*
 * Base for types that run queries. It keeps one DataAccessProvider, set by the constructor or the
 * property, and wraps it in a new DataLayerProvider on each request. ScriptIgnore keeps both
 * properties out of JavaScriptSerializer output.
 */
using System.Web.Script.Serialization;
using ObdeRen.DataAccess;

namespace PRILEVEX.DataLayer
{
    public class DataAccessAware
    {
        protected DataAccessProvider underlyingDataAccessProvider;

        protected DataAccessAware()
        {
        }

        protected DataAccessAware(DataAccessProvider dataProvider)
        {
            underlyingDataAccessProvider = dataProvider;
        }

        [ScriptIgnore]
        public DataAccessProvider UnderlyingDataAccessProvider { get { return underlyingDataAccessProvider; } set { underlyingDataAccessProvider = value; } }

        public DataLayerProvider GetDataProvider()
        {
            
            return new DataLayerProvider(underlyingDataAccessProvider);
        }

        /// <summary>
        /// Each read builds a new wrapper, so repeated reads return distinct objects over the same
        /// provider.
        /// </summary>
        [ScriptIgnore]
        public DataLayerProvider Provider
        {
            get
            {
                return GetDataProvider();
            }
        }
    }
}
