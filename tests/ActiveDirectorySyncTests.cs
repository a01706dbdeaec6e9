using System;
using System.Data;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ObdeRen.WorkerThread;
using PRILEVEX.AdSync;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Localization;
using QuariTo.ActiveDirectory;
using QuariTo.DirectoryServices;
using Xunit;

namespace PRILEVEX.Tests
{
    /// <summary>
    /// A set-up tenant of the web server against the directory stand-in (stubs/ActiveDirectory/start.sh): the settings
    /// page points it at the directory, and the sync runs as the upload manager runs it. The directory's permission
    /// groups and test user are removed before and after.
    /// </summary>
    public class ActiveDirectoryTenant : WebServerTenant, IDisposable
    {
        public const string Users = "LDAP://127.0.0.1/CN=Users,DC=mft,DC=test";
        public static readonly ADServer Directory = new ADServer("127.0.0.1", new LdapCredentials("Administrator@mft.test", "Admin123!"));
        public static readonly string[] Groups = { "Administrators", "Compliance Officers", "Users", "Contacts" };
        WorkerThreadHelper<Sync> sync;

        static ActiveDirectoryTenant()
        {
            // Outside xunit's AppDomain the base directory is the test host's; WebServerTenant finds the checkout from it.
            ((AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(AppDomain.CurrentDomain)).ApplicationBase = Path.GetDirectoryName(typeof(ActiveDirectoryTenant).Assembly.Location);
        }

        public ActiveDirectoryTenant() : this("uiad") { }

        protected ActiveDirectoryTenant(string alias) : base(alias)
        {
            Process.Start(new ProcessStartInfo("bash", "stubs/ActiveDirectory/start.sh start") { WorkingDirectory = Root, UseShellExecute = false }).WaitForExit();
            RemoveFromDirectory();
            CompleteSetup();
        }

        /// <summary>
        /// Posts the settings page as the admin, licensed as data for the while (the admin enabled, no licence in use)
        /// and before the sync runs.
        /// </summary>
        public string Configure(string password)
        {
            SetAdminStatus(UserStatus.Enabled);
            var licences = Tenant.ConfigProvider.GetLicenseConfig<UserLicense>();
            licences.Properties.Used = 0;
            licences.Update();
            try
            {
                return SettingsTenant.ViewData(SignIn().Post("/Settings/ActiveDirectory",
                    "Address=127.0.0.1&UserName=Administrator%40mft.test&Password=" + password + "&IsEnabled=true&IsAutoLicensing=true"));
            }
            finally
            {
                SetAdminStatus(UserStatus.Unlicensed);
            }
        }

        void SetAdminStatus(UserStatus status)
        {
            Tenant.UnderlyingDataAccessProvider.PrepareTextCommand("UPDATE mftUser SET status = @l_status WHERE userName = 'admin'")
                .AddParam("status", DbType.Int32, (int)status).ExecuteNonQuery();
        }

        /// <summary>The settings saved, bert and carl in the users group and the sync running, as the upload manager runs it.</summary>
        public void Sync()
        {
            if (sync != null) return;
            Configure("Admin123!");
            // The admin licensed and no key: each user write of the sync finds the tenant over its licence.
            SetAdminStatus(UserStatus.Enabled);
            foreach (var account in new[] { "bert", "carl" })
                AddMember("Users", account);
            sync = new WorkerThreadHelper<Sync>(s =>
            {
                s.UnderlyingDataAccessProvider = Tenant.UnderlyingDataAccessProvider;
                s.Init(Tenant.ConfigProvider.GetAdConfig().Properties, new ActiveDirectory());
            });
            sync.Start();
            // Published after the first pass, the full sync.
            for (int i = 0; i < 600 && !Tenant.ConfigProvider.GetAdConfig().Properties.IsServerSyncRunning; i++)
                Thread.Sleep(100);
        }

        /// <summary>The synced user, waited for.</summary>
        public User User(string account, Func<User, bool> until = null)
        {
            User user = null;
            for (int i = 0; i < 300 && (user == null || until != null && !until(user)); i++, Thread.Sleep(100))
                user = Tenant.UserProvider.GetByUsernameOrEmail(account);
            return user;
        }

        public static IADGroup Group(string name)
        {
            return Directory.GetGroupByName("Policy Patrol MFT " + name);
        }

        public static void AddMember(string group, string account)
        {
            using (DirectoryEntry entry = Group(group).GetDirectoryEntry())
            {
                string dn = "CN=" + Directory.GetUserByAccountName(account).Name + ",CN=Users,DC=mft,DC=test";
                if (entry.Properties["member"].Contains(dn)) return;
                entry.Properties["member"].Add(dn);
                entry.CommitChanges();
            }
        }

        /// <summary>Makes the directory watcher report every watched object now instead of after its poll interval.</summary>
        public void UpdateAll()
        {
            Watcher.UpdateAll();
        }

        class Watcher : ActiveDirectory
        {
            public static void UpdateAll() { adSynchronizer.UpdateAll(); }
            public static new void Stop() { adSynchronizer.Stop(); }
        }

        public static void RemoveFromDirectory(string name)
        {
            IADObject o = Directory.QueryOne("(cn=" + name + ")", SearchScope.Subtree);
            if (o != null)
                using (DirectoryEntry users = Directory.GetDirectoryEntry(Users))
                using (DirectoryEntry entry = o.GetDirectoryEntry())
                    users.Children.Remove(entry);
        }

        void RemoveFromDirectory()
        {
            foreach (string name in Groups.Select(g => "Policy Patrol MFT " + g).Concat(new[] { "Dora Test" }))
                RemoveFromDirectory(name);
        }

        public void Dispose()
        {
            if (sync != null)
            {
                sync.SendStopSignal();
                Watcher.Stop();
            }
            var ad = Tenant.ConfigProvider.GetAdConfig(); // an upload manager started later leaves the tenant alone
            ad.Properties.IsEnabled = false;
            ad.Update();
            RemoveFromDirectory();
        }
    }

