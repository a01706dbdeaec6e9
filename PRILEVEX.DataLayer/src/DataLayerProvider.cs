/*
 * Bundles the data layer's entity providers so that callers reach every table-specific provider
 * through one object built on a single shared DataAccessProvider. Construction either builds that
 * provider from a connection string and connector type or takes one ready-made, then creates each
 * provider against it before the object is usable. Any failure during setup surfaces as a
 * data-layer exception rather than the raw error.
 */
using ObdeRen.DataAccess;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer
{
    /// <summary>
    /// The underlying data access provider comes from the DataAccessAware base and is handed to
    /// every provider below, so all of them share one connection configuration.
    /// </summary>
    public class DataLayerProvider : DataAccessAware
    {
        public AgentProvider AgentProvider { get; protected set; }

        public ConfigProvider ConfigProvider { get; protected set; }

        public DownloadProvider DownloadProvider { get; protected set; }

        public EmailProvider EmailProvider { get; protected set; }

        public FileProvider FileProvider { get; protected set; }

        public FileLogProvider FileLogProvider { get; protected set; }

        public FilesTransferProvider FilesTransferProvider { get; protected set; }

        public LicenseProvider LicenseProvider { get; protected set; }

        public PendingFileDeletionProvider PendingFileDeletionProvider { get; protected set; }

        public PermissionProvider PermissionProvider { get; protected set; }

        public RecipientProvider RecipientProvider { get; protected set; }

        public RuleProvider RuleProvider { get; protected set; }

        public RuleConditionProvider RuleConditionProvider { get; protected set; }

        public RuleFolderProvider RuleFolderProvider { get; protected set; }

        public RuleUserProvider RuleUserProvider { get; protected set; }

        public SearchProvider SearchProvider { get; protected set; }

        public StorageProvider StorageProvider { get; protected set; }

        public TemplatesProvider TemplatesProvider { get; protected set; }

        public UserProvider UserProvider { get; protected set; }

        public UserRelationProvider UserRelationProvider { get; protected set; }

        public WidgetProvider WidgetProvider { get;  protected set; }

        /// <summary>
        /// Convenience overload: the DataAccessProvider is created here from the connection string
        /// and connector type, then setup continues in the constructor below.
        /// </summary>
        public DataLayerProvider(string connectionString, DataAccessConnectorType connectorType)
            : this(DataAccessProvider.NewProvider(connectionString, connectorType))
        {
        }

        /// <summary>
        /// Providers are created first and Init runs after them; an exception from either is
        /// wrapped through MftContext into a data-layer exception, so callers never receive a
        /// half-built instance.
        /// </summary>
        public DataLayerProvider(DataAccessProvider dataProvider) : base(dataProvider)
        {
            try
            {
                this.InitProviders();
                this.Init();
            }
            catch (System.Exception ex)
            {
                throw MftContext.ForDataLayer.FailedToInitializeDataLayerProvider(ex).ToDataLayerException();
            }
        }

        private void Init()
        {
        }

        /// <summary>
        /// Every call creates a fresh instance of each provider over the same underlying data
        /// access provider, so calling it again replaces all previously exposed providers and any
        /// state they held.
        /// </summary>
        public void InitProviders()
        {
            this.AgentProvider = new AgentProvider(this.underlyingDataAccessProvider);
            this.ConfigProvider = new ConfigProvider(this.underlyingDataAccessProvider);
            this.DownloadProvider = new DownloadProvider(this.underlyingDataAccessProvider);
            this.EmailProvider = new EmailProvider(this.underlyingDataAccessProvider);
            this.FileProvider = new FileProvider(this.underlyingDataAccessProvider);
            this.FileLogProvider = new FileLogProvider(this.underlyingDataAccessProvider);
            this.FilesTransferProvider = new FilesTransferProvider(this.underlyingDataAccessProvider);
            this.LicenseProvider = new LicenseProvider(this.underlyingDataAccessProvider);
            this.PendingFileDeletionProvider = new PendingFileDeletionProvider(this.underlyingDataAccessProvider);
            this.PermissionProvider = new PermissionProvider(this.underlyingDataAccessProvider);
            this.RecipientProvider = new RecipientProvider(this.underlyingDataAccessProvider);
            this.RuleProvider = new RuleProvider(this.underlyingDataAccessProvider);
            this.RuleConditionProvider = new RuleConditionProvider(this.underlyingDataAccessProvider);
            this.RuleFolderProvider = new RuleFolderProvider(this.underlyingDataAccessProvider);
            this.RuleUserProvider = new RuleUserProvider(this.underlyingDataAccessProvider);
            this.SearchProvider = new SearchProvider(this.underlyingDataAccessProvider);
            this.StorageProvider = new StorageProvider(this.underlyingDataAccessProvider);
            this.TemplatesProvider = new TemplatesProvider(this.underlyingDataAccessProvider);
            this.UserProvider = new UserProvider(this.underlyingDataAccessProvider);
            this.UserRelationProvider = new UserRelationProvider(this.underlyingDataAccessProvider);
            this.WidgetProvider = new WidgetProvider(this.underlyingDataAccessProvider);
        }

        /// <summary>
        /// Delegates straight to the shared underlying provider, so the answer reflects the
        /// connection all the entity providers use.
        /// </summary>
        public bool CanConnect()
        {
            return this.underlyingDataAccessProvider.CanConnect();
        }
    }
}
