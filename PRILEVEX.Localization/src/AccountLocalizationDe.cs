/*
 * Supplies the German text for the account, password, invitation, user-licensing and
 * security-question screens. Each text can be reached two ways: as a property or method through
 * IAccountLocalization, or by name through FromKey. FromKey's switch repeats the same literals, so
 * a lookup by key gives the same text as the matching property. Members that take arguments build
 * their sentence by joining the caller's values into fixed text. FromKey first handles null,
 * empty, bracketed and space-containing keys, then matches the key against its case labels and
 * hands anything unmatched to the LocalizationDe base. The class declares no fields.
 */
using System;
using System.Linq;

namespace PRILEVEX.Localization
{
	/// <summary>
	/// Inherits the shared German lookup from LocalizationDe and overrides FromKey, so account keys
	/// are resolved here before falling back to the base. The interface fixes which properties must
	/// exist. The switch in FromKey has to be kept aligned with those properties by hand.
	/// </summary>
	public class AccountLocalizationDe : LocalizationDe, IAccountLocalization
	{
		/// <summary>
		/// Each property below returns a fixed literal on every read. The same literal appears
		/// again in FromKey, under the case that has the property's name. Changing the text in only
		/// one place makes typed access and key lookup show different wording.
		/// </summary>
		public string AlreadyCreatedMessageTitle
		{
			get
			{
				return "Konto bereits erstellt";
			}
		}
		
		/// <summary>
		/// The status object is joined to the text by string concatenation, so its ToString text is
		/// appended directly. For a status "aktiv" the result is "Ihr Konto ist nun aktiv". A null
		/// status leaves only the leading phrase with its trailing space. FromKey has no case for
		/// this name.
		/// </summary>
		public string YourAccountIsNow(object status)
		{
			return "Ihr Konto ist nun " + status;
		}
		
		public string CreatedMessageTitle
		{
			get
			{
				return "Account erstellt";
			}
		}
		
		public string CreatedMessage
		{
			get
			{
				return "Ihr Konto wurde erstellt. Eine Aktivierungs-Link wurde an Ihre E-Mail Adresse gesendet. Bitte überprüfen Sie Ihre Mailbox und folgen Sie den Anweisungen zur Aktivierung.";
			}
		}
		
		public string NotActivatedMessageTitle
		{
			get
			{
				return "Konto noch nicht aktiv";
			}
		}
		
		public string NotActivatedMessage
		{
			get
			{
				return "Sie wurden registriert, aber Ihr Konto wurde noch nicht aktiviert. Bitte überprüfen Sie Ihren Posteingang und klicken Sie auf den Aktivierungs-Link";
			}
		}
		
		public string ResendActivationLink
		{
			get
			{
				return "Aktivierungslink senden";
			}
		}
		
		public string ActivatedMessageTitle
		{
			get
			{
				return "Konto aktiviert";
			}
		}
		
		public string ActivatedMessage
		{
			get
			{
				return "Ihr Konto ist nun aktiv.";
			}
		}
		
		public string AlreadyActivatedMessageTitle
		{
			get
			{
				return "Bereits aktiviert";
			}
		}
		
		public string AlreadyActivatedMessage
		{
			get
			{
				return "Ihr Konto ist bereits aktiv.";
			}
		}
		
		public string CannotActivateMessageTitle
		{
			get
			{
				return "Kann nicht aktivieren";
			}
		}
		
		public string ChangePasswordPageTitle
		{
			get
			{
				return "Kennwort ändern";
			}
		}
		
		public string ManagedByActiveDirectory
		{
			get
			{
				return "Ihr Konto wird über das Active Directory verwaltet";
			}
		}
		
		public string OldPassword
		{
			get
			{
				return "Altes Passwort";
			}
		}
		
		public string NewPassword
		{
			get
			{
				return "Neues Password";
			}
		}
		
		public string ConfirmPassword
		{
			get
			{
				return "Passwort bestätigen";
			}
		}
		
		public string PasswordRequired
		{
			get
			{
				return "Passwort erforderlich";
			}
		}
		
		public string PasswordTooShort
		{
			get
			{
				return "Passwort ist zu kurz";
			}
		}
		
		public string PasswordConfirmationRequired
		{
			get
			{
				return "Passwort Bestätigung erforderlich";
			}
		}
		
		public string PasswordMismatch
		{
			get
			{
				return "Passwort stimmt nicht überein";
			}
		}
		
