/*
 * Extends the data-layer provider with three UI view providers. All three are built over the same
 * data access provider that the base class receives, so base queries and view queries share one
 * object. An instance can be created from a connection string and connector type, from a data
 * access provider, or from an existing data-layer provider.
 */
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer;

namespace PRILEVEX.UiDataViews
{
    public class DataLayerProviderForUi : DataLayerProvider
    {
        public FilesTransferViewProvider FilesTransferViewProvider { get; protected set; }
        public FileViewProvider FileViewProvider { get; protected set; }
        public ContactListingViewProvider ContactListingViewProvider { get; protected set; }

        /// <summary>
        /// A new data access provider is created from the connection settings and then passed to
        /// the main constructor.
        /// </summary>
        public DataLayerProviderForUi( string connectionString, DataAccessConnectorType connectorType ) : this( DataAccessProvider.NewProvider( connectionString, connectorType ) )
        {
        }

        public DataLayerProviderForUi( DataAccessProvider dataProvider ) : base( dataProvider )
        {
            FilesTransferViewProvider = new FilesTransferViewProvider( dataProvider );
            FileViewProvider = new FileViewProvider( dataProvider );
            ContactListingViewProvider = new ContactListingViewProvider( dataProvider );
        }

        public static DataLayerProviderForUi FromDataLayerProvider( DataLayerProvider provider )
        {
            // Reuses the given provider's underlying data access provider instead of creating a
            // new one, so a null provider throws here.
            return new DataLayerProviderForUi( provider.UnderlyingDataAccessProvider );
        }
    }
}
