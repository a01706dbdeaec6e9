/*
 * Defines the fixed set of permission areas that access checks are keyed by. Each area is a
 * PermissionArea built from a dotted string and exposed as a static readonly field, grouped into
 * one nested static class per feature. The group class name matches the first segment of the
 * string, and the field name is the rest with any inner dots dropped, so
 * PermissionArea.Outbox.Delete carries "Outbox.Delete" and PermissionArea.Contact.DeleteAny
 * carries "Contact.Delete.Any". PermissionsDictionary stores one flag per area under the area's
 * string form, so the strings, not the object instances, decide which grants match.
 */
using System;
using ObdeRen.Util;

namespace PRILEVEX.DataLayer
{
	/// <summary>
	/// Holds one permission area name, passed to the base class. PermissionsDictionary uses this
	/// type directly as a string dictionary key, which relies on the area converting implicitly to
	/// string; two areas with the same string therefore share one grant.
	/// </summary>
	public class PermissionArea : Stringable
	{
		/// <summary>
		/// Public, so callers can build areas beyond the listed ones from any string. Such an area
		/// matches a grant only if its string form equals that grant's key, and otherwise reads as
		/// not allowed.
		/// </summary>
		public PermissionArea(string value) : base(value)
		{
		}

		/// <summary>
		/// Areas for account-level user and contact administration, all prefixed "Account.".
		/// Listings come as separate entries (UserListingEnabledAjax, UserListingDisabledAjax,
		/// UserListingUnlicensedAjax and the invitation listings), so each can be granted or
		/// withheld on its own.
		/// </summary>
		public static class Account
		{
			public static readonly PermissionArea Activate = new PermissionArea("Account.Activate");
			public static readonly PermissionArea ContactInvitationListingAjax = new PermissionArea("Account.ContactInvitationListingAjax");
			public static readonly PermissionArea ContactList = new PermissionArea("Account.ContactList");
			public static readonly PermissionArea ContactListingAjax = new PermissionArea("Account.ContactListingAjax");
			public static readonly PermissionArea ContactPendingInvitations = new PermissionArea("Account.ContactPendingInvitations");
			public static readonly PermissionArea Create = new PermissionArea("Account.Create");
			public static readonly PermissionArea Delete = new PermissionArea("Account.Delete");
			public static readonly PermissionArea Disable = new PermissionArea("Account.Disable");
			public static readonly PermissionArea Enable = new PermissionArea("Account.Enable");
			public static readonly PermissionArea Index = new PermissionArea("Account.Index");
			public static readonly PermissionArea InviteAdministrator = new PermissionArea("Account.InviteAdministrator");
			public static readonly PermissionArea InviteBilling = new PermissionArea("Account.InviteBilling");
			public static readonly PermissionArea InviteComplianceOfficer = new PermissionArea("Account.InviteComplianceOfficer");
			public static readonly PermissionArea InviteContact = new PermissionArea("Account.InviteContact");
			public static readonly PermissionArea InviteUser = new PermissionArea("Account.InviteUser");
			/// <summary>
			/// Inside Account the name License refers to this field, so code written in this class
			/// must use PermissionArea.License to reach the nested License group.
			/// </summary>
			public static readonly PermissionArea License = new PermissionArea("Account.License");
			public static readonly PermissionArea MyAccount = new PermissionArea("Account.MyAccount");
			public static readonly PermissionArea ResendActivation = new PermissionArea("Account.ResendActivation");
			public static readonly PermissionArea ResendInvitation = new PermissionArea("Account.ResendInvitation");
			public static readonly PermissionArea ResendContactInvitation = new PermissionArea("Account.ResendContactInvitation");
			/// <summary>
			/// Has its own string, separate from ResendContactInvitation, so holding one grant does
			/// not imply the other.
			/// </summary>
			public static readonly PermissionArea ResendContactInvitationToAnyone = new PermissionArea("Account.ResendContactInvitationToAnyone");
			public static readonly PermissionArea ResendUserInvitation = new PermissionArea("Account.ResendUserInvitation");
			public static readonly PermissionArea Unlicense = new PermissionArea("Account.Unlicense");
			public static readonly PermissionArea UserInvitationListingAjax = new PermissionArea("Account.UserInvitationListingAjax");
			public static readonly PermissionArea UserList = new PermissionArea("Account.UserList");
			public static readonly PermissionArea UserListGrid = new PermissionArea("Account.UserListGrid");
			public static readonly PermissionArea UserListingDisabledAjax = new PermissionArea("Account.UserListingDisabledAjax");
			public static readonly PermissionArea UserListingEnabledAjax = new PermissionArea("Account.UserListingEnabledAjax");
			public static readonly PermissionArea UserListingUnlicensedAjax = new PermissionArea("Account.UserListingUnlicensedAjax");
			public static readonly PermissionArea UserPendingInvitations = new PermissionArea("Account.UserPendingInvitations");
		}