		public string OldPasswordRequired
		{
			get
			{
				return "Altes Passwort erforderlich";
			}
		}
		
		public string PasswordChangedMessageTitle
		{
			get
			{
				return "Passwort geändert";
			}
		}
		
		public string PasswordChangedMessage
		{
			get
			{
				return "Ihr Passwort wurde geändert";
			}
		}
		
		public string ContactListingPageTitle
		{
			get
			{
				return "Kontakte verwalten";
			}
		}
		
		public string Name
		{
			get
			{
				return "Name";
			}
		}
		
		public string Company
		{
			get
			{
				return "Firma";
			}
		}
		
		public string EmailAddress
		{
			get
			{
				return "E-Mail Adresse";
			}
		}
		
		/// <summary>
		/// Delegates to EmailAddress instead of repeating the literal, so both labels always read
		/// the same. FromKey does the same thing: its "DefaultEmailAddress" case looks up the key
		/// "EmailAddress".
		/// </summary>
		public string DefaultEmailAddress
		{
			get
			{
				return this.EmailAddress;
			}
		}
		
		public string ConflictTitle
		{
			get
			{
				return "Konflikt";
			}
		}
		
		public string CauseOfConflict
		{
			get
			{
				return "Ursache des Konflikts";
			}
		}
		
		public string CreatePageTitle
		{
			get
			{
				return "Konto erstellen";
			}
		}
		
		public string InviteContantPageTitle
		{
			get
			{
				return "Kontakt einladen";
			}
		}
		
		public string InviteUserPageTitle
		{
			get
			{
				return "Benutzer einladen";
			}
		}
		
		public string FirstName
		{
			get
			{
				return "Vorname";
			}
		}
		
		public string Surname
		{
			get
			{
				return "Nachname";
			}
		}
		
		/// <summary>
		/// Company and CompanyName are separate keys that return the same word. Neither delegates
		/// to the other, so editing one leaves the other unchanged.
		/// </summary>
		public string CompanyName
		{
			get
			{
				return "Firma";
			}
		}
		
		public string UserName
		{
			get
			{
				return "Benutzername";
			}
		}
		
		public string CustomMessage
		{
			get
			{
				return "Nachricht an Benutzer";
			}
		}
		
		public string FirstNameTooLong
		{
			get
			{
				return "Vorname ist zu lang";
			}
		}
		
		public string SurnameTooLong
		{
			get
			{
				return "Nachname ist zu lang";
			}
		}
		
		public string EmailAddressRequired
		{
			get
			{
				return "E-Mail Adresse ist erforderlich";
			}
		}
		
		public string EmailAddressInvalid
		{
			get
			{
				return "Ungültige E-Mail Adresse";
			}
		}
		
		public string EmailAddressTooLong
		{
			get
			{
				return "E-Mail-Adresse ist zu lang";
			}
		}
		
		public string SuggestedUsername
		{
			get
			{
				return "Empfohlene Benutzernamen";
			}
		}
		
		public string UserNameTooLong
		{
			get
			{
				return "Benutzername ist zu lang";
			}
		}
		
		public string CompanyTooLong
		{
			get
			{
				return "Unternehmen ist zu lang";
			}
		}
		
		public string SubjectRequired
		{
			get
			{
				return "Betreff erforderlich";
			}
		}
		
		public string WhatRolesForUser
		{
			get
			{
				return "Welche Rolle soll die Person bekommen?";
			}
		}
		
		public string InvitationsTipTitle
		{
			get
			{
				return "Tipp: Einladungen";
			}
		}
		
		/// <summary>
		/// Inserts the caller's user-type text between fixed phrases. With "Benutzer" the sentence
		/// reads "... einen neuen Benutzer für Ihr Konto einladen ...". A null argument
		/// concatenates as nothing, which leaves two spaces side by side in the sentence.
		/// </summary>
		public string InvitationsTip(object userType)
		{
			return "Jedes Mal, wenn Sie einen neuen " + userType + " für Ihr Konto einladen, wird von MFT eine Einladung mit weiteren Anweisungen versendet.";
		}
		
		/// <summary>
		/// Both arguments are concatenated in the order templates, then settings. Callers must pass
		/// them in that order, because swapped arguments still produce a readable sentence that
		/// names the wrong things.
		/// </summary>
		public string InvitationsTipContinuedForAdministrators(object templates, object settings)
		{
			return "Um die die Anweisungen anzupassen, bearbeiten Sie die " + templates + " unter " + settings + ".";
		}
		
