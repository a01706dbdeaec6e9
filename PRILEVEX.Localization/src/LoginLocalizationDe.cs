using System;
using System.Linq;

namespace PRILEVEX.Localization
{
	/// <summary>
	/// German sign-in and password-reset texts; the key set matches LoginLocalizationEn, and each
	/// case must equal its property's literal.
	/// </summary>
	public class LoginLocalizationDe : LocalizationDe, PRILEVEX.Localization.ILoginLocalization
	{
	//text="Anmelden"
		public System.String LogonLink
		{
			get
			{
				return @"Anmelden";
			}
		}
	//text="Passwort geändert"
		public System.String PasswordChangedMessageTitle
		{
			get
			{
				return @"Passwort geändert";
			}
		}
	//text="Ihr Passwort wurde geändert"
		public System.String PasswordChangedMessage
		{
			get
			{
				return @"Ihr Passwort wurde geändert";
			}
		}
	//text="Firma"
		public System.String Company
		{
			get
			{
				return @"Firma";
			}
		}
	//text="Benutzername oder E-Mail Adresse"
		public System.String UsernameOrEmail
		{
			get
			{
				return @"Benutzername oder E-Mail Adresse";
			}
		}
	//text="Passwort vergessen?"
		public System.String ForgotPasswordPageTitle
		{
			get
			{
				return @"Passwort vergessen?";
			}
		}
	//text="Wenn Sie Probleme bei der Anmeldung haben, können Sie Ihr Kennwort zurückzusetzen. Sie erhalten eine E-Mail mit Anweisungen zum zurücksetzen des Passworts."
		public System.String ForgotPasswordDetails
		{
			get
			{
				return @"Wenn Sie Probleme bei der Anmeldung haben, können Sie Ihr Kennwort zurückzusetzen. Sie erhalten eine E-Mail mit Anweisungen zum zurücksetzen des Passworts.";
			}
		}
	//text="Firma muss angegeben werden,"
		public System.String CompanyRequired
		{
			get
			{
				// The literal ends in a comma; the FromKey case returns the same text, so changing
				// one means changing both.
				return @"Firma muss angegeben werden,";
			}
		}
	//text="Benutzername muss angegeben werden"
		public System.String UsernameRequired
		{
			get
			{
				return @"Benutzername muss angegeben werden";
			}
		}
	//text="Benutzername ist ungültig"
		public System.String UsernameInvalid
		{
			get
			{
				return @"Benutzername ist ungültig";
			}
		}
	//text="Ungültiger Benutzername oder E-Mail-Adresse"
		public System.String UsernameOrEmailInvalid
		{
			get
			{
				return @"Ungültiger Benutzername oder E-Mail-Adresse";
			}
		}
	//text="«Login"
		public System.String BackToLoginPage
		{
			get
			{
				return @"«Login";
			}
		}
	//text="Login"
		public System.String LoginPageTitle
		{
			get
			{
				return @"Login";
			}
		}
	//text="Anmelden an {0}"
		public System.String LoginTo(System.Object company)
		{
			// Concatenated, so a null company gives "Anmelden an " and braces in the company name
			// stay as they are.
			return @"Anmelden an " + company;
		}
	//text="ändern"
		public System.String ChangeCompany
		{
			get
			{
				return @"ändern";
			}
		}
	//text="Anmeldung zu Ihrem Benutzerkonto"
		public System.String LoginToYourAccount
		{
			get
			{
				return @"Anmeldung zu Ihrem Benutzerkonto";
			}
		}
	//text="Ich habe mein Passwort vergessen"
		public System.String ForgotPasswordLink
		{
			get
			{
				return @"Ich habe mein Passwort vergessen";
			}
		}
	//text="Password Reset"
		public System.String PasswordResetPageTitle
		{
			get
			{
				// This text is the same as the English one; FromKey repeats it, so a translation
				// has to be changed in both places.
				return @"Password Reset";
			}
		}
	//text="Ein Passwort-Reset-Link wurde zu Ihrer E-Mail Adresse gesendet."
		public System.String PasswordResetLinkSentToYou
		{
			get
			{
				return @"Ein Passwort-Reset-Link wurde zu Ihrer E-Mail Adresse gesendet.";
			}
		}
	//text="Sicherheitsfrage"
		public System.String SecurityQuestionPageTitle
		{
			get
			{
				return @"Sicherheitsfrage";
			}
		}
	//text="Um Ihr Passwort zurückzusetzen, beantworten Sie bitte die Sicherheitsfrage unten:"
		public System.String SecurityQuestionPageDescription
		{
			get
			{
				return @"Um Ihr Passwort zurückzusetzen, beantworten Sie bitte die Sicherheitsfrage unten:";
			}
		}
	//text="Hallo {0} {1}"
		public System.String Hi(System.Object firstName, System.Object lastName)
		{
			// First and last name are joined with one space; a null becomes an empty part, e.g.
			// null and "Meyer" give "Hallo  Meyer".
			return @"Hallo " + firstName + @" " + lastName;
		}
	//text="Bitte benutzen Sie dieses Formular, um Ihr Kennwort zu ändern"
		public System.String EnterNewPasswordMessage
		{
			get
			{
				return @"Bitte benutzen Sie dieses Formular, um Ihr Kennwort zu ändern";
			}
		}
	//text="Falsches Passwort oder Benutzername"
		public System.String InvalidUsernameOrPassword
		{
			get
			{
				return @"Falsches Passwort oder Benutzername";
			}
		}
	//text="Dieses Konto ist deaktiviert"
		public System.String AccountIsDisabled
		{
			get
			{
				return @"Dieses Konto ist deaktiviert";
			}
		}
	//text="Bitte aktivieren Sie zunächst Ihr Konto mit dem Aktivierungs-Link in Ihrer E-Mail."
		public System.String YouMustActivateFirst
		{
			get
			{
				return @"Bitte aktivieren Sie zunächst Ihr Konto mit dem Aktivierungs-Link in Ihrer E-Mail.";
			}
		}
	//text="Ihr Konto wurde deaktiviert. Bitte wenden Sie sich an den Systemadministrator."
		public System.String AccountIsDisabledContactAdmin
		{
			get
			{
				return @"Ihr Konto wurde deaktiviert. Bitte wenden Sie sich an den Systemadministrator.";
			}
		}
	//text="Der Benutzer, den Sie angegeben existiert nicht"
		public System.String UsernameDoesntExist
		{
			get
			{
				return @"Der Benutzer, den Sie angegeben existiert nicht";
			}
		}
	//text="Wir können das Kennwort nicht zurücksetzen, weil Ihr Passwort von einem Dritten verwaltet wird"
		public System.String CannotResetPasswordForThirdPartyLogin
		{
			get
			{
				return @"Wir können das Kennwort nicht zurücksetzen, weil Ihr Passwort von einem Dritten verwaltet wird";
			}
		}
	//text="Dieses Konto ist nicht aktiviert"
		public System.String AccountNotEnabled
		{
			get
			{
				return @"Dieses Konto ist nicht aktiviert";
			}
		}
	//text="Ihre Antwort ist falsch"
		public System.String WrongAnswer
		{
			get
			{
				return @"Ihre Antwort ist falsch";
			}
		}
	//text="Zurücksetzen abgelaufen"
		public System.String ResetExpiredTitle
		{
			get
			{
				return @"Zurücksetzen abgelaufen";
			}
		}
	//text="Dieser Reset Passwort Link ist abgelaufen. Um einen neuen zu bekommen, gehen Sie bitte zur Login-Seite, klicken Sie auf Kennwort vergessen, und folgen Sie den Anweisungen."
		public System.String ResetExpiredMessage
		{
			get
			{
				return @"Dieser Reset Passwort Link ist abgelaufen. Um einen neuen zu bekommen, gehen Sie bitte zur Login-Seite, klicken Sie auf Kennwort vergessen, und folgen Sie den Anweisungen.";
			}
		}
	//text="Um Ihr Passwort zurückzusetzen, müssen Sie zuerst Ihr Konto aktivieren. Bitte überprüfen Sie Ihre E-Mail für den Aktivierungs-Link."
		public System.String ToResetFirstActivate
		{
			get
			{
				return @"Um Ihr Passwort zurückzusetzen, müssen Sie zuerst Ihr Konto aktivieren. Bitte überprüfen Sie Ihre E-Mail für den Aktivierungs-Link.";
			}
		}
	//text="Weiter zum Portal."
		public System.String ContinueToPortal
		{
			get
			{
				return @"Weiter zum Portal.";
			}
		}
	//text="MFT Instanz Name"
		public System.String MftInstanceName
		{
			get
			{
				return @"MFT Instanz Name";
			}
		}
	//text="ungültiger Instanz Name"
		public System.String CompanyInvalid
		{
			get
			{
				return @"ungültiger Instanz Name";
			}
		}
		/// <summary>
		/// Same lookup as the other localizations: reject null or empty, pass keyed strings on,
		/// return free text with inner spaces unchanged, then switch, then the base class.
		/// </summary>
		public override string FromKey(object key)
		{
			if(key==null || (key.GetType()==typeof(System.String) && string.IsNullOrEmpty((System.String)key)))
				return null;
			// For an enum key the type name is put before the value name, e.g. an enum named Login
			// with value Company would need the case "LoginCompany", not "Company".
			string fullkey=key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();
			// Braces or brackets anywhere in the key send it to FromKeyedString, even when it also
			// holds spaces.
			if(key.ToString().Contains("{")||key.ToString().Contains("["))
				return FromKeyedString(key.ToString());
			else if(key.ToString().Trim().Contains(" "))
				return key.ToString();
			// Case labels are compared exactly, so key case must match, e.g. "logonlink" falls
			// through to the base class.
			switch(fullkey)
			{
				case "LogonLink":
					return @"Anmelden";
				case "PasswordChangedMessageTitle":
					return @"Passwort geändert";
				case "PasswordChangedMessage":
					return @"Ihr Passwort wurde geändert";
				case "Company":
					return @"Firma";
				case "UsernameOrEmail":
					return @"Benutzername oder E-Mail Adresse";
				case "ForgotPasswordPageTitle":
					return @"Passwort vergessen?";
				case "ForgotPasswordDetails":
					return @"Wenn Sie Probleme bei der Anmeldung haben, können Sie Ihr Kennwort zurückzusetzen. Sie erhalten eine E-Mail mit Anweisungen zum zurücksetzen des Passworts.";
				case "CompanyRequired":
					return @"Firma muss angegeben werden,";
				case "UsernameRequired":
					return @"Benutzername muss angegeben werden";
				case "UsernameInvalid":
					return @"Benutzername ist ungültig";
				case "UsernameOrEmailInvalid":
					return @"Ungültiger Benutzername oder E-Mail-Adresse";
				case "BackToLoginPage":
					return @"«Login";
				case "LoginPageTitle":
					return @"Login";
				case "ChangeCompany":
					return @"ändern";
				case "LoginToYourAccount":
					return @"Anmeldung zu Ihrem Benutzerkonto";
				case "ForgotPasswordLink":
					return @"Ich habe mein Passwort vergessen";
				case "PasswordResetPageTitle":
					return @"Password Reset";
				case "PasswordResetLinkSentToYou":
					return @"Ein Passwort-Reset-Link wurde zu Ihrer E-Mail Adresse gesendet.";
				case "SecurityQuestionPageTitle":
					return @"Sicherheitsfrage";
				case "SecurityQuestionPageDescription":
					return @"Um Ihr Passwort zurückzusetzen, beantworten Sie bitte die Sicherheitsfrage unten:";
				case "EnterNewPasswordMessage":
					return @"Bitte benutzen Sie dieses Formular, um Ihr Kennwort zu ändern";
				case "InvalidUsernameOrPassword":
					return @"Falsches Passwort oder Benutzername";
				case "AccountIsDisabled":
					return @"Dieses Konto ist deaktiviert";
				case "YouMustActivateFirst":
					return @"Bitte aktivieren Sie zunächst Ihr Konto mit dem Aktivierungs-Link in Ihrer E-Mail.";
				case "AccountIsDisabledContactAdmin":
					return @"Ihr Konto wurde deaktiviert. Bitte wenden Sie sich an den Systemadministrator.";
				case "UsernameDoesntExist":
					return @"Der Benutzer, den Sie angegeben existiert nicht";
				case "CannotResetPasswordForThirdPartyLogin":
					return @"Wir können das Kennwort nicht zurücksetzen, weil Ihr Passwort von einem Dritten verwaltet wird";
				case "AccountNotEnabled":
					return @"Dieses Konto ist nicht aktiviert";
				case "WrongAnswer":
					return @"Ihre Antwort ist falsch";
				case "ResetExpiredTitle":
					return @"Zurücksetzen abgelaufen";
				case "ResetExpiredMessage":
					return @"Dieser Reset Passwort Link ist abgelaufen. Um einen neuen zu bekommen, gehen Sie bitte zur Login-Seite, klicken Sie auf Kennwort vergessen, und folgen Sie den Anweisungen.";
				case "ToResetFirstActivate":
					return @"Um Ihr Passwort zurückzusetzen, müssen Sie zuerst Ihr Konto aktivieren. Bitte überprüfen Sie Ihre E-Mail für den Aktivierungs-Link.";
				case "ContinueToPortal":
					return @"Weiter zum Portal.";
				case "MftInstanceName":
					return @"MFT Instanz Name";
				case "CompanyInvalid":
					return @"ungültiger Instanz Name";
				// Unmatched keys, including LoginTo and Hi, are resolved by
				// LocalizationDe.FromKey.
				default:
					return base.FromKey(key);
			}
		}
	}
}
