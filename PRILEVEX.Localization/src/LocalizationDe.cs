/*
 * Supplies the German text for a web portal in three ways: fixed captions exposed as read-only
 * properties, singular-or-plural helpers that compare a count's string form with "1" to pick one
 * of two properties, and properties that build a fresh German object for each text area. FromKey
 * is the general lookup. It gives enum values their type name as a prefix, sends keys holding "{"
 * or "[" on to FromKeyedString, and returns wording that already holds an inner space unchanged.
 * Every other key is matched against one large case-sensitive string switch. A key that no case
 * matches comes back as a visible missing-resource marker. The class declares no fields, so its
 * members do not depend on the order in which they are called.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
    /// <summary>
    /// German implementation of the portal's text. Fixed captions are exposed as properties, the
    /// nested groups as per-area objects, and everything else goes through the string switch in
    /// FromKey.
    /// </summary>
    public class LocalizationDe : LocalizationBase, ILocalization, ILocalizationBase
    {
        #region Shared

        /// <summary>
        /// Absender
        /// </summary>
        public string Sender { get { return "Absender"; } }

        /// <summary>
        /// Empfänger
        /// </summary>
        public string Recipient { get { return "Empfänger"; } }

        /// <summary>
        /// Thema
        /// </summary>
        public string Subject { get { return "Thema"; } }

        /// <summary>
        /// Benutzer
        /// </summary>
        public string User { get { return "Benutzer"; } }

        /// <summary>
        /// Benutzer
        /// </summary>
        public string Users { get { return "Benutzer"; } }

        /// <summary>
        /// Makes sure User/Users are displayed correctly
        /// </summary>
        public string User_s(object howMany)
        {
            // Only a value whose string form is exactly "1" picks the singular. 0, 2, null (which
            // converts to "") and "01" all give the plural. The count can be any object, such as
            // an int, a long or already-formatted text.
            return Convert.ToString(howMany) == "1" ? User : Users;
        }

        /// <summary>
        /// Kontakt
        /// </summary>
        public string Contact { get { return "Kontakt"; } }

        /// <summary>
        /// Dateiname
        /// </summary>
        public string Filename { get { return "Dateiname"; } }

        /// <summary>
        /// Größe
        /// </summary>
        public string Size { get { return "Größe"; } }

        /// <summary>
        /// Aktionen
        /// </summary>
        public string Actions { get { return "Aktionen"; } }

        /// <summary>
        /// Nachbestellung
        /// </summary>
        public string Reorder { get { return "Nachbestellung"; } }

        /// <summary>
        /// Status
        /// </summary>
        public string Status { get { return "Status"; } }

        /// <summary>
        /// Ablaufdatum
        /// </summary>
        public string ExpireDate { get { return "Ablaufdatum"; } }

        /// <summary>
        /// Erhaltene
        /// </summary>
        public string Received { get { return "Erhaltene"; } }

        /// <summary>
        /// Datei
        /// </summary>
        public string File { get { return "Datei"; } }

        /// <summary>
        /// Dateien
        /// </summary>
        public string Files { get { return "Dateien"; } }

        /// <summary>
        /// Makes sure File/Files are displayed correctly
        /// </summary>
        public string File_s(object howMany)
        {
            // Same rule as User_s: exactly "1" gives "Datei", anything else gives "Dateien".
            return Convert.ToString(howMany) == "1" ? File : Files;
        }

        /// <summary>
        /// Datei Übertragungen
        /// </summary>
        public string FilesTransfer { get { return "Datei Übertragungen"; } }

        /// <summary>
        /// Dateien übertragen
        /// </summary>
        public string FilesTransfers { get { return "Dateien übertragen"; } }

        /// <summary>
        /// Makes sure FilesTransfer/FilesTransfers are displayed correctly
        /// </summary>
        public string FilesTransfer_s(object howMany)
        {
            // Same rule as User_s: exactly "1" gives the singular caption, anything else the
            // plural one.
            return Convert.ToString(howMany) == "1" ? FilesTransfer : FilesTransfers;
        }

        /// <summary>
        /// Quelle
        /// </summary>
        public string Source { get { return "Quelle"; } }

        /// <summary>
        /// Verbleibende Downloads
        /// </summary>
        public string RemainingDownloads { get { return "Verbleibende Downloads"; } }

        /// <summary>
        /// Keine Artikel ausgewählt
        /// </summary>
        public string NoItemsSelected { get { return "Keine Artikel ausgewählt"; } }

        /// <summary>
        /// Gibt Text zurück, der die Anzahl der Dateien und Übertragungen als "gewählt" anzeigt.
        /// </summary>
        public string CheckedFilesAndTransfers(object fileCount, object filesTransferCount)
        {
            // Each count is inserted with its own string form and chooses its own noun. For
            // example, 1 and 3 give "1 Datei und 3 Dateien übertragen gewählt". A null count adds
            // nothing before the space and takes the plural noun.
            return fileCount + " " + (Convert.ToString(fileCount) == "1" ? File : Files) +
                " und " + filesTransferCount + " " + (Convert.ToString(filesTransferCount) == "1" ? FilesTransfer : FilesTransfers) +
                " gewählt";
        }

        /// <summary>
        /// Bitte
        /// </summary>
        public string Please { get { return "Bitte"; } }

        /// <summary>
        /// Beschreibung
        /// </summary>
        public string Description { get { return "Beschreibung"; } }

        /// <summary>
        /// "Seite nicht gefunden"
        /// </summary>
        public string PageNotFoundTitle { get { return "Seite nicht gefunden"; } }

        /// <summary>
        /// "Die Seite die Sie suchen existiert nicht, oder ist momentan nicht verfügbar"
        /// </summary>
        public string PageNotFoundOrNotAvailableYet { get { return "Die Seite die Sie suchen existiert nicht, oder ist momentan nicht verfügbar"; } }

        /// <summary>
        /// "Die Seite die Sie suchen existiert nicht"
        /// </summary>
        public string PageNotFound { get { return "Die Seite die Sie suchen existiert nicht"; } }

        /// <summary>
        /// "Die Seite die Sie suchen existiert nicht, oder Sie haben keine Berechtigungen dafür"
        /// </summary>
        public string PageNotFoundOrNotEnoughPermissions { get { return "Die Seite die Sie suchen existiert nicht, oder Sie haben keine Berechtigungen dafür"; } }

        #endregion

        #region Nested Localization

        /// <summary>
        /// Every nested property builds a new instance on each read. Nothing is cached, so callers
        /// that read a group often create an object every time.
        /// </summary>
        public ISmtpLocalization Smtp { get { return new SmtpLocalizationDe(); } }
        /// <summary>
        /// Folder and every property after it follow the same pattern as Smtp. FromKey never reads
        /// these area objects, so text changed in an area class does not change what the same key
        /// returns from the switch further down, and the reverse also holds.
        /// </summary>
        public IFolderLocalization Folder { get { return new FolderLocalizationDe(); } }
        public IButtonLocalization Button { get { return new ButtonLocalizationDe(); } }
        public IAgentButtonLocalization AgentButton { get { return new AgentButtonLocalizationDe(); } }
        /// <summary>
        /// Area names such as Master, Menu and Login also appear as region names in the switch. The
        /// regions are only grouping, so a key like "Register" resolves the same whatever area a
        /// caller has in mind.
        /// </summary>
        public IMasterLocalization Master { get { return new MasterLocalizationDe(); } }
        public IMenuLocalization Menu { get { return new MenuLocalizationDe(); } }
        public ILoginLocalization Login { get { return new LoginLocalizationDe(); } }
        public IAccountLocalization Account { get { return new AccountLocalizationDe(); } }
        public IAgentLocalization Agent { get { return new AgentLocalizationDe(); } }
        public IWidgetLocalization Widget { get { return new WidgetLocalizationDe(); } }
        /// <summary>
        /// Each getter's declared type is the interface, so callers depend only on
        /// IUploadLocalization and the like, and any class implementing that interface can be
        /// returned here.
        /// </summary>
        public IUploadLocalization Upload { get { return new UploadLocalizationDe(); } }
        public ISetupLocalization Setup { get { return new SetupLocalizationDe(); } }
        public IMessageLocalization Message { get { return new MessageLocalizationDe(); } }
        public ILicenseLocalization License { get { return new LicenseLocalizationDe(); } }
        public IExpirationLocalization Expiration { get { return new ExpirationLocalizationDe(); } }
        public IRulesLocalization Rules { get { return new RulesLocalizationDe(); } }
        public ITransferSettingsLocalization TransferSettings { get { return new TransferSettingsLocalizationDe(); } }
        public IRuleDescriptionLocalization RuleDescription { get { return new RuleDescriptionLocalizationDe(); } }
        public IActiveDirectoryLocalization ActiveDirectory { get { return new ActiveDirectoryLocalizationDe(); } }
        public IUpdatesLocalization Updates { get { return new UpdatesLocalizationDe(); } }
        public IQuickStartLocalization QuickStart { get { return new QuickStartLocalizationDe(); } }
        public ITemplateLocalization Template { get { return new TemplateLocalizationDe(); } }
        public ITemplatesLocalization Templates { get { return new TemplatesLocalizationDe(); } }
        public IApplicationUrlLocalization ApplicationUrl { get { return new ApplicationUrlLocalizationDe(); } }
        public IDefaultTemplatesLocalization DefaultTemplates { get { return new DefaultTemplatesLocalizationDe(); } }
        /// <summary>
        /// RetentionPolicy closes the list. Adding an area takes a new property with its interface
        /// type and a matching German class. Because nothing is cached, any work done in that
        /// class's constructor runs again on every read of the property.
        /// </summary>
        public IRetentionPolicyLocalization RetentionPolicy { get { return new RetentionPolicyLocalizationDe(); } }

        #endregion

        /// <summary>
        /// The checks run in a fixed order: null or empty, then the placeholder markers, then the
        /// inner-space passthrough, then the switch. Moving one changes the result for keys that
        /// match more than one rule.
        /// </summary>
        public override string FromKey(object key)
        {
            // Null, and an empty string, return null rather than the missing-resource marker. A
            // string of only spaces is not caught here. It trims to text with no space, so it
            // falls through to the default marker.
            if (key == null || (key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key)))
                return null;

            // Enum values are looked up as type name plus member name. For example, a value WebUi
            // of an enum named AgentType becomes "AgentTypeWebUi". A new enum member therefore
            // needs a case with that prefixed form. Every other key is looked up by its plain
            // ToString().
            var keyString = key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();

            // Any key whose text holds "{" or "[" goes to FromKeyedString and never reaches the
            // switch. This uses the raw ToString(), not the enum-prefixed form, and it runs before
            // the space check.
            if (key.ToString().Contains("{") || key.ToString().Contains("["))
                return FromKeyedString(key.ToString());

            // Text that still holds a space after trimming is treated as ready-made wording and
            // returned unchanged, with its outer spaces kept. Keys in the switch therefore must
            // never contain a space.
            if (key.ToString().Trim().Contains(' '))
                return key.ToString();

            // C# rejects duplicate case labels, so each key must be unique across the whole
            // switch. The regions are only grouping. A key's meaning does not depend on which
            // region it sits in.
            switch (keyString)
            {
                #region Shared
                // Several entries here repeat the wording of the properties above, such as Sender,
                // File and PageNotFound. Changing the text in only one place makes the property
                // and the key lookup disagree.
                case "Username": return "Benutzername";
                // Matching is exact and case-sensitive, because a string switch compares
                // ordinally. "sender" holds no space and no bracket, so it reaches the switch,
                // misses this case and returns "[missing resource: sender]".
                case "Sender": return "Absender";
                case "Recipient": return "Empfänger";
                case "Subject": return "Thema";
                case "User": return "Benutzer";
                // Users gives the same German word as User, just as the two properties do, so a
                // lookup by either key shows "Benutzer" whatever the count.
                case "Users": return "Benutzer";
                case "Contact": return "Kontakt";
                case "Filename": return "Dateiname";
                case "Size": return "Größe";
                case "Actions": return "Aktionen";
                case "Reorder": return "Nachbestellung";
                case "Status": return "Status";
                case "ExpireDate": return "Ablaufdatum";
                case "Received": return "Erhaltene";
                case "File": return "Datei";
                case "Files": return "Dateien";
                // The returned text holds a space. If a caller passes "Datei Übertragungen" back
                // into FromKey, it trims to text with an inner space and comes back unchanged
                // rather than being looked up a second time.
                case "FilesTransfer": return "Datei Übertragungen";
                case "FilesTransfers": return "Dateien übertragen";
                case "Source": return "Quelle";
                case "RemainingDownloads": return "Verbleibende Downloads";
                // ConfirmDeleteMessage has no property counterpart in this class, so this case is
                // its only source here.
                case "ConfirmDeleteMessage": return "Sind Sie sicher, dass Sie das ausgewählte Objekte löschen wollen";
                case "NoItemsSelected": return "Keine Artikel ausgewählt";
                case "Please": return "Bitte";
                case "Description": return "Beschreibung";
                // Domain and DomainRequired are separate keys, and each needs its own case,
                // because the switch matches whole keys and never a prefix.
                case "Domain": return "Domäne";
                #endregion

                #region SMTP
                // These short keys are shared by every caller. A plain "Host" or "Password" key
                // gets this SMTP-oriented wording wherever it is used.
                case "PageTitle": return "SMTP-Einstellungen";
                case "Host": return "SMTP-Server";
                // Port returns the same word as its key, but it still needs a case. Without it the
                // lookup would fall to the default and show "[missing resource: Port]" instead of
                // "Port".
                case "Port": return "Port";
                case "EnableSsl": return "SSL Aktivieren";
                // Any caller asking for "Password" gets this word. The change-password screens
                // further down use their own keys, such as OldPassword and NewPassword, and are
                // worded separately from this case.
                case "Password": return "Kennwort";
                // The key has no space, while the returned sentence has several. Only the key is
                // tested for spaces before the switch. The text a case returns can hold anything.
                case "BottomNoteAboutEmailConfirmation": return "Bei korrekter Konfiguration wird eine Bestätigungs E-Mail an Ihre Adresse gesendet.";
                #endregion

                #region Buttons
                case "Send": return "Senden";
                // Cancel and ModalButtonTypeCancel return the same word. The plain string reaches
                // this case, while an enum value Cancel of a type named ModalButtonType looks up
                // the prefixed key, so one case cannot serve both.
                case "Cancel": return "Abbrechen";
                case "Finish": return "Beenden";
                case "Next": return "Weiter";
                // Purge in the purged-items group returns the same word as Delete. Rewording that
                // is meant for both must be made in both cases.
                case "Delete": return "Löschen";
                case "Enable": return "Aktivieren";
                case "Disable": return "Deaktivieren";
                case "ResendActivation": return "Aktivierungs E-Mail erneut senden";
                case "Create": return "Erstellen";
                case "Invite": return "Einladen";
                case "ResendInvitation": return "Einladung erneut versenden";
                case "License": return "Lizenz";
                // Unlicense and License are separate keys. The switch never derives one caption
                // from another, so each button label is written out in full.
                case "Unlicense": return "Lizenz aufheben";
                case "Add": return "Hinzufügen";
                case "Remove": return "Entfernen";
                // LoginPageTitle further down returns the same text. The two keys are kept apart,
                // so a page title and a button can be reworded separately.
                case "Login": return "Login";
                // ExpirationTab further down returns the same word as this key, and each is
                // matched on its own.
                case "Expiration": return "Ablauf";
                case "Edit": return "Bearbeiten";
                // NextStep and Next are different keys with different wording. Only the exact key
                // decides which text appears.
                case "NextStep": return "Nächster Schritt";
                case "PreviousStep": return "Vorheriger Schritt";
                case "Save": return "Speichern";
                case "Update": return "Aktualisieren";
                case "Connect": return "Verbinden";
                // AgentStateDisconnecting further down returns the same word, but it is reached
                // only through the AgentState enum form.
                case "Disconnect": return "Trennen";
                case "Reconnect": return "Neu verbinden";
                #endregion

                #region Master
                case "Register": return "Registrieren";
                case "InviteNewContact": return "Neuen Kontakt einladen";
                case "ViewPendingInvitations": return "Ausstehende Einladungen ansehen";
                case "ManageContacts": return "Kontakte verwalten";
                // Settings and SettingsSection give the same word. Each key still needs its own
                // case.
                case "Settings": return "Einstellungen";
                #endregion

                #region Menu
                // This gives the same text as "Settings". The keys stay separate so that either
                // one can be reworded alone.
                case "SettingsSection": return "Einstellungen";
                // The key is "Smtp", with that exact mix of cases, so "SMTP" as a key would miss.
                // The case is unrelated to the nested Smtp property above, which returns an area
                // object, not this caption.
                case "Smtp": return "SMTP";
                // The returned text holds a space. Callers that pass it back into FromKey receive
                // it unchanged.
                case "ActiveDirectory": return "Active Directory";
                case "Updates": return "Updates";
                case "Licenses": return "Lizenzen";
                case "Widgets": return "Widgets";
                case "EmailTemplates": return "E-Mail-Vorlagen";
                case "EmailImageReplacement": return "Bilder in E-Mail ersetzen";
                case "ExchangeAgentsSection": return "Exchange-Agenten";
                // ManageAgents returns a phrase containing "Agents". The single key "Agents" in
                // the agent-manager region gives just that word.
                case "ManageAgents": return "Agents verwalten";
                case "ManageRules": return "Regeln verwalten";
                case "MyAccountSection": return "Mein Konto";
                case "MyInformation": return "Meine Informationen";
                case "ChangePassword": return "Kennwort ändern";
                case "Logout": return "Abmelden";
                // Inbox through Deleted share their wording with the UiBox entries further down.
                // An enum value Inbox of type UiBox looks up "UiBoxInbox" and never this case, so
                // both sets are needed.
                case "Inbox": return "Posteingang";
                case "Outbox": return "Postausgang";
                case "Drafts": return "Entwürfe";
                case "Deleted": return "Gelöschte";
                // The text ends with a colon, so it reads as a lead-in to a list of file names
                // that the caller shows after it.
                case "UnableToDeleteFiles": return "Folgenden Dateien können nicht gelöscht werden:";
                case "Download": return "Download";
                // Confirmation texts like this one have spaces in their wording but not in their
                // keys, so the key still reaches the switch.
                case "ConfirmRestore": return "Sind Sie sicher, dass Sie die ausgewählte Elemente wiederherstellen wollen?";
                // "\\n" is a backslash followed by n, not a line break. It stays as two characters
                // for whatever displays the text to interpret. This differs from the real "\r\n"
                // breaks used in the plain-text mail bodies.
                case "ConfirmPhysicallyRemove": return "Sind Sie sicher, dass Sie die ausgewählten Elemente endgültig löschen wollen? \\nEs gibt keine Möglichkeit, dieser wieder herzustellen";
                case "ConfirmDeleteDraft": return "Sind Sie sicher, dass Sie diesen Entwurf löschen wollen?";
                // DateSent is a column-style caption. Its key is matched exactly, like every other
                // case.
                case "DateSent": return "Gesendet-Datum";
                #endregion


                #region Agents
                // The AgentType prefix comes from the enum type name added in the lookup. These
                // three only match enum values, or a string that already carries the prefix.
                case "AgentTypeWebUi": return "Portal";
                // Only the enum type's short Name is used as the prefix, not its namespace, so two
                // enums named AgentType in different namespaces share these cases. A value with no
                // named member, such as one cast from 99, looks up "AgentType99" and gives
                // "[missing resource: 99]".
                case "AgentTypeWidget": return "Netz";
                // A combined flags value of any enum has a ToString such as "A, B". That holds a
                // space, so the space check returns "A, B" unchanged before any prefixed case is
                // tried.
                case "AgentTypeExchangeAgent": return "E-Mail";
                #endregion

                #region Expiration Status
                // ExpirationStatus values arrive with their type name added in front. A plain
                // string "NotExpired" does not match here and gives "[missing resource:
                // NotExpired]".
                case "ExpirationStatusNotExpired": return "Aktiv";
                case "ExpirationStatusExpired": return "Abgelaufen";
                case "ExpirationStatusExpiresSoon": return "Läuft bald ab";
                case "ExpirationStatusPartiallyExpired": return "Teilweise abgelaufen";
                #endregion

                #region Login
                // LogonLink returns "Anmelden", and Logout returns "Abmelden". The two keys sit in
                // different regions, but the region has no effect on the lookup.
                case "LogonLink": return "Anmelden";
                #endregion

                #region Registration
                case "AlreadyCreatedMessageTitle": return "Konto bereits erstellt";
                case "CreatedMessageTitle": return "Account erstellt";
                // Because this text holds spaces, FromKey(FromKey("CreatedMessage")) returns the
                // same sentence: the second call takes the space passthrough and never reaches the
                // switch.
                case "CreatedMessage": return "Ihr Konto wurde erstellt. Eine Aktivierungs-Link wurde an Ihre E-Mail Adresse gesendet. Bitte überprüfen Sie Ihre Mailbox und folgen Sie den Anweisungen zur Aktivierung.";
                case "NotActivatedMessageTitle": return "Konto noch nicht aktiv";
                case "NotActivatedMessage": return "Sie wurden registriert, aber Ihr Konto wurde noch nicht aktiviert. Bitte überprüfen Sie Ihren Posteingang und klicken Sie auf den Aktivierungs-Link";
                case "ResendActivationLink": return "Aktivierungslink senden";
                case "ActivatedMessageTitle": return "Konto aktiviert";
                case "ActivatedMessage": return "Ihr Konto ist nun aktiv.";
                case "AlreadyActivatedMessageTitle": return "Bereits aktiviert";
                case "AlreadyActivatedMessage": return "Ihr Konto ist bereits aktiv.";
                case "CannotActivateMessageTitle": return "Kann nicht aktivieren";
                #endregion

                #region Change password
                // ChangePasswordPageTitle and the menu key ChangePassword return the same text.
                // They are separate keys, so either can be reworded alone.
                case "ChangePasswordPageTitle": return "Kennwort ändern";
                case "ManagedByActiveDirectory": return "Ihr Konto wird über das Active Directory verwaltet";
                case "OldPassword": return "Altes Passwort";
                case "NewPassword": return "Neues Password";
                case "ConfirmPassword": return "Passwort bestätigen";
                // The password validation messages each have their own key. A caller has to ask
                // for the exact key of the check that failed.
                case "PasswordRequired": return "Passwort erforderlich";
                case "PasswordTooShort": return "Passwort ist zu kurz";
                case "PasswordConfirmationRequired": return "Passwort Bestätigung erforderlich";
                case "PasswordMismatch": return "Passwort stimmt nicht überein";
                case "OldPasswordRequired": return "Altes Passwort erforderlich";
                case "PasswordChangedMessageTitle": return "Passwort geändert";
                case "PasswordChangedMessage": return "Ihr Passwort wurde geändert";
                #endregion

                #region Contact Listing
                // This page title matches the wording of ManageContacts in the master group, but
                // the lookup treats the two keys as unrelated.
                case "ContactListingPageTitle": return "Kontakte verwalten";
                case "Name": return "Name";
                // Company here and CompanyName further down both return "Firma", and each key is
                // matched separately.
                case "Company": return "Firma";
                case "EmailAddress": return "E-Mail Adresse";
                // Resolves through the lookup again, so this key always follows the wording of
                // "EmailAddress".
                case "DefaultEmailAddress": return FromKey("EmailAddress");
                #endregion

                #region Conflict
                case "ConflictTitle": return "Konflikt";
                case "CauseOfConflict": return "Ursache des Konflikts";
                #endregion

                #region Create, Invite & Account
                case "CreatePageTitle": return "Konto erstellen";
                case "InviteContantPageTitle": return "Kontakt einladen";
                case "InviteUserPageTitle": return "Benutzer einladen";
                // FirstName and Surname have matching TooLong and Required keys elsewhere in the
                // switch. Every variant is a separate case rather than a suffix added to a base
                // key.
                case "FirstName": return "Vorname";
                case "Surname": return "Nachname";
                case "CompanyName": return "Firma";
                // UserName here and Username at the top of the switch differ only in the capital
                // N. Because matching is case-sensitive, each spelling needs its own case, and
                // both return the same word.
                case "UserName": return "Benutzername";
                case "CustomMessage": return "Nachricht an Benutzer";
                case "FirstNameTooLong": return "Vorname ist zu lang";
                case "SurnameTooLong": return "Nachname ist zu lang";
                case "EmailAddressRequired": return "E-Mail Adresse ist erforderlich";
                case "EmailAddressInvalid": return "Ungültige E-Mail Adresse";
                case "EmailAddressTooLong": return "E-Mail-Adresse ist zu lang";
                // SuggestedUsername follows the same exact-spelling rule. "SuggestedUserName"
                // would miss this case and give the marker.
                case "SuggestedUsername": return "Empfohlene Benutzernamen";
                case "UserNameTooLong": return "Benutzername ist zu lang";
                case "CompanyTooLong": return "Unternehmen ist zu lang";
                case "SubjectRequired": return "Betreff erforderlich";
                // The text ends with a question mark, and the key holds no space, so the key still
                // reaches the switch.
                case "WhatRolesForUser": return "Welche Rolle soll die Person bekommen?";
                case "InvitationsTipTitle": return "Tipp: Einladungen";
                case "Answer": return "Beantworten";
                // These two SecurityQuestion keys sit apart from the longer SecurityQuestion list
                // further down. Placement has no effect, but each name must stay unique across
                // both groups.
                case "SecurityQuestionPetName": return "Name des Haustieres";
                case "SecurityQuestionPrivatePlanetName": return "Privater Planet";
                case "Question": return "Frage";
                case "PendingContactInvitationsTitle": return "Wartende Kontakt Einladungen";
                // Contact and user invitations have separate title keys, so each pending list can
                // show its own heading.
                case "PendingUserInvitationsTitle": return "Wartende Benutzer Einladungen";
                #endregion

                #region Resend Activation
                // The resend-activation texts are full sentences. Passed back into FromKey, they
                // would come back unchanged because of their spaces.
                case "ResendActivationTitle": return "Aktivierungsmail erneut senden";
                case "ActivationLinkSentToYou": return "Ein Aktivierungs-Link wurde zu Ihrer E-Mail Adresse gesendet";
                case "ActivationCheckEmail": return "Bitte überprüfen Sie Ihre Mailbox für den Aktivierungs E-Mail und folgen Sie den Anweisungen zur Aktivierung";
                #endregion

                #region User Management
                case "ManageUsersTitle": return "Benutzer verwalten";
                case "ManageActiveUsers": return "Aktive Benutzer";
                // ManageActiveUsers, ManageUnlicensedUsers and ManageDisabledUsers each have a
                // matching description key further down this group.
                case "ManageUnlicensedUsers": return "Unlizenzierte Benutzer";
                case "ManageDisabledUsers": return "Deaktivierte Benutzer";
                case "DisabledUserDescription": return "Benutzer können sich nicht anmelden";
                case "UnlicensedUserDescription": return "Benutzer kann sich anmelden und hat Zugriff auf alte Dateien, kann aber keine neuen Nachrichten senden/empfangen";
                case "LicensedUserDescription": return "Benutzer erhält Lizenz und kann senden/empfangen";
                case "UnlimitedUserLicenses": return "Sie haben unbegrenzten User-Lizenzen";
                // Administrator here and UserTypeAdministrator further down return the same word.
                // The prefixed one is reached through the UserType enum form.
                case "Administrator": return "Administrator";
                case "ComplianceOfficer": return "Compliance Officer";
                #endregion

                #region Setup
                case "UsernameOrEmail": return "Benutzername oder E-Mail Adresse";
                case "AccountDetailsTitle": return "Geben Sie Ihre Kontodaten ein";
                // The text ends with a colon, so the fields the caller shows next read as its
                // continuation.
                case "AccountDetails": return "Um die Installation abzuschließen, geben Sie bitte alle Ihre Benutzerdaten ein:";
                case "LeaveBlankToKeepOldAnswer": return "(Leer lassen, um alte Antwort zu halten)";
                case "ApplicationSetupTitle": return "Applikations Installation";
                case "SetupCompleteTitle": return "Die Anwendung ist nun eingerichtet";
                case "IfUsingActiveDirectory": return "Wenn Sie Active Directory verwenden, sollten Sie jetzt";
                case "ConfigureActiveDirectoryLink": return "die Active Directory-Einstellungen konfigurieren";
                // The welcome title is a fixed literal. No placeholder in it is filled in by this
                // method.
                case "SetupInProgressTitle": return "Willkommen bei MFT";
                case "SetupInProgressRequirements": return "Um die Installation abzuschließen, müssen Sie Folgendes tun:";
                case "SetupSmtp": return "Setup SMTP";
                // SetupAdminAccount and SetupSmtp name the two setup steps. ConfigureRequired
                // further down refers to both in one sentence.
                case "SetupAdminAccount": return "Richten Sie Ihre Administrator-Konto ein";
                #endregion

                #region Apellation
                // The returned text holds a space. If a caller passes it back into FromKey, it
                // comes out unchanged rather than being looked up again.
                case "ApplicationVersion": return "Application Version";
                #endregion

                #region Address
                // Returns an empty string rather than the missing-resource marker, so the caption
                // shows as blank instead of as an error text.
                case "Address":return ""; 
                #endregion

                #region Agents
                // UnlimitedLicenses is a plain key. UnlimitedUserLicenses and
                // UnlimitedWidgetLicenses in other regions are separate keys with their own
                // wording.
                case "UnlimitedLicenses": return "Sie haben unbegrenzten Agent-Lizenzen";
                case "RegisteredAgents": return "Registrierte Agents";
                case "KnownAgents": return "Bekannte Agents";
                #endregion

                #region File availability
                // FileNotAvailableYet and FileExpired each come with a matching Title key, so a
                // page gets its heading and body through two lookups.
                case "FileNotAvailableYetTitle": return "Datei nicht verfügbar";
                case "FileNotAvailableYet": return "Die Datei auf die Sie zugreifen möchten, ist noch nicht verfügbar. Bitte versuchen Sie es später erneut.";
                case "FileExpiredTitle": return "Datei abgelaufen";
                case "FileExpired": return "Die Datei, die Sie suchen, ist nicht mehr verfügbar.";
                #endregion

                #region License information
                // The title ends with a colon, and the license lines after it are looked up by
                // their own keys.
                case "AvailableLicensesTitle": return "Sie sind wie folgt lizenziert:";
                // License captions come as singular and plural keys. This class has no helper like
                // File_s for them, so the caller picks the key from the count.
                case "ExchangeAgentLicense": return "Exchage Agent";
                case "ExchangeAgentLicenses": return "Exchange Agents";
                case "WidgetLicense": return "Widget";
                case "WidgetLicenses": return "Widgets";
                // UserLicense and UserLicenses both return "Benutzer", the same word for one and
                // many, like the User and Users properties.
                case "UserLicense": return "Benutzer";
                case "UserLicenses": return "Benutzer";
                case "AlreadyInstalled": return "Lizenz bereits installiert";
                case "AddNew": return "Lizenz hinzufügen";
                case "ConfirmRemoval": return "Sind Sie sicher, dass Sie diese Lizenz entfernen möchten?";
                // Key and Type are short generic keys. Any caller asking for "Type" gets this
                // caption, whatever screen it is on.
                case "Key": return "Schlüssel";
                case "Type": return "Typ";
                // The empty string means no error text is shown for this license result, unlike
                // the other license cases.
                case "NoError": return "";
                // InvalidLicense, WrongApplication, WrongApplicationVersion and ExpiredLicense
                // give one text per license check result, alongside NoError just above.
                case "InvalidLicense": return "Ungültige Lizenz";
                case "WrongApplication": return "Lizenz ist nicht mit dieser Anwendung kompatibel";
                case "WrongApplicationVersion": return "Lizenz ist nicht mit dieser Version kompatibel";
                case "ExpiredLicense": return "Lizenz ist abgelaufen"; 
                #endregion

                #region Forgot Password
                // The forgot-password title ends with a question mark. Only the key is tested for
                // characters before the switch.
                case "ForgotPasswordPageTitle": return "Passwort vergessen?";
                case "ForgotPasswordDetails": return "Wenn Sie Probleme bei der Anmeldung haben, können Sie Ihr Kennwort zurückzusetzen. Sie erhalten eine E-Mail mit Anweisungen zum zurücksetzen des Passworts.";
                case "CompanyRequired": return "Firma muss angegeben werden,";
                case "UsernameRequired": return "Benutzername muss angegeben werden";
                case "UsernameInvalid": return "Benutzername ist ungültig";
                case "UsernameOrEmailInvalid": return "Ungültiger Benutzername oder E-Mail-Adresse";
                // The text begins with a guillemet and has no space. Sent back into FromKey, it
                // would therefore reach the switch, miss and give "[missing resource: «Login]".
                case "BackToLoginPage": return "«Login";
                #endregion

                #region Login
                case "LoginPageTitle": return "Login";
                // The text is one lower-case word, so it reads as a link placed next to other text
                // rather than a stand-alone caption.
                case "ChangeCompany": return "ändern";
                case "LoginToYourAccount": return "Anmeldung zu Ihrem Benutzerkonto";
                case "ForgotPasswordLink": return "Ich habe mein Passwort vergessen";
                #endregion

                #region Password Reset
                // PasswordResetPageTitle and TemplateTypePasswordReset return the same text
                // through different keys.
                case "PasswordResetPageTitle": return "Password Reset";
                case "PasswordResetLinkSentToYou": return "Ein Passwort-Reset-Link wurde zu Ihrer E-Mail Adresse gesendet.";
                case "SecurityQuestionPageTitle": return "Sicherheitsfrage";
                case "SecurityQuestionPageDescription": return "Um Ihr Passwort zurückzusetzen, beantworten Sie bitte die Sicherheitsfrage unten:";
                case "EnterNewPasswordMessage": return "Bitte benutzen Sie dieses Formular, um Ihr Kennwort zu ändern";
                // Login errors each have their own key. A caller reporting a failed sign-in must
                // map its result to the matching key itself.
                case "InvalidUsernameOrPassword": return "Falsches Passwort oder Benutzername";
                case "AccountIsDisabled": return "Dieses Konto ist deaktiviert";
                case "YouMustActivateFirst": return "Bitte aktivieren Sie zunächst Ihr Konto mit dem Aktivierungs-Link in Ihrer E-Mail.";
                case "AccountIsDisabledContactAdmin": return "Ihr Konto wurde deaktiviert. Bitte wenden Sie sich an den Systemadministrator.";
                case "UsernameDoesntExist": return "Der Benutzer, den Sie angegeben existiert nicht";
                case "CannotResetPasswordForThirdPartyLogin": return "Wir können das Kennwort nicht zurücksetzen, weil Ihr Passwort von einem Dritten verwaltet wird";
                case "AccountNotEnabled": return "Dieses Konto ist nicht aktiviert";
                case "WrongAnswer": return "Ihre Antwort ist falsch";
                case "ResetExpiredTitle": return "Zurücksetzen abgelaufen";
                // The long reset message holds spaces, so it passes through FromKey unchanged if a
                // caller feeds it back in.
                case "ResetExpiredMessage": return "Dieser Reset Passwort Link ist abgelaufen. Um einen neuen zu bekommen, gehen Sie bitte zur Login-Seite, klicken Sie auf Kennwort vergessen, und folgen Sie den Anweisungen.";
                case "ToResetFirstActivate": return "Um Ihr Passwort zurückzusetzen, müssen Sie zuerst Ihr Konto aktivieren. Bitte überprüfen Sie Ihre E-Mail für den Aktivierungs-Link.";
                #endregion

                #region Download Terms
                case "ContinueToPortal": return "Weiter zum Portal.";
                // Several entries in this group, such as "jeder", "mehr" and "pro Empfänger",
                // start in lower case and are not full sentences. Their wording has to fit
                // whatever text they are joined with.
                case "FilesInTransferHave": return "Die Dateien in diesem Transfer haben";
                case "FileInTransferHas": return "Die Datei in dieser Übertragung hat";
                // Each and Anyone both return "jeder", and each key is matched on its own.
                case "Each": return "jeder";
                case "PerRecipient": return "pro Empfänger";
                case "OneFileCannotBeDownloaded": return "Eine Datei kann nicht heruntergeladen werden";
                case "Anymore": return "mehr";
                case "ByOneRecipient": return "von einem Empfänger";
                case "NoFileCanBeDownloaded": return "Es kann keine Datei mehr heruntergeladen werden";
                case "FileCannotBeDownloaded": return "Die Datei kann nicht mehr heruntergeladen werden";
                // Estimated is a one-word lower-case fragment. AvailableDownloadsPerRecipient
                // further down carries the same word in parentheses inside its own text.
                case "Estimated": return "geschätzt";
                #endregion

                #region Expiration
                // Day and Days, Hour and Hours, Minute and Minutes are singular and plural keys.
                // Unlike File_s, nothing in this class chooses between them, so the caller picks
                // the key from the count.
                case "Day": return "Tag";
                case "Days": return "Tage";
                case "Hour": return "Stunde";
                case "Hours": return "Stunden";
                case "Minute": return "Minute";
                case "Minutes": return "Minuten";
                // OneFileAlreadyExpired and AllFilesExpired cover the partial and full cases with
                // separate keys.
                case "OneFileAlreadyExpired": return "Eine Datei ist bereits abgelaufen";
                case "AllFilesExpired": return "Alle Dateien in diesem Transfer sind abgelaufen";
                case "DownloadsPerRecipient": return "Downloads pro Empfänger";
                case "AvailableDownloads": return "Verfügbare Downloads";
                case "AvailableDownloadsPerRecipient": return "Verfügbare Downloads pro Empfänger (geschätzt)";
                // ChangeExpirationDateTo is matched as spelled. Its text holds a space, so it
                // passes through unchanged if sent back in.
                case "ChangeExpirationDateTo": return "Ändern Ablaufdatum";
                case "RemainingTime": return "Verbleibende Zeit";
                // Expired here and ExpirationStatusExpired above return the same word. One serves
                // a plain string, the other an enum value.
                case "Expired": return "Abgelaufen";
                // Enum key with its type prefix, for example ExpireDateOptionsEnum with member
                // ExpireDateOn. The dots in the text mark where surrounding input is placed.
                case "ExpireDateOptionsEnumExpireDateOn": return "... Läuft ab am ...";
                case "ExpireDateOptionsEnumExpireDateIn": return "... Läuft ab in ...";
                case "ExpireDateOptionsEnumExpireDateExtendBy": return "... Verlängert von ...";
                #endregion

                #region Expitration Settings
                // ExpirationTab gives the same word as the button key Expiration.
                case "ExpirationTab": return "Ablauf";
                case "UnitDownloads": return "Downloads";
                // UnitDays, Days and TimeUnitDays all return "Tage", and each key is matched on
                // its own.
                case "UnitDays": return "Tage";
                case "SendDownloadNotification": return "Sende Download Benachrichtigung an Absender";
                // SendUploadNotification ends with a colon, while SendDownloadNotification is a
                // full caption. Each is a separate key.
                case "SendUploadNotification": return "Sende Benachrichtigung an Absender:";
                #endregion

                #region Rule Description
                case "RuleAffects": return "Regel betroffen";
                case "Condition": return "Bedingung";
                // Exception and Condition are short plain keys, so any caller asking for either
                // word gets these rule captions.
                case "Exception": return "Ausnahme";
                case "DeleteConfirmation": return "Sind Sie sicher, dass Sie diese Regel löschen wollen?";
                // DownloadAuthenticationMode enum values. The type prefix makes them distinct from
                // any plain key with the same member name.
                case "DownloadAuthenticationModeStandardAuthentication": return "Standardauthentifizierung";
                case "DownloadAuthenticationModeAdvancedAuthentication": return "Erweiterte Authentifizierung";
                #endregion

                #region Enums
                // These four labels are bare type names. An enum value never produces them, since
                // the lookup always adds a member name, so they match only a plain string key such
                // as "AttachmentType".
                case "AttachmentType": return "Dateianhang Typ";
                case "DownloadNotificationMode": return "Laden Benachrichtigungsmodus";
                case "FailNotificationOption": return "Wenn Upload fehlschlägt";
                case "SuccessNotificationOption": return "Wenn Upload erfolgreich";
                // ConditionType values are looked up in the type-plus-member form, for example
                // "ConditionTypePriority" for a Priority member of an enum named ConditionType.
                case "ConditionTypePriority": return "Priorität";
                case "ConditionTypeSensitivity": return "Sensitivität";
                case "ConditionTypeAttachmentSize": return "Dateianhang Größe";
                case "ConditionTypeAttachmentCount": return "Anzahl der Dateianhänge";
                // SumAttachmentSizes has no prefix and sits among enum entries, but it is matched
                // like any plain key.
                case "SumAttachmentSizes": return "Größen aller Dateianhänge summieren";
                #endregion

                #region Rules Configuration
                case "TriggerOnMetConditions": return "Regel auslösen, wenn folgende Bedingungen erfüllt sind";
                case "NoConditions": return "Keine Bedingungen";
                // MatchAnyCondition and MatchAllConditions mirror MatchAnyException and
                // MatchAllExceptions further down. Each of the four is its own case.
                case "MatchAnyCondition": return "Entspricht einer der Bedingungen";
                case "MatchAllConditions": return "Entspricht allen Bedingungen";
                case "RuleAppliesTo": return "Regel gilt für";
                case "OnlyFollowingMessages": return "Nur eine der folgenden Meldungen";
                case "AllMessages": return "Alle Meldungen";
                case "DontTriggerOnMetExceptions": return "Regel nicht auslösen, wenn folgenden Ausnahmen erfüllt sind";
                case "NoExceptions": return "Keine Ausnahmen";
                case "MatchAnyException": return "Entspricht einer der Ausnahmen";
                case "MatchAllExceptions": return "Entspricht allen Ausnahmen";
                // The key is matched exactly as spelled, so a caller must pass "MorePriotiry" to
                // reach this case.
                case "MorePriotiry": return "Priorität höher";
                case "LessPriority": return "Priorität niedriger";
                case "AddRule": return "Regel hinzufügen"; 
                #endregion

                #region Rules
                case "AllUsers": return "Alle Benutzer";
                case "SelectedUsers": return "Ausgewählte Benutzer";
                // WizardStep values follow the type-plus-member form. A member added to that enum
                // without a case here shows "[missing resource: MemberName]".
                case "WizardStepInvalid": return "Ungültig";
                case "WizardStepGeneral": return "Generell";
                case "WizardStepUser": return "Benutzer";
                case "WizardStepDirection": return "Richtung";
                case "WizardStepCondition": return "Bedingung";
                case "WizardStepException": return "Ausnahme";
                case "WizardStepAction": return "Aktion";
                // WizardStepInvalidHigh is a further WizardStep-prefixed entry with its own text,
                // separate from WizardStepInvalid.
                case "WizardStepInvalidHigh": return "Ungültiger Wert"; 
                #endregion

                #region Rule Builder
                case "IsEnabled": return "Ist aktiviert";
                case "AppliesTo": return "Diese Regel gilt für";
                case "AndChecks": return "und überprüft";
                // RuleDirection entries are lower-case word fragments rather than captions, so
                // their wording has to agree with the surrounding words they are placed between.
                case "RuleDirectionInternallySent": return "intern verschickten";
                case "RuleDirectionInternallyReceived": return "intern empfangen";
                case "RuleDirectionExternallySent": return "extern gesendeten";
                case "RuleDirectionExternallyReceived": return "extern empfangenen";
                case "RuleDirectionAllInternal": return "intern";
                case "RuleDirectionAllExternal": return "extern";
                case "RuleDirectionAllSent": return "geschickt";
                case "RuleDirectionAllReceived": return "empfangen";
                // RuleDirectionAll is distinct from RuleDirectionAllInternal and the rest. Prefix
                // matching never happens, so each full name needs a case.
                case "RuleDirectionAll": return "alle";
                case "Messages": return "Nachrichten";
                // And, When and Or are plain short keys. Any caller asking for these words gets
                // the lower-case or capitalised form written here.
                case "And": return "und";
                case "When": return "Wenn";
                case "Or": return "oder";
                case "ExceptIf": return "Außer wenn";
                case "ThenItReplaces": return "Dann ersetzt es";
                // RuleAttachmentType values use the type-plus-member form and return lower-case
                // fragments.
                case "RuleAttachmentTypeAllAttachments": return "alle Anhänge";
                case "RuleAttachmentTypeInlineAttachmentsOnly": return "eingebettete Anhänge";
                case "RuleAttachmentTypeStandardAttachmentsOnly": return "Standard-Anhänge";
                case "WithLinksSoThat": return "mit Links, so dass";
                case "Anyone": return "jeder";
                case "AuthenticatedRecipients": return "authentifizierten Empfängern";
                case "CanDownloadThemUpTo": return "sie herunterladen können bis zu";
                // TimesOverTheNext ends mid-phrase, so the text placed after it must complete the
                // sentence.
                case "TimesOverTheNext": return "Male über die nächste";
                case "WithNoNotifications": return "ohne Benachrichtigung";
                case "WithSenderNotificationsFor": return "mit dem Absender den Empfang von Benachrichtigungen";
                // The empty string lets a sentence fragment built from rule parts leave this
                // member out without showing a marker.
                case "DownloadNoticeNone": return "";
                // DownloadNotice members other than None return real words, while None returns an
                // empty string.
                case "DownloadNoticeFirstDownload": return "ersten Download";
                case "DownloadNoticeEveryDownload": return "jeder Download";
                // UploadFailure and UploadSuccess are plain keys. UploadFailureNotification and
                // UploadSuccessNotification further down are separate entries.
                case "UploadFailure": return "Upload gescheitert";
                case "UploadSuccess": return "Upload erfolgreich";
                case "EditableField": return "Editierbares Feld";
                // Returns an empty caption for this enum member rather than the missing-resource
                // marker.
                case "NonEditableFiled": return "";
                // YesNoByte enum values. The plain words "Yes" and "No" are not keys here.
                case "YesNoByteYes": return "Ja";
                // A YesNoByte value that is neither named member, for example one cast from 2,
                // looks up "YesNoByte2" and shows "[missing resource: 2]".
                case "YesNoByteNo": return "Nein";
                case "UploadSuccessNotification": return "Benachrichtigung bei erfolgreichem hochladen";
                case "UploadFailureNotification": return "Benachrichtigung bei fehlerhaftem hochladen";
                case "HostDomain": return "Host Domäne(n)";
                // The text holds quote marks and an asterisk. Only the key is tested for "{" and
                // "[", so characters in the returned text affect nothing here.
                case "HostDomainRequired": return "Host Domänen erforderlich ist. Wenn Sie alle Domänen zulassen wollen '*'";
                case "HostDomainTooLong": return "Host Domäne zu lange";
                case "Availability": return "Verfügbarkeit";
                // The text holds parentheses, which, unlike "{" and "[", are not tested for even
                // in keys.
                case "ExpireAfter": return "Verfallen nach (Tagen)";
                case "ExpirationRequired": return "Ablaufdatum erforderlich";
                case "InvalidExpiration": return "Ungültiges Ablaufdatum";
                // MaxDownloads and MaxDownloadsPerRecipient in the general group return the same
                // text through separate keys.
                case "MaxDownloads": return "Max. Downloads pro Empfänger";
                case "InvalidMaxDownloads": return "Ungültige max. Downloads";
                case "MaxLimitRequired": return "Max. Grenze erforderlich";
                case "SendDownloadNotice": return "Download Benachrichtigung senden";
                case "AuthenticationMode": return "Authentifizierungsmodus für den Download";
                #endregion

                #region Validation
                case "RecipientRequired": return "Empfänger erforderlich";
                // The text starts in lower case and begins with "ist", so it reads as words placed
                // after an address the caller shows first.
                case "IsInvalidRecipientAddress": return "ist ein ungültiger Empfängeradresse";
                #endregion

                #region Smtp Test
                // This text is returned as a complete sentence. It carries no placeholder for the
                // server name.
                case "NotCorrectlyConfigured": return "Der Server ist nicht richtig konfiguriert";
                #endregion

                #region ActiveDirectory
                // SyncRunning and SyncNotRunning are two keys for the two states, not one key with
                // a changing value.
                case "SyncRunning": return "Active Directory-Synchronisierung läuft.";
                case "SyncNotRunning": return "Active Directory-Synchronisierung wird nicht ausgeführt.";
                case "AutomaticallyLicenseAdUsers": return "MFT Benutzergruppe aus dem Active Directory automatisch lizenzieren";
                case "EnableSynchronization": return "Aktivieren der Synchronisierung";
                // ServerAddress is a separate key from Address, which returns an empty string.
                case "ServerAddress": return "Server-Adresse"; 
                #endregion

                #region Image Replacement
                case "ImageReplaceInEmailPageTitle": return "Bild in E-Mail ersetzten";
                case "ImageReplaceDescription": return "Wenn eingebettete Bilder in E-Mails extrahiert werden, werden sie durch das folgende Bild ersetzt:";
                case "ImageReplaceDescriptionSecondary": return "Wenn Sie das Bild nicht sehen können, dann ist die URL für die Vorschau oben ungültig, und sollten Sie eine korrekte URL für das Bild angeben.";
                // The image-replacement texts are full sentences, and each page element looks up
                // its own key.
                case "ImageUrlLabel": return "Aktualisieren Sie die URL für das Bild"; 
                #endregion

                #region SMTP setup
                case "ConfigureSmtpSettings": return "Um die Installation abzuschließen konfigurieren Sie bitte die SMTP-Einstellungen:";
                case "ConfigureSmtpTitle": return "Konfigurieren Sie Ihre SMTP-Einstellungen";
                // TestEmail and TestEmailDetails come as a caption and its explanation, looked up
                // separately.
                case "TestEmail": return "Test E-Mail";
                case "TestEmailDetails": return "Senden Sie eine Test E-Mail um die Einstellungen zu überprüfen";
                case "SenderRequired": return "Absender erforderlich";
                #endregion

                #region UX
                // From and To return the same words as Sender and Recipient, and each of the four
                // keys is matched on its own.
                case "From": return "Absender";
                case "To": return "Empfänger";
                #endregion

                #region Updates
                case "NewAvailableVersion": return "Neue Version verfügbar";
                case "NewAvailableVersions": return "Neue Versionen verfügbar";
                // The text is a fixed product name rather than German wording. It holds spaces, so
                // it passes through unchanged if sent back into FromKey.
                case "AppName": return "Policy Patrol Managed File Transfer";
                case "AppUpToDate": return "Ihre Anwendung ist aktuell."; 
                #endregion

                #region Quick Start
                case "Welcome": return "Willkommen";
                case "Intro": return "Diese Kurzanleitung macht Sie vertraut mit einigen der MFT-Funktionen. Sie können jederzeit von Ihren MFT-Einstellungen darauf zugreifen.";
                case "NewTransfer": return "Neue Übertragung";
                case "NewTransferDetails": return "Klicken Sie auf Transfer um jederzeit eine neue Datei Übertragung zu starten.";
                case "InviteUsers": return "Benutzer einladen";
                // Quick-start entries come as a title key and a Details key for each step.
                case "InviteUsersDetails": return "Klicken Sie auf neuen Benutzer einladen, um einen neue Benutzer einzuladen";
                #endregion

                #region Templates
                // StepTwo returns a question. Other numbered steps would need their own keys in
                // the same form.
                case "StepTwo": return "An wen wollen Sie die Dateien senden?";
                case "AddMessage": return "Fügen Sie eine Nachricht ein";
                case "Optional": return "optional";
                case "AdjustTransferSettings": return "Einstellungen zu Dateiübertragungen anpassen";
                case "Notification": return "Benachrichtigung";
                case "HtmlBody": return "HTML Body";
                // These MergeField entries are captions shown for merge fields. The German wording
                // here is not used inside the template bodies further down.
                case "MergeFieldToName": return "An Name";
                case "MergeFieldToNameGeneric": return "An allgemeinen Namen";
                case "MergeFieldDownloadedByName": return "Heruntergeladen von";
                case "MergeFieldFromName": return "Von Name";
                case "MergeFieldInitialSenderName": return "Initialer Absendername";
                case "MergeFieldDateAndTime": return "Datum und Uhrzeit";
                case "MergeFieldFileName": return "Dateiname";
                case "MergeFieldFileList": return "Dateiliste";
                case "MergeFieldOptionalFileList": return "Optionale Dateiliste";
                case "MergeFieldIpAddress": return "IP Adresse";
                case "MergeFieldMessage": return "Nachricht";
                case "MergeFieldOptionalMessage": return "Optionale Nachricht";
                case "MergeFieldCreateAccountLink": return "Link für Benutzerkonto erstellen";
                case "MergeFieldResetPasswordLink": return "Link für Kennwort zurücksetzen";
                case "MergeFieldTransferSubject": return "Übertragen Thema";
                case "MergeFieldActivationLink": return "Aktivierungs-Link";
                case "MergeFieldFromEmail": return "Von E-Mail";
                case "MergeFieldUserName": return "Benutzername";
                case "Preview": return "Vorschau";
                case "ResetToDefault": return "Auf Standard zurücksetzen";
                case "ResetConfirmation": return "Sind Sie sicher, dass Sie diese Vorlage zurücksetzen wollen? Alle Änderungen werden verloren gehen.";
                // Preview and ClosePreview are separate keys. No case builds one from the other.
                case "ClosePreview": return "Vorschau schließen";
                #endregion

                #region Widgets
                case "CreateWidget": return "Neues Widget erstellen";
                case "EditWidget": return "Widget bearbeiten";
                // AvailabilityState returns "Status", the same word as the Status key and
                // property.
                case "AvailabilityState": return "Status";
                case "HtmlSnippet": return "HTML Snippet";
                case "AddWidgetButton": return "Widget hinzufügen";
                case "UnlimitedWidgetLicenses": return "Sie haben Lizenzen für eine unbegrenzte Anzahl von Widgets";
                // WidgetAvailabilityState values follow the type-plus-member form and share their
                // wording with Enabled and Disabled further down.
                case "WidgetAvailabilityStateEnabled": return "Aktiviert";
                case "WidgetAvailabilityStateDisabled": return "Deaktiviert"; 
                #endregion

                // This sits outside any region. Its placement has no effect, but the key must
                // still not repeat elsewhere.
                case "HostDomains": return "Host Domänen";
                #region Upload
                case "Editable": return "Editierbar";
                case "Contacts": return "Kontakte";


                case "ChangeUrl": return "URL ändern";

                case "AccountInformation": return "Account-Informationen";
                case "AccountType": return "Kontotyp";
                // Storage is a short plain key, and any caller asking for it gets this wording.
                case "Storage": return "Aufbewahrung";
                case "Unlimited": return "Unbegrenzt";
                case "WebSite": return "Web Seite";
                case "Resources": return "Ressourcen";

                case "InviteNewUser": return "Neuen Benutzer einladen";
                // UserType values use the type-plus-member form. UserTypeUser and UserTypeContact
                // repeat the words of User and Contact.
                case "UserTypeSimpleRecipient": return "Einfachen Empfänger";
                case "UserTypeInvitation": return "Einladung";
                case "UserTypeAcceptedInvitation": return "Akzeptiert Einladung";
                case "UserTypeContact": return "Kontakt";
                case "UserTypeBilling": return "Abrechnung";
                case "UserTypeUser": return "Benutzer";
                case "UserTypeAdministrator": return "Administrator";
                case "UserTypeComplianceOfficer": return "Compliance Officer";

                // UiBox values use the type-plus-member form and share their wording with Inbox,
                // Outbox, Drafts and Deleted in the menu group.
                case "UiBoxInbox": return "Posteingang";
                case "UiBoxOutbox": return "Postausgang";
                case "UiBoxDrafts": return "Entwürfe";
                case "UiBoxDeleted": return "Gelöschte";

                case "NewTransferTitle": return "Neue Übertragung";
                case "AttachFileButton": return "Datei anhängen";
                case "ExpirationSettings": return "Ablauf Einstellungen";
                // UploadingFile and RemovingFile end in three dots and hold a space, so they pass
                // through unchanged if sent back into FromKey.
                case "UploadingFile": return "Lade Datei...";
                case "FileUploadError": return "Fehler beim Hochladen der Datei";
                case "Submit": return "übertragen";
                case "RemovingFile": return "Entferne Datei...";
                case "SelectFilesTitle": return "Wählen Sie die Dateien die Sie senden möchten";
                // The key holds digits but no space or bracket, so it reaches the switch like any
                // other key.
                case "UpTo1Gb": return "Bis zu 1 GB pro Datei";
                // ModalButtonType values use the type-plus-member form and repeat the words of
                // Cancel and Save.
                case "ModalButtonTypeCancel": return "Abbrechen";
                case "ModalButtonTypeSave": return "Speichern";
                case "ModalButtonTypeDone": return "Erledigt";
                #endregion

                #region Agent Manager
                // Agents is a plain key, and any caller asking for "Agents" gets this word.
                case "Agents": return "Agents";
                #endregion
                #region Version
                case "Version": return "Version";
                #endregion

                #region Templates
                // TemplateType values use the type-plus-member form. TemplateTypeSignature sits
                // further down with the default templates.
                case "TemplateTypeSuccessfulUpload": return "Erfolgreich hochgeladen";
                case "TemplateTypeSuccessfulDownload": return "Erfolgreich herunterladen";
                case "TemplateTypeFailedUpload": return "Fehlerhaft hochgeladen";
                case "TemplateTypeInvitation": return "Einladung";
                // TemplateTypePasswordReset and PasswordResetPageTitle return the same text.
                case "TemplateTypePasswordReset": return "Password Reset";
                case "TemplateTypeSuccessfulDownloadAnonymous": return "Von anonym erfolgreich herunterladen";
                case "TemplateTypeActivation": return "Aktivierung";
                case "TemplateTypeReceiveFiles": return "Empfangen von Dateien";
                #endregion


                #region ActiveDirectory
                // These Active Directory results each have their own key, and this region name
                // also appears elsewhere in the switch.
                case "FailedToCreateGroups": return "Kann erforderliche MFT Gruppen im Active Directory nicht erstellen. Bitte verwenden Sie ein Benutzerkonto mit höheren Privilegien.";
                case "UnableToConnect": return "Keine Verbindung zum Active Directory";
                case "SettingsUpdated": return "Active Directory-Einstellungen wurden aktualisiert";
                #endregion

                #region Test Message
                // Uses the same literal backslash-n convention as ConfirmPhysicallyRemove.
                case "TestEmailSentTo": return "E-Mail gesendet \\nE-Mail wurde gesendet an";
                #endregion

                #region Security Questions
                // The SecurityQuestion list uses one prefix for every question. Each full name
                // must stay unique, including against the two earlier SecurityQuestion keys.
                case "SecurityQuestionCityNameWhereSpouseWasMet": return "In welcher Stadt haben Sie Ihren Ehepartner/Lebensgefährten kennen gelernt?";
                case "SecurityQuestionFavoritePetName": return "Wie lautet der Name Ihres Lieblings-Haustiers?";
                case "SecurityQuestionOldestChildMiddleName": return "Wie ist der zweite Vorname Ihres ältesten Kindes?";
                case "SecurityQuestionBestHighSchoolFriendName": return "Wie lautet der Name Ihres besten Freundes in der Schule?";
                case "SecurityQuestionOldestSiblingMiddleName": return "Was ist der mittlere Name Ihres ältesten Geschwister?";
                case "SecurityQuestionMotherMaidenName": return "Wie lautet der Mädchenname Ihrer Großmutter mütterlicherseits?";
                case "SecurityQuestionCityNameOfFirstJob": return "In welcher Stadt oder Gemeinde hatten Sie Ihren erstej Job?";
                case "SecurityQuestionSpouseMotherMaidenName": return "Wie lautet der Mädchenname der Mutter Ihres Ehepartners?";
                case "SecurityQuestionFavoriteTeacherName": return "Wie war der Name Ihres Lieblings Lehrers?";
                case "SecurityQuestionFirstCarMakeAndModel": return "Welche Marke und Modell war Ihr erstes Auto?";
                #endregion
                #region ApplicationUrl
                case "ApplicationUrlTitle": return "Die URL für die Applikation ändern";
                case "UrlChangeWarning": return "Wenn Sie die URL ändern, werden Links für bereits gesendete Dateien nicht mehr funktionieren";
                case "Url": return "URL";
                // SizeMode values use the type-plus-member form and return lower-case comparison
                // words.
                case "SizeModeEqualTo": return "gleich wie";
                case "SizeModeGreaterThan": return "größer als";
                case "SizeModeLessThan": return "kleiner als";
                case "SizeModeBetween": return "zwischen";
                case "SizeModeNotBetween": return "nicht zwischen";
                // FileSizeUnit entries use the same prefix form. FileSizeUnitB is the only one
                // whose text differs from its suffix.
                case "FileSizeUnitB": return "Byte";
                case "FileSizeUnitKB": return "KB";
                case "FileSizeUnitMB": return "MB";
                case "FileSizeUnitGB": return "GB";
                // Sensitivity entries use the type-plus-member form. SensitivityNormal and
                // PriorityNormal share the word "Normal" through separate keys.
                case "SensitivityNormal": return "Normal";
                case "SensitivityPersonal": return "Persönlich";
                case "SensitivityPrivate": return "Privat";
                case "SensitivityConfidential": return "Vertraulich";
                // Priority values use the type-plus-member form. ConditionTypePriority is a
                // different key for a different enum.
                case "PriorityHigh": return "Hoch";
                case "PriorityNormal": return "Normal";
                case "PriorityLow": return "Niedrig";
                case "MftInstanceName": return "MFT Instanz Name";
                case "HostRequired": return "Host wir benötigt";
                // FirstDownload and EveryDownload are plain keys, separate from the
                // DownloadNotice-prefixed entries with similar wording.
                case "FirstDownload": return "erster Download";
                case "EveryDownload": return "jeder Download";
                #endregion



                #region ForgotPassword
                // CompanyInvalid is its own key, separate from CompanyRequired in the
                // forgot-password group.
                case "CompanyInvalid": return "ungültiger Instanz Name";
                #endregion



                #region SMTP test template
                // The URL check texts each cover one outcome. A caller picks the key that matches
                // the result it got.
                case "InvalidUrlProtocol": return "Das Protokoll ist ungültig. Die URL muss mit 'http' oder 'https' beginnen";
                case "TenantUrlHasFixedFormat": return "Sie können den Namen des Inhabers nicht ändern. Die URL beginnt immer mit";
                case "DomainRequired": return "Bitte geben Sie Ihre Domäne an.";
                case "InvalidUrl": return "Der Remote Server hat einen internen Fehler gemeldet. Die URL ist ungültig";
                // The text starts with a warning word, but to FromKey it is just another returned
                // string.
                case "ServerCertificateNotValidated": return "Achtung: Das Zertifikat des Servers konnte nicht verifiziert werden.";
                case "ProtocolLevelError": return "Server antwortet, meldet aber einen Protokoll Fehler. Ein Protokoll Fehler wie '401 Zugriff verboten' würde diesen Status generieren.";
                case "UrlRequired": return "URL wird benötigt";
                #endregion



                #region Widget
                // NotInternalUserEmail and NotLicensedUserEmail start in lower case with "ist", so
                // they read as words after an address shown first.
                case "NotInternalUserEmail": return "ist keine interne Benutzeradresse";
                case "NotLicensedUserEmail": return "ist keine Lizenzierte Benutzeradresse";
                case "JavascriptDisabledMessage": return "Das Widget kann nicht geladen werden, da Ihr Browser kein Java Script unterstützt.";
                case "WidgetUnavaliableTitle": return "Widget ist nicht verfügbar";
                case "WidgetUnavaliableMessage": return "Dieses Widget ist ungültig";
                case "WidgetInvalidCompany": return "Dieses Widget ist nicht verfügbar, weil Ihre Firma ungültig ist";
                case "WidgetDisabled": return "Dieses Widget ist deaktiviert";
                case "WidgetUnavailableForDomain": return "Dieses Widget ist für diese Domäne nicht verfügbar";
                case "WidgetNotLicensed": return "Dieses Widget ist nicht verfügbar, da Sie nicht genügen Lizenzen besitzen";
                // The text starts in lower case, so it reads as words placed after a file name the
                // caller shows.
                case "FileAddedSuccessfully": return "erfolgreich hinzugefügt";
                #endregion
                #region Page Not Found
                // A lookup by key and a read of the matching property return the same text, but
                // the two are written separately in this file.
                case "PageNotFoundTitle": return "Seite nicht gefunden";
                case "PageNotFoundOrNotAvailableYet": return "Die Seite die Sie suchen existiert nicht, oder ist momentan nicht verfügbar";
                case "PageNotFound": return "Die Seite die Sie suchen existiert nicht";
                case "PageNotFoundOrNotEnoughPermissions": return "Die Seite die Sie suchen existiert nicht, oder Sie haben keine Berechtigungen dafür";
                #endregion



                #region Templates page
                // WasResetToDefault and WasSaved give the results of the two template actions.
                case "WasResetToDefault": return "Das Template wurde zurückgesetzt";
                case "WasSaved": return "Das Template wurde gespeichert";
                case "BodyTooLong": return "Bitte benutzen Sie ein kürzeres 'HTML Body Template'";
                case "SubjectTooLong": return "Bitte benutzen Sie ein kürzeres Betreff Template";
                case "SenderTooLong": return "Bitte benutzen Sie ein kürzeres Absender Template";
                // TextBodyTooLong and BodyTooLong are separate keys for the plain and HTML bodies.
                case "TextBodyTooLong": return "Bitte benutzen Sie ein kürzeres 'Body' Template";
                #endregion



                #region Application URL
                // UrlUpdated ends with a full stop and holds spaces. Sent back into FromKey, it
                // would come back unchanged.
                case "UrlUpdated": return "Die URL der Applikation wurde erfolgreich aktualisiert.";
                #endregion



                #region SMTP test template
                // Both test-message texts are fixed and hold no [%] markers, unlike the template
                // bodies further down.
                case "TestMessageTitle": return "PolicyPatrol MFT SMTP Test";
                case "TestMessageBody": return "Dies ist die Bestätigung, das SMTP in PRILEVEX korrekt konfiguriert worden ist";
                #endregion



                #region Rules
                // Holds a literal backslash-n, like the other confirmation texts, not a real line
                // break.
                case "DirectionNotSpecified": return "Sie haben eine bestimmte Richtung gewählt, diese aber nicht genau spezifiziert.\\nBitte wählen Sie eine Richtung, oder wählen Sie diesen Punkt ab.";
                case "InvalidValue": return "Sie haben einen falschen Wert eingegeben";
                // ContitionsEnabledButNotSpecified is matched as spelled, so a caller must pass
                // that exact key.
                case "ContitionsEnabledButNotSpecified": return "Sie haben eine Regel ausgewählt, diese aber nicht genau spezifiziert.\\nWählen Sie eine Regel, oder wählen Sie diesen Punkt ab";
                case "ExceptionsEnabledButNotSpecified": return "Sie haben eine Ausnahme ausgewählt, diese aber nicht genau spezifiziert.\\nWählen Sie eine Ausnahme, oder wählen Sie diesen Punkt ab";
                #endregion



                #region Setup
                // The setup-complete texts are split into numbered keys. Each number is its own
                // case, so a caller needs one lookup per line.
                case "SetupCompleteLine1": return "Die Policy Patrol MFT Installation ist nun beendet";
                case "SetupCompleteLine2": return "Als nächstes müssen Sie die Policy Patrol MFT Benutzer konfigurieren, indem Sie die Mitglieder der folgenden AD Gruppe hinzufügen:";
                // The Members texts are shown as group names. Nothing in this method creates or
                // checks such groups.
                case "SetupCompleteMembers1": return "Policy Patrol MFT Benutzer";
                case "SetupCompleteMembers2": return "Policy Patrol MFT Administratoren";
                case "SetupCompleteMembers3": return "Policy Patrol MFT Compliance Officers";
                case "SetupCompleteLine3": return "Alternativ können Policy Patrol Benutzer über Benutzer -> Neue Benutzer einladen hinzugefügt werden.";
                case "EnterPortal": return "Zugang zum Portal";
                case "SetupTitle": return "Policy Patrol MFT Installation";
                case "ConfigureRequired": return "Sie müssen den Benutzer und die SMTP Einstellungen angeben, um die Installation zu beenden";
                // The text holds single quote marks around a word. Only the key is tested for
                // brackets and spaces.
                case "ClickNext": return "Klicken Sie auf 'weiter'";
                #endregion

                #region Agent control
                case "CommandRefused": return "Der Agent hat das Kommando abgelehnt";
                case "NotResponding": return "Der Agent antwortet nicht";
                case "UnableToContact": return "Der Agent kann nicht kontaktiert werden";
                // UnknownError is a plain key. Any caller that cannot map an agent result to a
                // known key can ask for it.
                case "UnknownError": return "Unbekannter Fehler";
                #endregion

                #region Account Management
                // Account-management messages each have their own key. The caller must choose the
                // key for its outcome.
                case "RoleRequired": return "Bitte prüfen Sie die Rolle für dieses Benutzerkonto";
                case "InvitationSent": return "Einladung wurde gesendet";
                case "QuestionAndAnswerRequired": return "Frage und Antwort werden benötigt";
                case "AccountUpdated": return "Ihre Benutzerkonto wurde aktualisiert";
                case "ChangePasswordFromAD": return "Sie werden über das AD verwaltet. Bitte ändern Sie Ihr Passwort im Active Directory.";
                case "WrongOldPassword": return "Ihr alte Passwort ist nicht korrekt";
                case "InvitationDeleted": return "Einladung wurde gelöscht";
                // CannotDisableYourself through CannotUnlicenseYourself give one text per
                // self-action that is refused.
                case "CannotDisableYourself": return "Sie können sich selbst nicht deaktivieren";
                case "CannotEnableYourself": return "Sie können sich selbst nicht aktivieren";
                case "CannotLicenseYourself": return "Sie können sich selbst nicht lizenzieren";
                case "CannotUnlicenseYourself": return "Sie können Ihre Lizenz nicht entfernen";
                #endregion

                #region Rules
                // AttachmentCountIs, SizeOfAllAttachmentsIs and the message entries end with
                // "ist", so a value shown after them completes the sentence.
                case "AttachmentCountIs": return "Anzahl Dateianhänge ist";
                case "SizeOfAllAttachmentsIs": return "Größe aller Dateianhänge ist";
                case "SizeOfAnyAttachmentIs": return "Größe eines Dateianhangs ist";
                case "MustCheckOption": return "Sie müssen mindestens eine Option auswählen";
                case "MessagePriorityIs": return "Nachrichten Priorität ist";
                case "MessageSensitivityIs": return "Nachrichten Vertraulichkeit ist";
                case "ExpiresOn": return "läuft aus am";
                case "Valid": return "Gültig";
                case "ExpireAfterSimple": return "Läuft aus nach dem:";
                // IsAnInvalid ends mid-phrase, so the word placed after it completes the sentence.
                case "IsAnInvalid": return "Ist eine ungültige";
                // MessageRequired starts in lower case. Its text is returned exactly as written.
                case "MessageRequired": return "nachricht wird benötigt";
                #endregion

                #region New Transfer
                // MessageBodyPlain and the two EditorNote keys describe the plain-text version of
                // a message, each through its own lookup.
                case "MessageBodyPlain": return "Nachricht Hauptteil (Nur Text Version)";
                case "EditorNote1": return "Hinweis: Die E-Mail wird im HTML Format und als 'nur Text' verschickt, so dass diese von allen E-Mail Programmen korrekt dargestellt werden kann.";
                case "EditorNote2": return "Allerdings können Sie die 'nur Text' Version leer lassen. In diesem Falle wird nur die HTML Version versendet.";
                #endregion



                #region Localization
                // This is a culture code, not a caption. It has to stay a valid language tag,
                // because callers may use it to pick formatting.
                case "Culture": return "de";
                #endregion

                #region Subscribe
                // The Required and TooLong keys here match earlier ones by name pattern, but the
                // switch treats each full key as unrelated.
                case "FirstNameRequired": return "Vorname notwendig";
                case "SurnameRequired": return "Nachname notwendig";
                case "AnswerRequired": return "Antwort notwendig";
                case "AnswerTooLong": return "Antwort ist zu lang";
                #endregion



                #region Purged items
                // Restore and Purge are plain keys. Purge shares the word of Delete.
                case "Restore": return "Wiederherstellen";
                case "Purge": return "Löschen";
                #endregion



                #region Sidebar menu
                // SearchForFiles, QuickStartGuide and Support are menu captions with plain keys.
                case "SearchForFiles": return "Dateisuche";
                case "QuickStartGuide": return "Quick Start Guide";
                case "Support": return "Support";
                #endregion



                #region General
                // Apply is a short plain key, so any caller asking for "Apply" gets this word.
                case "Apply": return "Zustimmen";
                case "MaxDownloadsPerRecipient": return "Max. Downloads pro Empfänger";
                // MaxDownloadsRequired and MaxLimitRequired are separate keys with similar
                // wording.
                case "MaxDownloadsRequired": return "Max. Limit notwendig";
                case "NameRequired": return "Name notwendig";
                case "DescriptionRequired": return "Beschreibung notwendig";
                #endregion

                #region Statuses
                // Enabled and Disabled are plain keys. The WidgetAvailabilityState-prefixed
                // entries give the same words for enum values.
                case "Enabled": return "Aktiviert";
                case "Disabled": return "Deaktiviert";
                // CommunicationState values use the type-plus-member form. A member added to that
                // enum needs a case here.
                case "CommunicationStateUnavailable": return "Nicht verfügbar";
                case "CommunicationStateAvailable": return "Verfügbar";
                // AgentState values use the type-plus-member form. AgentStateDisconnecting repeats
                // the word of the button key Disconnect.
                case "AgentStateActive": return "Aktiv";
                case "AgentStateInactive": return "Inaktiv";
                case "AgentStateKnown": return "Bekannt";
                case "AgentStateDisconnected": return "Getrennt";
                case "AgentStateConnected": return "Verbunden";
                case "AgentStateDisconnecting": return "Trennen";
                case "AgentStateUninstalled": return "Deinstalliert";
                #endregion

                #region Widgets
                // The text ends in a single ellipsis character. It has no space, so, sent back
                // into FromKey, it would miss the switch and give the marker.
                case "Loading": return "laden…";
                case "Unregister": return "Austragen";
                case "ConfirmDeleteWidget": return "Sind Sie sicher, dass Sie dieses Widget löschen wollen?";
                case "CreationDate": return "Erstellungsdatum";
                #endregion

                #region New Transfer
                // RecipientTooLong and NameTooLong follow the TooLong pattern used elsewhere. Each
                // is a separate key.
                case "RecipientTooLong": return "Liste der Empfänger ist zu lang";
                case "NameTooLong": return "Name ist zu lang";
                case "MessageDetails": return "Nachrichtendetails";
                case "FromName": return "Von (Name)";
                case "FromEmail": return "Von (Email)";
                case "Attachments": return "Anhänge";
                case "UpTo1GbNice": return "Bitte Anhänge bis zu je 1 GB ergänzen";
                case "Discard": return "Verwerfen";
                case "MaxDownloadsSimple": return "Max. Downloads";
                // MessageSent returns two sentences in one string, so a caller shows them
                // together.
                case "MessageSent": return "Danke. Ihre Nachricht wurde versandt.";
                case "SendNewMessage": return "Sende eine neue Nachricht";
                case "ErrorUploadingFile": return "Fehler beim Datei-Upload";
                case "ErrorRemovingFile": return "Fehler beim Löschen der Datei";
                #endregion

                #region Defaults - Templates
                // The default mail templates below mark merge fields as [%]Name[%]. The names
                // match the MergeField keys without their prefix. For example, MergeFieldFileName
                // corresponds to [%]FileName[%].
                case "TemplateTypeSignature": return "Signatur";
                // MergeFieldSignature is the caption for the Signature field that each default
                // template body ends with.
                case "MergeFieldSignature": return "Signatur";
                // These values contain "[" but are returned by the switch. The bracket check in
                // FromKey applies only to the key, not to the text returned.
                case "SuccessfulUploadSubject": return "[%]TransferSubject[%]  erfolgreich hochgeladen";
                // HTML bodies are one line of markup with no \r\n, so paragraph breaks come only
                // from the tags.
                case "SuccessfulUploadHtmlBody": return "<p>Hallo [%]InitialSenderName[%],</p><p> Dateien für Nachricht  ''[%]TransferSubject[%]'' wurden erfolgreich hochgeladen am [%]DateAndTime[%]:<br />[%]FileList[%]</p><p>[%]Signature[%]<br /></p><p></p>";
                // The plain-text bodies use real CRLF line breaks. The HTML bodies use tags
                // instead.
                case "SuccessfulUploadPlainBody": return "Hallo [%]InitialSenderName[%],\r\n\r\nDie Dateien für Nachricht ''[%]TransferSubject[%]'' wurde erfolgreich hochgeladen am [%]DateAndTime[%]:\r\n[%]FileList[%]\r\n\r\n[%]Signature[%]";
                // The subject names the merge fields FileName and DownloadedByName, the same pair
                // the bodies use. The anonymous variant further down leaves DownloadedByName out
                // of its subject and bodies.
                case "SuccessfulDownloadSubject": return "Datei [%]FileName[%] heruntergeladen von [%]DownloadedByName[%]";
                case "SuccessfulDownloadHtmlBody": return "<p>Hallo [%]InitialSenderName[%],</p><p>Datei <strong>[%]FileName[%]</strong> wurde heruntergeladen von [%]DownloadedByName[%] am [%]DateAndTime[%].</p><p>[%]Signature[%]<br /></p>";
                case "SuccessfulDownloadPlainBody": return "Hallo [%]InitialSenderName[%],\r\n\r\nDatei [%]FileName[%] wurde heruntergeladen von [%]DownloadedByName[%] am [%]DateAndTime[%].\r\n\r\n[%]Signature[%]";
                case "FailedUploadSubject": return "Fehlerhaftes Upload von  [%]TransferSubject[%]";
                case "FailedUploadHtmlBody": return "<p>Sehr geehrte(r) [%]InitialSenderName[%],</p><p>Ihre Nachricht [%]TransferSubject[%] wurde nicht korrekt versandt, weil die Datei[%]FileName[%] nicht hochgeladen werden konnte.</p><div><p>Bitte laden Sie die Datei erneut hoch.</p></div><div><p> Bei weiteren Problemen, wenden Sie sich bitte gerne an uns.</p></div><div>[%]Signature[%]<br /></div>";
                case "FailedUploadPlainBody": return "Sehr geehrte(r) [%]InitialSenderName[%],\r\n\r\nIhre Nachricht [%]TransferSubject[%] wurde nicht korrekt versandt, da die Datei[%]FileName[%] nicht hochgeladen werden konnte.\r\n\r\nBitte versuchen Sie die Datei erneut hochzuladen.\r\n\r\nBei weiteren Problemen, wenden Sie sich bitte gerne an uns.\r\n\r\n[%]Signature[%]";
                // InvitationSubject uses FromName, while the invitation bodies greet with
                // ToNameGeneric. Both appear in the MergeField list above.
                case "InvitationSubject": return "Einladung von [%]FromName[%]";
                // The [%]Field[#]text[%] form carries text after [#] that belongs to that field.
                // Nested fields such as [%]FromName[%] sit inside that text. Keep the markers
                // balanced when rewording.
                case "InvitationHtmlBody": return "<p>Sehr geehrte(r) [%]ToNameGeneric[#]Herr/Frau[%],</p><p>[%]FromName[%] hat Sie eingeladen[%]CreateAccountLink[#]ein Konto [%] für den sicheren Dateitransfer zu erstellen.</p><p>[%]OptionalMessage[#][%]FromName[%] übermittelte Ihnen auch noch diese Nachricht:<br />[%]</p><div>[%]Signature[%]<br /></div>";
                case "InvitationPlainBody": return "Sehr geehrte(r) [%]ToNameGeneric[#]Herr/Frau[%],\r\n\r\n[%]FromName[%] hat Sie eingeladen [%]CreateAccountLink[#] ein Konto [%] für den sicheren Dateitransfer zu erstellen.\r\n\r\n[%]OptionalMessage[#][%]FromName[%] übermittelte Ihnen auch noch diese Nachricht:[%]\r\n\r\n[%]Signature[%]";
                // The password-reset subject holds no merge field, unlike most subjects in this
                // group.
                case "PasswordResetSubject": return "Passwort zurücksetzen";
                case "PasswordResetHtmlBody": return "<p>Sehr geehrte(r) [%]ToName[%],</p><p>Für Ihr Konto wurde eine Passwortrücksetzung beantragt. Ihr Anwendername ist [%]UserName[%].</p><p>Sie können [%]ResetPasswordLink[#]Ihr Passwort nun zurücksetzen[%].</p><p>Danke</p><div>[%]Signature[%]<br /></div>";
                case "PasswordResetPlainBody": return "Sehr geehrte(r) [%]ToName[%],                                                                                                                           Für Ihr Konto wurde eine Passwortrücksetzung beantragt. Ihr Anwendername ist [%]UserName[%].\r\n\r\nSie können [%]ResetPasswordLink[#]Ihr Passwort nun zurücksetzen[%].\r\n\r\nDanke\r\n\r\n[%]Signature[%]";
                // The anonymous download texts use FileName and DateAndTime but no name of the
                // person who downloaded.
                case "SuccessfulDownloadAnonymousSubject": return "Datei [%]FileName[%] heruntergeladen";
                case "SuccessfulDownloadAnonymousHtmlBody": return "<p>Hallo [%]InitialSenderName[%],</p><p>Die Datei <strong>[%]FileName[%]</strong> wurde heruntergeladen am [%]DateAndTime[%].</p><div>[%]Signature[%]<br /></div>";
                case "SuccessfulDownloadAnonymousPlainBody": return "Hallo [%]InitialSenderName[%],\r\n\r\nDie Datei [%]FileName[%] wurde heruntergelden am [%]DateAndTime[%].\r\n\r\n[%]Signature[%]";
                case "ActivationSubject": return "Konto Aktivierung";
                // The activation bodies put link text after [#] on ActivationLink and use the same
                // text after [#] on ToNameGeneric as the invitation.
                case "ActivationHtmlBody": return "<p>Sehr geehrte(r) [%]ToNameGeneric[#]Herr/Frau[%],</p><p>Ihr Konto wurde erstellt. Sie müssen Ihr Konto noch aktivieren um es nutzen zu können.</p><p>Bitte [%]ActivationLink[#]aktivieren Sie Ihr Konto [%].</p><div>[%]Signature[%]<br /></div>";
                case "ActivationPlainBody": return "Sehr geehrte(r) [%]ToNameGeneric[#]Herr/Frau[%],\r\n\r\nYihr Account wurde erstellt. Sie müssen Ihr konto noch aktivieren um es nutzen zu können.\r\n\r\nBitte [%]ActivationLink[#]aktivieren Sie Ihr Konto[%].\r\n\r\n[%]Signature[%]";
                // The subject for this template is deliberately empty. It returns "" rather than
                // the missing-resource marker.
                case "ReceiveFilesSubject": return "";
                // Apart from the greeting and the signature, each part of this body belongs to an
                // optional field through [#], so the message and the file list carry their own
                // lead-in words.
                case "ReceiveFilesHtmlBody": return "<p>Hallo,</p><p>[%]OptionalMessage[#][%]FromName[%] hat Ihnen eine Nachricht gesandt:<br />[%]</p><p>[%]OptionalFileList[#][%]FromName[%] hat auch folgende Anhänge ergänzt:<br />[%]</p><div>[%]Signature[%]<br /></div>";
                case "ReceiveFilesPlainBody": return "Hallo,\r\n\r\n[%]OptionalMessage[#][%]FromName[%] hat Ihnen eine Nachricht gesandt:\r\n[%]\r\n\r\n[%]OptionalFileList[#][%]FromName[%] hat auch folgende Anhänge ergänzt:\r\n[%]\r\n\r\n[%]Signature[%]";
                #endregion


                #region Footer
                // The text holds the © sign as a literal character, so the source file's encoding
                // must keep it, as it must keep the umlauts elsewhere.
                case "CopyrightShort": return "Copyright © 2013 Northwind Solutions GmbH. Alle Rechte vorbehalten";
                #endregion

                #region New Transfer
                // RichTextVersion and PlainTextVersion end with a colon, so each reads as a label
                // for the editor placed after it.
                case "RichTextVersion": return "Rich Text Version:";
                case "PlainTextVersion": return "Plain Text Version:";
                case "Options": return "Optionen";
                #endregion

                #region SMTP test
                // The URL-test texts are separate keys for each outcome a caller reports.
                case "UnhandledStatus": return "Ungültiger Status";
                case "CouldNotTestUrl": return "URL konnte nicht getestet werden";
                case "ReturnedForUrl": return "URL Rückgabewert";
                case "ExceptionIs": return "Meldung für Ausnahme lautet";
                case "NumberOfAttachmentsIs": return "Anzahl der Anhänge beträgt";
                case "AttachmentSizeIs": return "Größe des Anhangs beträgt";

                // TheUrl and CouldNotBeReached read as the start and end of one sentence with a
                // URL between them. Each is looked up separately.
                case "TheUrl": return "Die URL";
                case "CouldNotBeReached": return "war nicht erreichbar";
                case "NameResolutionFailure": return "Aktialisieren Sie Ihren DNS-Eintrag und fügen Sie die neue URL im IIS unter Bindungen für die MFT-Seite hinzu.";
                #endregion

                #region Download Terms
                // DownloadLimitTab is a plain key for a tab caption.
                case "DownloadLimitTab": return "Download Limit";
                #endregion

                #region Invite result
                // InvitationHasBeenSent and InviteSuccessTitle give the body and title of the
                // result, and InvitationSent in the account group is a different key.
                case "InvitationHasBeenSent": return "Die Einladung wurde versandt";
                case "InviteSuccessTitle": return "Einladung erfolgreich";
                #endregion



                #region Transfer Settings
                // The key TransferSettings shares its name with the nested TransferSettings
                // property, but FromKey returns only this caption and never that area object.
                case "TransferSettings": return "Standard Sendeoptionen";
                // These MergeField captions belong with the transfer-settings fields. The
                // MergeField prefix is part of the key itself.
                case "MergeFieldDownloadAuthenticationMode": return "Authentifikationsmethode für den Download";
                case "MergeFieldDaysUntilTransferExpiration": return "Resttage bis zum Ablauf der Downloadmöglichkeit";
                case "MergeFieldExpiryDatesForEveryAttachment": return "Ablaufdaten für jeden Anhang";
                case "MergeFieldDateWhenTransferExpires": return "Ablaufdatum der Sendung";
                case "MergeFieldFileExpirationDate": return "Ablaufdatum der Datei ";
                case "MergeFieldRemainingDownloads": return "Noch verfügbare Anzahl der Downloads";
                #endregion

                #region Retention policy
                // The key is matched as spelled, so a caller must pass "RetentionPolocy" to reach
                // this case.
                case "RetentionPolocy": return "Aufbewahrungsrichtlinie";
                // TimeUnit values use the type-plus-member form. TimeUnitDays repeats the word of
                // Days and UnitDays.
                case "TimeUnitDays": return "Tage";
                case "TimeUnitMonths": return "Monate";
                case "TimeUnitYears": return "Jahre";
                // ValueRequired is a plain key that any form can ask for.
                case "ValueRequired": return "Wert erforderlich";
                #endregion

                #region Retention policy page
                case "OptionsDescription": return "Aufbewahrungsrichtlinie auswählen";
                // PhysicallyDeleted and FileIsPurged are short status words, while the two
                // FileIsPurgedDownload keys give a title and a body for the download page.
                case "PhysicallyDeleted": return "Endgültig entfernt";
                case "FileIsPurged": return "Bereinigt";
                case "FileIsPurgedDownloadInfo": return "Die Datei ist nicht mehr verfügbar.";
                case "FileIsPurgedDownloadTitle": return "Nicht verfügbar";
                #endregion



                #region Transfer Settings
                // The description is a full sentence. Its key is matched exactly like every short
                // caption.
                case "TransferSettingsDescription": return "Diese Einstellungen werden als Standardeinstellungen beim versenden neuer Sendeaufträge durch das Portal verwendet.";
                #endregion

                #region Active Directory
                // IgnoreCertificate is a checkbox-style caption with a plain key.
                case "IgnoreCertificate": return "Zertifikatswarnungen ignorieren";
                #endregion

                #region Signature template
                // InsertField is the last explicit case. Any key not listed above falls through to
                // the default marker.
                case "InsertField": return "Feld einfügen";
                #endregion

                // Unknown keys give a visible marker instead of null. An enum shows only its
                // member name here, without the type prefix used for the lookup. For example, the
                // AgentType value WebUi would show as "[missing resource: WebUi]" if its case were
                // missing.
                default: return "[missing resource: " + key + "]";
            }
        }
    }
}