		public string Answer
		{
			get
			{
				return "Beantworten";
			}
		}
		
		public string SecurityQuestionPetName
		{
			get
			{
				return "Name des Haustieres";
			}
		}
		
		public string SecurityQuestionPrivatePlanetName
		{
			get
			{
				return "Privater Planet";
			}
		}
		
		public string Question
		{
			get
			{
				return "Frage";
			}
		}
		
		public string PendingContactInvitationsTitle
		{
			get
			{
				return "Wartende Kontakt Einladungen";
			}
		}
		
		public string PendingUserInvitationsTitle
		{
			get
			{
				return "Wartende Benutzer Einladungen";
			}
		}
		
		public string ResendActivationTitle
		{
			get
			{
				return "Aktivierungsmail erneut senden";
			}
		}
		
		public string ActivationLinkSentToYou
		{
			get
			{
				return "Ein Aktivierungs-Link wurde zu Ihrer E-Mail Adresse gesendet";
			}
		}
		
		public string ActivationCheckEmail
		{
			get
			{
				return "Bitte überprüfen Sie Ihre Mailbox für den Aktivierungs E-Mail und folgen Sie den Anweisungen zur Aktivierung";
			}
		}
		
		public string ManageUsersTitle
		{
			get
			{
				return "Benutzer verwalten";
			}
		}
		
		public string ManageActiveUsers
		{
			get
			{
				return "Aktive Benutzer";
			}
		}
		
		public string ManageUnlicensedUsers
		{
			get
			{
				return "Unlizenzierte Benutzer";
			}
		}
		
		public string ManageDisabledUsers
		{
			get
			{
				return "Deaktivierte Benutzer";
			}
		}
		
		public string DisabledUserDescription
		{
			get
			{
				return "Benutzer können sich nicht anmelden";
			}
		}
		
		public string UnlicensedUserDescription
		{
			get
			{
				return "Benutzer kann sich anmelden und hat Zugriff auf alte Dateien, kann aber keine neuen Nachrichten senden/empfangen";
			}
		}
		
		public string LicensedUserDescription
		{
			get
			{
				return "Benutzer erhält Lizenz und kann senden/empfangen";
			}
		}
		
		public string UnlimitedUserLicenses
		{
			get
			{
				return "Sie haben unbegrenzten User-Lizenzen";
			}
		}
		
		/// <summary>
		/// Both counts are turned into text by concatenation, so any numeric type works, and their
		/// formatting comes only from each argument's own ToString. For example,
		/// UsedUserLicenses(3, 10) yields "Sie benutzen 3 von den 10 verfügbar User-Lizenzen".
		/// </summary>
		public string UsedUserLicenses(object used, object total)
		{
			return "Sie benutzen " + used + " von den " + total + " verfügbar User-Lizenzen";
		}
		
		public string User
		{
			get
			{
				return "Benutzer";
			}
		}
		
		public string Administrator
		{
			get
			{
				return "Administrator";
			}
		}
		
		public string ComplianceOfficer
		{
			get
			{
				return "Compliance Officer";
			}
		}
		
		public string Contact
		{
			get
			{
				return "Kontakt";
			}
		}
		
		public string UsernameOrEmail
		{
			get
			{
				return "Benutzername oder E-Mail Adresse";
			}
		}
		
		public string UsernameRequired
		{
			get
			{
				return "Benutzername muss angegeben werden";
			}
		}
		
		public string SecurityQuestionPageTitle
		{
			get
			{
				return "Sicherheitsfrage";
			}
		}
		
		public string SecurityQuestionCityNameWhereSpouseWasMet
		{
			get
			{
				return "In welcher Stadt haben Sie Ihren Ehepartner/Lebensgefährten kennen gelernt?";
			}
		}
		
		public string SecurityQuestionFavoritePetName
		{
			get
			{
				return "Wie lautet der Name Ihres Lieblings-Haustiers?";
			}
		}
		
		public string SecurityQuestionOldestChildMiddleName
		{
			get
			{
				return "Wie ist der zweite Vorname Ihres ältesten Kindes?";
			}
		}
		
		public string SecurityQuestionBestHighSchoolFriendName
		{
			get
			{
				return "Wie lautet der Name Ihres besten Freundes in der Schule?";
			}
		}
		
