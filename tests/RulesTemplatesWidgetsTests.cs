using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using File = System.IO.File;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using PRILEVEX.Conditions;
using PRILEVEX.Conditions.Types;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Localization;
using PRILEVEX.UiDataViews;
using PRILEVEX.WebUI;
using Xunit;

namespace PRILEVEX.Tests
{
    /// <summary>
    /// A tenant of the web server (scripts/web.sh) whose admin is licensed as data (a licence row, the internal users
    /// enabled, set again after each user write: the licence recount reads the serials, and no real key exists), with
    /// SMTP to the stand-in and a licensed internal user as widget recipient.
    /// </summary>
    public class RulesTemplatesWidgetsTenant : WebServerTenant, IDisposable
    {
        public const string Recipient = "rita@example.com";
        public readonly List<string> Skins = new List<string>();

        public RulesTemplatesWidgetsTenant() : base("uirtw")
        {
            var email = Tenant.EmailProvider.Create(Recipient, Recipient, EntityType.Site, -1);
            email.Insert();
            email.UserId = Tenant.UserProvider.Create(AuthenticationMode.Database, Recipient, "", UserType.User, UserStatus.Enabled, email.Id, DateTime.Now,
                Guid.NewGuid().ToString("N"), "Rita", "Recipient", "", "", SecurityQuestionExtensions.Default, "", "", DateTime.Now, YesNoByte.No, "", DateTime.MinValue, "", "").Insert();
            email.Update();
            CompleteSetup(mail: true);
            License(2);
        }

        public void License(int widgets)
        {
            var db = Tenant.UnderlyingDataAccessProvider;
            db.PrepareTextCommand("DELETE FROM mftLicense").ExecuteNonQuery();
            db.PrepareTextCommand("UPDATE mftUser SET status = @l_status WHERE type >= @l_type")
                .AddParam("status", DbType.Int32, (int)UserStatus.Enabled).AddParam("type", DbType.Int32, (int)UserType.User).ExecuteNonQuery();
            Tenant.LicenseProvider.Create("RULESTEMPLATESWIDGETS", Licensing.LicenseType.Production, YesNoByte.No, DateTime.Now, 5, 0, widgets,
                YesNoByte.No, YesNoByte.No, YesNoByte.No).Insert();
        }

        /// <summary>The widgets' skin folders, made by each widget's creation in the web UI's Content/Widget.</summary>
        public void Dispose()
        {
            Skins.Select(guid => Path.Combine(Root, "PRILEVEX.WebUI", "Content", "Widget", guid)).Where(Directory.Exists).ToList().ForEach(dir => Directory.Delete(dir, true));
        }

        public Visitor Admin()
        {
            var admin = new Visitor(Alias);
            admin.Post("/Login/LogOn", "Company=" + Alias, "UserName=admin", "Password=" + DatabaseFixture.Arguments()["adminPassword"]);
            return admin;
        }
    }

    /// <summary>A browser's part: cookies, referer, forms and files posted as its script does, redirects followed.</summary>
    public class Visitor
    {
        readonly CookieContainer cookies = new CookieContainer();
        public readonly string Host;
        public string Referer;

        public Visitor(string alias)
        {
            Host = alias + ".localhost:" + WebServerTenant.Port;
        }

        public string Get(string path)
        {
            return Send("GET", path, null, null);
        }

        public string Post(string path, params string[] fields)
        {
            return Send("POST", path, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(string.Join("&",
                fields.Select(f => f.Substring(0, f.IndexOf('=')) + "=" + Uri.EscapeDataString(f.Substring(f.IndexOf('=') + 1))))));
        }

        public string Upload(string path, string fileName, byte[] content)
        {
            var head = Encoding.UTF8.GetBytes("--b\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            return Send("POST", path, "multipart/form-data; boundary=b", head.Concat(content).Concat(Encoding.UTF8.GetBytes("\r\n--b--\r\n")).ToArray());
        }

        string Send(string method, string path, string type, byte[] body)
        {
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + WebServerTenant.Port + path);
            request.Host = Host;
            request.Method = method;
            request.CookieContainer = cookies;
            request.AllowAutoRedirect = false;
            request.Referer = Referer;
            request.Headers["X-Requested-With"] = "XMLHttpRequest";
            if (body != null)
            {
                request.ContentType = type;
                using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            }
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                var location = response.Headers["Location"];
                return location != null ? Get(new Uri(new Uri("http://" + Host + path), location).PathAndQuery)
                    : new StreamReader(response.GetResponseStream()).ReadToEnd();
            }
        }