    public class ActiveDirectorySettingsTenant : ActiveDirectoryTenant
    {
        public ActiveDirectorySettingsTenant() : base("uiadset") { }
    }

    public class SettingsPageActiveDirectoryTests : IClassFixture<ActiveDirectorySettingsTenant>
    {
        static readonly LocalizationEn En = new LocalizationEn();
        readonly ActiveDirectoryTenant web;

        public SettingsPageActiveDirectoryTests(ActiveDirectorySettingsTenant web)
        {
            this.web = web;
        }

        // The connection is checked before anything is saved; once it holds, the four permission groups are made, the
        // administrators' from Domain Admins and Administrator.
        [Fact]
        public void SettingsPageChecksTheConnectionAndCreatesThePermissionGroups()
        {
            Assert.Contains(En.ActiveDirectory.UnableToConnect, web.Configure("wrong"));
            Assert.Contains(En.ActiveDirectory.SettingsUpdated, web.Configure("Admin123!"));
            Assert.All(ActiveDirectoryTenant.Groups, g => Assert.NotNull(ActiveDirectoryTenant.Group(g)));
            Assert.Equal(new[] { "Administrator", "Anna Berg" }, ActiveDirectoryTenant.Group("Administrators").Members.Select(m => m.Name).OrderBy(n => n));
            var ad = web.Tenant.ConfigProvider.GetAdConfig().Properties;
            Assert.True(ad.IsCorrectlyConfigured && ad.IsEnabled && ad.IsAutoLicensing);
            Assert.Equal(new[] { "127.0.0.1", "Administrator@mft.test", "Admin123!" }, new[] { ad.Address, ad.UserName, ad.Password });
        }
    }

    public class UserSyncActiveDirectoryTests : IClassFixture<ActiveDirectoryTenant>
    {
        readonly ActiveDirectoryTenant web;

        public UserSyncActiveDirectoryTests(ActiveDirectoryTenant web)
        {
            this.web = web;
        }

