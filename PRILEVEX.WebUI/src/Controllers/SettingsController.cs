/*
 * Serves the administrator settings pages: directory connection, retention, file transfer, base
 * URL, replaced-image URL, SMTP and update notices. Each GET action reads the stored settings
 * through Provider.ConfigProvider and renders them. Each POST action checks the model, copies the
 * posted fields onto a freshly loaded stored settings object and calls Update on it. It then
 * returns a partial result whose ViewBag carries a message key in braces. The directory POST first
 * proves the credentials and creates the permission groups before it stores them. The SMTP POST
 * first sends a test mail before it saves anything.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.Util;
using PRILEVEX.AdSync;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Util;
using PRILEVEX.WebUI.Models;
using QuariTo.ActiveDirectory;
using QuariTo.DirectoryServices;
using QuariTo.Updates;

namespace PRILEVEX.WebUI.Controllers
{
    [CustomAuthorize]
    public class SettingsController : ControllerWithUser
    {
        #region Active Directory Logic
        /// <summary>
        /// Renders the stored directory settings as the form model.
        /// </summary>
        public ActionResult ActiveDirectory()
        {
            AdConfig adValues = Provider.ConfigProvider.GetAdConfig().Properties;
            return View(adValues);
        }

        /// <summary>
        /// Saves the directory settings; a failed step leaves an error key in braces instead of a
        /// success message, and the stored connection values stay as they were.
        /// </summary>
        [HttpPost]
        public ActionResult ActiveDirectory(AdConfig adConfig)
        {
            // Stays null unless a connection test or group creation fails; the check at the end of
            // the branch relies on this.
            string errorString = null;

            // Loaded before any change, so it holds the stored values; it is also the model
            // returned to the form, whether or not validation passed.
            AdConfig prevAdConfig = Provider.ConfigProvider.GetAdConfig().Properties;
            if (ModelState.IsValid)
            {
                // The connection is re-tested only when something that affects it changed; a blank
                // password means "keep the stored one". For example, stored settings marked
                // correct, with the same address and user and an empty posted password, give
                // false, so only the two flags below are saved. Any non-empty password forces a
                // new test, even an identical one.
                bool updateSettings = !prevAdConfig.IsCorrectlyConfigured
                                      || prevAdConfig.Address != adConfig.Address
                                      || prevAdConfig.UserName != adConfig.UserName || !string.IsNullOrEmpty(adConfig.Password); // If the password is changed (not changed when empty) -> save settings

                if (updateSettings)
                {
                    // Try to login with given credentials 
                    ADServer adServer = new ADServer(adConfig.Address, new LdapCredentials(adConfig.UserName, adConfig.Password));
                    // Only CheckSuccessful counts; every other result is reported with the same
                    // UnableToConnect key.
                    ConnectionCheckResultEnum credentialsValid = adServer.CheckConnection();

                    if (credentialsValid == ConnectionCheckResultEnum.CheckSuccessful)
                    {
                        // The groups are created before the credentials are stored, so a failure
                        // here leaves the old connection settings in place.
                        bool groupsCreated = CreateArchiverPermissionGroups(adServer);

                        if (groupsCreated)
                            UpdateAdConnectionSettings(adConfig);
                        else
                            errorString = "{FailedToCreateGroups}";
                    }
                    else
                        errorString = "{UnableToConnect}";
                }

                // Also reached when no connection test was needed, so the two flags are saved on
                // their own in that case.
                if (errorString == null)
                {
                    // UpdateAdConnectionSettings writes through a separate config object. Reload
                    // is called on this older object before it is changed and updated again, so
                    // that its earlier connection values are not written back.
                    prevAdConfig.Reload();
                    prevAdConfig.IsAutoLicensing = adConfig.IsAutoLicensing;
                    prevAdConfig.IsEnabled = adConfig.IsEnabled;

                    prevAdConfig.Update();

                    ViewBag.Message = "{SettingsUpdated}";
                }
                else
                    ViewBag.ErrorMessage = errorString;
            }
            // Returns the stored object, not the posted one, so the form shows what was actually
            // persisted.
            return AjaxResult("ActiveDirectory", prevAdConfig);
        }

        /// <summary>
        /// Called only after a successful connection test. It marks the settings as correctly
        /// configured, which lets later posts skip the test while the address, user and password
        /// stay unchanged.
        /// </summary>
        private void UpdateAdConnectionSettings(AdConfig adConfig)
        {
            ConfigGeneric<AdConfig> dbAdConfig = Provider.ConfigProvider.GetAdConfig();

            dbAdConfig.Properties.Address = adConfig.Address;
            dbAdConfig.Properties.UserName = adConfig.UserName;
            dbAdConfig.Properties.Password = adConfig.Password;
            dbAdConfig.Properties.IsCorrectlyConfigured = true;

            dbAdConfig.Update();
        }

        #endregion Active Directory Logic

        #region Retention logic
        /// <summary>
        /// The stored policy is converted into a view model; the POST action below converts it
        /// back.
        /// </summary>
        public ActionResult RetentionPolicy()
        {
            RetentionPolicy retentionPolicy = Provider.ConfigProvider.GetRetentionPolicyConfig().Properties;

            RetentionModel rm = RetentionModel.CreateFromRetentionPolicy(retentionPolicy);

            return View(rm);
        }

        [HttpPost]
        public ActionResult RetentionPolicy(RetentionModel model)
        {
            // An inactive policy is saved even when validation fails, so the policy can be
            // switched off without fixing its other fields.
            if (!model.IsActive || ModelState.IsValid)
            {
                ViewBag.Message = "{SettingsUpdated}";

                RetentionPolicy retentionPolicy = Provider.ConfigProvider.GetRetentionPolicyConfig().Properties;

                // Only the fields that the model copies are changed; the stored object keeps the
                // rest before Update persists it.
                model.CopyToRetentionPolicy(retentionPolicy);

                retentionPolicy.Update();
            }

            // The posted model is returned in both cases, so an invalid form keeps the user's
            // input.
            return AjaxResult("RetentionPolicy", model);
        }

        #endregion Retention Logic

        #region Transfer Settings Logic
        public ActionResult TransferSettings()
        {
            TransferSettings transferSettings = Provider.ConfigProvider.GetTransferSettings().Properties;
            return View(transferSettings);
        }

        /// <summary>
        /// Only the six fields below are copied, so any other stored transfer properties are kept.
        /// On success the stored object is shown; on failure the posted values are shown.
        /// </summary>
        [HttpPost]
        public ActionResult TransferSettings(TransferSettings transferSettings)
        {
            if (ModelState.IsValid)
            {
                ViewBag.Message = "{SettingsUpdated}";

                TransferSettings dbTransferSettings = Provider.ConfigProvider.GetTransferSettings().Properties;

                dbTransferSettings.AuthenticationMode = transferSettings.AuthenticationMode;
                dbTransferSettings.DownloadNotice = transferSettings.DownloadNotice;
                dbTransferSettings.MaxDownloadsPerRecipient = transferSettings.MaxDownloadsPerRecipient;
                dbTransferSettings.ExpireAfter = transferSettings.ExpireAfter;
                dbTransferSettings.UploadSuccess = transferSettings.UploadSuccess;
                dbTransferSettings.UploadFailure = transferSettings.UploadFailure;

                dbTransferSettings.Update();

                return AjaxResult("TransferSettings", dbTransferSettings);
            }
            else
                return AjaxResult("TransferSettings", transferSettings);
        }

        #endregion Transfer Settings Logic
        
        #region Change Url Logic
        public ActionResult ChangeUrl()
        {
            // The model starts from the stored base file URL.
            ChangeUrl changeUrl = new ChangeUrl(Provider.ConfigProvider.GetBaseFileUrl());
            return SafeAction(() => View("ChangeUrl", changeUrl));
        }

        [HttpPost]
        public ActionResult ChangeUrl(ChangeUrl changeUrl)
        {
            if (ModelState.IsValid)
            {
                string result;
                // The company alias is passed to the URL check. The out value is an error message
                // when the check fails, and may carry a warning when it passes.
                string organizationName = Provider.ConfigProvider.GetByPropertyName(ConfigEntries.CompanyAlias).PropertyValue;
                if (!changeUrl.IsValid(organizationName, out result))
                {
                    ViewBag.ErrorMessage = result;
                }
                else
                {
                    // Only the BaseUrl entry is changed and saved.
                    var config = Provider.ConfigProvider.GetByPropertyName(ConfigEntries.BaseUrl);
                    config.PropertyValue = changeUrl.BaseUrl;
                    config.Update();

                    // Shown alongside the success message; it is whatever text the check returned
                    // for a valid URL.
                    ViewBag.Warning = result;
                    ViewBag.Message = "{UrlUpdated}";
                }
            }

            return AjaxResult("ChangeUrl", changeUrl);
        }
        #endregion Change Url Logic

        #region Email replaced Image Logic
        /// <summary>
        /// A missing value is shown as an empty string.
        /// </summary>
        public ActionResult EmailReplacedImage()
        {
            return AjaxResult("EmailReplacedImage",
                Provider.ConfigProvider.GetByPropertyName(ConfigEntries.ReplacedImageUrl).PropertyValue ?? "");
        }

        [HttpPost]
        public ActionResult EmailReplacedImage(string imageUrl)
        {
            // The posted value is stored as given, without validation; the stored value is echoed
            // back.
            var config = Provider.ConfigProvider.GetByPropertyName(ConfigEntries.ReplacedImageUrl);
            config.PropertyValue = imageUrl;
            config.Update();

            return AjaxResult("EmailReplacedImage", config.PropertyValue);
        }
        #endregion Email Replaced Image Logic

        #region SMTP Logic

        /// <summary>
        /// IsSetup is true while SMTP has not yet been set during installation setup; the view uses
        /// it to choose its layout.
        /// </summary>
        public ActionResult Smtp()
        {
            ViewBag.IsSetup = !Provider.ConfigProvider.GetInstallSetupConfig().Properties.IsSmtpSet;

            SmtpConfig smtpConfig = Provider.ConfigProvider.GetSmtpConfig().Properties;
            return View(smtpConfig);
        }

        [HttpPost]
        public ActionResult Smtp(SmtpConfig smtpConfig)
        {
            // Computed before saving, so it reflects the state at the start of the request even
            // after the save sets SMTP up.
            bool isSetup = !Provider.ConfigProvider.GetInstallSetupConfig().Properties.IsSmtpSet;
            ViewBag.IsSetup = isSetup;

            if (ModelState.IsValid)
            {
                string errorMessage;
                // The test mail goes from and to the signed-in user's address, so that user can
                // confirm delivery.
                string senderEmail = CurrentEmail.EmailAddress;
                string recipientEmail = CurrentEmail.EmailAddress;
                if (TestSmtp(smtpConfig, out errorMessage, fromEmail: senderEmail, toEmail: recipientEmail))
                {
                    // Read before the save. While installation setup is incomplete, a successful
                    // save sends the user back to the setup wizard instead of showing a message.
                    bool wasSetup = Provider.ConfigProvider.GetInstallSetupConfig().Properties.IsSetupComplete;

                    UpdateSmtpSettings(smtpConfig);

                    if (!wasSetup)
                        return RedirectToMftRoute("InstallSetup", "Index");
                    
                    ViewBag.Message = "{SettingsUpdated}";
                }
                else
                    ModelState.AddModelError("testMessage", "{UnableToConnect}: " + errorMessage);
            }

            // Outside installation setup the page is refreshed as a partial result; during setup
            // the full view is returned.
            if (!isSetup)
                return AjaxResult("smtp", smtpConfig);

            return View(smtpConfig);
        }

        public ActionResult SmtpTest()
        {
            // Starts with an empty sender and recipient pair.
            return View(new SenderRecipient());
        }

        [HttpPost]
        public ActionResult SmtpTest(SenderRecipient senderRecipient)
        {
            if (ModelState.IsValid)
            {
                string errorMessage;
                // Tests the stored SMTP settings, not posted ones, using the sender and recipient
                // entered on the form.
                bool tested = TestSmtp(Provider.ConfigProvider.GetSmtpConfig(),
                    out errorMessage,
                    fromEmail: senderRecipient.From,
                    toEmail: senderRecipient.To);
                if (tested)
                    ViewBag.Message = "{TestEmailSentTo} " + senderRecipient.To;																	 
                else
                    ModelState.AddModelError("testMessage", "{UnableToConnect}: " + errorMessage);
            }

            return AjaxResult("SmtpTest", senderRecipient);
        }
        #region Not Actions

        /// <summary>
        /// Tests a given smtp config by trying to send a test mail
        /// If sending a mail is successful, the config is valid. 
        /// Otherwise it is invalid and the error message is output with the parameter testErrorMessage.
        /// </summary>
        /// <param name="smtpConfig">the smtp config to test</param>
        /// <param name="testErrorMessage">out: the error message, if sending fails</param>
        /// <param name="fromEmail">OPTIONAL: testmail is sent from this email address; Default: prilevex@mft.example</param>
        /// <param name="fromName">OPTIONAL: testmail is sent from the sender with this name; Default: prilevex</param>
        /// <param name="toEmail">OPTIONAL: testmail is sent to this email address; Default: first activate admin user</param>
        /// <returns>true, if test was successful; false otherwise</returns>
        private bool TestSmtp(SmtpConfig smtpConfig, out string testErrorMessage, string fromEmail = null, string fromName = null, string toEmail = null)
        {
            // Empty on success, so callers only read it after a false result.
            testErrorMessage = string.Empty;

            // If no emails are supplied configure default email addresses used as test mail addresses
            DataLayer.EmailSender sender = new DataLayer.EmailSender(Localization.Smtp.TestMessageTitle,
                Localization.Smtp.TestMessageBody, Localization.Smtp.TestMessageBody,
                fromEmail ?? "prilevex@mft.example", fromName ?? "prilevex",
                toEmail ?? Provider.UserProvider.GetByType(UserType.Admin)[0].DefaultEmail.EmailAddress, "");

            // TrySend reports a failure through its out exception instead of throwing; only that
            // exception's message is passed back to the caller.
            Exception exception;
            if (sender.TrySend(smtpConfig, out exception))
                return true;

            testErrorMessage = exception.Message;
            return false;
        }

        /// <summary>
        /// Loads the current stored settings, overwrites the connection fields and saves them.
        /// </summary>
        private void UpdateSmtpSettings(SmtpConfig smtpConfig)
        {
            ConfigGeneric<SmtpConfig> dbSmtpConfig = Provider.ConfigProvider.GetSmtpConfig();

            CopyProperties(ref dbSmtpConfig, smtpConfig);

            dbSmtpConfig.Update();
        }

        /// <summary>
        /// Copies seven connection fields and marks the settings as correctly configured; all other
        /// stored SMTP properties keep their values.
        /// </summary>
        private void CopyProperties(ref ConfigGeneric<SmtpConfig> dbSmtpConfig, SmtpConfig smtpConfig)
        {
            dbSmtpConfig.Properties.Host = smtpConfig.Host;
            dbSmtpConfig.Properties.Port = smtpConfig.Port;
            dbSmtpConfig.Properties.EnableSsl = smtpConfig.EnableSsl;
            dbSmtpConfig.Properties.Username = smtpConfig.Username;
            dbSmtpConfig.Properties.Password = smtpConfig.Password;
            dbSmtpConfig.Properties.Domain = smtpConfig.Domain;
            dbSmtpConfig.Properties.IgnoreCertificate = smtpConfig.IgnoreCertificate;
            dbSmtpConfig.Properties.IsCorrectlyConfigured = true;
        }

        #endregion Not Actions
        #endregion SMTP Logic

        #region AD Helper Methods

        /// <summary>
        /// Builds two member lists: administrators from the Domain Admins group plus the
        /// Administrator account, and users from Domain Users, each kept free of duplicates by
        /// Guid. It then creates each of the four permission groups only if no group with that name
        /// is found. The administrator group is seeded with the administrators, the user group with
        /// the users, and the other two start empty. Any exception is logged and gives false, and
        /// groups created before the failure stay in place.
        /// </summary>
        private static bool CreateArchiverPermissionGroups(ADServer adServer)
        {
            try
            {
                List<IADUser> adminMembers = new List<IADUser>();
                List<IADUser> userMembers = new List<IADUser>();

                IADGroup group = adServer.GetGroupByName("Domain Admins");
                if (group != null)
                {
                    IEnumerable<IADUser> result = Sync.GetAllAdUsersInAdGroup(group);
                    // A missing group or an empty or null member list simply leaves that list
                    // empty.
                    if (result != null && result.Count() > 0)
                    {
                        AddWithNoDuplicates(adminMembers, result);
                    }
                }
                IADUser adminUser = adServer.GetUserByAccountName("Administrator");
                if (adminUser != null)
                {
                    // Added after the group members, so the Guid check stops a second copy when
                    // Administrator is already in Domain Admins.
                    AddWithNoDuplicates(adminMembers, new List<IADUser>(new[] { adminUser }));
                }
                group = adServer.GetGroupByName("Domain Users");
                if (group != null)
                {
                    IEnumerable<IADUser> result = Sync.GetAllAdUsersInAdGroup(group);
                    if (result != null && result.Count() > 0)
                    {
                        AddWithNoDuplicates(userMembers, result);
                    }
                }

                // Each name is looked up first, so existing groups and their members are never
                // touched and a repeated call creates only what is missing.
                group = adServer.GetGroupByName("Policy Patrol MFT Administrators");
                if (group == null)
                    CreateGroup("Policy Patrol MFT Administrators", "Policy Patrol MFT Administrators", adminMembers, adServer);

                group = adServer.GetGroupByName("Policy Patrol MFT Compliance Officers");
                if (group == null)
                    CreateGroup("Policy Patrol MFT Compliance Officers", "Policy Patrol MFT Compliance Officers", null, adServer);

                group = adServer.GetGroupByName("Policy Patrol MFT Users");
                if (group == null)
                    CreateGroup("Policy Patrol MFT Users", "Policy Patrol MFT Users", userMembers, adServer);

                group = adServer.GetGroupByName("Policy Patrol MFT Contacts");
                if (group == null)
                    CreateGroup("Policy Patrol MFT Contacts", "Policy Patrol MFT Contacts", null, adServer);
            }
            catch (Exception e)
            {
                Logger.Log("Could not create mandatory groups for mft", e, severity: Severity.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds each user whose Guid is not yet in the list and returns the same list it was given.
        /// Because the list grows during the loop, duplicates inside toAdd are dropped too: [A]
        /// plus [A, B, B] gives [A, B]. Each add scans the whole list.
        /// </summary>
        private static List<IADUser> AddWithNoDuplicates(List<IADUser> original, IEnumerable<IADUser> toAdd)
        {
            foreach (IADUser adUser in toAdd)
            {
                if (!original.Exists(originalUser => originalUser.Guid == adUser.Guid))
                {
                    original.Add(adUser);
                }
            }
            return original;
        }

        /// <summary>
        /// Looks for any object of class group with the given common name under the default naming
        /// context. Both the searcher and the entry are released in finally, even when the search
        /// throws.
        /// </summary>
        private static bool GroupExists(string groupName, ADServer adServer)
        {
            DirectoryEntry rdse = null;
            DirectorySearcher dsc = null;

            try
            {
                string searchstring = string.Format("(&(objectClass=group)(cn={0}))", groupName);
                rdse = adServer.GetDirectoryEntry(DefaultDomainNamingContext(adServer));
                dsc = new DirectorySearcher(rdse, searchstring);
                if (dsc.FindAll().Count > 0)
                    return true;
            }
            finally
            {
                if (dsc != null)
                    dsc.Dispose();

                if (rdse != null)
                {
                    rdse.Close();
                    rdse.Dispose();
                }
            }

            return false;
        }

        private static string DefaultDomainNamingContext(ADServer adServer)
        {
            return "LDAP://" + GetNamingContext("defaultNamingContext", adServer);
        }

        public static string ObjectDomainNamingContext(string prefix, ADServer adServer)
        {
            return "LDAP://" + adServer.Name + "/" + prefix + (prefix.EndsWith(",") ? "" : ",") + GetNamingContext("defaultNamingContext", adServer);
        }

        /// <summary>
        /// Creates the group in the Users container and commits it, then adds members by
        /// distinguished name and commits a second time. Errors during creation reach the caller.
        /// Errors while adding members are only logged and the method still returns true, so the
        /// group can exist with no members or only some of them.
        /// </summary>
        private static bool CreateGroup(string groupName, string groupDescription, IEnumerable<IADUser> members, ADServer adServer)
        {
            DirectoryEntry usersContainerRootDse = null, newGroup = null;
            try
            {

                usersContainerRootDse = adServer.GetDirectoryEntry(ObjectDomainNamingContext("CN=Users", adServer));

                newGroup = usersContainerRootDse.Children.Add(string.Format("CN={0}", groupName), "group");
                newGroup.Properties["objectClass"].Add("group"); // Mono's Children.Add ignores the class name
                newGroup.Properties["name"].Add(groupName);
                newGroup.Properties["sAMAccountName"].Add(groupName);
                newGroup.Properties["description"].Add(groupDescription);
                newGroup.CommitChanges();
                newGroup.RefreshCache(); // else Mono sends the name again with the members

                try
                {
                    if (members != null)
                    {
                        foreach (IADUser member in members)
                        {
                            // Null members, and members without a distinguished name, are skipped
                            // without error.
                            if (member != null)
                            {
                                var distinguishedName = (PropertyValueCollection)member.GetAttribute("distinguishedName", true);
                                if (distinguishedName != null && distinguishedName.Value != null)
                                {
                                    newGroup.Properties["member"].Add(distinguishedName.Value.ToString());
                                }
                            }
                        }
                    }
                    // Runs even when members is null; in that case it commits no new members.
                    newGroup.CommitChanges();
                }
                catch (Exception ex)
                {
                    Logger.Log("Could not insert user in MFT Group", ex, severity: Severity.Error);
                }

                return true;
            }
            finally
            {
                // Both entries are disposed on every path, including when creation throws.
                if (newGroup != null)
                {
                    newGroup.Dispose();
                }
                if (usersContainerRootDse != null)
                {
                    usersContainerRootDse.Dispose();
                }
            }

        }

        private static string GetNamingContext(string context, ADServer adServer)
        {
            string naming = "";
            DirectoryEntry rootDSE = null;
            try
            {
                var path = string.Format("LDAP://{0}rootDSE", string.IsNullOrEmpty(adServer.Name) ? "" : string.Format("{0}/", adServer.Name));
                rootDSE = adServer.GetDirectoryEntry(path);

                naming = rootDSE.Properties[context][0].ToString();
            }
            finally
            {
                if (rootDSE != null)
                {
                    rootDSE.Dispose();
                }

            }
            return naming;
        }
        #endregion AD Helper Methods

        #region Updates
        /// <summary>
        /// The version text and the filtered notices are both built inside SafeAction.
        /// </summary>
        public ActionResult Updates()
        {
            return SafeAction(() =>
            {
                ViewData["version"] = GetDisplayVersion();
                List<Notification> notifications = GetUpdateNotifications();
                return View(notifications);
            });
        }

        /// <summary>
        /// Asks the notification service named by the UpdateUri app setting for this product's
        /// notices between versions 1.0.0 and 1.999.999. It keeps only the notices that carry
        /// component code "MFT" and component type "C". Any failure, such as a missing or malformed
        /// setting, is logged and gives an empty list, so the page still renders.
        /// </summary>
        private List<Notification> GetUpdateNotifications()
        {
            List<Notification> filteredNotifications;
            try
            {
                // Created inside the try so that a failure partway through replaces any partial
                // list with an empty one.
                filteredNotifications = new List<Notification>();
                Uri uri = new Uri(System.Configuration.ConfigurationManager.AppSettings["UpdateUri"]);
                string product = "PolicyPatrolManagedFileTransfer";
                string component = "MFT";
                string type = "C";
                Version minVersion = new Version(1, 0, 0);
                Version maxVersion = new Version(1, 999, 999);

                Notifications notifications = new Notifications(uri);
                List<Notification> products = notifications.GetNotifications(product, minVersion, maxVersion);
                foreach (var notification in products)
                {
                    if (notification.ContainsComponentCode(component) && notification.ContainsComponentType(type))
                    {
                        filteredNotifications.Add(notification);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Failed to load updates", ex);
                filteredNotifications = new List<Notification>();
            }

            return filteredNotifications;
        }

        /// <summary>
        /// Builds display text with placeholder keys in braces: the application version, and, when
        /// any Outlook agents exist, one line per agent with its name in bold. Line breaks mix "\n"
        /// with AppendLine.
        /// </summary>
        private string GetDisplayVersion()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("{ApplicationVersion}: " + AssemblyVersion.GetApplicationVersion() + "\n");

            // This filter is deferred, so Count and ForEach each enumerate the agent list
            // separately.
            IEnumerable<DataLayer.Schema.Agent> agents = Provider.AgentProvider.GetAll().Where(agent => agent.Type == AgentType.MsOutlook);
            if (agents.Count() > 0)
            {
                sb.Append("\n{Agents}:\n");

                agents.ForEach(agent =>
                {
                    sb.Append("<b>" + agent.Name + "</b>");

                    // The revision part is appended only when it is not empty, so an agent without
                    // one shows its name alone.
                    if (!string.IsNullOrEmpty(agent.Version.GetString(VersionField.Revision)))
                        sb.Append(" - {Version}:" + agent.Version.GetString(VersionField.Revision));

                    sb.AppendLine();
                });
            }

            return sb.ToString();
        }
        #endregion Updates
    }
}
