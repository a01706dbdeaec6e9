/*
 * Gives UI automation a fixed set of tag strings and a way to attach them to grid, toolbar and
 * menu widgets. Extension methods for both the Telerik and the Kendo fluent builders either put a
 * tag into an element's class attribute or add a data- flag attribute. Each returns what the
 * builder's HtmlAttributes returns, so the call chains with other builder settings. The nested
 * static classes group the tag values by screen. In each group, a value is qa followed by the
 * group name and the field name. Changing a value changes the class rendered wherever that field
 * is used.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Kendo.Mvc.UI.Fluent;


namespace PRILEVEX.WebUI
{
    /// <summary>
    /// Htm elements parameters for Quluty Assurance automation
    /// convention is name of a static constant is the same as its value.
    /// </summary>
    public static class Qa
    {
        #region "Telerik Html extensions"

        /// <summary>
        /// Tags a Telerik grid column by passing an anonymous object whose one property is class.
        /// The @ prefix is needed because class is a C# keyword. For example,
        /// QaClass(Qa.Grid.Email) asks the column for class qaGridEmail.
        /// </summary>
        public static Telerik.Web.Mvc.UI.Fluent.GridBoundColumnBuilder<T> QaClass<T>(this Telerik.Web.Mvc.UI.Fluent.GridBoundColumnBuilder<T> grid, string value) where T : class
        {
            return grid.HtmlAttributes(new { @class = value });
        }

        /// <summary>
        /// Same tagging for Telerik navigation items such as menu entries. TBuilder is the caller's
        /// concrete builder type, so the result keeps that type and further chained calls still see
        /// its own methods. The object cast makes the call bind to the HtmlAttributes overload
        /// whose parameter is object.
        /// </summary>
        public static TBuilder QaClass<TItem, TBuilder>(this Telerik.Web.Mvc.UI.NavigationItemBuilder<TItem, TBuilder> builder, string tag)
        where TItem : Telerik.Web.Mvc.UI.NavigationItem<TItem>
            where TBuilder : Telerik.Web.Mvc.UI.NavigationItemBuilder<TItem, TBuilder>, Telerik.Web.Mvc.IHideObjectMembers
        {
            return builder.HtmlAttributes((object)new { @class = tag });
        }

        /// <summary>
        /// Tags a custom command button on a Telerik grid toolbar the same way, for example with
        /// Qa.Grid.Delete to get class qaGridDelete.
        /// </summary>
        public static Telerik.Web.Mvc.UI.Fluent.GridToolBarCustomCommandBuilder<T> QaClass<T>(this Telerik.Web.Mvc.UI.Fluent.GridToolBarCustomCommandBuilder<T> builder, string tag)
            where T : class
        {
            return builder.HtmlAttributes(new { @class = tag });
        }

        /// <summary>
        /// Adds an attribute named data- plus flag, whose text value is true. For example, flag
        /// ellipsis gives data-ellipsis="true". A dictionary is used because a hyphenated name
        /// cannot be a property of an anonymous object. A null flag concatenates as empty, leaving
        /// the bare name data-.
        /// </summary>
        public static Telerik.Web.Mvc.UI.Fluent.GridBoundColumnBuilder<T> SetDataFlag<T>(this Telerik.Web.Mvc.UI.Fluent.GridBoundColumnBuilder<T> grid, string flag ) where T : class
        {
            return grid.HtmlAttributes(new Dictionary<string, object>() { { "data-" + flag, "true" } });
        }
        /// <summary>
        /// Shorthand for SetDataFlag with ellipsis, so the column carries data-ellipsis="true".
        /// </summary>
        public static Telerik.Web.Mvc.UI.Fluent.GridBoundColumnBuilder<T> SetEllipsisColumn<T>(this Telerik.Web.Mvc.UI.Fluent.GridBoundColumnBuilder<T> grid ) where T : class
        {
            return grid.SetDataFlag("ellipsis");
        }
        #endregion "Telerik Html extensions"

        #region "Kendo Html extensions"

        /// <summary>
        /// Kendo counterpart of the Telerik column QaClass. The overloads share one name and are
        /// told apart only by the builder type of their this parameter. A view therefore gets the
        /// version that matches the widget library it builds with.
        /// </summary>
        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<T> QaClass<T>(this Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<T> grid, string value) where T : class
        {
            return grid.HtmlAttributes(new { @class = value });
        }

        /// <summary>
        /// Kendo navigation item version, with the same generic constraints and the same object
        /// cast as the Telerik one.
        /// </summary>
        public static TBuilder QaClass<TItem, TBuilder>(this Kendo.Mvc.UI.Fluent.NavigationItemBuilder<TItem, TBuilder> builder, string tag)
        where TItem : Kendo.Mvc.UI.NavigationItem<TItem>
            where TBuilder : Kendo.Mvc.UI.Fluent.NavigationItemBuilder<TItem, TBuilder>, Kendo.Mvc.IHideObjectMembers
        {
            return builder.HtmlAttributes((object)new { @class = tag });
        }

        /// <summary>
        /// Kendo grid toolbar custom command version, tagging the button's class attribute.
        /// </summary>
        public static Kendo.Mvc.UI.Fluent.GridToolBarCustomCommandBuilder<T> QaClass<T>(this Kendo.Mvc.UI.Fluent.GridToolBarCustomCommandBuilder<T> builder, string tag)
            where T : class
        {
            return builder.HtmlAttributes(new { @class = tag });
        }

        /// <summary>
        /// Kendo version of SetDataFlag, building the same data- plus flag attribute set to true.
        /// </summary>
        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<T> SetDataFlag<T>(this Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<T> grid, string flag) where T : class
        {
            return grid.HtmlAttributes(new Dictionary<string, object>() { { "data-" + flag, "true" } });
        }
        /// <summary>
        /// Kendo version of SetEllipsisColumn, giving data-ellipsis="true".
        /// </summary>
        public static Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<T> SetEllipsisColumn<T>(this Kendo.Mvc.UI.Fluent.GridBoundColumnBuilder<T> grid) where T : class
        {
            return grid.SetDataFlag("ellipsis");
        }
        #endregion "Kendo Html extensions"


        /// <summary>
        /// Tags for the generic modal buttons. Unlike the nested groups, these carry no group name,
        /// just qa plus the field name. They are static readonly fields rather than const, so they
        /// cannot appear in attribute arguments or switch case labels.
        /// </summary>
        public static readonly string Save   = "qaSave"; 
        public static readonly string Cancel = "qaCancel"; 
        public static readonly string Done   = "qaDone";
        

        /// <summary>
        /// Tags for main menu entries, each value being qaMenu plus the field name. Smtp and
        /// SmtpTest are separate entries with separate values, as are ContactManage and
        /// ContactInvite.
        /// </summary>
        public static class Menu
        {
            public static readonly string NewTransfer = "qaMenuNewTransfer";

            public static readonly string Inbox = "qaMenuInbox";
            public static readonly string Outbox = "qaMenuOutbox";
            public static readonly string Drafts = "qaMenuDrafts";
            public static readonly string Deleted = "qaMenuDeleted";
            public static readonly string ContactManage = "qaMenuContactManage";
            public static readonly string ContactInvite = "qaMenuContactInvite";

            public static readonly string UserManage = "qaMenuUserManage";
            public static readonly string UserInvite = "qaMenuUserInvite";
            public static readonly string Smtp = "qaMenuSmtp";
            public static readonly string TestEmail = "qaMenuTestEmail";
            public static readonly string ActiveDirectory = "qaMenuActiveDirectory";
            public static readonly string Updates = "qaMenuUpdates";
            public static readonly string EmailReplacedImage = "qaMenuEmailReplacedImage";

            public static readonly string BillingInformation = "qaMenuBillingInformation";
            public static readonly string Subscription = "qaMenuSubscription";
            public static readonly string General = "qaMenuGeneral";
            public static readonly string AgentManage = "qaMenuAgentManage";
            public static readonly string AgentRules = "qaMenuAgentRules";
            public static readonly string MyAccount = "qaMenuMyAccount";
            public static readonly string Licenses = "qaMenuLicenses";
            public static readonly string Widgets = "qaMenuWidgets";
            public static readonly string EmailTemplates = "qaMenuEmailTemplates";
            public static readonly string SmtpTest = "qaMenuSmtpTest";
            public static readonly string ApplicationSetup = "qaMenuApplicationSetup";

        }

        /// <summary>
        /// Tag for the delete command in the inbox, distinct from the outbox one so each box can be
        /// told apart.
        /// </summary>
        public static class Inbox
        {
            public static readonly string Delete = "qaInboxDelete";
        }

        /// <summary>
        /// Tag for the delete command in the outbox; the value differs from the inbox delete only
        /// by the group name.
        /// </summary>
        public static class Outbox
        {
            public static readonly string Delete = "qaOutboxDelete";
        }

        /// <summary>
        /// Tags for the outbox expiration panel. It has two tabs and an operator choice, plus one
        /// value box for each of the three expiry options in ExpireDateOptionsEnum (on, in and
        /// extend by). The add, apply and show-hide controls and the time unit picker also get tags
        /// here.
        /// </summary>
        public static class OutboxExpiration
        {
            public static readonly string ExpirationTab   = "qaOutboxExpirationExpirationTab";
            public static readonly string DownloadLimitTab = "qaOutboxExpirationDownloadLimitTab";
            public static readonly string Operator = "qaOutboxExpirationOperator";
            public static readonly string ExpireOnValue  = "qaOutboxExpirationExpireOnValue";
            public static readonly string ExpireInValue  = "qaOutboxExpirationExpireInValue";
            public static readonly string ExtendByValue  = "qaOutboxExpirationExtendByValue";
            public static readonly string Add = "qaOutboxExpirationAdd";
            public static readonly string ValueBox = "qaOutboxExpirationValueBox"; // when extending expiration
            public static readonly string Apply  ="qaOutboxExpirationApply";
            public static readonly string ShowHideDetails = "qaOutboxExpirationShowHideDetails";
            public static readonly string TimeUnit = "qaOutboxExpirationTimeUnit";
        }

        /// <summary>
        /// Tags for restoring and purging items in the deleted box.
        /// </summary>
        public static class Deleted
        {
            public static readonly string Restore = "qaDeletedRestore";
            public static readonly string Purge = "qaDeletedPurge";
        }
        
        /// <summary>
        /// Tags for the license screen: its box and add button, per-kind entries for users, agents
        /// and widgets, and the unlimited marker.
        /// </summary>
        public static class License
        {
            public static readonly string Box = "qaLicenseBox";
            public static readonly string Add = "qaLicenseAdd";
            public static readonly string Users = "qaLicenseUsers";
            public static readonly string Agents = "qaLicenseAgents";
            public static readonly string Widgets = "qaLicenseWidgets";
            public static readonly string Unlimited = "qaLicenseUnlimited";
        }

        /// <summary>
        /// Tags for user and contact forms. They cover the name, email, company and username
        /// fields, the message and invite controls, and the four Is flags for billing, user,
        /// compliance and admin. The security question and answer and the password fields are here
        /// too. Save here is qaUserSave, not the shared qaSave.
        /// </summary>
        public static class User
        {
            public static readonly string ContactInvite = "qaUserContactInvite";
            public static readonly string FirstName = "qaUserFirstName";
            public static readonly string Surname = "qaUserSurname";
            public static readonly string Email = "qaUserEmail";
            public static readonly string Company = "qaUserCompany";
            public static readonly string Username  ="qaUserUsername";
            public static readonly string Message  ="qaUserMessage";
            public static readonly string Invite = "qaUserInvite";
            public static readonly string IsBilling = "qaUserIsBilling";
            public static readonly string IsUser = "qaUserIsUser";
            public static readonly string IsCompliance = "qaUserIsCompliance";
            public static readonly string IsAdmin = "qaUserIsAdmin";
            public static readonly string Question ="qaUserQuestion";
            public static readonly string Answer ="qaUserAnswer";
            public static readonly string OldPassword ="qaUserOldPassword";
            public static readonly string NewPassword ="qaUserNewPassword";
            public static readonly string ReenterPassword ="qaUserReenterPassword";
            public static readonly string Password ="qaUserPassword";
            public static readonly string Save = "qaUserSave";
        }

        /// <summary>
        /// Tags for the SMTP settings form (host, port, SSL, certificate, domain, credentials, save
        /// and cancel) and its test-send fields From, To and Send.
        /// </summary>
        public static class Smtp
        {
            public static readonly string Host = "qaSmtpHost";
            public static readonly string Port = "qaSmtpPort";
            public static readonly string Ssl  = "qaSmtpSsl";
            public static readonly string IgnoreCertificate  = "qaSmtpIgnoreCertificate";
            public static readonly string Domain  = "qaSmtpDomain";
            public static readonly string Username = "qaSmtpUsername";
            public static readonly string Password = "qaSmtpPassword";
            public static readonly string Save = "qaSmtpSave";
            public static readonly string Cancel = "qaSmtpCancel";
            public static readonly string From = "qaSmtpFrom";
            public static readonly string To  ="qaSmtpTo";
            public static readonly string Send = "qaSmtpSend";
        }

        /// <summary>
        /// Tags grouped under Ad: change, synchronize, license and update commands, address and
        /// credential fields, and save and cancel, each value being qaAd plus the field name.
        /// </summary>
        public static class Ad
        {
            public static readonly string Change = "qaAdChange";
            public static readonly string Synchronize = "qaAdSynchronize";
            public static readonly string License = "qaAdLicense";
            public static readonly string Update = "qaAdUpdate";
            public static readonly string Address = "qaAdAddress";
            public static readonly string Username = "qaAdUsername";
            public static readonly string Password = "qaAdPassword";
            public static readonly string Save = "qaAdSave";
            public static readonly string Cancel = "qaAdCancel";
        }

        /// <summary>
        /// Tags for the replaced image settings: preview, URL box and update button.
        /// </summary>
        public static class ReplaceImage
        {
            public static readonly string Preview = "qaReplaceImagePreview";
            public static readonly string UrlBox = "qaReplaceImageUrlBox";
            public static readonly string Update  ="qaReplaceImageUpdate";
        }

        /// <summary>
        /// Tags for the rule wizard. There is one per tab, and the tab names parallel the six
        /// WizardStep members from General to Action. After the tabs come the next, previous,
        /// cancel and finish buttons and the general fields. Then come the direction and condition
        /// choices, the condition fields with their own save and cancel, and the action settings.
        /// </summary>
        public static class Rule 
        {
            public static readonly string GeneralTab = "qaRuleGeneralTab";
            public static readonly string UsersTab = "qaRuleUsersTab";
            public static readonly string DirectionsTab = "qaRuleDirectionsTab";
            public static readonly string ConditionsTab = "qaRuleConditionsTab";
            public static readonly string ExceptionsTab = "qaRuleExceptionsTab";
            public static readonly string ActionsTab = "qaRuleActionsTab";

            public static readonly string NextButton = "qaRuleNextButton";
            public static readonly string PreviousButton = "qaRulePreviousButton";
            public static readonly string Cancel = "qaRuleCancel";
            public static readonly string Finish = "qaRuleFinish";

            public static readonly string Name = "qaRuleName";
            public static readonly string Description = "qaRuleDescription";
            public static readonly string IsEnabled = "qaRuleIsEnabled";

            public static readonly string DirectionAll = "qaRuleDirectionAll";
            public static readonly string DirectionSome = "qaRuleDirectionSome";

            public static readonly string ConditionsNone = "qaRuleConditionsNone";
            public static readonly string ConditionsSome = "qaRuleConditionsSome";
            public static readonly string ConditionsAny = "qaRuleConditionsAny";
            public static readonly string ConditionsAll = "qaRuleConditionsAll";

            public static readonly string Priority = "qaRulePriority";
            public static readonly string Sensitivity = "qaRuleSensitivity";
            public static readonly string AttachmentSize = "qaRuleAttachmentSize";
            public static readonly string AttachmentCount = "qaRuleAttachmentCount";
            public static readonly string ConditionCancel = "qaRuleConditionCancel";
            public static readonly string ConditionSave = "qaRuleConditionSave";

            public static readonly string AuthenticationMode = "qaRuleAuthenticationMode";
            public static readonly string DownloadNotification = "qaRuleDownloadNotification";
            public static readonly string UploadNotification = "qaRuleUploadNotification";
            public static readonly string Expiration = "qaRuleExpiration";
            public static readonly string MaxDownloads = "qaRuleMaxDownloads";
            public static readonly string AttachmentType = "qaRuleAttachmentType";

           
        }

        /// <summary>
        /// Tags for the email template editor. Its Save and Reset share names with the Save and
        /// Reset members of TemplateAction, but the values are qaTemplateSave and qaTemplateReset.
        /// </summary>
        public static class Template
        {
            public static readonly string Select = "qaTemplateSelect";
            public static readonly string Sender = "qaTemplateSender";
            public static readonly string Subject  ="qaTemplateSubject";
            public static readonly string Save = "qaTemplateSave";
            public static readonly string Reset = "qaTemplateReset";
        }

        /// <summary>
        /// Tags for the widget editor. Each configurable setting (expiration days, max downloads,
        /// upload success, upload failure, download notice) has a paired IsEditable tag. These are
        /// followed by the authentication choices and the save, create and back-to-list buttons.
        /// </summary>
        public static class WidgetManager 
        {
            public static readonly string Name = "qaWidgetManagerName";
            public static readonly string Recipient = "qaWidgetManagerRecipient";
            public static readonly string Status = "qaWidgetManagerStatus";
            public static readonly string Host = "qaWidgetManagerHost";
            public static readonly string Snipet = "qaWidgetManagerSnipet";

            public static readonly string ExpirationDays = "qaWidgetManagerExpirationDays";
            public static readonly string ExpirationIsEditable = "qaWidgetManagerExpirationIsEditable";
             
            public static readonly string MaxDownloads = "qaWidgetManagerMaxDownloads";
            public static readonly string MaxDownloadsIsEditable = "qaWidgetManagerMaxDownloadsIsEditable";
            
            public static readonly string UploadSuccess = "qaWidgetManagerUploadSuccess";
            public static readonly string UploadSuccessIsEditable = "qaWidgetManagerUploadSuccessIsEditable";
            
            public static readonly string UploadFailure = "qaWidgetManagerUploadFailure";
            public static readonly string UploadFailureIsEditable = "qaWidgetManagerUploadFailureIsEditable";
            
            public static readonly string DownloadNotice  ="qaWidgetManagerDownloadNotice";
            public static readonly string DownloadNoticeIsEditable  ="qaWidgetManagerDownloadNoticeIsEditable";
            
            public static readonly string StandardAuthentication  ="qaWidgetManagerStandardAuthentication";
            public static readonly string AdvancedAuthentication  ="qaWidgetManagerAdvancedAuthentication";
            public static readonly string AuthenticationMode = "qaWidgetManagerAuthenticationMode";

            public static readonly string Save = "qaWidgetManagerSave";
            public static readonly string Create = "qaWidgetManagerCreate";
            public static readonly string BackToList = "qaWidgetManagerBackToList";
        }

        /// <summary>
        /// Tags for grid headings, one per list screen. For example, Inbox gives qaGridTitleInbox,
        /// kept apart from the qaGrid column tags.
        /// </summary>
        public static class GridTitle
        {
            public static readonly string RegisteredAgents = "qaGridTitleRegisteredAgents";
            public static readonly string KnownAgents = "qaGridTitleKnownAgents";
            public static readonly string InstalledLicenses = "qaGridTitleInstalledLicenses";
            public static readonly string Widgets = "qaGridTitleWidgets";
            public static readonly string ActiveUsers = "qaGridTitleActiveUsers";
            public static readonly string DisabledUsers = "qaGridTitleDisabledUsers";
            public static readonly string UnlicensedUsers = "qaGridTitleUnlicensedUsers";
            public static readonly string Drafts = "qaGridTitleDrafts";
            public static readonly string Invitation = "qaGridTitleInvitation";
            public static readonly string Contacts = "qaGridTitleContacts";
            public static readonly string Rules = "qaGridTitleRules";
            public static readonly string Inbox = "qaGridTitleInbox";
            public static readonly string Outbox = "qaGridTitleOutbox";
            public static readonly string Deleted = "qaGridTitleDeleted";
        }

        /// <summary>
        /// Tags for grid columns and row commands, kept in one group. A column such as Subject gets
        /// qaGridSubject on any grid that tags it with this field.
        /// </summary>
        public static class Grid
        {
            public static readonly string CheckAll = "qaGridCheckAll";
            public static readonly string Company = "qaGridCompany";
            public static readonly string Conflict = "qaGridConflict";
            public static readonly string ConflictCause = "qaGridConflictCause";
            public static readonly string Date = "qaGridDate";
            public static readonly string Disable = "qaGridDisable";
            public static readonly string Delete = "qaGridDelete";
            public static readonly string Edit = "qaGridEdit";
            public static readonly string Email = "qaGridEmail";
            public static readonly string Enable = "qaGridEnable";
            public static readonly string ExpirationDate = "qaGridExpirationDate";
            public static readonly string Expire = "qaGridExpire";
            public static readonly string FileCheck = "qaGridFileCheck";
            public static readonly string FileCount  ="qaGridFileCount";
            public static readonly string FileDetails = "qaGridFileDetails";
            public static readonly string FileDownload = "qaGridFileDownload";
            public static readonly string FileExpiration = "qaGridFileExpiration";
            public static readonly string FileName = "qaGridFileName";
            public static readonly string FtCheck = "qaGridFtCheck";
            public static readonly string FtDetails = "qaGridFtDetails";
            public static readonly string FtExpiration  = "qaGridFtExpiration";
            public static readonly string Name = "qaGridName";
            public static readonly string MoveUp = "qaGridMoveUp";
            public static readonly string MoveDown = "qaGridMoveDown";
            public static readonly string Address = "qaGridAddress";
            public static readonly string Disconnect = "qaGridDisconnect";
            public static readonly string Connect = "qaGridConnect";
            public static readonly string Reconnect = "qaGridReconnect";
            public static readonly string Unregister = "qaGridUnregister";
            public static readonly string Register = "qaGridRegister";
            public static readonly string Contact = "qaGridContact";
            public static readonly string Received = "qaGridReceived";
            public static readonly string Recipient = "qaGridRecipient";
            public static readonly string RemainingDownloads = "qaGridRemainingDownloads";
            public static readonly string ResendInvitation = "qaGridResendInvitation";
            public static readonly string SendActivation = "qaGridSendActivation";
            public static readonly string Sender = "qaGridSender";
            public static readonly string Size = "qaGridSize";
            public static readonly string Source  ="qaGridSource";
            public static readonly string Status = "qaGridStatus";
            public static readonly string Subject = "qaGridSubject";
            public static readonly string UserName = "qaGridUserName";

            public static readonly string License = "qaGridLicense";
            public static readonly string Unlicense = "qaGridUnlicense";
            public static readonly string Key = "qaGridKey";
            public static readonly string Type = "qaGridType";
            public static readonly string Description = "qaGridDescription";
            public static readonly string Create = "qaGridCreate";
            public static readonly string Preview = "qaGridPreview";
        }

        /// <summary>
        /// Tags for the upload form: recipient, subject, authentication, download notification, max
        /// downloads, expiry, and the upload success and failure notifications.
        /// </summary>
        public static class Upload 
        {
            public static readonly string To = "qaUploadTo";
            public static readonly string Subject = "qaUploadSubject";
            public static readonly string Authentication  ="qaUploadAuthentication";
            public static readonly string DownloadNotification  ="qaUploadDownloadNotification";
            public static readonly string MaxDownloads = "qaUploadMaxDownloads";
            public static readonly string Expire = "qaUploadExpire";
            public static readonly string UploadSuccessNotification = "qaUploadUploadSuccessNotification";
            public static readonly string UploadFailureNotification = "qaUploadUploadFailureNotification";



           
        }
    }
}
