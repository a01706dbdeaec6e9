using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Samples.GZipEncoder;

namespace PRILEVEX.DataLayer.Installer
{
    /// <summary>
    /// Creates the codata database when missing and one tenant. Arguments are name=value pairs: password, alias, email
    /// and adminPassword are required; server (127.0.0.1), user (root), codataDb (codata), tenantDb (the alias), company
    /// (the alias), admin (admin), firstName, surname, baseUrl (from the codata domain), storage (.data/storage/alias),
    /// license, domain (the codata domain), portalUser and portalPassword (the hosting admin portal's user, made with the
    /// codata database) are optional.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                var db = Install(args.Select(a => a.Split(new[] { '=' }, 2)).ToDictionary(a => a[0], a => a.Length > 1 ? a[1] : ""));
                // The settings value with which the web UI and the services find the codata database.
                Console.WriteLine("codataConnectionString=" + string.Format("server={0};database={1};uid={2};password={3};",
                    db.Server, db.CodataDbName, db.Username, db.Password).EncryptToBase64());
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        public static DbInstall Install(IDictionary<string, string> args)
        {
            Func<string, string, string> arg = (name, fallback) =>
                args.ContainsKey(name) ? args[name] : fallback ?? throw new ArgumentException("Missing argument " + name + "=");
            string alias = arg("alias", null), message;
            var db = new DbInstall(arg("server", "127.0.0.1"), arg("user", "root"), arg("password", null), new StackLogger(),
                arg("codataDb", "codata"), arg("tenantDb", alias));
            if (!db.CheckDbConnection(out message))
            {
                throw new InvalidOperationException("Cannot connect to the database server: " + message);
            }
            if (!db.CodataDbExists())
            {
                db.CreateCodataDb();
                if (args.ContainsKey("portalUser"))
                {
                    // Stored with the password's hash that MftLoginController compares.
                    db.GetCodataProvider().CUserProvider.Create(args["portalUser"], arg("portalPassword", null).HashMd5()).Insert();
                }
            }
            if (args.ContainsKey("domain"))
            {
                // The host under which the tenants are reached (http(s)://{alias}.{domain}/), as sign-up builds their URLs.
                db.SetCodataDomain(args["domain"]);
            }
            string storage = Path.GetFullPath(arg("storage", Path.Combine(".data", "storage", alias)));
            // Storage paths end with a separator: the services join them to file names by concatenation.
            string upload = Directory.CreateDirectory(Path.Combine(storage, "upload")).FullName + Path.DirectorySeparatorChar;
            string permanent = Directory.CreateDirectory(Path.Combine(storage, "permanent")).FullName + Path.DirectorySeparatorChar;
            CreateTenant.Install(db, arg("company", alias), alias, arg("email", null), arg("admin", "admin"), arg("adminPassword", null),
                arg("firstName", ""), arg("surname", ""), arg("baseUrl", ""), upload, permanent, arg("license", ""));
            return db;
        }
    }
}
