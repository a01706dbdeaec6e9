namespace PRILEVEX.Tests
{
    using System;
    using System.Collections.Generic;
    using System.DirectoryServices;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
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

        // Mono's LDAP client closes a bound connection with an unbind, on which the server closes it, and then aborts the
        // connection's reader: a reader ending by itself meanwhile brings the runtime down. Searches and entries close
        // their connections bound anonymously, without the unbind.
        [Fact]
        public void ConnectionsCloseWithoutAnUnbind()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var operations = new List<byte>();
            // A directory of two connections that answers each bind and search with success and no entries.
            var server = new Thread(() =>
            {
                for (int i = 0; i < 2; i++)
                    using (var stream = listener.AcceptTcpClient().GetStream())
                        for (var m = new byte[512]; stream.Read(m, 0, m.Length) > 0; )
                        {
                            int idLength = m[3], operation = m[4 + idLength];
                            operations.Add((byte)operation);
                            var reply = new byte[] { 0x30, (byte)(11 + idLength), 2, (byte)idLength }.Concat(m.Skip(4).Take(idLength))
                                .Concat(new byte[] { (byte)(operation == 0x60 ? 0x61 : 0x65), 7, 10, 1, 0, 4, 0, 4, 0 }).ToArray();
                            if (operation != 0x42)
                                stream.Write(reply, 0, reply.Length);
                        }
            });
            server.Start();
            var directory = new LdapServer("127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/DC=mft,DC=test",
                new LdapCredentials("Administrator@mft.test", "Admin123!"));
            Assert.Equal(ConnectionCheckResultEnum.NoObjectFound, directory.CheckConnection());
            using (DirectoryEntry entry = directory.GetDirectoryEntry(directory.Path))
                Assert.False(entry.Properties.Contains("cn"));
            server.Join(10000);
            listener.Stop();
            // bind, search, anonymous bind; an unbind would be 0x42
            Assert.Equal(new byte[] { 0x60, 0x63, 0x60, 0x60, 0x63, 0x60 }, operations);
        }

        [Fact]
        public void GroupsAreFoundByNameWithTheirMembers()
        {
            var members = Server.GetGroupByName("Domain Admins").Members;
            Assert.Equal(new[] { "Administrator", "Anna Berg" }, members.Select(m => m.Name).OrderBy(n => n));
            Assert.All(members, m => Assert.Equal(LdapObjectTypeEnum.User, m.Type));
            Assert.Contains(Server.GetUserByAccountName("anna").MemberOf, g => g.Name == "Staff");
            Assert.Contains(Server.Groups, g => g.Name == "Domain Users");
            // The cached list is handed out as a copy, which a later refresh leaves as it was.
            var directory = new LdapServer("127.0.0.1", new LdapCredentials("Administrator@mft.test", "Admin123!")) { SynchronizeInterval = TimeSpan.Zero };
            var groups = directory.Groups;
            var refreshed = directory.Groups;
            Assert.NotSame(groups[0], refreshed[0]);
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
            Assert.ThrowsAny<Exception>(() => down.Query("(objectClass=user)", SearchScope.Subtree));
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
