/*
 * Gives access to the shared database that lists companies, through one static instance and five
 * table providers. Company lookups by alias produce a DataLayerProvider built from each company's
 * decrypted connection string and driver. Constructors read an encrypted connection string and a
 * driver name from app settings, decrypt the string, and replace the provider passed to the base
 * class. The table providers are then created over that one provider. The decrypted string and
 * connector type live in static fields shared by all instances.
 */
using System;
using System.Configuration;
using System.Linq;
using Microsoft.Samples.GZipEncoder;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer
{
    public class CodataProvider : DataAccessAware
    {
        /// <summary>
        /// Because this field is static, each InitConnection overwrites it for every instance, and
        /// GetCodataConnectionString returns the last value set.
        /// </summary>
        private static string connectionString = null;
        private const DataAccessConnectorType ConnectorType = DataAccessConnectorType.MySQLConnector;
        /// <summary>
        /// Set by InitConnection from the codataDriver setting. When parsing fails, TryParse resets
        /// it to the enum's default value.
        /// </summary>
        private static DataAccessConnectorType connectorType;

        public static CodataProvider Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Static initializers run in order, so connectionString is still null here. With two
        /// arguments, C# binds to the constructor that has no optional flag, and through its
        /// PreInit the real settings replace this first provider.
        /// </summary>
        private static CodataProvider instance = new CodataProvider(connectionString, ConnectorType);
        private bool isDataAccessSetup;

        /// <summary>
        /// When decryption fails, it logs and returns early, leaving the constructor's provider and
        /// isDataAccessSetup unchanged. A null string or an unknown driver is only logged, and a
        /// provider is still built from those values.
        /// </summary>
        private void InitConnection()
        {
            var encryptedConnectionString = ConfigurationManager.AppSettings.Get("codataConnectionString");

            try
            {
                connectionString = ContentEncryption.DecryptFromBase64(encryptedConnectionString);
            }
            catch (Exception e)
            {
                MftContext.ForDataLayer.ConnectionStringDecryptionFailed(e)
                    .Log(Severity.Critical);
                return;
            }
            if(connectionString == null)
            {
                MftContext.MissingConnectionString()
                    .Log();
            }

            if(
                !Enum.TryParse<DataAccessConnectorType>(ConfigurationManager.AppSettings.Get("codataDriver"), out connectorType)
            )
            {
                MftContext.MissingDriver()
                    .Log();
            }
            underlyingDataAccessProvider = DataAccessProvider.NewProvider(connectionString, connectorType);
            isDataAccessSetup = true;
        }


        /// <summary>
        /// Chains to the protected constructor with a newly built provider. Passing skipConfigInit
        /// true keeps that provider instead of reading app settings.
        /// </summary>
        public CodataProvider(string connectionString, DataAccessConnectorType connectorType, bool skipConfigInit = false)
            : this(DataAccessProvider.NewProvider(connectionString, connectorType), skipConfigInit)
        {
        }

        protected CodataProvider(DataAccessProvider dataProvider, bool skipConfigInit = false)
            : base(dataProvider)
        {
            // On a new object isDataAccessSetup is false, so only skipConfigInit decides whether
            // app settings override the supplied provider. Any failure is rethrown wrapped as a
            // data layer exception.
            try
            {
                //don't set these values if we already got the connection, which will be supplied via the constructor
                if (!isDataAccessSetup && skipConfigInit == false)
                {
                    InitConnection();
                }
                isDataAccessSetup = true;

                InitProviders();
            }
            catch (Exception exception)
            {
                throw MftContext.ForDataLayer.FailedToInitializeDataLayerProvider(exception).ToDataLayerException();
            }
        }

        private void Init()
        {
        }

        private void PreInit()
        {
            InitConnection();
        }

        /// <summary>
        /// A null alias or no match gives false and a null provider. Otherwise the first company
        /// matching the lower-cased alias decides the result.
        /// </summary>
        public static bool CompanyExists(string company, out DataLayerProvider companyProvider)
        {
            if (company == null)
            {
                companyProvider = null;
                return false;
            }

            var companies = Instance.CompanyProvider.GetByAlias(company.ToLower());
            if (companies.Count == 0)
            {
                companyProvider = null;
                return false;
            }

            var foundCompany = companies[0];

            // A company that is not Enabled is reported as missing, so callers get no provider
            // for it.
            if (foundCompany.AvailabilityState != Schema.Types.MetaDataState.Enabled)
            {
                companyProvider = null;
                return false;
            }
            companyProvider = new DataLayerProvider( foundCompany.DecryptedConnectionString, foundCompany.Driver );
            return true;
        }

        /// <summary>
        /// Returns null whenever CompanyExists returns false.
        /// </summary>
        public static DataLayerProvider GetCompanyProvider(string company)
        {
            DataLayerProvider provider;
            CompanyExists(company, out provider);
            return provider;
        }

        /// <summary>
        /// Unlike CompanyExists, this applies no availability check, so every company from GetAll
        /// gets a provider.
        /// </summary>
        public static System.Collections.Generic.List<DataLayerProvider> GetProvidersForAllCompanies()
        {
            var providers = new System.Collections.Generic.List<DataLayerProvider>();

            Instance.CompanyProvider.GetAll().ForEach(company =>
                providers.Add(new DataLayerProvider(company.DecryptedConnectionString, company.Driver))
                                                );

            return providers;
        }

        /// <summary>
        /// Falls back to the alias itself when no company matches.
        /// </summary>
        public static string GetCompanyName(string alias)
        {
            var company = (Instance.CompanyProvider.GetByAlias(alias.ToLower())).FirstOrDefault();
            if (company != null)
            {
                return company.Name;
            }
            return alias;
        }

        public int NextGuestId()
        {
            try
            {
                var provider = UnderlyingDataAccessProvider.PrepareStoredProcedure("mftNextRandomCompanyId");
                return provider.ExecuteScalarToInt();
            }
            catch (DataAccessException exception)
            {
                throw MftContext.ForDataLayer.FailedToExecuteStoredProcedure("mftNextRandomCompanyId", exception)
                    .ToDataLayerException();
            }
        }

        public string GetCodataConnectionString()
        {
            return connectionString;
        }

        public CompanyProvider CompanyProvider { get; protected set; }
        public CompanyDetailsProvider CompanyDetailsProvider { get; protected set; }
        public ConfigProvider ConfigProvider { get; protected set; }
        public CUserProvider CUserProvider { get; protected set; }
        public TenantSubscriptionProvider TenantSubscriptionProvider { get; protected set; }

        public CodataProvider(string connectionString, DataAccessConnectorType connectorType) : this(DataAccessProvider.NewProvider(connectionString, connectorType))
        {
        }

        /// <summary>
        /// Order matters: PreInit replaces the base provider from settings before InitProviders
        /// hands it to the table providers, and Init does nothing.
        /// </summary>
        public CodataProvider(DataAccessProvider dataProvider) : base(dataProvider)
        {
            try
            {
                PreInit();
                InitProviders();
                Init();
            }
            catch (Exception exception)
            {
                throw MftContext.ForDataLayer.FailedToInitializeDataLayerProvider(exception).ToDataLayerException();
            }
        }

        /// <summary>
        /// Each of the five is constructed with the provider this field holds at the time of the
        /// call, so this must run after the connection is set up.
        /// </summary>
        public void InitProviders()
        {
            CompanyProvider = new CompanyProvider(underlyingDataAccessProvider);
            CompanyDetailsProvider = new CompanyDetailsProvider(underlyingDataAccessProvider);
            ConfigProvider = new ConfigProvider(underlyingDataAccessProvider);
            CUserProvider = new CUserProvider(underlyingDataAccessProvider);
            TenantSubscriptionProvider = new TenantSubscriptionProvider(underlyingDataAccessProvider);
        }

        public bool CanConnect()
        {
            return underlyingDataAccessProvider.CanConnect();
        }
    }
}