        // Each member of a permission group becomes a directory user of the tenant with the group's role; a user
        // disabled in the directory stays disabled. Licensed by auto-licensing, anna is then over the tenant's licence
        // count (no key exists) and unlicensed, as is any user from User up.
        [Fact]
        public void FullSyncBringsTheGroupMembersInWithTheirRoles()
        {
            web.Sync();
            var anna = web.User("anna");
            Assert.Equal(new object[] { UserType.Administrator, UserStatus.Unlicensed, AuthenticationMode.ActiveDirectory, "anna@mft.test", "anna@mft.test", "Anna", "Berg" },
                new object[] { anna.Type, anna.Status, anna.AuthenticationMode, anna.AdLogonName, anna.DefaultEmailAddress, anna.FirstName, anna.Surname });
            Assert.Equal(UserType.User, web.User("bert").Type);
            Assert.Equal(UserStatus.Disabled, web.User("carl").Status);
            Assert.Equal(UserType.Admin, web.Tenant.UserProvider.GetByUsernameOrEmail("Policy Patrol MFT Administrators").Type);
        }

        // The directory watcher brings a changed name, a new group member and a removed user to the tenant; a contact
        // takes no licence, so auto-licensing enables it.
        [Fact]
        public void DirectoryChangesReachTheTenant()
        {
            web.Sync();
            Process.Start(new ProcessStartInfo("samba-tool", "user create dora Passw0rd! --given-name=Dora --surname=Test --mail-address=dora@mft.test "
                + "-H ldap://127.0.0.1 -UAdministrator@mft.test --password=Admin123!") { UseShellExecute = false }).WaitForExit();
            ActiveDirectoryTenant.AddMember("Contacts", "dora");
            web.UpdateAll();
            var dora = web.User("dora", u => u.Status == UserStatus.Enabled);
            Assert.Equal(new object[] { UserType.Contact, UserStatus.Enabled }, new object[] { dora.Type, dora.Status });
            ActiveDirectoryTenant.RemoveFromDirectory("Dora Test");
            web.UpdateAll();
            Assert.Equal(UserStatus.Disabled, web.User("dora", u => u.Status == UserStatus.Disabled).Status);

            // The watcher goes on after a removal.
            foreach (string name in new[] { "Berthold", "Bert" })
                using (DirectoryEntry bert = ActiveDirectoryTenant.Directory.GetUserByAccountName("bert").GetDirectoryEntry())
                {
                    bert.Properties["givenName"].Value = name;
                    bert.CommitChanges();
                    web.UpdateAll();
                    Assert.Equal(name, web.User("bert", u => u.FirstName == name).FirstName);
                }
        }

        // A directory user signs in with the directory's password.
        [Fact]
        public void DirectoryUsersSignInWithTheirDirectoryPassword()
        {
            web.Sync();
            var browser = new Browser(web.Alias);
            Assert.Contains("The username or password provided is incorrect", browser.Post("/Login/LogOn", "Company=" + web.Alias + "&UserName=anna&Password=wrong"));
            Assert.Contains("/Login/LogOff", browser.Post("/Login/LogOn", "Company=" + web.Alias + "&UserName=anna&Password=Passw0rd!"));
        }
    }

    public class FullSyncTests
    {
        // A full sync that fails while the directory is up (here its group lookup) is tried again on the next pass.
        [Fact]
        public void AFailedFullSyncIsTriedAgain()
        {
            var sync = new Retrying();
            sync.Run();
            Assert.True((bool)typeof(Sync).GetField("isFullSyncRequired", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sync));
        }

        class Retrying : Sync
        {
            public Retrying() : base(null, new FailingDirectory()) { }
            public void Run() { FullSync(); }
        }

        class FailingDirectory : IActiveDirectoryInterface
        {
            public bool IsStarted { get { return false; } }
            public bool IsLoggedIn { get { return true; } }
            public void Start() { }
            public void Stop() { }
            public bool Login(string address, LdapCredentials credentials) { return true; }
            public bool IsUp() { return true; }
            public void SetGuidsToMonitor(System.Collections.Generic.IEnumerable<Guid> guids) { }
            public void AddGuidToMonitor(IADObject adObject) { }
            public void OnUpdateCallback(Action<object, ADUpdateObjectEventArgs> onUpdate) { }
            public IADGroup GroupByName(string groupName) { throw new InvalidOperationException("no group table"); }
            public System.Collections.Generic.IEnumerable<IADGroup> GroupsUserIsIn(IADUser adUser) { throw new InvalidOperationException(); }
        }
    }
}
