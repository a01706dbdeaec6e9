using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Microsoft.Samples.GZipEncoder;
using PRILEVEX.DataLayer;
using User = PRILEVEX.DataLayer.Schema.User;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Localization;
using PRILEVEX.WebUI.Controllers;
using PRILEVEX.WebUI.Models;
using Xunit;

namespace PRILEVEX.Tests
{
    /// <summary>
    /// The tenant "uiaccounts" of the web server, set up with the SMTP stand-in, and an application domain with the web
    /// UI's settings where the account jobs run behind the gate. Without a licence key the user seats fall back to
    /// none at every user write (User.OnAfterAnyWrite recomputes them from the keys), so the jobs that write users run
    /// there as an unlicensed admin of a tenant that is not over-licensed; the pages are tried through the web server
    /// with the licensed state set as data.
    /// </summary>
    public class AccountsTenant : WebServerTenant, IDisposable
    {
        public readonly long AdminId;
        public readonly AppDomain Domain;
        public readonly AccountJobs Jobs;

        public AccountsTenant() : base("uiaccounts")
        {
            CompleteSetup(mail: true);
            AdminId = Tenant.UserProvider.GetByType(UserType.Administrator).Single().Id;
            Domain = AppDomain.CreateDomain(Alias, null, new AppDomainSetup
                { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Path.Combine(Root, "PRILEVEX.WebUI", "Web.config") });
            Jobs = (AccountJobs)Domain.CreateInstanceAndUnwrap(typeof(AccountJobs).Assembly.FullName, typeof(AccountJobs).FullName);
        }

        /// <summary>The licensed state as data: the admin's status and the tenant's user seats.</summary>
        public void Licence(bool adminLicensed, int seats)
        {
            Status(AdminId, adminLicensed ? UserStatus.Enabled : UserStatus.Unlicensed);
            var licence = Tenant.ConfigProvider.GetLicenseConfig<UserLicense>().Properties;
            licence.Total = seats;
            licence.Used = adminLicensed ? 1 : 0;
            licence.Update();
        }

        public void Status(long userId, UserStatus status)
        {
            Tenant.UnderlyingDataAccessProvider.PrepareTextCommand("UPDATE mftUser SET status = @l_status WHERE userId = @l_id")
                .AddParam("status", DbType.Int32, (int)status).AddParam("id", DbType.Int64, userId).ExecuteNonQuery();
        }

        public User Invitation(string address, UserType type)
        {
            var email = Tenant.EmailProvider.Create(address, "", EntityType.Site, 0);
            email.Insert();
            return Tenant.UserProvider.CreateAndInsertInvitation(email, Tenant.UserProvider.GetById(AdminId), Guid.NewGuid().ToString("N"),
                type, address.Split('@')[0], "Ann", "Lee", "Annco");
        }

        /// <summary>A user who can sign in: an invitation made into an account of the given type and status.</summary>
        public User Account(string address, UserType type, UserStatus status)
        {
            var user = Invitation(address, type.Add(UserType.Invitation));
            user.UserName = address.Split('@')[0];
            user.PasswordHash = ContentEncryption.HashMd5("secret1");
            user.Type = type;
            user.Update();
            Status(user.Id, status);
            return Tenant.UserProvider.GetById(user.Id);
        }

        public User ByAddress(string address)
        {
            return Tenant.UserProvider.GetByDefaultEmailId(Tenant.EmailProvider.GetOneByEmailAddress(address).Id).Single();
        }

        /// <summary>The newest mail to the address written since the time, soft line breaks undone.</summary>
        public string Mail(string to, DateTime since)
        {
            var mail = Directory.GetFiles(Path.Combine(Root, ".data", "mail"), "*.eml").Where(f => File.GetLastWriteTimeUtc(f) >= since)
                .OrderBy(File.GetLastWriteTimeUtc).Select(File.ReadAllText).LastOrDefault(m => m.Contains("To: " + to));
            return mail == null ? null : Regex.Replace(mail, "=\r?\n", "");
        }

        public void Dispose()
        {
            AppDomain.Unload(Domain);
        }
    }

    /// <summary>
    /// Account actions called as MVC calls them once the gate let the request in (signed in as the given user of the
    /// tenant of the host name); the answer is told as text: the view, or the partial of an AjaxResult and its
    /// messages. Views are named, not drawn. Outside a web server System.Web's first HTML encoding turns the settings
    /// to the machine's, so the links of later mails lose the site root: the tests read the links by their path.
    /// </summary>
    public class AccountJobs : MarshalByRefObject
    {
        public AccountJobs()
        {
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(new Names());
        }

