namespace PRILEVEX.Tests
{
    using System;
    using System.Collections.Generic;
    using System.DirectoryServices;
    using System.Linq;
    using System.Threading;
    using QuariTo.ActiveDirectory;
    using QuariTo.DirectoryServices;
    using Xunit;

    /// <summary>
    /// Against the directory stand-in that `bash stubs/ActiveDirectory/start.sh start` runs on 127.0.0.1 (realm MFT.TEST).
    /// </summary>
    public class ActiveDirectoryTests
    {
        private static readonly ADServer Server = new ADServer("127.0.0.1", new LdapCredentials("Administrator@mft.test", "Admin123!"));

        [Fact]
        public void ConnectionCheckTellsRightFromWrongPassword()
        {
            Assert.Equal(ConnectionCheckResultEnum.CheckSuccessful, Server.CheckConnection());
            Assert.Equal(ConnectionCheckResultEnum.Success, new LdapServer("127.0.0.1", new LdapCredentials(@"MFT\Administrator", "Admin123!")).CheckConnection());
            Assert.Equal(ConnectionCheckResultEnum.UnknownError, new ADServer("127.0.0.1", new LdapCredentials("Administrator@mft.test", "wrong")).CheckConnection());
        }

        [Fact]
        public void GroupsAreFoundByNameWithTheirMembers()
        {
            var members = Server.GetGroupByName("Domain Admins").Members;
            Assert.Equal(new[] { "Administrator", "Anna Berg" }, members.Select(m => m.Name).OrderBy(n => n));
            Assert.All(members, m => Assert.Equal(LdapObjectTypeEnum.User, m.Type));
            Assert.Contains(Server.GetUserByAccountName("anna").MemberOf, g => g.Name == "Staff");
            Assert.Contains(Server.Groups, g => g.Name == "Domain Users");
            Assert.Null(Server.GetGroupByName("No (such) group*"));
        }

        [Fact]
        public void UsersCarryGuidMailNamesDomainAndEnabledFlag()
        {
            IADUser anna = Server.GetUserByAccountName("anna");
            Assert.NotEqual(Guid.Empty, anna.Guid);
            Assert.Equal(anna.Path, Server.GetObjectByGuid(anna.Guid).Path);
            Assert.Equal("anna@mft.test", anna.EmailAddress.ToString());
            Assert.Equal("Anna", anna.GetAttributeString(LdapCommonAttributeEnum.FirstName));
            Assert.Equal(@"mft\anna", anna.DomainAccountName);
            Assert.True(anna.Enabled);
            Assert.False(Server.GetUserByAccountName("carl").Enabled);
            Assert.EndsWith("/DC=mft,DC=test", Server.GetContext(ContextTypeEnum.DefaultNamingContext).Path);
        }

        [Fact]
        public void DeletedObjectsAreToldApartFromAnUnreachableServer()
        {
            Assert.False(new LdapObject(Server, Server.GetUserByAccountName("anna").Path).IsDeleted);
            Assert.True(new LdapObject(Server, "LDAP://127.0.0.1/CN=Nobody,CN=Users,DC=mft,DC=test").IsDeleted);
            var down = new LdapServer("127.0.0.1:1", new LdapCredentials("Administrator@mft.test", "Admin123!"));
            Assert.ThrowsAny<Exception>(() => new LdapObject(down, "LDAP://127.0.0.1:1/CN=Nobody,CN=Users,DC=mft,DC=test").IsDeleted);
        }

        [Fact]
        public void AdSyncReportsChangedAndDeletedObjects()
        {
            var events = new List<ADUpdateObjectEventArgs>();
            var sync = new ADSync();
            sync.UpdateObject += (sender, e) => { lock (events) events.Add(e); };
            IADUser bert = Server.GetUserByAccountName("bert");
            sync.AddItem(bert);
            Thread.Sleep(1000); // whenChanged counts whole seconds
            using (DirectoryEntry users = Server.GetDirectoryEntry("LDAP://127.0.0.1/CN=Users,DC=mft,DC=test"))
            {
                DirectoryEntry temp = users.Children.Add("CN=Temp " + Guid.NewGuid().ToString("N"), "group");
                temp.Properties["objectClass"].Add("group");
                temp.CommitChanges();
                sync.AddItem(new ADObject(Server, temp.Path));
                users.Children.Remove(temp);
            }
            using (DirectoryEntry entry = bert.GetDirectoryEntry())
            {
                entry.Properties["description"].Value = "changed " + DateTime.Now.Ticks;
                entry.CommitChanges();
            }
            sync.Start();
            for (int i = 0; i < 100 && events.Count < 2; i++)
                Thread.Sleep(100);
            sync.Stop();
            Assert.Equal(new[] { ADUpdateObjectReasonEnum.Changed, ADUpdateObjectReasonEnum.Deleted }, events.Select(e => e.Reason).ToArray());
        }
    }
}