		/// <summary>
		/// Areas for agent connection and registration, all prefixed "Agent.".
		/// </summary>
		public static class Agent
		{
			public static readonly PermissionArea Connect = new PermissionArea("Agent.Connect");
			/// <summary>
			/// Within Agent, the name Contact refers to this field and hides the nested Contact
			/// group, which must then be written as PermissionArea.Contact.
			/// </summary>
			public static readonly PermissionArea Contact = new PermissionArea("Agent.Contact");
			public static readonly PermissionArea Disconnect = new PermissionArea("Agent.Disconnect");
			public static readonly PermissionArea Index = new PermissionArea("Agent.Index");
			public static readonly PermissionArea KnownListingAjax = new PermissionArea("Agent.KnownListingAjax");
			public static readonly PermissionArea Reconnect = new PermissionArea("Agent.Reconnect");
			public static readonly PermissionArea Register = new PermissionArea("Agent.Register");
			public static readonly PermissionArea RegisteredListingAjax = new PermissionArea("Agent.RegisteredListingAjax");
			public static readonly PermissionArea Unregister = new PermissionArea("Agent.Unregister");
		}

		/// <summary>
		/// Contact management areas. Delete, Disable and Enable each have an Any variant with its
		/// own three-part string, so the wider right is a separate grant checked on its own key.
		/// </summary>
		public static class Contact
		{
			public static readonly PermissionArea Activate = new PermissionArea("Contact.Activate");
			public static readonly PermissionArea Create = new PermissionArea("Contact.Create");
			public static readonly PermissionArea Delete = new PermissionArea("Contact.Delete");
			/// <summary>
			/// The string keeps the extra segment ("Contact.Delete.Any") while the field name drops
			/// the dot. Renaming the field is harmless, but changing the string changes the key
			/// that grants are stored under.
			/// </summary>
			public static readonly PermissionArea DeleteAny = new PermissionArea("Contact.Delete.Any");
			public static readonly PermissionArea Disable = new PermissionArea("Contact.Disable");
			public static readonly PermissionArea DisableAny = new PermissionArea("Contact.Disable.Any");
			public static readonly PermissionArea Enable = new PermissionArea("Contact.Enable");
			public static readonly PermissionArea EnableAny = new PermissionArea("Contact.Enable.Any");
			public static readonly PermissionArea InvitationListingAjax = new PermissionArea("Contact.InvitationListingAjax");
			public static readonly PermissionArea Invite = new PermissionArea("Contact.Invite");
			public static readonly PermissionArea ListAllContacts = new PermissionArea("Contact.ListAllContacts");
			public static readonly PermissionArea ListingAjax = new PermissionArea("Contact.ListingAjax");
			public static readonly PermissionArea ResendActivation = new PermissionArea("Contact.ResendActivation");
			public static readonly PermissionArea ResendInvitation = new PermissionArea("Contact.ResendInvitation");
		}

		/// <summary>
		/// Areas for the deleted-items view, prefixed "Deleted.". These include restoring items,
		/// physically removing them and a download right.
		/// </summary>
		public static class Deleted
		{
			public static readonly PermissionArea FilesTransferAjax = new PermissionArea("Deleted.FilesTransferAjax");
			public static readonly PermissionArea Index = new PermissionArea("Deleted.Index");
			public static readonly PermissionArea PhysicallyRemove = new PermissionArea("Deleted.PhysicallyRemove");
			public static readonly PermissionArea Restore = new PermissionArea("Deleted.Restore");
			public static readonly PermissionArea Search = new PermissionArea("Deleted.Search");
			public static readonly PermissionArea TransferDetailsAjax = new PermissionArea("Deleted.TransferDetailsAjax");
			/// <summary>
			/// Differs in string from FileDownload.IndexDownloadDeleted, so the two are granted and
			/// checked independently.
			/// </summary>
			public static readonly PermissionArea CanDownload = new PermissionArea("Deleted.CanDownload");
		}