        public string Invite(string company, long userId, string address, bool asUser, bool isAdmin = false)
        {
            var invitation = new Invitation { EmailAddress = address, FirstName = "Ann", Surname = "Lee", IsAdmin = isAdmin };
            return asUser ? Run(company, userId, c => c.InviteUser(invitation)) : Run(company, userId, c => c.InviteContact(invitation));
        }

        public string Do(string company, long userId, string action, long id)
        {
            return Run(company, userId, c => (ActionResult)typeof(AccountController).GetMethod(action, new[] { typeof(long) }).Invoke(c, new object[] { id }));
        }

        static string Run(string company, long userId, Func<AccountController, ActionResult> action)
        {
            var controller = new AccountController();
            var http = new Http("http://" + company + ".localhost:" + WebServerTenant.Port + "/Account");
            http.Session["userId"] = userId;
            var route = new RouteData();
            route.Values["controller"] = "Account";
            route.Values["company"] = company;
            typeof(ControllerWithUser).GetMethod("Initialize", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(controller, new object[] { new RequestContext(http, route) });
            var result = action(controller);
            var json = result as JsonResult;
            if (json == null)
                return ((ViewResult)result).ViewName;
            Func<string, object> field = name => json.Data.GetType().GetProperty(name).GetValue(json.Data, null);
            return field("viewData") + "|" + field("ajaxErrorMessage") + "|" + field("ajaxDoneMessage");
        }

        class Names : IViewEngine
        {
            public ViewEngineResult FindPartialView(ControllerContext context, string name, bool useCache) { return new ViewEngineResult(new Name(name), this); }
            public ViewEngineResult FindView(ControllerContext context, string name, string master, bool useCache) { return FindPartialView(context, name, useCache); }
            public void ReleaseView(ControllerContext context, IView view) { }
        }

        class Name : IView
        {
            readonly string name;
            public Name(string name) { this.name = name; }

            public void Render(ViewContext context, TextWriter writer)
            {
                writer.Write(name + string.Concat(context.ViewData.ModelState.Values.SelectMany(v => v.Errors).Select(e => " " + e.ErrorMessage)));
            }
        }

        class Http : HttpContextBase
        {
            readonly Req request;
            readonly Sess session = new Sess();
            readonly Hashtable items = new Hashtable();
            public Http(string url) { request = new Req(url); }
            public override HttpRequestBase Request { get { return request; } }
            public override HttpSessionStateBase Session { get { return session; } }
            public override IDictionary Items { get { return items; } }
        }

        class Req : HttpRequestBase
        {
            readonly Uri url;
            public Req(string url) { this.url = new Uri(url); }
            public override Uri Url { get { return url; } }
            public override string RawUrl { get { return url.PathAndQuery; } }
        }

        class Sess : HttpSessionStateBase
        {
            readonly Dictionary<string, object> values = new Dictionary<string, object>();
            public override object this[string name]
            {
                get { object value; return values.TryGetValue(name, out value) ? value : null; }
                set { values[name] = value; }
            }
        }
    }

    public class AccountJobsTests : IClassFixture<AccountsTenant>
    {
        static readonly LocalizationEn En = new LocalizationEn();
        readonly AccountsTenant web;

        public AccountJobsTests(AccountsTenant web)
        {
            this.web = web;
        }

        Browser Admin()
        {
            web.Licence(true, 5);
            return web.SignIn();
        }

        string Link(string mail, string action)
        {
            return "/" + Regex.Match(mail, "Account/" + action + "/\\w+").Value;
        }

        [Fact]
        public void InviteFormsRefuseAnEmptyOrBadAddressAndAUserInvitationWithoutRole()
        {
            var browser = Admin();
            Assert.Contains(En.Account.InviteContantPageTitle, browser.Get("/Account/InviteContact"));
            Assert.Contains("name=\"IsAdmin\"", browser.Get("/Account/InviteUser"));
            Assert.Contains(En.Account.EmailAddressRequired, browser.Post("/Account/InviteContact", "InvitationType=24&EmailAddress="));
            Assert.Contains(En.Account.EmailAddressInvalid, browser.Post("/Account/InviteContact", "InvitationType=24&EmailAddress=ann.example.org"));
            Assert.Contains(En.Account.RoleRequired, browser.Post("/Account/InviteUser", "InvitationType=72&EmailAddress=ann@example.org"));
            Assert.Empty(web.Tenant.EmailProvider.GetByEmailAddress("ann@example.org"));
        }