		public string SecurityQuestionOldestSiblingMiddleName
		{
			get
			{
				return "Was ist der mittlere Name Ihres ältesten Geschwister?";
			}
		}
		
		public string SecurityQuestionMotherMaidenName
		{
			get
			{
				return "Wie lautet der Mädchenname Ihrer Großmutter mütterlicherseits?";
			}
		}
		
		public string SecurityQuestionCityNameOfFirstJob
		{
			get
			{
				return "In welcher Stadt oder Gemeinde hatten Sie Ihren erstej Job?";
			}
		}
		
		public string SecurityQuestionSpouseMotherMaidenName
		{
			get
			{
				return "Wie lautet der Mädchenname der Mutter Ihres Ehepartners?";
			}
		}
		
		public string SecurityQuestionFavoriteTeacherName
		{
			get
			{
				return "Wie war der Name Ihres Lieblings Lehrers?";
			}
		}
		
		public string SecurityQuestionFirstCarMakeAndModel
		{
			get
			{
				return "Welche Marke und Modell war Ihr erstes Auto?";
			}
		}
		
		/// <summary>
		/// The user-type object is placed after "diesen Benutzer". With "Kontakt" the result is
		/// "Sie haben diesen Benutzer Kontakt bereits eingeladen".
		/// </summary>
		public string AlreadyInvited(object userType)
		{
			return "Sie haben diesen Benutzer " + userType + " bereits eingeladen";
		}
		
		public string RoleRequired
		{
			get
			{
				return "Bitte prüfen Sie die Rolle für dieses Benutzerkonto";
			}
		}
		
		public string InvitationSent
		{
			get
			{
				return "Einladung wurde gesendet";
			}
		}
		
		public string QuestionAndAnswerRequired
		{
			get
			{
				return "Frage und Antwort werden benötigt";
			}
		}
		
		public string AccountUpdated
		{
			get
			{
				return "Ihre Benutzerkonto wurde aktualisiert";
			}
		}
		
		public string ChangePasswordFromAD
		{
			get
			{
				return "Sie werden über das AD verwaltet. Bitte ändern Sie Ihr Passwort im Active Directory.";
			}
		}
		
		public string WrongOldPassword
		{
			get
			{
				return "Ihr alte Passwort ist nicht korrekt";
			}
		}
		
		public string InvitationDeleted
		{
			get
			{
				return "Einladung wurde gelöscht";
			}
		}
		
		public string CannotDisableYourself
		{
			get
			{
				return "Sie können sich selbst nicht deaktivieren";
			}
		}
		
		public string CannotEnableYourself
		{
			get
			{
				return "Sie können sich selbst nicht aktivieren";
			}
		}
		
		public string CannotLicenseYourself
		{
			get
			{
				return "Sie können sich selbst nicht lizenzieren";
			}
		}
		
		public string CannotUnlicenseYourself
		{
			get
			{
				return "Sie können Ihre Lizenz nicht entfernen";
			}
		}
		
		public string FirstNameRequired
		{
			get
			{
				return "Vorname notwendig";
			}
		}
		
		public string SurnameRequired
		{
			get
			{
				return "Nachname notwendig";
			}
		}
		
		public string AnswerRequired
		{
			get
			{
				return "Antwort notwendig";
			}
		}
		
		public string AnswerTooLong
		{
			get
			{
				return "Antwort ist zu lang";
			}
		}
		
		public string Type
		{
			get
			{
				return "Typ";
			}
		}
		
		public string InvitationHasBeenSent
		{
			get
			{
				return "Die Einladung wurde versandt";
			}
		}
		
		public string InviteSuccessTitle
		{
			get
			{
				return "Einladung erfolgreich";
			}
		}
		