		/// <summary>
		/// Areas for the drafts view, prefixed "Drafts.".
		/// </summary>
		public static class Drafts
		{
			public static readonly PermissionArea FilesTransferAjax = new PermissionArea("Drafts.FilesTransferAjax");
			public static readonly PermissionArea Index = new PermissionArea("Drafts.Index");
		}

		/// <summary>
		/// Holds a single area whose string has three segments.
		/// </summary>
		public static class FileDownload
		{
			/// <summary>
			/// The string is "FileDownload.Index.DownloadDeleted"; the field name joins the last
			/// two segments.
			/// </summary>
			public static readonly PermissionArea IndexDownloadDeleted = new PermissionArea("FileDownload.Index.DownloadDeleted");
		}

		/// <summary>
		/// Areas for the inbox view, prefixed "Inbox.".
		/// </summary>
		public static class Inbox
		{
			public static readonly PermissionArea Delete = new PermissionArea("Inbox.Delete");
			public static readonly PermissionArea FilesTransferAjax = new PermissionArea("Inbox.FilesTransferAjax");
			public static readonly PermissionArea Index = new PermissionArea("Inbox.Index");
			public static readonly PermissionArea Search = new PermissionArea("Inbox.Search");
			public static readonly PermissionArea TransferDetailsAjax = new PermissionArea("Inbox.TransferDetailsAjax");
			/// <summary>
			/// A separate grant from Inbox.Index, so access to one's own inbox and to other inboxes
			/// are checked on different keys.
			/// </summary>
			public static readonly PermissionArea ViewOtherInboxes = new PermissionArea("Inbox.ViewOtherInboxes");
		}

		/// <summary>
		/// Areas for license listing and deletion, prefixed "License.". Outside Account this group
		/// is reached as PermissionArea.License.
		/// </summary>
		public static class License
		{
			public static readonly PermissionArea Delete = new PermissionArea("License.Delete");
			public static readonly PermissionArea Index = new PermissionArea("License.Index");
			public static readonly PermissionArea LicenseListingAjax = new PermissionArea("License.LicenseListingAjax");
		}

		/// <summary>
		/// Areas for the outbox view, prefixed "Outbox.". Changing the download limit and changing
		/// the expiration date are separate grants from Delete and the views.
		/// </summary>
		public static class Outbox
		{
			public static readonly PermissionArea ChangeDownloadLimit = new PermissionArea("Outbox.ChangeDownloadLimit");
			public static readonly PermissionArea ChangeExpirationDate = new PermissionArea("Outbox.ChangeExpirationDate");
			public static readonly PermissionArea Delete = new PermissionArea("Outbox.Delete");
			public static readonly PermissionArea FilesTransferAjax = new PermissionArea("Outbox.FilesTransferAjax");
			public static readonly PermissionArea FileWindow = new PermissionArea("Outbox.FileWindow");
			public static readonly PermissionArea FtWindow = new PermissionArea("Outbox.FtWindow");
			public static readonly PermissionArea FullView = new PermissionArea("Outbox.FullView");
			public static readonly PermissionArea Index = new PermissionArea("Outbox.Index");
			public static readonly PermissionArea Search = new PermissionArea("Outbox.Search");
			public static readonly PermissionArea TransferDetailsAjax = new PermissionArea("Outbox.TransferDetailsAjax");
		}