        [Fact]
        public void InvitingWritesTheInvitationAndMailsItsLinkOnce()
        {
            web.Licence(false, 0);
            var sent = DateTime.UtcNow.AddSeconds(-2);
            Assert.Equal("InviteSuccess||", web.Jobs.Invite(web.Alias, web.AdminId, "bob@example.org", false));
            Assert.Equal("InviteSuccess||", web.Jobs.Invite(web.Alias, web.AdminId, "eve@example.org", true, isAdmin: true));
            var bob = web.ByAddress("bob@example.org");
            Assert.Equal(UserType.Invitation | UserType.Contact, bob.Type);
            Assert.Equal(UserStatus.Disabled, bob.Status);
            Assert.Equal(web.AdminId, bob.GetManager().Id);
            Assert.Contains("Account/Create/" + bob.Guid, web.Mail("bob@example.org", sent));
            Assert.Equal(UserType.Invitation | UserType.Administrator, web.ByAddress("eve@example.org").Type);
            Assert.Equal("Invite " + En.Account.AlreadyInvited("contact") + "||", web.Jobs.Invite(web.Alias, web.AdminId, "bob@example.org", false));
        }

        [Fact]
        public void ResendingAnInvitationMailsItsLinkAgainAndDeletingCancelsIt()
        {
            web.Licence(false, 0);
            var invitation = web.Invitation("carol@example.org", UserType.Invitation | UserType.Contact);
            var browser = Admin();
            var sent = DateTime.UtcNow.AddSeconds(-2);
            Assert.Contains(En.Account.InvitationSent, browser.Post("/Account/ResendInvitation/" + invitation.Id, ""));
            Assert.Contains("/Account/Create/" + invitation.Guid, web.Mail("carol@example.org", sent));
            // A mail server that refuses the connection: the invitation is reported as not sent.
            Assert.False(MftEmailSender.SendInvitation(web.Tenant.UserProvider.GetById(web.AdminId), invitation, "http://demo.localhost/", null, new SmtpConfig { Host = "127.0.0.1", Port = "1" }));
            web.Licence(false, 0);
            Assert.Equal("||" + En.Account.InvitationDeleted, web.Jobs.Do(web.Alias, web.AdminId, "Delete", invitation.Id));
            Assert.Null(web.Tenant.UserProvider.GetById(invitation.Id));
        }

        [Fact]
        public void PendingInvitationListsShowTheInvitationsOfTheirKind()
        {
            web.Licence(false, 0);
            web.Invitation("dan@example.org", UserType.Invitation | UserType.Contact);
            web.Invitation("fay@example.org", UserType.Invitation | UserType.User);
            var browser = Admin();
            Assert.Contains("/Account/ContactInvitationListingAjax", browser.Get("/Account/ContactPendingInvitations"));
            Assert.Contains("/Account/UserInvitationListingAjax", browser.Get("/Account/UserPendingInvitations"));
            var contacts = browser.Post("/Account/ContactInvitationListingAjax", "X-Requested-With=XMLHttpRequest&page=1&size=20");
            var users = browser.Post("/Account/UserInvitationListingAjax", "X-Requested-With=XMLHttpRequest&page=1&size=20");
            Assert.Contains("dan@example.org", contacts);
            Assert.Contains("fay@example.org", users);
            Assert.DoesNotContain("dan@example.org", users);
            Assert.DoesNotContain("fay@example.org", contacts);
        }

        [Fact]
        public void UserListShowsTheSeatsAndTheUsersByStatus()
        {
            web.Licence(false, 0);
            web.Account("gus@example.org", UserType.User, UserStatus.Disabled);
            var browser = Admin();
            var page = browser.Get("/Account/UserList");
            Assert.Contains(En.Account.UsedUserLicenses(1, 5), page);
            Assert.Contains("/Account/UserListGrid/Disabled", page);
            Assert.Contains("/Account/UserListingDisabledAjax", browser.Get("/Account/UserListGrid/Disabled"));
            Assert.Contains("gus@example.org", browser.Post("/Account/UserListingDisabledAjax", "X-Requested-With=XMLHttpRequest"));
            Assert.DoesNotContain("gus@example.org", browser.Post("/Account/UserListingEnabledAjax", "X-Requested-With=XMLHttpRequest"));
            Assert.Contains("/Account/ContactListingAjax", browser.Get("/Account/ContactList"));
            Assert.Contains("\"total\":0", browser.Post("/Account/ContactListingAjax", "X-Requested-With=XMLHttpRequest"));
        }

