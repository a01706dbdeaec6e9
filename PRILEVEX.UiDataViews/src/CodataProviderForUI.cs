/*
 * Looks up a company through CodataProvider. When the company exists, its data-layer provider is
 * wrapped in a UI provider built over the same underlying data access provider.
 */
using PRILEVEX.DataLayer;

namespace PRILEVEX.UiDataViews
{
    public class CodataProviderForUi
    {
        public static bool CompanyExists( string company, out DataLayerProviderForUi companyProvider )
        {
            DataLayerProvider provider;

            var companyExists = CodataProvider.CompanyExists( company, out provider );

            if ( companyExists )
            {
                companyProvider = DataLayerProviderForUi.FromDataLayerProvider( provider );

                return true;
            }

            companyProvider = null;

            return false;
        }

        public static DataLayerProviderForUi GetCompanyProvider( string company )
        {
            DataLayerProviderForUi companyProvider;

            // The existence flag is discarded, so an unknown company returns null and callers must
            // check for it.
            CompanyExists( company, out companyProvider );

            return companyProvider;
        }
    }
}