		/// <summary>
		/// Resolves a key object to German text in four stages. Null or empty keys are rejected,
		/// bracketed text is routed to FromKeyedString, and text containing a space is passed
		/// through unchanged. Any other key has its name matched against the switch, and names not
		/// found go to LocalizationDe. The method is virtual and the DefaultEmailAddress case calls
		/// this.FromKey, so an override in a subclass also governs that nested lookup.
		/// </summary>
		public override string FromKey(object key)
		{
			// A null key and an empty string both give null, not an empty string, so callers must
			// handle a null result. A whitespace-only string such as "  " is not empty and
			// continues on. Its trimmed text has no inner space and no case matches it, so it ends
			// up in the base lookup.
			if (key == null || ((key.GetType() == typeof(string) && string.IsNullOrEmpty((string)key))))
			{
				return null;
			}
			// An enum value is keyed by its type name plus its value name, so a value Active of an
			// enum type named AgentState becomes "AgentStateActive". Other objects use their
			// ToString text unchanged. Only str carries this prefix; the bracket and space checks
			// that follow still look at the bare key.ToString().
			string str = key.GetType().IsEnum ? (key.GetType().Name + key.ToString()) : (key.ToString());
			// A key whose text contains "{" or "[" anywhere is handed whole to FromKeyedString
			// before any case matching, so even "Name[" never reaches the "Name" case. This check
			// runs ahead of the space test, so "{0} Tage" goes to FromKeyedString rather than
			// being returned as is.
			if ((key.ToString().Contains("{") || key.ToString().Contains("[")))
			{
				return this.FromKeyedString(key.ToString());
			}
			// Text that still contains a space after trimming is returned unchanged, so "Bitte
			// warten" comes back as "Bitte warten". Because the text is trimmed first, " Name "
			// does not count as containing a space; it goes on to the switch, matches no label
			// exactly, and falls to the base. A combined [Flags] enum value prints as "A, B" and
			// is therefore returned as that text.
			if (key.ToString().Trim().Contains(' '))
			{
				return key.ToString();
			}
			string text = str;
			// The switch uses ordinal, case-sensitive string equality, so keys such as "name" or
			// "EMAILADDRESS" match nothing and fall to default.
			switch (text)
			{
				// The case labels follow the property order above and return the same literals. A
				// property added to this class needs a case with the identical name here for
				// FromKey to find its text.
				case "AlreadyCreatedMessageTitle":
					{
						return "Konto bereits erstellt";
					}

				case "CreatedMessageTitle":
					{
						return "Account erstellt";
					}

				case "CreatedMessage":
					{
						return "Ihr Konto wurde erstellt. Eine Aktivierungs-Link wurde an Ihre E-Mail Adresse gesendet. Bitte überprüfen Sie Ihre Mailbox und folgen Sie den Anweisungen zur Aktivierung.";
					}

				case "NotActivatedMessageTitle":
					{
						return "Konto noch nicht aktiv";
					}

				case "NotActivatedMessage":
					{
						return "Sie wurden registriert, aber Ihr Konto wurde noch nicht aktiviert. Bitte überprüfen Sie Ihren Posteingang und klicken Sie auf den Aktivierungs-Link";
					}

				case "ResendActivationLink":
					{
						return "Aktivierungslink senden";
					}

				case "ActivatedMessageTitle":
					{
						return "Konto aktiviert";
					}

				case "ActivatedMessage":
					{
						return "Ihr Konto ist nun aktiv.";
					}

				case "AlreadyActivatedMessageTitle":
					{
						return "Bereits aktiviert";
					}

				case "AlreadyActivatedMessage":
					{
						return "Ihr Konto ist bereits aktiv.";
					}

				case "CannotActivateMessageTitle":
					{
						return "Kann nicht aktivieren";
					}

				case "ChangePasswordPageTitle":
					{
						return "Kennwort ändern";
					}

				case "ManagedByActiveDirectory":
					{
						return "Ihr Konto wird über das Active Directory verwaltet";
					}

				case "OldPassword":
					{
						return "Altes Passwort";
					}

				case "NewPassword":
					{
						return "Neues Password";
					}

				case "ConfirmPassword":
					{
						return "Passwort bestätigen";
					}

				case "PasswordRequired":
					{
						return "Passwort erforderlich";
					}

				case "PasswordTooShort":
					{
						return "Passwort ist zu kurz";
					}

				case "PasswordConfirmationRequired":
					{
						return "Passwort Bestätigung erforderlich";
					}

				case "PasswordMismatch":
					{
						return "Passwort stimmt nicht überein";
					}

				case "OldPasswordRequired":
					{
						return "Altes Passwort erforderlich";
					}

				case "PasswordChangedMessageTitle":
					{
						return "Passwort geändert";
					}

				case "PasswordChangedMessage":
					{
						return "Ihr Passwort wurde geändert";
					}

				case "ContactListingPageTitle":
					{
						return "Kontakte verwalten";
					}

				case "Name":
					{
						return "Name";
					}

				case "Company":
					{
						return "Firma";
					}

				case "EmailAddress":
					{
						return "E-Mail Adresse";
					}

				// Resolves through a second FromKey call with "EmailAddress" instead of repeating
				// the literal, which matches how the DefaultEmailAddress property delegates to
				// EmailAddress. That nested call passes every earlier check and lands on the
				// "EmailAddress" case.
				case "DefaultEmailAddress":
					{
						return this.FromKey("EmailAddress");
					}

				case "ConflictTitle":
					{
						return "Konflikt";
					}

				case "CauseOfConflict":
					{
						return "Ursache des Konflikts";
					}

				case "CreatePageTitle":
					{
						return "Konto erstellen";
					}

				case "InviteContantPageTitle":
					{
						return "Kontakt einladen";
					}

				case "InviteUserPageTitle":
					{
						return "Benutzer einladen";
					}

				case "FirstName":
					{
						return "Vorname";
					}

				case "Surname":
					{
						return "Nachname";
					}

				case "CompanyName":
					{
						return "Firma";
					}

				// The label's casing must match the key exactly. "UserName" here and
				// "UsernameOrEmail" and "UsernameRequired" further down are distinct keys, and a
				// key "Username" matches none of them.
				case "UserName":
					{
						return "Benutzername";
					}

				case "CustomMessage":
					{
						return "Nachricht an Benutzer";
					}

				case "FirstNameTooLong":
					{
						return "Vorname ist zu lang";
					}

				case "SurnameTooLong":
					{
						return "Nachname ist zu lang";
					}

				case "EmailAddressRequired":
					{
						return "E-Mail Adresse ist erforderlich";
					}

				case "EmailAddressInvalid":
					{
						return "Ungültige E-Mail Adresse";
					}

				case "EmailAddressTooLong":
					{
						return "E-Mail-Adresse ist zu lang";
					}

				case "SuggestedUsername":
					{
						return "Empfohlene Benutzernamen";
					}

				case "UserNameTooLong":
					{
						return "Benutzername ist zu lang";
					}

				case "CompanyTooLong":
					{
						return "Unternehmen ist zu lang";
					}

				case "SubjectRequired":
					{
						return "Betreff erforderlich";
					}

				case "WhatRolesForUser":
					{
						return "Welche Rolle soll die Person bekommen?";
					}

				// Only the title of the invitations tip is keyed here. The tip body comes from the
				// InvitationsTip methods, which take arguments and have no case.
				case "InvitationsTipTitle":
					{
						return "Tipp: Einladungen";
					}

				case "Answer":
					{
						return "Beantworten";
					}

				case "SecurityQuestionPetName":
					{
						return "Name des Haustieres";
					}

				case "SecurityQuestionPrivatePlanetName":
					{
						return "Privater Planet";
					}

				case "Question":
					{
						return "Frage";
					}

				case "PendingContactInvitationsTitle":
					{
						return "Wartende Kontakt Einladungen";
					}

				case "PendingUserInvitationsTitle":
					{
						return "Wartende Benutzer Einladungen";
					}

				case "ResendActivationTitle":
					{
						return "Aktivierungsmail erneut senden";
					}

				case "ActivationLinkSentToYou":
					{
						return "Ein Aktivierungs-Link wurde zu Ihrer E-Mail Adresse gesendet";
					}

				case "ActivationCheckEmail":
					{
						return "Bitte überprüfen Sie Ihre Mailbox für den Aktivierungs E-Mail und folgen Sie den Anweisungen zur Aktivierung";
					}

				case "ManageUsersTitle":
					{
						return "Benutzer verwalten";
					}

				case "ManageActiveUsers":
					{
						return "Aktive Benutzer";
					}

				case "ManageUnlicensedUsers":
					{
						return "Unlizenzierte Benutzer";
					}

				case "ManageDisabledUsers":
					{
						return "Deaktivierte Benutzer";
					}

				case "DisabledUserDescription":
					{
						return "Benutzer können sich nicht anmelden";
					}

				case "UnlicensedUserDescription":
					{
						return "Benutzer kann sich anmelden und hat Zugriff auf alte Dateien, kann aber keine neuen Nachrichten senden/empfangen";
					}

				case "LicensedUserDescription":
					{
						return "Benutzer erhält Lizenz und kann senden/empfangen";
					}

				case "UnlimitedUserLicenses":
					{
						return "Sie haben unbegrenzten User-Lizenzen";
					}

				case "User":
					{
						return "Benutzer";
					}

				case "Administrator":
					{
						return "Administrator";
					}

				case "ComplianceOfficer":
					{
						return "Compliance Officer";
					}

				case "Contact":
					{
						return "Kontakt";
					}

				case "UsernameOrEmail":
					{
						return "Benutzername oder E-Mail Adresse";
					}

				case "UsernameRequired":
					{
						return "Benutzername muss angegeben werden";
					}

				case "SecurityQuestionPageTitle":
					{
						return "Sicherheitsfrage";
					}

				// Security-question keys match only by their full name. An enum key reaches these
				// cases only when its type name and value name together spell one of these labels.
				case "SecurityQuestionCityNameWhereSpouseWasMet":
					{
						return "In welcher Stadt haben Sie Ihren Ehepartner/Lebensgefährten kennen gelernt?";
					}

				case "SecurityQuestionFavoritePetName":
					{
						return "Wie lautet der Name Ihres Lieblings-Haustiers?";
					}

				case "SecurityQuestionOldestChildMiddleName":
					{
						return "Wie ist der zweite Vorname Ihres ältesten Kindes?";
					}

				case "SecurityQuestionBestHighSchoolFriendName":
					{
						return "Wie lautet der Name Ihres besten Freundes in der Schule?";
					}

				case "SecurityQuestionOldestSiblingMiddleName":
					{
						return "Was ist der mittlere Name Ihres ältesten Geschwister?";
					}

				case "SecurityQuestionMotherMaidenName":
					{
						return "Wie lautet der Mädchenname Ihrer Großmutter mütterlicherseits?";
					}

				case "SecurityQuestionCityNameOfFirstJob":
					{
						return "In welcher Stadt oder Gemeinde hatten Sie Ihren erstej Job?";
					}

				case "SecurityQuestionSpouseMotherMaidenName":
					{
						return "Wie lautet der Mädchenname der Mutter Ihres Ehepartners?";
					}

				case "SecurityQuestionFavoriteTeacherName":
					{
						return "Wie war der Name Ihres Lieblings Lehrers?";
					}

				case "SecurityQuestionFirstCarMakeAndModel":
					{
						return "Welche Marke und Modell war Ihr erstes Auto?";
					}

				case "RoleRequired":
					{
						return "Bitte prüfen Sie die Rolle für dieses Benutzerkonto";
					}

				case "InvitationSent":
					{
						return "Einladung wurde gesendet";
					}

				case "QuestionAndAnswerRequired":
					{
						return "Frage und Antwort werden benötigt";
					}

				case "AccountUpdated":
					{
						return "Ihre Benutzerkonto wurde aktualisiert";
					}

				case "ChangePasswordFromAD":
					{
						return "Sie werden über das AD verwaltet. Bitte ändern Sie Ihr Passwort im Active Directory.";
					}

				case "WrongOldPassword":
					{
						return "Ihr alte Passwort ist nicht korrekt";
					}

				case "InvitationDeleted":
					{
						return "Einladung wurde gelöscht";
					}

				case "CannotDisableYourself":
					{
						return "Sie können sich selbst nicht deaktivieren";
					}

				case "CannotEnableYourself":
					{
						return "Sie können sich selbst nicht aktivieren";
					}

				case "CannotLicenseYourself":
					{
						return "Sie können sich selbst nicht lizenzieren";
					}

				case "CannotUnlicenseYourself":
					{
						return "Sie können Ihre Lizenz nicht entfernen";
					}

				case "FirstNameRequired":
					{
						return "Vorname notwendig";
					}

				case "SurnameRequired":
					{
						return "Nachname notwendig";
					}

				case "AnswerRequired":
					{
						return "Antwort notwendig";
					}

				case "AnswerTooLong":
					{
						return "Antwort ist zu lang";
					}

				case "Type":
					{
						return "Typ";
					}

				case "InvitationHasBeenSent":
					{
						return "Die Einladung wurde versandt";
					}

				case "InviteSuccessTitle":
					{
						return "Einladung erfolgreich";
					}

				// Keys with no case go to LocalizationDe.FromKey. This includes the names of the
				// five methods that take arguments: YourAccountIsNow, InvitationsTip,
				// InvitationsTipContinuedForAdministrators, UsedUserLicenses and AlreadyInvited.
				// The base receives the original key object, not the prefixed str, so it applies
				// its own handling to enum keys.
				default:
					{
						return base.FromKey(key);
					}
			}
		}
	}
}