        [Fact]
        public void TheTabChosenLastIsKeptForTheAccountPages()
        {
            var browser = Admin();
            browser.Post("/UiState/ActivateContactsTab", "");
            Assert.Contains("class=\"active qaMenuContactManage\"", browser.Get("/Account/UserList"));
            browser.Post("/UiState/ActivateUsersTab", "");
            Assert.Contains("class=\"active qaMenuUserManage\"", browser.Get("/Account/ContactList"));
        }

        [Fact]
        public void TheInvitedPersonMakesTheAccountFromTheMailLinkAndActivatesIt()
        {
            web.Licence(false, 0);
            var sent = DateTime.UtcNow.AddSeconds(-2);
            web.Jobs.Invite(web.Alias, web.AdminId, "hal@example.org", false);
            var create = Link(web.Mail("hal@example.org", sent), "Create");
            var browser = new Browser(web.Alias);
            Assert.Contains(En.Account.CreatePageTitle, browser.Get(create));
            const string form = "FirstName=Hal&Surname=Lee&Company=Halco&Question=FavoritePetName&Answer=Rex";
            Assert.Contains((string)Logging.MftContext.ForWebUi.UsernameTaken(), browser.Post(create, form + "&UserName=admin&Password=secret1&PasswordConfirmation=secret1"));
            Assert.Contains(En.Account.PasswordMismatch, browser.Post(create, form + "&UserName=hal&Password=secret1&PasswordConfirmation=secret2"));
            Assert.Contains(En.Account.CreatedMessageTitle, browser.Post(create, form + "&UserName=hal&Password=secret1&PasswordConfirmation=secret1"));
            var activate = Link(web.Mail("hal@example.org", sent), "Activate");
            Assert.Contains(En.Account.NotActivatedMessageTitle, browser.Get(create));
            sent = DateTime.UtcNow.AddSeconds(-1);
            Assert.Contains(En.Account.ResendActivationTitle, browser.Get(create.Replace("Create", "ResendActivation")));
            Assert.Equal(activate, Link(web.Mail("hal@example.org", sent), "Activate"));
            Assert.Contains(En.Account.ActivatedMessageTitle, browser.Get(activate));
            Assert.Contains(En.Account.AlreadyActivatedMessageTitle, browser.Get(activate));
            Assert.Contains(En.Account.AlreadyCreatedMessageTitle, browser.Get(create));
            var hal = web.Tenant.UserProvider.GetByUserName("hal").Single();
            Assert.Equal(UserType.Contact, hal.Type);
            Assert.Equal(UserStatus.Enabled, hal.Status);
        }

        [Fact]
        public void ActivationAndAccountCreationAreRefusedInTheWrongState()
        {
            web.Licence(false, 0);
            var ivy = web.Account("ivy@example.org", UserType.Contact, UserStatus.Disabled);
            ivy.ActivationGuid = Guid.NewGuid().ToString("N");
            ivy.Update();
            var browser = new Browser(web.Alias);
            Assert.Contains(En.Account.CannotActivateMessageTitle, browser.Get("/Account/Activate/" + ivy.ActivationGuid));
            Assert.Contains((string)Logging.MftContext.ForWebUi.YouAreRegisteredAlready(ivy.Type.ToString()), browser.Get("/Account/Create/" + ivy.Guid));
            Assert.Contains(En.PageNotFoundTitle, browser.Get("/Account/Activate/nosuchguid"));
        }

        [Fact]
        public void AUserChangesThePasswordAndTheAccountDetails()
        {
            web.Licence(false, 0);
            web.Account("jan@example.org", UserType.Contact, UserStatus.Enabled);
            var browser = new Browser(web.Alias);
            browser.Post("/Login/LogOn", "Company=" + web.Alias + "&UserName=jan&Password=secret1");
            Assert.Contains(En.Account.ChangePasswordPageTitle, browser.Get("/Account/ChangePassword"));
            Assert.Contains(En.Account.WrongOldPassword, browser.Post("/Account/ChangePassword", "OldPassword=wrong1&NewPassword=secret2&ConfirmPassword=secret2"));
            Assert.Contains(En.Account.PasswordMismatch, browser.Post("/Account/ChangePassword", "OldPassword=secret1&NewPassword=secret2&ConfirmPassword=secret3"));
            Assert.Contains("/LoggedOn/PasswordChanged", browser.Post("/Account/ChangePassword", "OldPassword=secret1&NewPassword=secret2&ConfirmPassword=secret2"));
            Assert.Contains(En.Account.PasswordChangedMessage, browser.Get("/LoggedOn/PasswordChanged"));
            Assert.Contains(En.Account.AccountUpdated,
                browser.Post("/Account/MyAccount", "FirstName=Jan&Surname=Berg&Company=Jco&Question=MotherMaidenName&Answer=Smith"));
            var jan = web.Tenant.UserProvider.GetByUserName("jan").Single();
            Assert.Equal(ContentEncryption.HashMd5("secret2"), jan.PasswordHash);
            Assert.Equal("Berg", jan.Surname);
            Assert.True(jan.IsAnswerCorrect("Smith"));
        }