        /// <summary>A JSON answer's field, e.g. the partial view (viewData) of an AjaxResult.</summary>
        public static string Json(string answer, string field)
        {
            object value;
            return ((Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(answer)).TryGetValue(field, out value) ? Convert.ToString(value) : null;
        }
    }

    public class RulesTemplatesWidgetsTests : IClassFixture<RulesTemplatesWidgetsTenant>
    {
        static readonly LocalizationEn En = new LocalizationEn();
        readonly RulesTemplatesWidgetsTenant web;

        public RulesTemplatesWidgetsTests(RulesTemplatesWidgetsTenant web)
        {
            this.web = web;
        }

        static long NewRule(Visitor admin, string name)
        {
            var id = long.Parse(Visitor.Json(admin.Get("/Rule/Create"), "postUrl").Split('/').Last());
            Assert.Equal("Rule", Visitor.Json(admin.Post("/Rule/GeneralStep/" + id, "NameUi=" + name, "DescriptionUi=d", "IsEnabled=Yes", "actionu=Save"), "postUrl"));
            return id;
        }

        static string[] Listed(Visitor admin)
        {
            var rows = (object[])((Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(admin.Post("/Rule/ListingAjax", "page=1", "size=50")))["data"];
            return rows.Select(row => (string)((Dictionary<string, object>)row)["Name"]).ToArray();
        }

        [Fact]
        public void TheRuleWizardKeepsAnInvalidStepAndSavesTheRuleWithAConditionItsEditorSet()
        {
            var admin = web.Admin();
            Assert.Contains("Rule/ListingAjax", admin.Get("/Rule"));
            var id = long.Parse(Visitor.Json(admin.Get("/Rule/Create"), "postUrl").Split('/').Last());
            string step = "/Rule/GeneralStep/" + id;
            var answer = Visitor.Json(admin.Post(step, "NameUi=", "DescriptionUi=d", "IsEnabled=Yes", "actionu=Next"), "viewData");
            Assert.Contains(En.Rules.NameRequired, answer);
            Assert.Contains("action=\"" + step + "\"", answer);
            Assert.Contains("action=\"/Rule/UserStep/" + id, Visitor.Json(admin.Post(step, "NameUi=Big mails", "DescriptionUi=d", "IsEnabled=Yes", "actionu=Next"), "viewData"));
            // A step with no direction checked describes the rule as checking all messages.
            Assert.Contains(">" + En.RuleDescription.RuleDirectionAll + " " + En.RuleDescription.Messages + "</a>",
                Visitor.Json(admin.Post("/Rule/DirectionStep/" + id, "HasDirection=Yes", "actionu=Next"), "viewData"));

            // The condition step: a click enables Priority and opens its editor, whose Save goes through ConditionSettings.Update.
            var condition = new[] { "HasCondition=Yes", "ConditionMode=Or", "isEditPressed=false", "actionu=Current" };
            Assert.Contains("name=\"value\"", Visitor.Json(admin.Post("/Rule/ConditionStep/" + id, condition.Concat(new[] { "selectedCondition=Priority", "wasJustEnabled=False" }).ToArray()), "viewData"));
            answer = Visitor.Json(admin.Post("/Rule/ConditionStep/" + id, condition.Concat(new[] { "selectedCondition=Priority", "conditionAction=Save", "wasJustEnabled=True", "value=High", "value=Low" }).ToArray()), "viewData");
            Assert.Contains("OnJump2('Condition', 'Priority')", answer);
            Assert.Contains(En.RuleDescription.MessagePriorityIs, answer);
            Assert.Contains("name=\"sizeMode\"", Visitor.Json(admin.Post("/Rule/ConditionStep/" + id, condition.Concat(new[] { "selectedCondition=AttachmentSize", "wasJustEnabled=False" }).ToArray()), "viewData"));
            Assert.Contains(En.Rules.InvalidValue, Visitor.Json(admin.Post("/Rule/ConditionStep/" + id, condition.Concat(new[] { "selectedCondition=AttachmentSize", "conditionAction=Save",
                "wasJustEnabled=True", "sizeMode=GreaterThan", "lowerValue=-1", "lowerUnit=MB", "isCumulative=false" }).ToArray()), "viewData"));
            admin.Post("/Rule/ConditionStep/" + id, condition.Concat(new[] { "selectedCondition=AttachmentSize", "conditionAction=Cancel", "wasJustEnabled=True" }).ToArray());
            Assert.Equal("Rule", Visitor.Json(admin.Post("/Rule/ActionStep/" + id, "AttachmentType=AllAttachments", "AuthenticationMode=StandardAuthentication",
                "MaxDownloadsUi=4", "ExpirationDaysUi=2", "DownloadNotificationMode=None", "IsSuccessNotificationEnabled=No", "IsFailNotificationEnabled=No", "actionu=Save"), "postUrl"));

            var rule = web.Tenant.RuleProvider.GetById(id);
            Assert.Equal(YesNoByte.No, rule.IsTemporary);
            Assert.Equal(4, rule.MaxDownloadsPerRecipient);
            Assert.Contains("Big mails", Listed(admin));
            var conditions = web.Tenant.RuleConditionProvider.GetByRuleId(id).Where(c => c.IsEnabled.ToBool()).ToList();
            Assert.Equal(Priority.High | Priority.Low, ((PriorityCondition)conditions.Single().ConditionSettings).Priority);
        }

        [Fact]
        public void RulesMoveUpAndDownAndAnEditWorksOnACopyUntilSaved()
        {
            var admin = web.Admin();
            long first = NewRule(admin, "Order A"), second = NewRule(admin, "Order B");
            Func<string[]> order = () => Listed(admin).Where(name => name.StartsWith("Order")).ToArray();
            Assert.Equal(new[] { "Order A", "Order B" }, order());
            admin.Post("/Rule/Up/" + second);
            Assert.Equal(new[] { "Order B", "Order A" }, order());
            admin.Post("/Rule/Down/" + second);
            Assert.Equal(new[] { "Order A", "Order B" }, order());

            var copy = Regex.Match(Visitor.Json(admin.Post("/Rule/Edit/" + first), "viewData"), @"/Rule/GeneralStep/(\d+)").Groups[1].Value;
            Assert.NotEqual(first.ToString(), copy);
            admin.Post("/Rule/GeneralStep/" + copy, "NameUi=Order A2", "DescriptionUi=d", "IsEnabled=Yes", "actionu=Next");
            Assert.Equal(new[] { "Order A", "Order B" }, order());
            admin.Post("/Rule/UserStep/" + copy, "IsForAllUsers=Yes", "actionu=Save");
            Assert.Equal(new[] { "Order A2", "Order B" }, order());
            admin.Post("/Rule/Delete/" + second);
            Assert.Equal(new[] { "Order A2" }, order());
        }

        [Fact]
        public void ATemplateIsSavedWithinItsLimitsAndResetToItsDefault()
        {
            var admin = web.Admin();
            var id = web.Tenant.TemplatesProvider.GetByTypeAndMode(TemplateType.Invitation, TemplateMode.Custom).Single().Id;
            Func<string, string, string> edit = (action, subject) => Visitor.Json(admin.Post("/Template/Edit", "id=" + id, "actionu=" + action, "type=Invitation",
                "subject=" + subject, "sender=invite@example.com", "body=<p>Hi [%]ToNameGeneric[%]</p>", "textBody="), "viewData");
            Assert.Contains("qaTemplateSelect", Visitor.Json(admin.Get("/Template"), "viewData"));
            Assert.Contains(En.Template.SubjectTooLong, edit("Save", new string('s', 4001)));
            Assert.Contains(En.Template.WasSaved, edit("Save", "Come in"));
            var saved = web.Tenant.TemplatesProvider.GetById(id);
            Assert.Equal("Come in", saved.Subject);
            Assert.Equal("invite@example.com", saved.Sender);
            Assert.Contains(En.Template.WasResetToDefault, edit("Reset", ""));
            Assert.Equal(web.Tenant.TemplatesProvider.GetByTypeAndMode(TemplateType.Invitation, TemplateMode.Default).Single().Subject,
                web.Tenant.TemplatesProvider.GetById(id).Subject);
        }

        [Fact]
        public void ThePreviewRendersEveryMergeFieldItsTemplateTypeLists()
        {
            var admin = web.Admin();
            foreach (var type in new[] { TemplateType.ReceiveFiles, TemplateType.SuccessfulUpload, TemplateType.FailedUpload, TemplateType.SuccessfulDownload,
                TemplateType.SuccessfulDownloadAnonymous, TemplateType.Invitation, TemplateType.Activation, TemplateType.PasswordReset })
            {
                var fields = typeof(MergeField).GetFields().Where(f => Templates.GetAvailableFieldsForTemplate(type).Contains(f.GetValue(null))).ToList();
                Assert.NotEmpty(fields);
                var all = string.Join("|", fields.Select(f => "[%]" + f.Name + "[%]"));
                var id = web.Tenant.TemplatesProvider.GetByTypeAndMode(type, TemplateMode.Custom).Single().Id;
                var view = Visitor.Json(admin.Post("/Template/Edit", "id=" + id, "actionu=Preview", "type=" + type, "subject=" + all,
                    "sender=a@example.com", "body=" + all, "textBody=" + all), "viewData");
                var preview = view.Substring(view.IndexOf("template-preview"));
                Assert.DoesNotContain("[%]", preview);
                Assert.Equal(3 * (fields.Count - 1), preview.Count(c => c == '|'));
            }
        }

        static string WidgetForm(string recipient)
        {
            return string.Join("&", new[] { "NameUi=Upload here", "RecipientUi=" + recipient, "HostDomains=http://uirtw.localhost:" + WebServerTenant.Port + "/",
                "AvailabilityStateUi=Enabled", "DefaultExpireDurationUi=3", "CanChangeExpireDurationBool=false", "DefaultMaxDownloadsUi=5", "CanChangeMaxDownloadsBool=false",
                "DefaultUploadSuccessBool=false", "CanChangeUploadSuccessBool=false", "DefaultUploadFailureBool=false", "CanChangeUploadFailureBool=false",
                "DefaultDownloadNoticeUi=None", "CanChangeDownloadNoticeBool=false", "DownloadAuthenticationModeUi=StandardAuthentication", "action=Save" });
        }

        Widget NewWidget(Visitor admin)
        {
            web.License(2);
            var known = web.Tenant.WidgetProvider.GetAll().Select(w => w.Id).ToList();
            Assert.Contains("'carl@example.org' " + En.Widget.NotInternalUserEmail, HttpUtility.HtmlDecode(Visitor.Json(
                admin.Post("/WidgetManager/Create", WidgetForm("carl@example.org").Split('&')), "viewData")));
            admin.Post("/WidgetManager/Create", WidgetForm(RulesTemplatesWidgetsTenant.Recipient).Split('&'));
            var widget = web.Tenant.WidgetProvider.GetAll().Single(w => !known.Contains(w.Id));
            web.Skins.Add(widget.PublicGuid);
            return widget;
        }

        [Fact]
        public void AWidgetIsCreatedWithItsSnippetEditedListedAndDeleted()
        {
            var admin = web.Admin();
            var widget = NewWidget(admin);
            Assert.Contains("/widget/js/" + widget.PublicGuid, widget.HtmlSnippet);
            Assert.True(File.Exists(Path.Combine(web.Root, "PRILEVEX.WebUI", "Content", "Widget", widget.PublicGuid, "widget.js")));
            Assert.Contains(HttpUtility.HtmlEncode(widget.HtmlSnippet.Replace("{JavascriptDisabledMessage}", En.Widget.JavascriptDisabledMessage)),
                Visitor.Json(admin.Post("/WidgetManager/EditGet/" + widget.Id), "viewData"));
            admin.Post("/WidgetManager/Edit/" + widget.Id, WidgetForm(RulesTemplatesWidgetsTenant.Recipient).Replace("Upload here", "Upload there").Split('&'));
            Assert.Equal("Upload there", web.Tenant.WidgetProvider.GetById(widget.Id).Name);
            Assert.Contains(widget.PublicGuid, admin.Post("/WidgetManager/ListingAjax", "page=1", "size=50"));
            admin.Post("/WidgetManager/Delete/" + widget.Id);
            Assert.DoesNotContain(web.Tenant.WidgetProvider.GetAll(), w => w.Id == widget.Id);
        }

        [Fact]
        public void AWidgetOnACustomersPageUploadsFilesThatReachItsRecipient()
        {
            var widget = NewWidget(web.Admin());
            var page = "/Content/Widget/" + widget.PublicGuid + "/page.html";
            File.WriteAllText(Path.Combine(web.Root, "PRILEVEX.WebUI") + page, "<html><body>" + widget.HtmlSnippet + "</body></html>");
            var visitor = new Visitor(web.Alias);
            var script = Regex.Match(visitor.Get(page), "src=\"http://[^/]+(/widget/js/\\w+)\"").Groups[1].Value;
            visitor.Referer = "http://" + visitor.Host + page;
            var frame = Regex.Match(visitor.Get(script), "src=\\\\\"http://[^/]+(/widget/Iframe/\\w+)").Groups[1].Value;
            Assert.Contains("widget-form", visitor.Get(frame));

            string guid = widget.PublicGuid;
            var sent = DateTime.UtcNow.AddSeconds(-2);
            Assert.Equal("a.txt", Visitor.Json(visitor.Upload("/widget/UploadFile/" + guid, "a.txt", Encoding.UTF8.GetBytes("first file")), "name"));
            var removed = Visitor.Json(visitor.Upload("/widget/UploadFile/" + guid, "b.txt", Encoding.UTF8.GetBytes("second file")), "fileId");
            Assert.NotNull(Visitor.Json(visitor.Post("/widget/RemoveFile/" + guid, "deleteId=" + removed), "message"));
            var message = new[] { "FromName=Carl Customer", "Subject=Papers", "Message=See attached", "ExpireAfter=3", "MaxDownloadsPerRecipient=5", "userAction=Send" };
            Assert.Contains(En.Upload.EmailAddressRequired, Visitor.Json(visitor.Post("/widget/Submit/" + guid, message.Concat(new[] { "From=" }).ToArray()), "Content"));
            var thanks = Visitor.Json(visitor.Post("/widget/Submit/" + guid, message.Concat(new[] { "From=carl@example.org" }).ToArray()), "Url");
            Assert.Contains(En.Widget.MessageSent, visitor.Get(thanks));

            var email = web.Tenant.EmailProvider.GetByEmailAddress(RulesTemplatesWidgetsTenant.Recipient).Single();
            var inbox = new DataLayerProviderForUi(web.Tenant.UnderlyingDataAccessProvider);
            var transfer = inbox.FilesTransferViewProvider.GetInboxFor(email.Id).Single(t => t.Subject == "Papers");
            Assert.Equal(new[] { "a.txt" }, inbox.FileViewProvider.GetInboxFor(transfer.Id, email.Id).Select(f => f.FileName));
            Assert.Contains(Directory.GetFiles(Path.Combine(web.Root, ".data", "mail")), file =>
                File.GetLastWriteTimeUtc(file) >= sent && File.ReadAllText(file).Contains("To: " + RulesTemplatesWidgetsTenant.Recipient));
        }

        [Fact]
        public void AWidgetRefusesAForeignPageAndAnOverLicensedWidgetLicenceAndSaysWhenItsSessionExpired()
        {
            var widget = NewWidget(web.Admin());
            var visitor = new Visitor(web.Alias) { Referer = "http://elsewhere.example.com/page.html" };
            Assert.Contains(En.Widget.WidgetUnavailableForDomain, visitor.Get("/widget/Iframe/" + widget.PublicGuid));
            visitor.Referer = "http://" + visitor.Host + "/any/page.html";
            web.License(0);
            Assert.Contains(En.Widget.WidgetNotLicensed, visitor.Get("/widget/Iframe/" + widget.PublicGuid));
            web.License(2);
            Assert.Equal("/widget/SessionExpired/" + widget.PublicGuid, Visitor.Json(visitor.Upload("/widget/UploadFile/" + widget.PublicGuid, "a.txt", new byte[1]), "Url"));
            Assert.Contains("/widget/Iframe/" + widget.PublicGuid, visitor.Get("/widget/SessionExpired/" + widget.PublicGuid));
        }

        class Cleaner : WidgetTransferCleaner
        {
            public List<FilesTransfer> Run(DataLayerProvider provider)
            {
                var jobs = GetAllPendingJobs(provider);
                jobs.ForEach(RunJob);
                return jobs;
            }
        }

        [Fact]
        public void TheCleanerRemovesWidgetTransfersNeverSentAfterADay()
        {
            var widget = NewWidget(web.Admin());
            Func<long> draft = () =>
            {
                var visitor = new Visitor(web.Alias) { Referer = "http://uirtw.localhost:" + WebServerTenant.Port + "/page.html" };
                visitor.Get("/widget/Iframe/" + widget.PublicGuid);
                visitor.Upload("/widget/UploadFile/" + widget.PublicGuid, "left.txt", new byte[] { 1, 2 });
                return web.Tenant.FilesTransferProvider.GetBySourceAgentIdAndAvailabilityState(widget.AgentId, AvailabilityState.NotReady).Max(t => t.Id);
            };
            long old = draft(), recent = draft();
            web.Tenant.UnderlyingDataAccessProvider.PrepareTextCommand("UPDATE mftFilesTransfer SET creationDate = @l_date WHERE filesTransferId = @l_id")
                .AddParam("date", DbType.DateTime, DateTime.Now.AddDays(-1.1)).AddParam("id", DbType.Int64, old).ExecuteNonQuery();
            var stored = web.Tenant.FilesTransferProvider.GetById(old).GetAllFiles().Single().GetFullSourcePath();
            Assert.True(File.Exists(stored));

            Assert.Equal(new[] { old }, new Cleaner().Run(web.Tenant).Select(t => t.Id));
            Assert.Equal(new[] { recent }, web.Tenant.FilesTransferProvider.GetBySourceAgentIdAndAvailabilityState(widget.AgentId, AvailabilityState.NotReady).Select(t => t.Id));
            Assert.False(File.Exists(stored));
        }
    }
}
