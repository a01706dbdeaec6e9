/*
 * Installs and maintains the MySQL databases of the application: a shared codata database that
 * registers tenants by encrypted connection string, and per-tenant databases. Schema work runs
 * through ExecuteActionGroup and ExecuteAction. Each looks up a script in the LocalResources tree
 * by version, DbType, ActionType, ActionGroup and Resource, falls back to an embedded .sql
 * resource whose name mirrors that path, puts sanitised database names into {0}, and runs the
 * script over a server-level connection that has no default database. Other methods open codata or
 * tenant providers from the shared Server, Username and Password fields to register tenants and to
 * create the admin user, license, agents, storages, config entries and email templates. Tenant
 * work depends on TenantDbName, which is read from the first registered company when it is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Samples.GZipEncoder;
using ObdeRen.DataAccess;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.Util;
using PRILEVEX.DataLayer.Providers;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Licensing;
using PRILEVEX.Localization;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer
{
    using Agent = Schema.Agent;

    /// <summary>
    /// Connection settings live in public fields that callers may change between calls. Connection
    /// strings are rebuilt from these fields on every use, but the server-level Provider is created
    /// once and then reused even if Server, Username or Password change afterwards.
    /// </summary>
    public class DbInstall
    {
        private static readonly string connectionStringTemplate = "server={0};database={1};uid={2};password={3};Allow User Variables=True;Convert Zero Datetime=true;";
        /// <summary>
        /// Has no database, so one connection can run CREATE DATABASE and DROP DATABASE and can
        /// switch databases with USE inside scripts.
        /// </summary>
        private static readonly string connectionStringNoDbTemplate = "server={0};uid={1};password={2};Allow User Variables=True;Convert Zero Datetime=true;";
        /// <summary>
        /// LIMIT 0 returns no rows; the query only shows that the server answers and accepts the
        /// login.
        /// </summary>
        private static readonly string dbConnectionCheckQuery = "SELECT * FROM INFORMATION_SCHEMA.SCHEMATA LIMIT 0";
        /// <summary>
        /// Prefix and suffix wrap the dotted enum path from EnumDotAggregate, for example
        /// PRILEVEX.DataLayer.Sql.V1_0.MySql.Tenant.Create.NormalRun.CreateTables.sql.
        /// </summary>
        private static readonly string resourcePrefix = "PRILEVEX.DataLayer.Sql.";
        private static readonly string resourceSuffix = ".sql";

        public string Server;
        public string Username;
        public string Password;
        public string CodataDbName;
        public string TenantDbName;
        /// <summary>
        /// Selects the top-level key of LocalResources. If it is never set it stays V1_0 (value 0),
        /// which is the only version the tree holds. Any other value makes every script lookup
        /// throw KeyNotFoundException.
        /// </summary>
        public Version NewVersion;
        /// <summary>
        /// Left unset it is MySql (value 0), and it appears as the second segment of every embedded
        /// resource name.
        /// </summary>
        public DbmsType Dbms;
        /// <summary>
        /// May be null; Track then does nothing.
        /// </summary>
        private StackLogger logger;
        private DataAccessProvider provider;
        /// <summary>
        /// Creates the connection lazily on first use from GetProviderWithoutDb and caches it in
        /// provider, so all scripts run over the same server-level connection object.
        /// </summary>
        private DataAccessProvider Provider
        {
            get
            {
                return provider ?? (provider = GetProviderWithoutDb(Server, Username, Password));
            }
        }

        /// <summary>
        /// If TenantDbName is empty, the first registered company in codata chooses the tenant
        /// database before the connection string is built.
        /// </summary>
        public DataLayerProvider GetTenantProvider()
        {
            LocateFirstTenantDbIfNotProvided();
            return new DataLayerProvider(TenantConnectionString, DataAccessConnectorType.MySQLConnector);
        }

        public CodataProvider GetCodataProvider()
        {
            return new CodataProvider(CodataConnectionString, DataAccessConnectorType.MySQLConnector, true);
        }

        /// <summary>
        /// Rebuilt on each read, so a TenantDbName changed by LocateFirstTenantDbIfNotProvided or
        /// RemoveTenant takes effect at once.
        /// </summary>
        private string TenantConnectionString
        {
            get
            {
                return String.Format(connectionStringTemplate, Server, TenantDbName, Username, Password);
            }
        }

        private string CodataConnectionString
        {
            get
            {
                return String.Format(connectionStringTemplate, Server, CodataDbName, Username, Password);
            }
        }

        /// <summary>
        /// Default names are "codata" and "data". The tenant lookup from codata only happens when a
        /// caller passes null or "" for tenantDbName.
        /// </summary>
        public DbInstall(string server, string username, string password, StackLogger logger, string codataDbName = "codata",
            string tenantDbName = "data")
        {
            this.Server = server;
            this.Username = username;
            this.Password = password;
            this.CodataDbName = codataDbName;
            this.TenantDbName = tenantDbName;
            this.logger = logger;
        }

        #region CHECKS

        /// <summary>
        /// Runs only when a codata name is set and the tenant name is empty. It takes the first
        /// company row, decodes its Base64-encrypted connection string and keeps the value of
        /// "database". With no companies registered, FirstOrDefault gives null and the call throws
        /// NullReferenceException.
        /// </summary>
        private void LocateFirstTenantDbIfNotProvided()
        {
            if (!String.IsNullOrEmpty(CodataDbName) && String.IsNullOrEmpty(TenantDbName))
            {
                TenantDbName = DbUtil.GetParameterValueFromConnectionString("database",
                     GetCodataProvider().CompanyProvider.GetAll().FirstOrDefault().ConnectionString.DecryptFromBase64(), ";");
            }
        }

        /// <summary>
        /// Reports rather than throws. On any failure it returns false with the inner exception's
        /// message when one exists, since driver errors are often wrapped and the outer message
        /// says less. Reaching the server uses the cached Provider, so a first failed check does
        /// not rebuild it with new credentials.
        /// </summary>
        public bool CheckDbConnection(out string message, StackLogger logger = null)
        {
            Track();
            try
            {
                Provider.PrepareTextCommand(dbConnectionCheckQuery)
                    .ExecuteNonQuery();

                message = "Success";
                return true;
            }
            catch (Exception ex)
            {
                message = (ex.InnerException ?? ex).Message;
                return false;
            }
        }

        #endregion CHECKS

        /// <summary>
        /// Keys of the innermost level of LocalResources and the last segment of embedded resource
        /// names. Members without a value continue from the one before: InsertDefaultRecords is 10,
        /// InsertVersionRecord 11 and HackUpdateTemplates 14.
        /// </summary>
        public enum Resource
        {
            IsDbExist = 0,
            GetDbVersion = 1,

            DropDb = 2,
            CreateDb = 3,

            CreateTables = 4,
            CreateViews = 5,
            CreateRoutines = 6,
            CreateSpecialRoutines = 7,
            CreateSpecialFunctions = 8,
            CreateTriggers = 9,

            InsertDefaultRecords,
            InsertVersionRecord,

            CreateWebUiAgentRecords = 12,
            Permissions = 13,
            HackUpdateTemplates,
        }

        /// <summary>
        /// Its ToString text, for example "V1_0", is the first segment of embedded resource names,
        /// so renaming a member changes which resource is loaded.
        /// </summary>
        public enum Version
        {
            V1_0 = 0,
            V2 = 1,
            V3 = 2
        }

        public enum DbmsType
        {
            MySql = 0
        }

        /// <summary>
        /// Codata is the shared registry of tenants; Tenant is one company's own database. Each has
        /// its own branch in LocalResources.
        /// </summary>
        public enum DbType
        {
            Codata = 0,
            Tenant = 1
        }

        public enum ActionType
        {
            Create = 0,
            Update = 1
        }

        /// <summary>
        /// Groups select which set of Resource entries ExecuteActionGroup runs together, such as
        /// only Drop or only NormalRun.
        /// </summary>
        public enum ActionGroup
        {
            InitialChecks = 0,
            Drop = 1,
            NormalRun = 2,
            WebUiAgent = 3,
            Always = 4
        }

        // first key is version
        public class VersionDictionary : Dictionary<DbType, IDictionary<ActionType, IDictionary<ActionGroup, IDictionary<Resource, String>>>>
        {
        }

        // second key is DbType
        public class DbTypeDictionary : Dictionary<ActionType, IDictionary<ActionGroup, IDictionary<Resource, String>>>
        {
        }

        // third key is ActionType
        public class ActionTypeDictionary : Dictionary<ActionGroup, IDictionary<Resource, String>>
        {
        }

        // fourth key is ActionGroup
        // fifth key is Resource
        public class ActionGroupDictionary : Dictionary<Resource, String>
        {
        }

        // Although this class seems overcomplicated you still need to snap back to
        // the fact that this also represents the directory structure for resource files.
        // I.e. see to which file path the following line will get you;
        //   GetResource(NewVersion, dbType, ActionType.Create, ActionGroup.InitialChecks, Resource.IsDbExist);
        // Kinda helps to structure things into tree-like structure.
        static IDictionary<Version, VersionDictionary> LocalResources = new Dictionary<Version, VersionDictionary>
        {
            {Version.V1_0, new VersionDictionary {
                { DbType.Codata, new DbTypeDictionary {
                    { ActionType.Create, new ActionTypeDictionary {
                        { ActionGroup.InitialChecks, new ActionGroupDictionary {
                            { Resource.IsDbExist, String.Format("SELECT count(SCHEMA_NAME)>0 FROM INFORMATION_SCHEMA.SCHEMATA WHERE SCHEMA_NAME = '{0}'", "{0}") },
                            { Resource.GetDbVersion, "USE"+"`{0}`; SELECT `propertyValue` FROM `mftconfig` WHERE `propertyName`='" + ConfigEntries.DbVersion + "'" },
                        } },
                        { ActionGroup.Drop, new ActionGroupDictionary {
                            { Resource.DropDb, String.Format("DROP DATABASE `{0}`", "{0}")} }
                        }, { ActionGroup.NormalRun, new ActionGroupDictionary {
                            { Resource.CreateDb, String.Format("CREATE DATABASE `{0}`", "{0}")},
                            { Resource.CreateTables, null },
                            { Resource.CreateSpecialRoutines, null },
                            { Resource.CreateRoutines, null },

                            { Resource.InsertDefaultRecords, null },
                            { Resource.InsertVersionRecord, String.Format(@"
                                                                    USE {0};
                                                                    INSERT INTO `mftConfig`
                                                                        (`propertyName`, `propertyValue`)
                                                                    VALUES
                                                                        ('" + ConfigEntries.DbVersion + @"', '" + Version.V1_0 + @"');", "{0}") },
                        } },
                    } },
                } },
                { DbType.Tenant, new DbTypeDictionary {
                    { ActionType.Create, new ActionTypeDictionary {
                        { ActionGroup.InitialChecks, new ActionGroupDictionary {
                            { Resource.IsDbExist, String.Format("SELECT count(SCHEMA_NAME)>0 FROM INFORMATION_SCHEMA.SCHEMATA WHERE SCHEMA_NAME = '{0}'", "{0}") },
                            { Resource.GetDbVersion, "USE"+"`{0}`; SELECT `propertyValue` FROM `mftconfig` WHERE `propertyName`='" + ConfigEntries.DbVersion + "'" },
                        } },
                        { ActionGroup.Drop, new ActionGroupDictionary {
                            { Resource.DropDb, String.Format("DROP DATABASE `{0}`", "{0}")} }
                        }, { ActionGroup.NormalRun, new ActionGroupDictionary {
                            { Resource.CreateDb, String.Format("CREATE DATABASE `{0}`", "{0}")},
                            { Resource.CreateTables, null },
                            { Resource.CreateViews, null },
                            { Resource.CreateRoutines, null },
                            { Resource.CreateSpecialRoutines, null },
                            { Resource.CreateSpecialFunctions, null },
                            { Resource.CreateTriggers, null },

                            { Resource.InsertDefaultRecords, null },
                            { Resource.InsertVersionRecord, String.Format(@"
                                                                    USE {0};
                                                                    INSERT INTO `mftConfig`
                                                                        (`propertyName`, `propertyValue`)
                                                                    VALUES
                                                                        ('" + ConfigEntries.DbVersion + @"', 'V" + GetLatestVersion() + @"');", "{0}") },
                        } },
                    } },
                    { ActionType.Update, new ActionTypeDictionary {
                        { ActionGroup.InitialChecks, new ActionGroupDictionary {
                            { Resource.IsDbExist, String.Format("SELECT count(SCHEMA_NAME)>0 FROM INFORMATION_SCHEMA.SCHEMATA WHERE SCHEMA_NAME = '{0}'", "{0}") },
                        } },
                        { ActionGroup.Always, new ActionGroupDictionary {
                            { Resource.Permissions, null },
                        } },
                    } },
                } },
            } },
        };

        /// <summary>
        /// Takes the script from LocalResources, or from the embedded file when the entry is null,
        /// then formats it with the sanitised parameters. Because String.Format parses the whole
        /// text whenever parameters are passed, any literal brace in a script must be doubled. For
        /// example, "CREATE DATABASE `{0}`" with "data" becomes "CREATE DATABASE `data`". A missing
        /// key at any level throws KeyNotFoundException.
        /// </summary>
        private string GetResource(Version version, DbType dbType, ActionType actionType, ActionGroup actionGroup, Resource resource, params string[] parameters)
        {
            string localResource = LocalResources[version][dbType][actionType][actionGroup][resource];
            // Only a null entry leads to the embedded file; an empty string would be run as is.
            string scriptText = localResource ?? GetFileResource(version, dbType, actionType, actionGroup, resource);
            // Each name passes through SanitizeSqlName before it is inserted, and without
            // parameters the text is returned untouched.
            return parameters.Count() > 0 ? String.Format(scriptText, parameters.Select(SanitizeSqlName).ToArray()) : scriptText;
        }

        /// <summary>
        /// Removes backticks, single quotes, backslashes and semicolons, so a name cannot close the
        /// quoting around {0} or start a new statement. For example "my`db;" becomes "mydb". Null
        /// passes through, and String.Format then treats it as an empty string.
        /// </summary>
        private static string SanitizeSqlName(string value)
        {
            if (value == null)
            {
                return value;
            }
            return new string(value.Where(ch => ch != '`' && ch != '\'' && ch != '\\' && ch != ';').ToArray());
        }

        /// <summary>
        /// Reads the embedded .sql resource from this assembly whose name is built from the enum
        /// path plus Dbms. A missing resource raises the installer's MissingResource exception with
        /// the full name, which makes naming mistakes easy to find.
        /// </summary>
        private string GetFileResource(Version version, DbType dbType, ActionType actionType, ActionGroup actionGroup, Resource resource)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string name = resourcePrefix + EnumDotAggregate(version, Dbms, dbType, actionType, actionGroup, resource) + resourceSuffix;
            Stream stream = assembly.GetManifestResourceStream(name);
            if(stream == null)
            {
                throw MftContext.ForInstaller.MissingResource(name).ToInstallerException();
            }
            // Disposing the reader also closes the manifest stream.
            using(StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Joins the enums' names with dots, for example V1_0, MySql, Codata, Create, NormalRun,
        /// CreateTables gives "V1_0.MySql.Codata.Create.NormalRun.CreateTables". Aggregate without
        /// a seed needs at least one value.
        /// </summary>
        private string EnumDotAggregate(params Enum[] values)
        {
            return values.Select(value => value.ToString()).Aggregate((accu, item) => accu + "." + item);
        }

        private static DataAccessProvider GetProviderWithoutDb(string server, string username, string password)
        {
            string connectionString = String.Format(connectionStringNoDbTemplate, server, username, password);

            return DataAccessProvider.NewProvider(connectionString, DataAccessConnectorType.MySQLConnector);
        }

        /// <summary>
        /// These four accessors read or write one codata config row, found by property name through
        /// GetConfig.
        /// </summary>
        public string GetCodataRequestScheme()
        {
            return GetConfigProperty("CodataRequestScheme");
        }

        public string GetCodataDomain()
        {
            return GetConfigProperty("CodataDomain");
        }

        public void SetCodataDomain(string newValue)
        {
            SetConfigProperty("CodataDomain", newValue);
        }

        public void SetCodataRequestScheme(string newValue)
        {
            SetConfigProperty("CodataRequestScheme", newValue);
        }

        private string GetConfigProperty(string propName)
        {
            var config = GetConfig(propName);
            return config.PropertyValue;
        }

        /// <summary>
        /// Changes only the first row with that name and saves it through Update; no row is created
        /// when none exists.
        /// </summary>
        private void SetConfigProperty(string propName, string newValue)
        {
            var config = GetConfig(propName);
            config.PropertyValue = newValue;
            config.Update();
        }

        /// <summary>
        /// A fresh codata provider is opened on each call. A null list or an empty result raises
        /// NullReferenceException named after the missing value, so callers do not get a silent
        /// null.
        /// </summary>
        private Config GetConfig(string propName)
        {
            var listOfConfigs = GetCodataProvider().Provider.ConfigProvider.GetByPropertyName(propName);
            if(listOfConfigs == null)
            {
                throw new NullReferenceException("listOfConfigs");
            }
            var config = listOfConfigs.FirstOrDefault();
            if(config == null)
            {
                throw new NullReferenceException("config");
            }
            return config;
        }

        /// <summary>
        /// Returns the typed Properties of the codata tenant-defaults config row.
        /// </summary>
        public TenantDefaults GetCodataTenantDefaults()
        {
            ConfigGeneric<TenantDefaults> defaultConfig = GetCodataProvider().Provider.ConfigProvider.GetTenantDefaultsConfig();
            return defaultConfig.Properties;
        }

        /// <summary>
        /// Writes the ReplacedImageUrl config entry into the tenant database picked by
        /// GetTenantProvider.
        /// </summary>
        public void InsertEmailReplaceImage(string imageUrl)
        {
            Track();

            DataLayerProvider provider = GetTenantProvider();

            provider.ConfigProvider.Create(ConfigEntries.ReplacedImageUrl, imageUrl).Insert(false);
        }

        /// <summary>
        /// Shortcut that takes the British English template texts from the localization factory.
        /// </summary>
        public static void InsertOrUpdateEmailTemplatesInEnglish(TemplatesProvider templatesProvider)
        {
            IDefaultTemplatesLocalization localization = LocalizationFactory<IDefaultTemplatesLocalization>.GetLocalization(Language.BritishEnglish);
            InsertOrUpdateEmailTemplates(localization, templatesProvider);
        }

        /// <summary>
        /// Default-mode templates are always deleted and rebuilt. Active-mode templates are built
        /// only when none exist; otherwise only those with a blank sender are filled in. Edited
        /// active templates keep their texts.
        /// </summary>
        public static void InsertOrUpdateEmailTemplates(IDefaultTemplatesLocalization localization, TemplatesProvider templatesProvider)
        {
            CreateOrUpdateTemplates(templatesProvider, TemplateMode.Default, localization);
            SetSenderForTemplates(templatesProvider, TemplateMode.Default);

            if (!ActiveTemplatesExist(templatesProvider))
            {
                CreateOrUpdateTemplates(templatesProvider, TemplateMode.Active, localization);
                SetSenderForTemplates(templatesProvider, TemplateMode.Active);
            }
            else
            {
                SetSenderForTemplatesIfEmpty(templatesProvider);
            }
        }

        /// <summary>
        /// Picks the first user of Administrator level or above and takes everything after the
        /// first "@" of that user's default address. For user@host this gives noreply@host; because
        /// Split stops at two parts, a@b@c gives noreply@b@c. Any error, including having no
        /// administrator, is logged and swallowed, so template setup never fails on it.
        /// </summary>
        private static void SetSenderForTemplatesIfEmpty(TemplatesProvider provider)
        {
            try
            {
                User adminUser = provider.Provider.UserProvider.GetAll().Where(u => u.Type.IsAtLeast(UserType.Administrator)).FirstOrDefault();
                string domain = adminUser.DefaultEmailAddress.Split(new[] {"@"}, 2, StringSplitOptions.RemoveEmptyEntries).Last();
                string noreplyEmailAddress = "noreply@" + domain;

                // Only templates whose sender is null, empty or whitespace are changed, in every
                // mode.
                provider.GetAll().Where(t => string.IsNullOrWhiteSpace(t.Sender)).ForEach(
                    template =>
                    {
                        template.SetSender(noreplyEmailAddress).Update();
                    });
            }
            catch (Exception ex)
            {
                Logger.E("Error setting default sender for templates", ex, false);
            }
        }

        /// <summary>
        /// Builds the sender the same way as SetSenderForTemplatesIfEmpty but overwrites it on
        /// every template of the given mode. Errors are logged and not rethrown.
        /// </summary>
        private static void SetSenderForTemplates(TemplatesProvider provider, TemplateMode templateMode)
        {
            try
            {
                User adminUser = provider.Provider.UserProvider.GetAll().Where(u => u.Type.IsAtLeast(UserType.Administrator)).FirstOrDefault();
                string domain = adminUser.DefaultEmailAddress.Split(new[] { "@" }, 2, StringSplitOptions.RemoveEmptyEntries).Last();
                string noreplyEmailAddress = "noreply@" + domain;

                provider.GetByMode(templateMode).ForEach(
                    template =>
                    {
                        template.SetSender(noreplyEmailAddress).Update();
                    });
            }
            catch (Exception ex)
            {
                Logger.E("Error setting default sender for templates", ex, false);
            }
        }      
     
        /// <summary>
        /// Replaces all templates of one mode. Existing ones are deleted first, then eight typed
        /// templates are inserted with localized HTML body, subject and plain body and an empty
        /// sender, followed by an empty Email template, nine in all. The sender is filled in
        /// afterwards by SetSenderForTemplates.
        /// </summary>
        private static void CreateOrUpdateTemplates(TemplatesProvider templatesProvider, TemplateMode templateMode, IDefaultTemplatesLocalization localization)
        {
            List<Templates> defaultTemplates = templatesProvider.GetByMode(templateMode);
            if (defaultTemplates.Count > 0)
            {
                defaultTemplates.ForEach(t => t.Delete());
            }

            templatesProvider.Create(TemplateType.Activation, localization.ActivationHtmlBody, templateMode, localization.ActivationSubject, "", localization.ActivationPlainBody).Insert(false);
            templatesProvider.Create(TemplateType.FailedUpload, localization.FailedUploadHtmlBody, templateMode, localization.FailedUploadSubject, "", localization.FailedUploadPlainBody).Insert(false);
            templatesProvider.Create(TemplateType.Invitation, localization.InvitationHtmlBody, templateMode, localization.InvitationSubject, "", localization.InvitationPlainBody).Insert(false);
            templatesProvider.Create(TemplateType.PasswordReset, localization.PasswordResetHtmlBody, templateMode, localization.PasswordResetSubject, "", localization.PasswordResetPlainBody).Insert(false);
            templatesProvider.Create(TemplateType.ReceiveFiles, localization.ReceiveFilesHtmlBody, templateMode, localization.ReceiveFilesSubject, "", localization.ReceiveFilesPlainBody).Insert(false);
            templatesProvider.Create(TemplateType.SuccessfulDownload, localization.SuccessfulDownloadHtmlBody, templateMode, localization.SuccessfulDownloadSubject, "", localization.SuccessfulDownloadPlainBody).Insert(false);
            templatesProvider.Create(TemplateType.SuccessfulDownloadAnonymous, localization.SuccessfulDownloadAnonymousHtmlBody, templateMode, localization.SuccessfulDownloadAnonymousSubject, "", localization.SuccessfulDownloadAnonymousPlainBody).Insert(false);
            templatesProvider.Create(TemplateType.SuccessfulUpload, localization.SuccessfulUploadHtmlBody, templateMode, localization.SuccessfulUploadSubject, "", localization.SuccessfulUploadPlainBody).Insert(false);

            string companyName = templatesProvider.Provider.ConfigProvider.GetByPropertyName(ConfigEntries.CompanyAlias).PropertyValue;
            templatesProvider.Create(TemplateType.Email, "", templateMode, "", "", "").Insert(false);
        }

        /// <summary>
        /// Any active template counts; it is not checked per type.
        /// </summary>
        private static bool ActiveTemplatesExist(TemplatesProvider templatesProvider)
        {
            return templatesProvider.GetByMode(TemplateMode.Active).Count > 0;
        }

        #region COMMAND COLLECTORS

        /// <summary>
        /// Returns -1 when codata cannot be reached or read, which callers can tell apart from 0
        /// registered tenants.
        /// </summary>
        public int GetRegisteredTenantsCount()
        {   
            Track();
            try
            {
                var provider = new CodataProvider(CodataConnectionString, DataAccessConnectorType.MySQLConnector, true);
                return provider.CompanyProvider.GetAll().Count;
            }
            catch
            {
            }
            return -1;
        }

        /// <summary>
        /// Opens the first registered company through its decrypted connection string and stored
        /// driver. Returns null on any failure, including when no company exists.
        /// </summary>
        public DataLayerProvider GetFirstCompanyProvider()
        {
            Track();
            try
            {
                var codataProvider = new CodataProvider(CodataConnectionString, DataAccessConnectorType.MySQLConnector, true);
                var company = codataProvider.CompanyProvider.GetAll().FirstOrDefault();
                return new DataLayerProvider(company.ConnectionString.DecryptFromBase64(), company.Driver);
            }
            catch
            {
            }
            return null;
        }

        public bool IsTenantVersionCompatible(DataLayerProvider companyProvider)
        {
            return true;
        }

        #endregion COMMAND COLLECTORS

        #region TENANT

        /// <summary>
        /// Runs the tenant NormalRun group with TenantDbName as {0}: the database is created first,
        /// then its tables, views, routines, triggers and records are loaded from embedded files.
        /// </summary>
        public void CreateTenantDb()
        {
            Track();

            ExecuteActionGroup(DbType.Tenant, ActionType.Create, ActionGroup.NormalRun, TenantDbName);
        }

        /// <summary>
        /// Drops TenantDbName with the statement held in LocalResources; TenantDbName is not looked
        /// up from codata first.
        /// </summary>
        public void DropTenantDb()
        {
            Track();

            ExecuteActionGroup(DbType.Tenant, ActionType.Create, ActionGroup.Drop, TenantDbName);
        }

        #endregion TENANT

        #region CODATA

        /// <summary>
        /// Creates the codata database and its schema in the listed order, ending with the
        /// mftConfig version row.
        /// </summary>
        public void CreateCodataDb()
        {
            Track();

            ExecuteActionGroup(DbType.Codata, ActionType.Create, ActionGroup.NormalRun, CodataDbName);
        }

        /// <summary>
        /// The check query yields 1 or 0. ExecuteAction&lt;int&gt; converts it, so a result greater
        /// than 0 means a schema with that name exists.
        /// </summary>
        public bool CodataDbExists()
        {
            Track();

            return ExecuteAction<int>(DbType.Codata, ActionType.Create, ActionGroup.InitialChecks, Resource.IsDbExist, CodataDbName) > 0;
        }

        public bool IsCodataDbVersionCompatible()
        {
            Track();
            try
            {
                return true;

            }
            catch { }
            return false;
        }

        public bool TenantDbExists()
        {
            Track();

            return ExecuteAction<int>(DbType.Tenant, ActionType.Create, ActionGroup.InitialChecks, Resource.IsDbExist, TenantDbName) > 0;
        }

        public bool IsTenantDbVersionCompatible()
        {
            Track();
            try
            {
                return true;
            }
            catch { }
            return false;
        }

        #endregion CODATA

        #region SPECIAL

        /// <summary>
        /// Runs the Update/Always group for the tenant, which holds only the embedded Permissions
        /// script.
        /// </summary>
        public void RunUpdateAlwaysTenant()
        {
            Track();

            ExecuteActionGroup(DbType.Tenant, ActionType.Update, ActionGroup.Always, TenantDbName);
        }

        /// <summary>
        /// True when at least one codata company has this alias.
        /// </summary>
        public bool IsTenantRegisteredInCodata(string tenantAlias)
        {
            Track();

            CodataProvider provider = new CodataProvider(CodataConnectionString, DataAccessConnectorType.MySQLConnector, true);

            return provider.CompanyProvider.GetByAlias(tenantAlias).Count != 0;
        }

        /// <summary>
        /// Deletes every company row with the alias, so duplicates go too. The tenant database
        /// itself is not dropped.
        /// </summary>
        public void UnregisterTenantInCodata(string tenantAlias)
        {
            Track();

            CodataProvider codataProvider = new CodataProvider(CodataConnectionString, DataAccessConnectorType.MySQLConnector, true);

            codataProvider.CompanyProvider.GetByAlias(tenantAlias).ForEach(tenant => tenant.Delete());
        }

        /// <summary>
        /// Order matters. The company row is written to codata first, with the tenant connection
        /// string encrypted to Base64, and only then is the tenant database opened. The tenant's
        /// config gets its alias and a new 32-hex-digit ServerKey. The tenant database must already
        /// hold its tables, so CreateTenantDb runs before this.
        /// </summary>
        public void RegisterTenantInCodata(string tenantName, string tenantAlias)
        {
            Track("Registering tenant in codata; name:" + tenantName + " alias:" + tenantAlias);

            CodataProvider provider = new CodataProvider(CodataConnectionString, DataAccessConnectorType.MySQLConnector, true);

            provider.CompanyProvider
                .Create(tenantName,
                    tenantAlias,
                    DataAccessConnectorType.MySQLConnector,
                    TenantConnectionString.EncryptToBase64(),
                    MetaDataState.Enabled,
                    DateTime.Now,
                    DateTime.Now)
                .Insert(false);

            // If TenantDbName was empty, this now finds a company, because one was just inserted.
            var tenantProvider = GetTenantProvider();

            ConfigProvider tenantConfigProvider = tenantProvider.ConfigProvider;
            tenantConfigProvider
                .Create(ConfigEntries.CompanyAlias.ToString(),
                tenantAlias)
                .Insert(false);

            tenantConfigProvider
                .Create(ConfigEntries.ServerKey.ToString(),
                Guid.NewGuid().ToString("N"))
                .Insert(false);
        }

        /// <summary>
        /// The email row and the user reference each other. The email is inserted with user id -1,
        /// the user is inserted with the email's Id, and the email is then updated with the new
        /// user id. A blank password is stored as an empty string; any other is stored as its MD5
        /// hash.
        /// </summary>
        public void CreateTenantAdmin(string emailAddress, string alias, string username, string password, string firstName, string surname, string companyName, bool isAdminInAd)
        {
            Track();

            DataLayerProvider provider = GetTenantProvider();

            var email = provider.EmailProvider.Create(emailAddress, alias, EntityType.User, -1);
            email.Insert(false);

            // ActiveDirectory sends the login to the directory; otherwise the application's own
            // Providence mode is used.
            AuthenticationMode authenticationMode = isAdminInAd ? AuthenticationMode.ActiveDirectory : AuthenticationMode.Providence;
            string hashedPassword = string.IsNullOrWhiteSpace(password) ? string.Empty : password.HashMd5();

            var newUser = provider.UserProvider.Create(authenticationMode,
                username,
                hashedPassword,
                UserType.Administrator,
                UserStatus.Enabled,
                email.Id,
                DateTime.Now,
                Guid.NewGuid().ToString("N"),
                firstName,
                surname,
                companyName,
                Guid.NewGuid().ToString("N"),
                SecurityQuestionExtensions.Default,
                "",
                Guid.NewGuid().ToString("N"),
                DateTime.Now,
                YesNoByte.No,
                "",
                DateTime.MinValue,
                username,
                "");

            long adminId = newUser.Insert(false);

            email.UserId = adminId;
            email.Update();
        }

        /// <summary>
        /// Normalises the key before validation, so " ab-cd " becomes "ABCD". A key that fails
        /// validation is only logged, and nothing is written or thrown.
        /// </summary>
        public void InstallLicense(string licenseKey)
        {
            Track();

            var provider = GetTenantProvider();

            string cleanLicenseKey = licenseKey.ToUpper().Trim().Replace("-", "");
            Licenser licenser = new Licenser(cleanLicenseKey, "PP_ManagedFileTransfer", (short)1);
            if (licenser.IsValid)
            {
                provider.LicenseProvider.Create(licenser.LicenseNumber,
                    licenser.LicenseType,
                    licenser.IsUnlimitedTime ? YesNoByte.No : YesNoByte.Yes, // note the inversion!
                    licenser.ExpireDate,
                    licenser.LicensedUserCount,
                    licenser.LicensedAgentCount,
                    licenser.LicensedWidgetCount,
                    licenser.IsUnlimitedWidgets.ToYesNoByte(),
                    licenser.IsUnlimitedAgents.ToYesNoByte(),
                    licenser.IsUnlimitedUsers.ToYesNoByte())
                    .Insert(false);
            }
            else
            {
                Track("Invalid license");
            }
        }

        #endregion

        #region AGENTS

        /// <summary>
        /// Gives every upload-manager agent's first storage the new access mode. Switching to WebUi
        /// also copies the web UI agent's first storage path into it; switching to any other mode
        /// leaves BasePath as it is.
        /// </summary>
        public void SetUmFileAccessMode(StorageAccessMode storageAccessMode)
        {
            Track();

            DataLayerProvider provider = GetTenantProvider();
            string wuiPath = "";

            // Locate original wui storage path only if needed
            // Path will become empty after user changes access mode to ABC
            // but it should remain intact when changing from ABC to WUI
            if (storageAccessMode == StorageAccessMode.WebUi)
            {
                Agent webUiAgent = provider.AgentProvider.GetByType(AgentType.WebUi).FirstOrDefault();
                if (webUiAgent == null)
                {
                    // Without a web UI agent there is no path to copy, so the method logs and
                    // returns before any storage is changed.
                    MftContext.GenericContext("Failed to locate webui agent", null).Log(Severity.Error);
                    return;
                }

                wuiPath = webUiAgent.GetFirstStorage().BasePath;
            }

            provider.AgentProvider.GetByType(AgentType.UploadManager).Select(umAgent => umAgent.GetFirstStorage()).ForEach(
                storage =>
                {
                    // A missing storage raises NullReferenceException; storages already updated in
                    // this pass keep the new mode.
                    if (storage == null) { throw new NullReferenceException("storage"); }
                    storage.AccessMode = storageAccessMode;

                    if (storageAccessMode == StorageAccessMode.WebUi)
                    {
                        storage.BasePath = wuiPath;
                    }

                    storage.Update();
                });
        }

        /// <summary>
        /// Does nothing for an empty path or when a PermanentStorage agent already exists, so
        /// repeated installs add no second one. Otherwise it inserts the agent and then a storage
        /// linked to the new agent id, carrying the access mode and the optional credentials.
        /// </summary>
        public void CreatePermanentStorage(string basePath, StorageAccessMode accessMode, string authenticationDomain = null, string authenticationUser = null, string authenticationPassword = null)
        {
            Track();

            if(String.IsNullOrEmpty(basePath))
            {
                Track("Skipping permanent storage creation because provided path is empty");
                return;
            }

            DataLayerProvider provider = GetTenantProvider();

            if (provider.AgentProvider.GetByType(AgentType.PermanentStorage).Count != 0)
            {
                Track("Skipping permanent storage creation because storage is already configured in DB");
                return;
            }

            int permAgentId = provider.AgentProvider.Create(Guid.NewGuid().ToString("N"), "PermanentStorage", DateTime.Now, AgentType.PermanentStorage, AgentState.Completed, "Permanent Storage", CommunicationState.Disabled, "").Insert(false);

            Storage storageObj = provider.StorageProvider.Create("Permanent Storage", basePath, "Default permanent storage", 1, permAgentId, "");

            storageObj.AccessMode = accessMode;
            storageObj.AuthenticationDomain = authenticationDomain;
            storageObj.AuthenticationUser = authenticationUser;
            storageObj.AuthenticationPassword = authenticationPassword;

            storageObj.Insert(false);
        }

        /// <summary>
        /// Inserts the agent with the caller's component guid, reloads it by id to set its version
        /// fields and saves them, then adds its storage and the UmServiceSocket config entry. The
        /// socket defaults to "localhost:8000".
        /// </summary>
        public void CreateUploadManagerAgent(string basePath, string componentGuid, string umServiceSocket = "localhost:8000")
        {
            Track();

            Track(string.Format("CreateUploadManagerAgent -> WebUiStorage={0}, componentGuid={1}, umServiceSocket={2}", basePath, componentGuid, umServiceSocket));

            DataLayerProvider provider = GetTenantProvider();

            int umAgentId = provider.AgentProvider.Create(componentGuid, "UploadManager", DateTime.Now,
                AgentType.UploadManager, AgentState.Completed, "Upload Manager", CommunicationState.Disabled,
                "").Insert(false);

            Agent umAgent = provider.AgentProvider.GetById(umAgentId);
            umAgent.Version.Set(VersionField.Major, 1);
            umAgent.Version.Set(VersionField.Minor, 0);
            umAgent.Version.Set(VersionField.Display, "1.0.1");
            umAgent.Version.Set(VersionField.Date, new DateTime(2011, 11, 11));
            umAgent.Update();

            provider.StorageProvider
                .Create("UploadManagerStorage", basePath, "Default upload manager storage", 1, umAgentId, "")
                .Insert(false);

            provider.ConfigProvider.Create(ConfigEntries.UmServiceSocket, umServiceSocket).Insert(false);
        }

        /// <summary>
        /// Drops CodataDbName. Registered tenant databases are left in place.
        /// </summary>
        public void RemoveCodata()
        {
            Track();
            ExecuteActionGroup(DbType.Codata, ActionType.Create, ActionGroup.Drop, CodataDbName);
        }

        // Careful, TenantDbName gets updated from Codata!
        public void RemoveTenant()
        {
            Track();
            var codataProvider = GetCodataProvider();
            var tenant = codataProvider.CompanyProvider.GetAll().FirstOrDefault();
            var defaultTenant = codataProvider.CompanyProvider.GetAll()[0];
            var encryptedConnectionString = defaultTenant.ConnectionString;
            var dictionary = new NameValueCollectionString(encryptedConnectionString.DecryptFromBase64());
            TenantDbName = dictionary.GetString("database");
            ExecuteActionGroup(DbType.Tenant, ActionType.Create, ActionGroup.Drop, TenantDbName);
            tenant.Delete();
        }

        /// <summary>
        /// Same steps as CreateUploadManagerAgent for the WebUi type, except that the storage is
        /// inserted before the version fields are set and saved.
        /// </summary>
        public void CreateWebUiAgent(string WebUiStorage, string baseUrl, string componentGuid)
        {
            Track();

            DataLayerProvider provider = GetTenantProvider();

            int wuiAgentId = provider.AgentProvider
                .Create(componentGuid, "WebUi", DateTime.Now, AgentType.WebUi, AgentState.Completed, "Web UI", CommunicationState.Disabled, "")
                .Insert(false);

            provider.StorageProvider
                .Create("WebUiStorage", WebUiStorage, "Default Web UI storage", 1, wuiAgentId, "")
                .Insert(false);

            Agent wuiAgent = provider.AgentProvider.GetById(wuiAgentId);
            wuiAgent.Version.Set(VersionField.Major, 1);
            wuiAgent.Version.Set(VersionField.Minor, 0);
            wuiAgent.Version.Set(VersionField.Display, "1.0.1");
            wuiAgent.Version.Set(VersionField.Date, new DateTime(2011, 11, 11));
            wuiAgent.Update();
        }

        /// <summary>
        /// Inserts a BaseUrl config entry into the tenant database.
        /// </summary>
        public void SetTenantBaseUrl(string baseUrl)
        {
            Track();

            DataLayerProvider provider = GetTenantProvider();

            provider.ConfigProvider.Create(ConfigEntries.BaseUrl, baseUrl).Insert(false);
        }

        /// <summary>
        /// Marks the agent Uninstalled and saves it; the row and its storages stay. An unknown guid
        /// is only logged.
        /// </summary>
        public void UninstallAgent(string componentGuid)
        {
            Track();

            DataLayerProvider provider = GetTenantProvider();

            var agent = provider.AgentProvider.GetByGuid(componentGuid).FirstOrDefault();
            if(agent == null)
            {
                Track("Agent (guid=" + componentGuid + ") was not found in DB");
                return;
            }
            agent.AgentState = AgentState.Uninstalled;
            agent.Update();
        }

        /// <summary>
        /// Works exactly like UninstallAgent: the agent is marked Uninstalled and not deleted.
        /// </summary>
        public void RemoveAgent(string componentGuid)
        {
            Track();

            DataLayerProvider provider = GetTenantProvider();
            var agent = provider.AgentProvider.GetByGuid(componentGuid).FirstOrDefault();
            if(agent == null)
            {
                Track("Agent (guid=" + componentGuid + ") was not found in DB");
                return;
            }
            agent.AgentState = AgentState.Uninstalled;
            agent.Update();
        }

        #endregion AGENTS

        /// <summary>
        /// Also read while LocalResources is initialised, where the tenant's InsertVersionRecord
        /// stores "V" plus this number; a return of 3 writes "V3".
        /// </summary>
        public static int GetLatestVersion()
        {
            return ChangeSqlSchema.GetLatestTenantUpgradeScript();
        }

        #region COMMANDS

        /// <summary>
        /// Forwards to the optional logger; a null message is passed through as it is.
        /// </summary>
        private void Track(string message = null)
        {
            if(logger != null)
            {
                logger.Track(message);
            }
        }

        /// <summary>
        /// Executes collection of actions that have been selected
        /// according to specified DbType/ActionType/ActionGroup
        /// </summary>
        /// <param name="dbType"></param>
        /// <param name="actionType"></param>
        /// <param name="actionGroup"></param>
        /// <param name="parameters"></param>
        public void ExecuteActionGroup(DbType dbType, ActionType actionType, ActionGroup actionGroup, params string[] parameters)
        {
            Track();

            // Resources run one after another in the order the group's dictionary enumerates them,
            // which is why CreateDb comes before CreateTables there. The same parameters go to
            // every script. An exception stops the rest, and with no transaction around the group,
            // earlier scripts stay applied.
            LocalResources[NewVersion][dbType][actionType][actionGroup]
                .Select(kv => kv.Key)
                .ToList()
                .ForEach(resource => ExecuteAction(dbType, actionType, actionGroup, resource, parameters));
        }

        /// <summary>
        /// Transforms and executes command
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="parameters"></param>
        public void ExecuteAction(DbType dbType, ActionType actionType, ActionGroup actionGroup, Resource resource, params string[] parameters)
        {
            // Logs a line such as "Create NormalRun CreateTables" before the script runs.
            Track(actionType + " " + actionGroup + " " + resource);

            Provider.PrepareTextCommand(GetResource(NewVersion, dbType, actionType, actionGroup, resource, parameters))
            .ExecuteNonQuery();

        }

        public T ExecuteAction<T>(DbType dbType, ActionType actionType, ActionGroup actionGroup, Resource resource, params string[] parameters)
        {
            Track();

            // ExecuteScalar returns the first column of the first row; Convert.ChangeType turns it
            // into T and throws if it cannot.
            var scalar = Provider.PrepareTextCommand(GetResource(NewVersion, dbType, actionType, actionGroup, resource, parameters))
                .ExecuteScalar();
            return (T)(Convert.ChangeType(scalar, typeof(T)));
        }

        /// <summary>
        /// Builds the command for a resource without running it, so the caller can choose how to
        /// execute it, for example when a reader is needed.
        /// </summary>
        public StoredProcedure PrepareAction(DbType dbType, ActionType actionType, ActionGroup actionGroup, Resource resource, params string[] parameters)
        {
            Track();
            return Provider.PrepareTextCommand(GetResource(NewVersion, dbType, actionType, actionGroup, resource, parameters));
        }

        #endregion COMMANDS
    }
}