        [Fact]
        public void DisableEnableAndUnlicenseSetTheStatusAndLicensingNeedsAFreeSeat()
        {
            web.Licence(false, 0);
            var kim = web.Account("kim@example.org", UserType.User, UserStatus.Unlicensed);
            Func<string, string> run = action => web.Jobs.Do(web.Alias, web.AdminId, action, kim.Id);
            Func<UserStatus> status = () => web.Tenant.UserProvider.GetById(kim.Id).Status;
            Assert.Equal("|" + En.Account.CannotDisableYourself + "|", web.Jobs.Do(web.Alias, web.AdminId, "Disable", web.AdminId));
            run("Disable");
            Assert.Equal(UserStatus.Disabled, status());
            run("Enable");
            Assert.Equal(UserStatus.Unlicensed, status());
            // Without a free seat the licensed user is over the licence and falls back to unlicensed.
            run("License");
            Assert.Equal(UserStatus.Unlicensed, status());
            web.Status(kim.Id, UserStatus.Enabled);
            run("Unlicense");
            Assert.Equal(UserStatus.Unlicensed, status());
            Assert.Equal(0, web.Tenant.ConfigProvider.GetLicenseConfig<UserLicense>().Properties.Used);
        }

        // The admin holds a seat and there are none: every user write finds the tenant over its licence, and only a
        // written user that holds a seat loses it.
        [Fact]
        public void OnAnOverLicensedTenantOnlyTheWrittenSeatHolderBecomesUnlicensed()
        {
            web.Licence(true, 0);
            var sent = DateTime.UtcNow.AddSeconds(-2);
            Assert.Equal("InviteSuccess||", web.Jobs.Invite(web.Alias, web.AdminId, "lou@example.org", false));
            web.Licence(true, 5);
            Assert.Contains(En.Account.CreatePageTitle, new Browser(web.Alias).Get(Link(web.Mail("lou@example.org", sent), "Create")));
            Assert.Equal("||" + En.Account.InvitationDeleted, web.Jobs.Do(web.Alias, web.AdminId, "Delete", web.ByAddress("lou@example.org").Id));
            var max = web.Account("max@example.org", UserType.User, UserStatus.Enabled);
            var ned = web.Account("ned@example.org", UserType.Contact, UserStatus.Disabled);
            Func<User, string, UserStatus> run = (user, action) =>
            {
                web.Jobs.Do(web.Alias, web.AdminId, action, user.Id);
                return web.Tenant.UserProvider.GetById(user.Id).Status;
            };
            Assert.Equal(UserStatus.Disabled, run(max, "Disable"));
            Assert.Contains("The username or password provided is incorrect",
                new Browser(web.Alias).Post("/Login/LogOn", "Company=" + web.Alias + "&UserName=max&Password=secret1"));
            Assert.Equal(UserStatus.Enabled, run(ned, "Enable"));
            Assert.Equal(UserStatus.Unlicensed, run(max, "License"));
        }

        [Fact]
        public void AdministratorsInviteUsersAndContactsUsersOnlyContactsAndNobodyWithoutALicence()
        {
            web.Licence(true, 5);
            var permissions = web.Tenant.PermissionProvider;
            Func<UserType, UserStatus, string, bool> may = (type, status, action) =>
                permissions.UserCanAccess(web.Tenant.UserProvider.Create().SetType(type).SetStatus(status), "Account", action);
            Assert.True(may(UserType.Administrator, UserStatus.Enabled, "InviteUser"));
            Assert.True(may(UserType.Administrator, UserStatus.Enabled, "InviteAdministrator"));
            Assert.True(may(UserType.User, UserStatus.Enabled, "InviteContact"));
            Assert.False(may(UserType.User, UserStatus.Enabled, "InviteUser"));
            Assert.False(may(UserType.Contact, UserStatus.Enabled, "InviteContact"));
            Assert.False(may(UserType.Administrator, UserStatus.Unlicensed, "InviteContact"));
        }
    }
}
