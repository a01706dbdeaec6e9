using System;
using System.Linq;
using ObdeRen.Util;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;

namespace PRILEVEX.DataLayer
{
    /// <summary>
    /// Installs one tenant through DbInstall: its database (named by the alias unless given), the codata registration,
    /// the admin, the web UI, upload manager and permanent storage agents with their storages, the base URL and the
    /// default mail templates. An alias or database that already exists is refused.
    /// </summary>
    public static class CreateTenant
    {
        /// <summary>
        /// Sign-up: a tenant on the codata server, its admin without a password, its base URL from the codata domain
        /// and its storages in the folders of the first tenant (file names are guids).
        /// </summary>
        public static void InstallTenant(CodataProvider codataProvider, string email, string alias, string firstName, string surname)
        {
            string connectionString = codataProvider.GetCodataConnectionString();
            Func<string, string> get = name => DbUtil.GetParameterValueFromConnectionString(name, connectionString, ";");
            var db = new DbInstall(get("server"), get("uid"), get("password"), null, get("database"), alias);
            var first = db.GetFirstCompanyProvider();
            Func<AgentType, string> storage = type => first.AgentProvider.GetByType(type).First().GetFirstStorage().BasePath;
            Install(db, alias, alias, email, email, "", firstName, surname, null, storage(AgentType.UploadManager), storage(AgentType.PermanentStorage), null);
        }

        public static void Install(DbInstall db, string companyName, string alias, string email, string userName, string password,
            string firstName, string surname, string baseUrl, string uploadPath, string permanentPath, string licenseKey)
        {
            if (db.TenantDbExists() || db.IsTenantRegisteredInCodata(alias))
            {
                throw MftContext.ForInstaller.GenericContext("Tenant " + alias + " (database " + db.TenantDbName + ") already exists").ToInstallerException();
            }
            db.CreateTenantDb();
            db.RunUpdateAlwaysTenant();
            db.RegisterTenantInCodata(companyName, alias);
            if (!string.IsNullOrWhiteSpace(licenseKey))
            {
                db.InstallLicense(licenseKey);
            }
            db.CreateTenantAdmin(email, (firstName + " " + surname).Trim(), userName, password, firstName, surname, companyName, false);
            baseUrl = string.IsNullOrEmpty(baseUrl) ? db.GetCodataRequestScheme() + "://" + db.GetCodataDomain() + "/" + alias + "/" : baseUrl;
            // The upload manager reads the files where the web UI writes them (one folder, direct access).
            db.CreateWebUiAgent(uploadPath, baseUrl, Guid.NewGuid().ToString("N"));
            db.CreateUploadManagerAgent(uploadPath, Guid.NewGuid().ToString("N"));
            db.SetUmFileAccessMode(StorageAccessMode.UNC);
            db.CreatePermanentStorage(permanentPath, StorageAccessMode.UNC);
            db.SetTenantBaseUrl(baseUrl);
            DbInstall.InsertOrUpdateEmailTemplatesInEnglish(db.GetTenantProvider().TemplatesProvider);
        }
    }
}
