using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ObdeRen.DataAccess;
using PRILEVEX.Conditions;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Installer;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.UiDataViews;
using Xunit;

namespace PRILEVEX.Tests
{
    /// <summary>
    /// A tenant installed by the installer start on the MariaDB of scripts/mariadb.sh (started here when not running).
    /// </summary>
    public class DatabaseFixture
    {
        public const string Alias = "dbtest", CodataDb = "codata_dbtest";
        public static readonly string Password = Environment.GetEnvironmentVariable("MARIADB_ROOT_PASSWORD") ?? "mft";
        public readonly string Root;
        public readonly DataLayerProvider Tenant;
        public readonly CodataProvider Codata;

        public DatabaseFixture()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "scripts", "mariadb.sh"))) root = root.Parent;
            Root = root.FullName;
            Process.Start(new ProcessStartInfo("bash", "scripts/mariadb.sh start") { WorkingDirectory = Root, UseShellExecute = false }).WaitForExit();
            DataAccessProvider.NewProvider("server=127.0.0.1;uid=root;password=" + Password, DataAccessConnectorType.MySQLConnector)
                .PrepareTextCommand("DROP DATABASE IF EXISTS " + CodataDb + "; DROP DATABASE IF EXISTS " + Alias).ExecuteNonQuery();
            Tenant = Program.Install(Arguments()).GetTenantProvider();
            Codata = new CodataProvider("server=127.0.0.1;database=" + CodataDb + ";uid=root;password=" + Password, DataAccessConnectorType.MySQLConnector, true);
        }

        public static Dictionary<string, string> Arguments()
        {
            return new Dictionary<string, string> { { "password", Password }, { "alias", Alias }, { "codataDb", CodataDb },
                { "email", "admin@dbtest.example" }, { "adminPassword", "secret" }, { "storage", Path.Combine(Path.GetTempPath(), "mft-dbtest") } };
        }
    }

    public class DatabaseTests : IClassFixture<DatabaseFixture>
    {
        readonly DatabaseFixture db;

        public DatabaseTests(DatabaseFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void InstallerStartCreatesTheTenant()
        {
            var tenant = db.Tenant;
            var admin = tenant.UserProvider.GetByType(UserType.Administrator).Single();
            Assert.Equal("admin", admin.UserName);
            Assert.Equal("admin@dbtest.example", admin.DefaultEmailAddress);
            Assert.Equal(UserStatus.Unlicensed, admin.Status);
            foreach (var type in new[] { AgentType.WebUi, AgentType.UploadManager, AgentType.PermanentStorage })
            {
                Assert.True(Directory.Exists(tenant.AgentProvider.GetByType(type).Single().GetFirstStorage().BasePath));
            }
            Assert.Equal("http://localhost/dbtest/", tenant.ConfigProvider.GetBaseFileUrl());
            Assert.Equal("V" + DbInstall.GetLatestVersion(), tenant.ConfigProvider.GetByPropertyName(ConfigEntries.DbVersion).PropertyValue);
            Assert.Equal(9, tenant.TemplatesProvider.GetByMode(TemplateMode.Active).Count);
            Assert.Contains('N', tenant.PermissionProvider.GetByArea("License.Index").Single().Rights);
            Assert.DoesNotContain('N', tenant.PermissionProvider.GetByArea("Inbox.Index").Single().Rights);
        }

        [Fact]
        public void EveryProcedureTheCodeCallsIsInstalled()
        {
            var installed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var reader = db.Tenant.UnderlyingDataAccessProvider.PrepareTextCommand("SELECT routine_name FROM information_schema.routines WHERE routine_schema IN (@l_tenant, @l_codata)")
                .AddParam("tenant", DbType.String, DatabaseFixture.Alias).AddParam("codata", DbType.String, DatabaseFixture.CodataDb).ExecuteReader();
            while (reader.Read()) installed.Add(reader.GetString(0));
            reader.Close();
            var called = new[] { "PRILEVEX.DataLayer", "PRILEVEX.UiDataViews" }
                .SelectMany(d => Directory.GetFiles(Path.Combine(db.Root, d, "src"), "*.cs", SearchOption.AllDirectories))
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "PrepareStoredProcedure\\(\\s*\"(\\w+)\"\\s*\\)").Cast<Match>().Select(m => m.Groups[1].Value))
                .Concat(new[] { "Insert", "Update", "Delete" }.Select(action => "mftSearch" + action + "Trigger")).Distinct().ToList();
            Assert.True(called.Count > 200);
            Assert.Empty(called.Where(name => !installed.Contains(name)));
        }

        [Fact]
        public void SecondInstallOfTheTenantIsRefused()
        {
            Assert.ThrowsAny<Exception>(() => Program.Install(DatabaseFixture.Arguments()));
            Assert.Single(db.Codata.CompanyProvider.GetAll());
        }

        [Fact]
        public void CodataFindsTheTenantByAlias()
        {
            var company = db.Codata.CompanyProvider.GetByAlias("DBTEST").Single();
            Assert.Equal(MetaDataState.Enabled, company.AvailabilityState);
            var tenant = new DataLayerProvider(company.DecryptedConnectionString, company.Driver);
            Assert.Equal(DatabaseFixture.Alias, tenant.ConfigProvider.GetByPropertyName(ConfigEntries.CompanyAlias).PropertyValue);
            Assert.Empty(db.Codata.CompanyProvider.GetByAlias("nosuchtenant"));
        }

        [Fact]
        public void ViewProceduresListTransfersFilesAndContacts()
        {
            var t = db.Tenant;
            var ui = DataLayerProviderForUi.FromDataLayerProvider(t);
            var admin = t.UserProvider.GetByType(UserType.Administrator).Single();
            var email = t.EmailProvider.Create("contact@dbtest.example", "Contact", EntityType.User, -1);
            email.Insert(false);
            var contact = t.UserProvider.Create(AuthenticationMode.Database, "contact", "", UserType.Contact, UserStatus.Disabled, email.Id, DateTime.Now, "c",
                "Con", "Tact", "", "", SecurityQuestionExtensions.Default, "", "", DateTime.Now, YesNoByte.No, "", DateTime.Now, "", "");
            contact.Insert(false);
            t.UserRelationProvider.Create(UserRelationType.Manager, contact.Id, admin.Id).Insert(false);
            var ft = t.FilesTransferProvider.Create("Views", "", t.AgentProvider.GetByType(AgentType.WebUi).Single().Id, admin.DefaultEmailId, 1,
                DownloadAuthenticationMode.StandardAuthentication, YesNoByte.No, YesNoByte.No, DownloadNotice.None, DateTime.Now, AvailabilityState.Available, "", 7, 5, "t", "", 1);
            ft.Insert(false);
            t.RecipientProvider.Create(ft.Id, email.Id).Insert(false);
            var file = t.FileProvider.Create(ft.Id, DateTime.Now, "a.txt", "f", 10, DateTime.Now.AddDays(1), ProcessingState.UploadToPermanentStorageCompleted,
                AvailabilityState.Available, 1, 0, "f", 5, "", 0, DateTime.Now, "", YesNoByte.No, DateTime.Now);
            file.Insert(false);
            t.DownloadProvider.Create(file.Id, 0, email.Id, AvailabilityState.Available).Insert(false);

            var inbox = ui.FilesTransferViewProvider.GetInboxFor(email.Id).Single();
            Assert.Equal(new object[] { ft.Id, 1, AgentType.WebUi, ExpirationStatus.NotExpired }, new object[] { inbox.Id, inbox.AvailableFileCount, inbox.Source, inbox.Expiration });
            Assert.Equal(ExpirationStatus.ExpiresSoon, ui.FilesTransferViewProvider.GetOutboxFor(admin.DefaultEmailId).Single().Expiration);
            Assert.Empty(ui.FilesTransferViewProvider.GetComposingFor(admin.DefaultEmailId));
            Assert.Equal(4, ui.FileViewProvider.GetInboxFor(ft.Id, email.Id).Single().RemainingDownloads);
            Assert.Equal(contact.Id, ui.ContactListingViewProvider.GetContactsByManager(admin.Id).Single().Id);

            file.MarkAsDeletedForRecipientEmailId(email.Id);
            Assert.Empty(ui.FileViewProvider.GetInboxFor(ft.Id, email.Id));
            Assert.Empty(ui.FilesTransferViewProvider.GetInboxFor(email.Id));
            ft.AvailabilityState = AvailabilityState.Deleted;
            ft.Update();
            Assert.Empty(ui.FilesTransferViewProvider.GetOutboxFor(admin.DefaultEmailId));
            Assert.Equal(ft.Id, ui.FilesTransferViewProvider.GetAllDeleted(null).Single().Id);
        }

        public static IEnumerable<object[]> Families()
        {
            return new[] { "Agent", "Config", "Download", "Email", "File", "FileLog", "FilesTransfer", "License", "PendingFileDeletion",
                    "Permission", "Recipient", "Rule", "RuleCondition", "RuleFolder", "RuleUser", "Search", "Storage", "Templates", "User",
                    "UserRelation", "Widget" }.Select(f => new object[] { f, false })
                .Concat(new[] { "Company", "CompanyDetails", "Config", "CUser", "TenantSubscription" }.Select(f => new object[] { f, true }));
        }

        // Values the code reads back: a licensed user is recounted, a search row of a missing transfer is marked D and
        // condition data is parsed.
        static readonly Dictionary<string, object> Fixed = new Dictionary<string, object>
        {
            { "User.Status", UserStatus.Disabled }, { "Search.State", "D" }, { "RuleCondition.ConditionData", new PriorityCondition().SerializeToString() }
        };

        /// <summary>
        /// Insert, select by id and by every GetByX key, update and delete, each column with its own value, so a
        /// procedure that swaps columns or parameters fails.
        /// </summary>
        [Theory, MemberData(nameof(Families))]
        public void ProviderRoundTripKeepsEveryColumn(string family, bool codata)
        {
            object owner = codata ? (object)db.Codata : db.Tenant;
            object provider = owner.GetType().GetProperty(family + "Provider").GetValue(owner);
            var getById = provider.GetType().GetMethod("GetById");
            var type = getById.ReturnType;
            Func<object, object> reload = e => getById.Invoke(provider, new[] { Convert.ChangeType(((IdAble)e).GetId(), getById.GetParameters()[0].ParameterType) });
            var columns = type.GetProperties().Where(p => p.DeclaringType == type && p.CanWrite && p.GetSetMethod() != null && IsColumn(type, p)).ToList();
            var entity = Activator.CreateInstance(type, ((DataAccessAware)provider).UnderlyingDataAccessProvider);

            Fill(family, entity, columns, 1);
            type.GetMethod("Insert").Invoke(entity, new object[] { false });
            AssertColumns(entity, reload(entity), columns);
            foreach (var getBy in provider.GetType().GetMethods().Where(m => m.Name.StartsWith("GetBy") && m.Name != "GetById"))
            {
                var keys = getBy.GetParameters().Select(p => columns.FirstOrDefault(c => c.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase) && c.PropertyType == p.ParameterType)).ToList();
                if (keys.Count == 0 || keys.Contains(null) || !typeof(IEnumerable).IsAssignableFrom(getBy.ReturnType)) continue;
                var found = ((IEnumerable)getBy.Invoke(provider, keys.Select(k => k.GetValue(entity)).ToArray())).Cast<IdAble>();
                Assert.True(found.Any(f => f.GetId() == ((IdAble)entity).GetId()), family + "." + getBy.Name);
            }
            Fill(family, entity, columns, 2);
            type.GetMethod("Update").Invoke(entity, null);
            AssertColumns(entity, reload(entity), columns);
            type.GetMethod("Delete", Type.EmptyTypes).Invoke(entity, null);
            Assert.Null(reload(entity));
        }

        // The generated row classes keep their columns in auto-properties; hand-written ones are derived from them.
        static bool IsColumn(Type type, PropertyInfo p)
        {
            return !(type.Name == "User" && p.Name == "DefaultEmailAddress") && type.GetField("<" + p.Name + ">k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic) != null
                && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string) || p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(decimal));
        }

        static void Fill(string family, object entity, List<PropertyInfo> columns, int seed)
        {
            for (int k = 0; k < columns.Count; k++)
            {
                var p = columns[k];
                var t = p.PropertyType.IsEnum ? Enum.GetUnderlyingType(p.PropertyType) : p.PropertyType;
                object value;
                if (!Fixed.TryGetValue(family + "." + p.Name, out value))
                {
                    value = t == typeof(string) ? family + k + "v" + seed
                        : t == typeof(DateTime) ? new DateTime(2021, 1, 1).AddDays(k).AddHours(seed)
                        : Convert.ChangeType(t == typeof(byte) || p.PropertyType.IsEnum ? k + seed : t == typeof(decimal) || t == typeof(double) ? k + seed / 4.0 : 1000 + 10 * k + seed, t);
                }
                p.SetValue(entity, p.PropertyType.IsEnum ? Enum.ToObject(p.PropertyType, value) : value);
            }
        }

        static void AssertColumns(object expected, object actual, List<PropertyInfo> columns)
        {
            Assert.NotNull(actual);
            foreach (var p in columns)
            {
                Assert.True(Equals(p.GetValue(expected), p.GetValue(actual)), p.DeclaringType.Name + "." + p.Name + ": " + p.GetValue(expected) + " != " + p.GetValue(actual));
            }
        }
    }
}
