using System;
using System.Configuration;
using System.Linq;
using ObdeRen.Util;
using PRILEVEX.DataLayer.Schema.Configs;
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
        /// Sign-up: a tenant on the codata server, its base URL http(s)://{alias}.{codata domain}/ (the web UI takes the
        /// tenant from the host name), its storages in the folders of the first tenant (file names are guids), and its
        /// admin (user name: the e-mail address) with a new password, which the invitation to the base URL carries. The
        /// invitation goes through the application's mail server (appSetting smtp and system.net mailSettings): the new
        /// tenant's own is set in its setup.
        /// </summary>
        public static void InstallTenant(CodataProvider codataProvider, string email, string alias, string firstName, string surname)
        {
            string connectionString = codataProvider.GetCodataConnectionString();
            Func<string, string> get = name => DbUtil.GetParameterValueFromConnectionString(name, connectionString, ";");
            var db = new DbInstall(get("server"), get("uid"), get("password"), null, get("database"), alias);
            var first = db.GetFirstCompanyProvider();
            Func<AgentType, string> storage = type => first.AgentProvider.GetByType(type).First().GetFirstStorage().BasePath;
            string baseUrl = db.GetCodataRequestScheme() + "://" + alias + "." + db.GetCodataDomain() + "/", password = Guid.NewGuid().ToString("N").Substring(0, 12);
            Install(db, alias, alias, email, email, password, firstName, surname, baseUrl, storage(AgentType.UploadManager), storage(AgentType.PermanentStorage), null);
            var admin = db.GetTenantProvider().UserProvider.GetByType(UserType.Administrator).Single();
            MftEmailSender.SendInvitation(admin, admin, baseUrl,
                "User name: " + email + ", password: " + password, new SmtpConfig { Host = ConfigurationManager.AppSettings["smtp"] });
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