		/// <summary>
		/// Areas for rules, prefixed "Rule.". There is one area per step name alongside Create,
		/// Edit, Index and ListingAjax, so each step can be gated separately.
		/// </summary>
		public static class Rule
		{
			public static readonly PermissionArea ActionStep = new PermissionArea("Rule.ActionStep");
			public static readonly PermissionArea AttachmentTypeStep = new PermissionArea("Rule.AttachmentTypeStep");
			public static readonly PermissionArea ConditionStep = new PermissionArea("Rule.ConditionStep");
			public static readonly PermissionArea Create = new PermissionArea("Rule.Create");
			public static readonly PermissionArea DirectionStep = new PermissionArea("Rule.DirectionStep");
			public static readonly PermissionArea Edit = new PermissionArea("Rule.Edit");
			public static readonly PermissionArea ExceptionStep = new PermissionArea("Rule.ExceptionStep");
			public static readonly PermissionArea GeneralStep = new PermissionArea("Rule.GeneralStep");
			public static readonly PermissionArea Index = new PermissionArea("Rule.Index");
			public static readonly PermissionArea ListingAjax = new PermissionArea("Rule.ListingAjax");
			public static readonly PermissionArea UserStep = new PermissionArea("Rule.UserStep");
		}

		/// <summary>
		/// Areas for settings pages, prefixed "Settings.". Smtp and SmtpTest are distinct keys, as
		/// are each of the configuration sections.
		/// </summary>
		public static class Settings
		{
			public static readonly PermissionArea ActiveDirectory = new PermissionArea("Settings.ActiveDirectory");
			public static readonly PermissionArea BillingInfo = new PermissionArea("Settings.BillingInfo");
			public static readonly PermissionArea EmailReplacedImage = new PermissionArea("Settings.EmailReplacedImage");
			public static readonly PermissionArea GeneralInfo = new PermissionArea("Settings.GeneralInfo");
			public static readonly PermissionArea Menu = new PermissionArea("Settings.Menu");
			public static readonly PermissionArea Smtp = new PermissionArea("Settings.Smtp");
			public static readonly PermissionArea SmtpTest = new PermissionArea("Settings.SmtpTest");
			public static readonly PermissionArea Subscription = new PermissionArea("Settings.Subscription");
			public static readonly PermissionArea Updates = new PermissionArea("Settings.Updates");
			public static readonly PermissionArea ChangeUrl = new PermissionArea("Settings.ChangeUrl");
			public static readonly PermissionArea TransferSettings = new PermissionArea("Settings.TransferSettings");
			public static readonly PermissionArea RetentionPolicy = new PermissionArea("Settings.RetentionPolicy");
		}

		/// <summary>
		/// Holds a single area, "Static.QuickStart".
		/// </summary>
		public static class Static
		{
			public static readonly PermissionArea QuickStart = new PermissionArea("Static.QuickStart");
		}

		/// <summary>
		/// Areas for templates, prefixed "Template.". Edit and Save are separate grants.
		/// </summary>
		public static class Template
		{
			public static readonly PermissionArea Edit = new PermissionArea("Template.Edit");
			public static readonly PermissionArea Index = new PermissionArea("Template.Index");
			public static readonly PermissionArea Save = new PermissionArea("Template.Save");
		}

		/// <summary>
		/// Areas for the upload flow, prefixed "Upload.".
		/// </summary>
		public static class Upload
		{
			public static readonly PermissionArea Discard = new PermissionArea("Upload.Discard");
			public static readonly PermissionArea Index = new PermissionArea("Upload.Index");
			public static readonly PermissionArea RemoveFile = new PermissionArea("Upload.RemoveFile");
			public static readonly PermissionArea Submit = new PermissionArea("Upload.Submit");
			/// <summary>
			/// A three-part string kept apart from Upload.Submit, so submitting and submitting to
			/// an external user are checked on different keys.
			/// </summary>
			public static readonly PermissionArea SubmitSendToExternalUser = new PermissionArea("Upload.Submit.SendToExternalUser");
			public static readonly PermissionArea UploadFile = new PermissionArea("Upload.UploadFile");
		}

		/// <summary>
		/// Areas for the widget manager, prefixed "WidgetManager.".
		/// </summary>
		public static class WidgetManager
		{
			public static readonly PermissionArea Create = new PermissionArea("WidgetManager.Create");
			public static readonly PermissionArea Delete = new PermissionArea("WidgetManager.Delete");
			public static readonly PermissionArea Edit = new PermissionArea("WidgetManager.Edit");
			public static readonly PermissionArea Index = new PermissionArea("WidgetManager.Index");
			public static readonly PermissionArea ListingAjax = new PermissionArea("WidgetManager.ListingAjax");
		}
	}
}
