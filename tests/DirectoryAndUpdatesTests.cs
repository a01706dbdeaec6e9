namespace PRILEVEX.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using QuariTo.DirectoryServices;
    using QuariTo.Updates;
    using Xunit;

    public class DirectoryAndUpdatesTests
    {
        [Fact]
        public void UpdateNoticesAreFilteredByActiveProductVersionAndDate()
        {
            string yesterday = DateTime.Now.AddDays(-1).ToString("yyyyMMdd"), tomorrow = DateTime.Now.AddDays(1).ToString("yyyyMMddHHmmss");
            Func<string, string, string, string, string, string> update = (id, active, product, maxVersion, expiry) =>
                "<update id='" + id + "' active='" + active + "' product='" + product + "' minVersion='1.2.0' maxVersion='" + maxVersion +
                "' startDate='" + yesterday + "' expiryDate='" + expiry + "' type='Email' format='Html'>" +
                "<components><component code='MFT' type='C'/></components><subject>s" + id.Last() + "</subject><body>b</body></update>";
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<updates>" +
                update("00000000-0000-0000-0000-000000000001", "1", "policypatrolmanagedfiletransfer", "1.5.0", tomorrow) +
                update("00000000-0000-0000-0000-000000000002", "0", "PolicyPatrolManagedFileTransfer", "1.5.0", tomorrow) +
                update("00000000-0000-0000-0000-000000000003", "1", "OtherProduct", "1.5.0", tomorrow) +
                update("00000000-0000-0000-0000-000000000004", "1", "PolicyPatrolManagedFileTransfer", "2.0.0", tomorrow) +
                update("00000000-0000-0000-0000-000000000005", "1", "PolicyPatrolManagedFileTransfer", "1.5.0", yesterday) + "</updates>");
            try
            {
                var found = new Notifications(new Uri(file)).GetNotifications("PolicyPatrolManagedFileTransfer", new Version(1, 0, 0), new Version(1, 999, 999));
                var notice = Assert.Single(found);
                Assert.Equal("s1", notice.Subject);
                Assert.Equal(NotificationFormatEnum.Html, notice.Format);
                Assert.True(notice.ContainsComponentCode("MFT") && notice.ContainsComponentType("C"));
                Assert.False(notice.ContainsComponentCode("mft"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void GroupMembersResolveOnTheGroupsServer()
        {
            var group = new LdapObject(new LdapServer("dc.local"), "dc.local/CN=Staff,CN=Users,DC=ex,DC=com");
            Assert.Equal("LDAP://dc.local/CN=Staff,CN=Users,DC=ex,DC=com", group.Path);
            Assert.Equal("LDAP://dc.local/CN=Bob,CN=Users,DC=ex,DC=com", new LdapObject(group, "CN=Bob,CN=Users,DC=ex,DC=com").Path);
            Assert.Equal("LDAP://other/CN=Ann", new LdapObject(group, "LDAP://other/CN=Ann").Path);
        }

        [Fact]
        public void GroupNamesAreEscapedInLdapFilters()
        {
            Assert.Equal(@"R&D \28EU\29 \2a\5c", FilterProbe.Escape(@"R&D (EU) *\"));
        }

        private class FilterProbe : LdapServer
        {
            private FilterProbe() : base(null) { }

            public static string Escape(string value) { return EscapeFilterValue(value); }
        }
    }
}
