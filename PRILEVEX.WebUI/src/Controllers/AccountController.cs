/*
 * Manages accounts in the web UI: it lists internal users and contacts, invites new ones by email,
 * lets invitees register and activate, and lets the signed-in user edit their own profile,
 * password, status and license. In the invitation path, Invite validates the roles, then looks up
 * or creates an Email record for the address. It then either links an existing account to the
 * current user through a Manager user relation, or creates an invitation User with a fresh GUID
 * and mails a link to Create. Create upgrades that invitation and mails an activation link, which
 * Activate consumes to set the account Licensed. The status actions load a user by id and write
 * back a UserStatus, and for internal users they refuse to act on the caller's own account.
 * OnActionExecuting puts the license configuration into ViewData before each action runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using Microsoft.Samples.GZipEncoder;
using ObdeRen.Util;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using PRILEVEX.UiDataViews;
using PRILEVEX.UiDataViews.LocalizedDataSnapshot;
using PRILEVEX.WebUI.Models;
using Telerik.Web.Mvc;
using User = PRILEVEX.DataLayer.Schema.User;

namespace PRILEVEX.WebUI.Controllers
{
    [CustomAuthorize]
    public class AccountController : ControllerWithUser
    {
        #region Index
        /// <summary>
        /// Renders the same UserList view as the UserList action, so both routes show the user
        /// list.
        /// </summary>
        public ActionResult Index()
        {
            return View("UserList");
        }
        #endregion

        #region UserList
        public ActionResult UserList()
        {
            return View("UserList");
        }

        /// <summary>
        /// The requested status goes into ViewBag.View so the grid partial knows which status it is
        /// showing, and the result goes out through AjaxResult rather than a full page.
        /// </summary>
        public ActionResult UserListGrid(UserStatus id)
        {
            ViewBag.View = id;
            return AjaxResult("UserListGrid");
        }

        /// <summary>
        /// Internal-user and contact invitations share the PendingInvitations view, and
        /// ViewBag.UserType tells the view which kind to show.
        /// </summary>
        public ActionResult UserPendingInvitations()
        {
            ViewBag.UserType = UserType.InternalUser;
            return View("PendingInvitations");
        }

        public ActionResult ContactPendingInvitations()
        {
            ViewBag.UserType = UserType.Contact;
            return View("PendingInvitations");
        }
        #endregion

        #region ContactList
        public ActionResult ContactList()
        {
            // Passes the caller's id to the view as managerId.
            ViewData["managerId"] = CurrentUser.Id;
            return View("ContactList");

        }

        public ActionResult InviteContact()
        {
            // A contact invitation is typed as the Invitation flag combined with Contact through
            // Add, which is the same type the POST handler passes to Invite.
            return View("Invite", new Invitation { InvitationType = UserType.Invitation.Add(UserType.Contact) });
        }

        public ActionResult InviteUser()
        {
            // IsUser starts as true, so the role check in AddRoleValidationForUser passes unless
            // the inviter clears every role box.
            return View("Invite", new Invitation { InvitationType = UserType.Invitation.Add(UserType.InternalUser), IsUser = true });
        }

        [HttpPost]
        public ActionResult InviteUser(Invitation invitation)
        {
            // The type of a user invitation comes from the role checkboxes through GetUserType,
            // while a contact invitation always uses Invitation plus Contact.
            return Invite(invitation, GetUserType(invitation), true);
        }

        [HttpPost]
        public ActionResult InviteContact(Invitation invitation)
        {
            return Invite(invitation, UserType.Invitation.Add(UserType.Contact), false);
        }

        /// <summary>
        /// Both validation adjustments run before ModelState.IsValid is read, because IsValid only
        /// reflects the errors present at that moment. On a valid model, the branches are taken in
        /// this order. If no account uses the email, a new invitation is created and sent. If the
        /// first account found is still an invitation, the method returns an error when the caller
        /// already manages it, and otherwise creates a further invitation. If the first account is
        /// a registered account, a Manager relation is added when missing and no email is sent.
        /// </summary>
        protected ActionResult Invite(Invitation invitation, UserType invitationType, bool isUserInvitation)
        {
            // add model state for at least one role
            AddRoleValidationForUser(invitation, isUserInvitation, ModelState);

            // remove model state for mandatory Company
            RemoveCompanyValidationForUser(invitation, isUserInvitation);

            // revalidate the model: if no errors, invitation can be sent to this email
            if (ModelState.IsValid)
            {
                // The Email row must exist first, because accounts are found by their default
                // email id, not by the address text.
                Email email = GetOrCreateEmail(invitation.EmailAddress);

                List<User> existingAccounts = Provider.UserProvider.GetByDefaultEmailId(email.Id);
                if (existingAccounts.Count > 0)
                {
                    // Only the first account returned for this email is examined; any other
                    // accounts with the same default email do not affect the branch taken.
                    if (existingAccounts[0].Type.IsInvitation())
                    {
                        // managed userRelations list of the sender
                        if (Provider.UserRelationProvider.GetByParentIdAndChildId(CurrentUser.Id, existingAccounts[0].Id).Count > 0)
                        {
                            // you are already managing this contact
                            ModelState.AddModelError("errorMessage", Localization.Account.AlreadyInvited(invitationType.Is(UserType.Contact) ? "contact" : "user"));
                            // The error is stored under the errorMessage key, and the form comes
                            // back with the posted invitation so the inviter's input is kept.
                            return AjaxResult("Invite", invitation);
                        }
                        return CreateAndSendInvitationAjaxResult(invitation, invitationType, email);
                    }
                    // set up contact (creating userRelation is enough for this)
                    // managed userRelations list of the sender
                    if (Provider.UserRelationProvider.GetByParentIdAndChildId(CurrentUser.Id, existingAccounts[0].Id).Count == 0)
                    {
                        // The relation is created only when the lookup with the caller as parent
                        // finds none, so inviting the same registered account twice does not
                        // create a duplicate relation.
                        Provider.UserRelationProvider.Create(UserRelationType.Manager, existingAccounts[0].Id, CurrentUser.Id).Insert();
                    }
                    // A registered account is linked to the caller directly; no invitation mail is
                    // sent in this branch.
                    return AjaxResult("InviteSuccess");
                }
                return CreateAndSendInvitationAjaxResult(invitation, invitationType, email);
            }
            // there were errors, so back to form
            return AjaxResult("Invite", invitation);
        }

        /// <summary>
        /// The invitation user is inserted before sending because the link in the mail carries its
        /// Guid. On success the Manager relation ties the new invitation to the caller. On failure
        /// the invitation row is deleted, so no invitation is left for a mail that was never
        /// delivered.
        /// </summary>
        private ActionResult CreateAndSendInvitationAjaxResult(Invitation invitation, UserType invitationType, Email email)
        {
            User invitationData = CreateUserInvitationForEmail(invitation, invitationType, email);
            // The mailed link points to Account/Create/{guid}, which the Create actions resolve
            // back to this invitation through GetByGuid.
            if (MftEmailSender.SendInvitation(CurrentUser, invitationData, CreateUrl("Account", "Create", invitationData.Guid), invitation.CustomMessage, Provider.ConfigProvider.GetSmtpConfig()))
            {
                // Create the UserRelation (Manager-Contact)
                Provider.UserRelationProvider.Create(UserRelationType.Manager, invitationData.Id, CurrentUser.Id).Insert();
                return AjaxResult("InviteSuccess");
            }

            // if sending fails, the invitation has to be deleted
            invitationData.Delete();
            // The two localized SMTP messages are joined with an HTML line break, so the view must
            // render the error text as markup for the break to show.
            ModelState.AddModelError("errorMessage", string.Format("{0}<br/>{1}", MftContext.ForWebUi.CannotContactSmtp(), MftContext.ForWebUi.TryLater()));
            return AjaxResult("Invite", invitation);
        }

        /// <summary>
        /// The Guid is formatted with "N", giving 32 hex digits without hyphens, which keeps it
        /// URL-friendly. When no user name was entered, the name falls back to GetNiceName.
        /// </summary>
        private User CreateUserInvitationForEmail(Invitation invitation, UserType invitationType, Email email)
        {
            return Provider.UserProvider.CreateAndInsertInvitation(email, null,
                                                                          Guid.NewGuid().ToString("N"),
                                                                          invitationType,
                                                                          invitation.UserName ?? invitation.GetNiceName(),
                                                                          invitation.FirstName,
                                                                          invitation.Surname,
                                                                          invitation.CompanyName);
        }

        private Email GetOrCreateEmail(string rawEmailAddress)
        {
            string emailAddress = rawEmailAddress.ToLower().Trim();
            // obtain email object if already exists
            Email email = Provider.EmailProvider.GetByEmailAddress(emailAddress).FirstOrDefault();
            if (email == null)
            {
                email = Provider.EmailProvider.Create(emailAddress, "", EntityType.Site, 0);
                email.Insert();
            }
            return email;
        }

        /// <summary>
        /// Only user invitations need a role; contact invitations skip this check. Example:
        /// IsAdmin, IsBilling, IsCompliance and IsUser all false gives a RoleRequired error under
        /// errorMessage, so ModelState.IsValid turns false in Invite.
        /// </summary>
        private void AddRoleValidationForUser(Invitation invitation, bool isUserInvitation, ModelStateDictionary modelState)
        {
            if (isUserInvitation)
            { // user
                if (!invitation.IsAdmin && !invitation.IsBilling && !invitation.IsCompliance && !invitation.IsUser)
                {
                    modelState.AddModelError("errorMessage", Localization.Account.RoleRequired);
                }

            }
        }

        /// <summary>
        /// For user invitations, any posted Company error is discarded, and the company is
        /// overwritten with the controller's Company value whatever the form sent.
        /// </summary>
        private void RemoveCompanyValidationForUser(Invitation invitation, bool isUserInvitation)
        {
            if (isUserInvitation)
            {
                ModelState.Remove("Company");
                invitation.CompanyName = Company;
            }
        }

        #endregion

        #region Resend / Create / Activate / Disable / Enable

        /// <summary>
        /// Resends the original invitation with its existing Guid, so earlier links stay valid; no
        /// custom message is included this time. Contact invitations can be resent by their manager
        /// or by anyone holding ResendContactInvitationToAnyone. User invitations require
        /// ResendUserInvitation. Both the sent and the failed outcomes return AjaxResultEmpty with
        /// the text in the third argument.
        /// </summary>
        [HttpPost]
        public ActionResult ResendInvitation(string company, long id)
        {
            User invitation = Provider.GetDataProvider().UserProvider.GetById(id);
            if (invitation == null)
            {
                throw new NullReferenceException("invitation");
            }
            // A record that fails the Invitation type test raises an exception instead of
            // returning a view.
            if (!invitation.Type.IsEqualTo(UserType.Invitation))
            {
                throw new Exception(String.Format("id={0} is is not the id of a invitation", id));
            }
            // Anything that fails the Contact test is treated as a user invitation and therefore
            // goes through the user-invitation permission.
            bool isContactInvitation = invitation.Type.IsEqualTo(UserType.Contact);
            bool isUserInvitation = !isContactInvitation;
            bool invitationCreatedMe = invitation.GetManager().Id == CurrentUser.Id;
            if ((isContactInvitation && (CurrentUserCan(PermissionArea.Account.ResendContactInvitationToAnyone) || invitationCreatedMe)) ||
                (isUserInvitation && (CurrentUserCan(PermissionArea.Account.ResendUserInvitation))))
            {
                string activationUrl = CreateUrl("Account", "Create", invitation.Guid);
                if (MftEmailSender.SendInvitation(CurrentUser, invitation, activationUrl, null, Provider.ConfigProvider.GetSmtpConfig()))
                {
                    string invitationSent = Localization.Account.InvitationSent;
                    return AjaxResultEmpty(false, null, invitationSent);
                }
                else
                {
                    string message = string.Format("{0}<br/>{1}", MftContext.ForWebUi.CannotContactSmtp(), MftContext.ForWebUi.TryLater());
                    return AjaxResultEmpty(false, null, message);
                }
            }
            // A caller without the needed permission gets the not-found page, not an authorization
            // error.
            return PageNotFoundView;
        }

        /// <summary>
        /// The id is the invitation Guid from the mailed link. The helper returns a finished view
        /// for every state in which registration cannot go ahead, returns null when it can, and
        /// fills invitedContact through the ref parameter.
        /// </summary>
        public ActionResult Create(string company, string id)
        {
            User invitedContact = null;
            ActionResult fail = ContactCreationNotPossibleOrNullIfCreationPossible(id, company, ref invitedContact);
            if (fail != null)
            {
                return fail;
            }

            UserModel contactModel = new UserModel(invitedContact);
            return View(contactModel);

        }

        [HttpPost]
        public ActionResult Create(string id, UserModel contactModel)
        {
            User invitedContact = null;
            // The same checks run again on POST, so a form posted against a Guid that has since
            // been used or changed state gets the same refusal views as the GET.
            ActionResult fail = ContactCreationNotPossibleOrNullIfCreationPossible(id, Company, ref invitedContact);
            if (fail != null)
            {
                return fail;
            }

            // The invitee's own id is passed so their existing invitation record is not counted as
            // a clash with the chosen user name.
            ValidateUserName(ModelState, contactModel.UserName, invitedContact.Id);

            // revalidate the model
            if (ModelState.IsValid)
            {
                // A false return from the upgrade is reported as a taken user name. On success,
                // the activation mail links to the new ActivationGuid, and the view receives the
                // invitation Guid, which ResendActivation also accepts.
                if (contactModel.UpgradeInvitationToContactOrUser(invitedContact))
                {
                    MftEmailSender.SendContactActivation(invitedContact, GetActivationUrl(invitedContact.ActivationGuid), Provider.ConfigProvider.GetSmtpConfig());
                    ViewData["activationGuid"] = id;
                    return View("AccountCreated");
                }
                ModelState.AddModelError("UserName", MftContext.ForWebUi.UsernameTaken());
            }

            // there were errors, so back to user view
            contactModel.Email = invitedContact.DefaultEmail.EmailAddress;
            return View(contactModel);
        }

        /// <summary>
        /// The id is first tried as a Guid. Only when that finds nothing, the caller is at least an
        /// InternalUser and the id parses as a long, it is used as a numeric user id. Example: an
        /// anonymous request with "42" finds no Guid match and gets the not-found page.
        /// </summary>
        public ActionResult ResendActivation(string company, string id)
        {
            User onboardingUser = Provider.UserProvider.GetByGuid(id).FirstOrDefault();
            long idAsLong;

            if (onboardingUser == null && CurrentUser != null && CurrentUser.Type.IsAtLeast(UserType.InternalUser) && long.TryParse(id, out idAsLong))
            {
                // This guid is a user
                onboardingUser = Provider.UserProvider.GetById(idAsLong);
            }

            if (onboardingUser != null)
            {
                // The mail is sent only while the account is still Invited; an already activated
                // account still gets the confirmation view, but no mail.
                if (onboardingUser.Status == UserStatus.Invited)
                {
                    MftEmailSender.SendContactActivation(onboardingUser, GetActivationUrl(onboardingUser.ActivationGuid),
                                                         Provider.ConfigProvider.GetSmtpConfig());
                }

                return View();
            }

            return PageNotFoundView;
        }


        /// <summary>
        /// Looks the user up by activation Guid. An Invited account whose type passes one of the
        /// five tests becomes Licensed. A non-Invited account gets AlreadyActivated when it is
        /// Licensed, and CannotActivate with its status otherwise. An Invited account of any other
        /// type falls through to the not-found page.
        /// </summary>
        public ActionResult Activate(string company, string id)
        {
            User user = Provider.UserProvider.GetByActivationGuid(id).FirstOrDefault();
            if (user != null)
            {
                if (user.Type.IsEqualTo(UserType.Contact)
                    || user.Type.IsEqualTo(UserType.InternalUser)
                    || user.Type.IsEqualTo(UserType.Admin)
                    || user.Type.IsEqualTo(UserType.ComplianceOfficer)
                    || user.Type.IsEqualTo(UserType.Billing))
                {
                    if (user.Status == UserStatus.Invited)
                    {
                        user.Status = UserStatus.Licensed;
                        // The status change is saved before the view renders, so reopening the
                        // same link lands in the AlreadyActivated branch.
                        user.Update();
                        return View();
                    }

                }

                if (user.Status != UserStatus.Invited)
                {
                    if (user.Status != UserStatus.Licensed)
                    {
                        ViewData["status"] = user.Status;
                        return View("CannotActivate");
                    }
                    return View("AlreadyActivated");
                }
            }

            return PageNotFoundView;
        }

        public ActionResult ListAllContacts()
        {
            ViewData["managerId"] = CurrentUser.Id;
            // Loads the disable, enable and resend-activation contact permissions before rendering
            // the contact listing.
            LoadPermission(PermissionArea.Contact.Disable);
            LoadPermission(PermissionArea.Contact.Enable);
            LoadPermission(PermissionArea.Contact.ResendActivation);
            return View();
        }

        #endregion

        #region MyAccount

        public ActionResult MyAccount()
        {
            // IsSetup is true while the install setup has not yet recorded the admin security
            // question, and in that state the POST makes an answer mandatory.
            ViewBag.IsSetup = Provider.ConfigProvider.GetInstallSetupConfig().Properties.IsAdminQuestionSet == false;
            return View(CurrentUser);
        }

        [HttpPost]
        public ActionResult MyAccount(User userData, YesNoByte? isDbAuth, string password, string password2, string oldPassword)
        {
            // The default email is copied from the current account, so the posted form cannot
            // change it.
            userData.DefaultEmailAddress = CurrentUser.DefaultEmailAddress;
            bool isQuestionMandatory = (Provider.ConfigProvider.GetInstallSetupConfig().Properties.IsAdminQuestionSet == false);
            ViewBag.IsSetup = isQuestionMandatory;
            User user = CurrentUser;
            // A blank or whitespace-only answer is rejected only during setup; otherwise the
            // answer field may be left empty.
            if (isQuestionMandatory && string.IsNullOrWhiteSpace(userData.Answer))
            {
                ModelState.AddModelError("answer", Localization.Account.QuestionAndAnswerRequired);
            }

            // revalidate the model
            if (ModelState.IsValid)
            {
                string accountUpdated = Localization.Account.AccountUpdated;
                // set account authentication data
                if (!user.IsAdManaged.ToBool())
                {
                    // ad user can not change this data -> only on users from configured company
                    user.FirstName = userData.FirstName;
                    user.Surname = userData.Surname;
                    user.Company = userData.Company;
                }
                else
                {   // always allow user to switch between ad/db authentication
                    user.AuthenticationMode = AuthenticationMode.DatabaseAuthentication;
                }

                // isDbAuth is read only for AD-managed accounts, because the short-circuit ||
                // skips it when the first test is already true.
                if (!user.IsAdManaged.ToBool() || isDbAuth.Value.ToBool())
                {
                    user.Question = userData.Question;
                    // An empty answer keeps the stored answer, so editing only the question does
                    // not wipe it.
                    if (!string.IsNullOrEmpty(userData.Answer)) // change answer only if not null
                    {
                        user.SetPlainTextAnswer(userData.Answer);
                    }
                }
                else if (!isDbAuth.Value.ToBool())
                {
                    user.AuthenticationMode = AuthenticationMode.ActiveDirectoryAuthentication;
                }

               // IsSetupComplete is read before the update is saved, so the redirect depends on
               // the setup state as it was before this request.
               bool wasSetup = Provider.ConfigProvider.GetInstallSetupConfig().Properties.IsSetupComplete; // if setup was completed before the account update, then we proceed with login otherwise redirect to the setup page

                user.Update();

               if(wasSetup == false)
               {
                   return RedirectToMftRoute("InstallSetup","Index");
               }
                
                ViewBag.Message = Localization.Account.AccountUpdated + "\n" + accountUpdated;
                return AjaxResult("MyAccount", user);

            }
            // Validation errors return the full MyAccount view with the posted data instead of the
            // Ajax partial.
            return View("MyAccount", userData);


        }

        #endregion

        #region ChangePassword
        public ActionResult ChangePassword()
        {
            // Tells the view whether the account's password is managed by Active Directory.
            ViewBag.IsAdManaged = CurrentUser.IsAdManaged.ToBool();
            return View(new PasswordReset());
        }

        [HttpPost]
        public ActionResult ChangePassword(PasswordReset model)
        {
            ViewBag.IsAdManaged = CurrentUser.IsAdManaged.ToBool();
            // An AD-managed account only gets a message telling it to change the password in AD;
            // nothing is checked or saved.
            if (CurrentUser.IsAdManaged.ToBool())
            {
                ViewBag.Message = Localization.Account.ChangePasswordFromAD;
            }
            else
            {
                // The old password is checked only when one was supplied: its MD5 hash from
                // ContentEncryption is compared with the stored PasswordHash. An empty old
                // password adds no error here.
                if (!String.IsNullOrEmpty(model.OldPassword) && !ContentEncryption.HashMd5(model.OldPassword).Equals(CurrentUser.PasswordHash))
                {
                    ModelState.AddModelError("OldPassword", Localization.Account.WrongOldPassword);
                }

                // revalidate the model
                if (ModelState.IsValid)
                {
                    // SetPasswordHash returns the user, which is why Update can be chained to save
                    // the new hash in one statement.
                    CurrentUser.SetPasswordHash(ContentEncryption.HashMd5(model.NewPassword)).Update();
                    ViewBag.Message = Localization.Account.PasswordChangedMessage;
                }
            }

            return AjaxResult("ChangePassword", model);

        }
        #endregion

        #region Delete / Disable / Enable

        /// <summary>
        /// Only records whose type passes the invitation test can be deleted, and only by their
        /// manager or by a holder of the DeleteAny contact permission. Every other case returns the
        /// not-found page.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(long id)
        {
            User user = Provider.UserProvider.GetById(id);

            if (user.Type.IsInvitation())
            {
                if (user.GetManager().Id == CurrentUser.Id || CurrentUser.CanAccess(PermissionArea.Contact.DeleteAny))
                {
                    user.Delete();
                    string invitationDeleted = Localization.Account.InvitationDeleted;
                    return AjaxResultEmpty(false, null, invitationDeleted);
                }
            }

            return PageNotFoundView;
        }
        /// <summary>
        /// Internal users and above can be disabled by anyone except themselves, and the refusal
        /// text goes in the second AjaxResultEmpty argument. Contacts can be disabled by their
        /// manager or by a holder of DisableAny. Every other case returns an empty result without
        /// changes.
        /// </summary>
        [HttpPost]
        public ActionResult Disable(long id)
        {
            User user = Provider.UserProvider.GetById(id);

            if (user.Type.IsAtLeast(UserType.InternalUser))
            {
                if (user.Id != CurrentUser.Id)
                {
                    user.Status = UserStatus.Disabled;
                    user.Update();
                    return AjaxResultEmpty(false, null, null);
                }

                string cannotDisableYourself = Localization.Account.CannotDisableYourself;
                return AjaxResultEmpty(false, cannotDisableYourself, null);
            }
            else if (user.Type.IsEqualTo(UserType.Contact))
            {
                if (user.GetManager().Id == CurrentUser.Id || CurrentUser.CanAccess(PermissionArea.Contact.DisableAny))
                {
                    user.Status = UserStatus.Disabled;
                    user.Update();
                    return AjaxResultEmpty(false, null, null);
                }
            }

            return AjaxResultEmpty(false, null, null);
        }

        /// <summary>
        /// Re-enabling an internal user sets Unlicensed, not Licensed, so a separate License call
        /// is needed before that user counts as licensed. A contact goes straight to Licensed, and
        /// no manager or permission test is made here.
        /// </summary>
        [HttpPost]
        public ActionResult Enable(long id)
        {
            ViewData["alert"] = null;
            User user = Provider.UserProvider.GetById(id);
            if (user.Type.IsAtLeast(UserType.InternalUser))
            {
                if (user.Id != CurrentUser.Id)
                {
                    user.Status = UserStatus.Unlicensed;
                    user.Update();
                    return AjaxResultEmpty(false);
                }

                string cannotEnableYourself = Localization.Account.CannotEnableYourself;
                return AjaxResultEmpty(false, cannotEnableYourself);
            }
            if (user.Type.IsEqualTo(UserType.Contact))
            {
                user.Status = UserStatus.Licensed;
                user.Update();
                return AjaxResultEmpty(false, null, null);
            }

            return AjaxResultEmpty(false, null, null);
        }

        #endregion

        #region License / Unlicense

        /// <summary>
        /// Licensing applies only to internal users and above and never to the caller's own
        /// account. Other types get an empty result with no change.
        /// </summary>
        [HttpPost]
        public ActionResult License(long id)
        {
            User user = Provider.UserProvider.GetById(id);

            if (user.Type.IsAtLeast(UserType.InternalUser))
            {
                if (user.Id != CurrentUser.Id)
                {
                    user.Status = UserStatus.Licensed;
                    user.Update();
                    return AjaxResultEmpty(false, null, null);
                }

                string cannotLicenseYourself = Localization.Account.CannotLicenseYourself;
                return AjaxResultEmpty(false, cannotLicenseYourself, null);
            }

            return AjaxResultEmpty(false, null, null);
        }

        /// <summary>
        /// Mirrors License but sets Unlicensed, with the same self-protection and the same no-op
        /// for lower types.
        /// </summary>
        [HttpPost]
        public ActionResult Unlicense(long id)
        {
            User user = Provider.UserProvider.GetById(id);

            if (user.Type.IsAtLeast(UserType.InternalUser))
            {
                if (user.Id != CurrentUser.Id)
                {
                    user.Status = UserStatus.Unlicensed;
                    user.Update();
                    return AjaxResultEmpty(false, null, null);
                }

                string cannotUnlicenseYourself = Localization.Account.CannotUnlicenseYourself;
                return AjaxResultEmpty(false, cannotUnlicenseYourself, null);
            }
            return AjaxResultEmpty(false, null, null);
        }

        #endregion

        #region Listing Ajax functions

        /// <summary>
        /// The page, size, orderBy, groupBy and filter arguments are not read in these grid
        /// actions, and the whole filtered list is handed to GridModel under the Telerik GridAction
        /// attribute.
        /// </summary>
        [GridAction]
        public ActionResult UserListingEnabledAjax(string page, string size, string orderBy, string groupBy, string filter)
        {
            // Keeps Licensed users from the users-and-up listing and wraps them in localized
            // snapshots using the current Localization.
            return View(new GridModel(LocalizedObjectFactory<LocalizedContactListingView>.TakeLocalizedSnapshotFrom(
                                          Provider.ContactListingViewProvider.GetAllUsersAndUp()
                                                                             .Where(user => user.UserStatus == UserStatus.Licensed)
                                                                             .ToList(),
                                          Localization)));
        }

        [GridAction]
        public ActionResult UserListingUnlicensedAjax(string page, string size, string orderBy, string groupBy, string filter)
        {
            // Invitation records are excluded here and in the disabled listing, so they appear
            // only through UserInvitationListingAjax.
            return View(new GridModel(LocalizedObjectFactory<LocalizedContactListingView>.TakeLocalizedSnapshotFrom(
                                          Provider.ContactListingViewProvider.GetAllUsersAndUp()
                                                                             .Where(user => user.UserStatus == UserStatus.Unlicensed && !user.UserType.IsInvitation())
                                                                             .ToList(),
                                          Localization)));
        }

        [GridAction]
        public ActionResult UserListingDisabledAjax(string page, string size, string orderBy, string groupBy, string filter)
        {
            return View(new GridModel(LocalizedObjectFactory<LocalizedContactListingView>.TakeLocalizedSnapshotFrom(
                                          Provider.ContactListingViewProvider.GetAllUsersAndUp()
                                                                             .Where(user => user.UserStatus == UserStatus.Disabled && !user.UserType.IsInvitation())
                                                                             .ToList(),
                                          Localization)));
        }



        [GridAction]
        public ActionResult UserInvitationListingAjax(string page, string size, string orderBy, string groupBy, string filter)
        {
            // Invitations are passed to the grid as raw listing views, without the localized
            // snapshot used by the user listings.
            return View(new GridModel(Provider.ContactListingViewProvider.GetAllUserInvitations()));
        }


        [GridAction]
        public ActionResult ContactListingAjax(string page, string size, string orderBy, string groupBy, string filter)
        {
            List<ContactListingView> contacts = GetContacts();
            return View(new GridModel(contacts));
        }

        [GridAction]
        public ActionResult ContactInvitationListingAjax(string page, string size, string orderBy, string groupBy, string filter)
        {
            List<ContactListingView> invitations = GetContactInvitations();
            return View(new GridModel(invitations));
        }

        #endregion

        #region supporting methods

        /// <summary>
        /// The result is the domain text from NiceDomain followed directly by "Account/Activate/"
        /// and the Guid; this is the link that the Activate action resolves.
        /// </summary>
        protected string GetActivationUrl(string activationGuid)
        {
            string url = Request.Url.NiceDomain();
            return url + "Account/Activate/" + activationGuid;
        }


        /// <summary>
        /// A null name returns false without adding an error. Otherwise the name is trimmed and
        /// lower-cased, and a clash is any match that is neither the given user id nor a contact
        /// invitation. Example: "Bob" is held by user 7 and by a contact invitation. Validating for
        /// user 7 returns true, while validating for user 9 fails on user 7 and adds UsernameTaken.
        /// </summary>
        protected bool ValidateUserName(ModelStateDictionary modelState, string userName, long userId)
        {
            if (userName == null)
            {
                return false;
            }
            List<User> usersHavingProposedUserName = Provider.UserProvider.GetByUserName(userName.Trim().ToLower());
            if (usersHavingProposedUserName.Count > 0 && !usersHavingProposedUserName.All(user => user.Id == userId || user.Type.IsEqualTo(UserType.Invitation.Add(UserType.Contact))))
            {
                // who has already after change proposed username? 
                modelState.AddModelError("UserName", MftContext.ForWebUi.UsernameTaken());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accounts for the email are ordered by creation date. If any is an internal user, the
        /// result is false with a self-invite or user-exists reason. If any is a contact, the
        /// result is false when the caller already manages it, and otherwise true with
        /// canHaveCommunication set. With neither, the result is true with no reason.
        /// </summary>
        protected bool CanInvitationBeSent(Invitation invitation, Email email, out string cannotSendReason, out bool canHaveCommunication)
        {
            canHaveCommunication = false;
            List<User> existingAccounts = Provider.UserProvider.GetByDefaultEmailId(email.Id).OrderBy(user => user.CreationDate).ToList();

            if (ExistsAsInternalUser(existingAccounts))
            { // cannot invite user as contact (even for current OrganizationEntity) -> wrong information
                // The self case is detected by comparing each account's default email id with the
                // caller's CurrentEmail id.
                if (existingAccounts.Any(user => user.DefaultEmailId == CurrentEmail.Id))
                {
                    cannotSendReason = MftContext.ForWebUi.CannotInviteSelf(email.EmailAddress);
                    return false;
                }
                cannotSendReason = MftContext.ForWebUi.InternalUserExistsWithThisEmail(email.EmailAddress);
                return false;
            }

            if (ExistsAsContact(existingAccounts))
            {
                if (YouAreManagingThisContact(existingAccounts))
                {
                    // you are already managing this contact
                    cannotSendReason = MftContext.ForWebUi.ContactExistsWithThisEmail(email.EmailAddress);
                    return false;
                }
                cannotSendReason = null;
                canHaveCommunication = true;
                return true;
            }
            cannotSendReason = null;

            return true;
        }

        protected bool YouAreManagingThisContact(List<User> existingAccounts)
        {
            // Issues one relation lookup per account until one returns a Manager relation from the
            // caller.
            return existingAccounts.Any(user => Provider.UserRelationProvider.GetByParentIdAndChildIdAndType(CurrentUser.Id, user.Id, UserRelationType.Manager).Count != 0);
        }

        protected bool ExistsAsContact(List<User> existingUsers)
        {
            return existingUsers.Any(user => user.Type.IsEqualTo(UserType.Contact));
        }

        protected bool ExistsAsInternalUser(List<User> existingUsers)
        {
            return existingUsers.Any(user => user.Type.IsAtLeast(UserType.InternalUser));
        }

        /// <summary>
        /// A missing Guid gives the not-found page. A status other than Disabled gives
        /// AccountNotYetActive when Invited, or AccountAlreadyCreated otherwise. A Disabled record
        /// that fails the Invitation test gives CreateNotPossible. Only a Disabled record that
        /// passes the Invitation test yields null, which lets registration continue.
        /// </summary>
        protected ActionResult ContactCreationNotPossibleOrNullIfCreationPossible(string id, string company, ref User user)
        {
            user = Provider.UserProvider.GetByGuid(id).FirstOrDefault();
            if (user == null)
                return PageNotFoundView;
            if (user.Status != UserStatus.Disabled)
            {
                switch (user.Status)
                {
                    case UserStatus.Invited:
                        ViewData["guid"] = id;
                        return View("AccountNotYetActive");
                    default:
                        ViewData["userState"] = user.Status;
                        return View("AccountAlreadyCreated");
                }

            }
            else if (!user.Type.IsEqualTo(UserType.Invitation))
            {
                ViewData["reason"] = MftContext.ForWebUi.YouAreRegisteredAlready(user.Type.ToString());
                return View("CreateNotPossible");
            }
            return null;
        }

        /// <summary>
        /// For a known address, both flags and the reason come from CanInvitationBeSent. For a new
        /// address, canInvitationBeSent and failReason keep the values passed in, and the Email is
        /// created from invitation.EmailAddress, not the emailAddress argument, with -1 as its last
        /// value.
        /// </summary>
        protected Email GetEmail(Invitation invitation, string emailAddress, ref bool canInvitationBeSent, out bool canHaveCommunication, ref string failReason)
        {
            canHaveCommunication = false;
            Email email = Provider.EmailProvider.GetOneByEmailAddress(emailAddress);
            if (email != null)
            {
                // existing email address
                canInvitationBeSent = CanInvitationBeSent(invitation, email, out failReason, out canHaveCommunication);
                // stop here, nothing set
                return email;
            }
            // new email address
            string firstName = invitation.FirstName ?? "";
            string surname = invitation.Surname ?? "";
            // create email record
            string fullName = string.Format("{0} {1}", firstName.Trim(), surname.Trim());
            email = Provider.EmailProvider.Create(invitation.EmailAddress, fullName.Trim(), EntityType.Site, -1);
            email.Insert();
            return email;
        }

        /// <summary>
        /// A fresh Guid is returned for a first invitation to this email. If inserting it raises
        /// DataLayerRuleException, a taken user name error is added to ModelState and the Guid is
        /// still returned. When the caller has already invited this email, the Guid of the existing
        /// contact invitation they manage is reused instead.
        /// </summary>
        protected string CreateInvitationGuidOrInvalidateModelState(Invitation invitation, Email email, UserType invitationType)
        {
            string invitationGuid = Guid.NewGuid().ToString("N");
            // create and send invitation
            // if user never received an invitation to this email, then create invitation here
            if (!CurrentUser.AlreadySentInvitationTo(email))
            {
                try
                {
                    Provider.UserProvider.CreateAndInsertInvitation(email,
                                                                                         CurrentUser,
                                                                                         invitationGuid,
                                                                                         invitationType,
                                                                                         invitation.UserName ?? invitation.GetNiceName(),
                                                                                         invitation.FirstName,
                                                                                         invitation.Surname,
                                                                                         invitation.CompanyName);
                }
                catch (DataLayerRuleException)
                {
                    ModelState.AddModelError("UserName", MftContext.ForWebUi.UsernameTaken().ToString());
                }
            }
            else
            {
                // Only invitation-contact records for this email are considered, and the first one
                // with a Manager relation from the caller supplies the Guid.
                List<User> existingInvitations = Provider.UserProvider.GetByDefaultEmailIdAndType(email.Id, UserType.Invitation.Add(UserType.Contact));

                User invitationData = existingInvitations.Where(userInvi => Provider
                                                                                .UserRelationProvider
                                                                                .GetByParentIdAndChildIdAndType(CurrentUser.Id, userInvi.Id, UserRelationType.Manager)
                                                                                .Count() > 0)
                                                                                .FirstOrDefault();
                if (invitationData != null)
                {
                    // overwrite it
                    invitationGuid = invitationData.Guid;
                }
                else
                {
                    MftContext.ForWebUi.NullException("invitation").ToWebUiException();
                }


            }

            return invitationGuid;
        }

        /// <summary>
        /// Builds the flag set from the role checkboxes. IsUser counts only alongside Billing with
        /// no earlier role, or through the fallback. Examples: Billing with User gives
        /// InternalUser, Billing and Invitation. Admin, Billing and User gives Admin, Billing and
        /// Invitation. User alone gives InternalUser and Invitation. The Invitation flag is always
        /// added last.
        /// </summary>
        protected static UserType GetUserType(Invitation invitation)
        {
            UserType invitationType = 0;
            if (invitation.IsAdmin)
            {
                invitationType = invitationType.Add(UserType.Admin);
            }
            if (invitation.IsCompliance)
            {
                invitationType = invitationType.Add(UserType.ComplianceOfficer);
            }
            if (invitation.IsBilling)
            {
                if (invitation.IsUser && invitationType == 0)
                {
                    invitationType = invitationType.Add(UserType.InternalUser);
                }
                invitationType = invitationType.Add(UserType.Billing);
            }

            // minimal rule
            if (invitationType == 0)
                invitationType = UserType.InternalUser;

            // in any case
            invitationType = invitationType.Add(UserType.Invitation);
            return invitationType;
        }

        #endregion




        /// <summary>
        /// Runs before each action of this controller and puts the UserLicense configuration's
        /// properties into ViewData under "license" for the views.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            ViewData["license"] = Provider.ConfigProvider.GetLicenseConfig<UserLicense>().Properties;
        }
    }
}
