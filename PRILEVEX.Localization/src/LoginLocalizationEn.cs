using System;
using System.Linq;

namespace PRILEVEX.Localization
{
	/// <summary>
	/// English sign-in and password-reset texts; the properties and the FromKey cases must hold the
	/// same literals.
	/// </summary>
	public class LoginLocalizationEn : LocalizationEn, PRILEVEX.Localization.ILoginLocalization
	{
	//text="Log On"
		public System.String LogonLink
		{
			get
			{
				return @"Log On";
			}
		}
	//text="Password Changed"
		public System.String PasswordChangedMessageTitle
		{
			get
			{
				return @"Password Changed";
			}
		}
	//text="Your password has been changed"
		public System.String PasswordChangedMessage
		{
			get
			{
				return @"Your password has been changed";
			}
		}
	//text="Company"
		public System.String Company
		{
			get
			{
				return @"Company";
			}
		}
	//text="Username or Email Address"
		public System.String UsernameOrEmail
		{
			get
			{
				return @"Username or Email Address";
			}
		}
	//text="Forgot your password?"
		public System.String ForgotPasswordPageTitle
		{
			get
			{
				return @"Forgot your password?";
			}
		}
	//text="If you are having difficulty logging in, you can reset your password by typing the email address that you log in with. You will receive an email with instructions on how to reset your password."
		public System.String ForgotPasswordDetails
		{
			get
			{
				return @"If you are having difficulty logging in, you can reset your password by typing the email address that you log in with. You will receive an email with instructions on how to reset your password.";
			}
		}
	//text="Company is required"
		public System.String CompanyRequired
		{
			get
			{
				return @"Company is required";
			}
		}
	//text="Username required"
		public System.String UsernameRequired
		{
			get
			{
				return @"Username required";
			}
		}
	//text="Username is invalid"
		public System.String UsernameInvalid
		{
			get
			{
				return @"Username is invalid";
			}
		}
	//text="Invalid username or email address"
		public System.String UsernameOrEmailInvalid
		{
			get
			{
				return @"Invalid username or email address";
			}
		}
	//text="&#171; Login"
		public System.String BackToLoginPage
		{
			get
			{
				// The comment above shows the HTML entity; the literal holds the guillemet
				// character itself.
				return @"« Login";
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
	//text="Login to {0}"
		public System.String LoginTo(System.Object company)
		{
			// Concatenated rather than formatted, so a null company yields "Login to " and braces
			// in the company name are not treated as placeholders.
			return @"Login to " + company;
		}
	//text="change"
		public System.String ChangeCompany
		{
			get
			{
				return @"change";
			}
		}
	//text="Login to your account"
		public System.String LoginToYourAccount
		{
			get
			{
				return @"Login to your account";
			}
		}
	//text="I forgot my password"
		public System.String ForgotPasswordLink
		{
			get
			{
				return @"I forgot my password";
			}
		}
	//text="Password Reset"
		public System.String PasswordResetPageTitle
		{
			get
			{
				return @"Password Reset";
			}
		}
	//text="A password reset link was sent to your email address."
		public System.String PasswordResetLinkSentToYou
		{
			get
			{
				return @"A password reset link was sent to your email address.";
			}
		}
	//text="Security Question"
		public System.String SecurityQuestionPageTitle
		{
			get
			{
				return @"Security Question";
			}
		}
	//text="In order to reset your password please answer the security question below:"
		public System.String SecurityQuestionPageDescription
		{
			get
			{
				return @"In order to reset your password please answer the security question below:";
			}
		}
	//text="Hi {0} {1}"
		public System.String Hi(System.Object firstName, System.Object lastName)
		{
			// Both names are joined with one space; null names become nothing, e.g. "Ann" and null
			// give "Hi Ann ".
			return @"Hi " + firstName + @" " + lastName;
		}
	//text="Please use this form to change your password"
		public System.String EnterNewPasswordMessage
		{
			get
			{
				return @"Please use this form to change your password";
			}
		}
	//text="Invalid username or password"
		public System.String InvalidUsernameOrPassword
		{
			get
			{
				return @"Invalid username or password";
			}
		}
	//text="This account is disabled"
		public System.String AccountIsDisabled
		{
			get
			{
				return @"This account is disabled";
			}
		}
	//text="Please first activate your account using the activation link in your email."
		public System.String YouMustActivateFirst
		{
			get
			{
				return @"Please first activate your account using the activation link in your email.";
			}
		}
	//text="Your account has been disabled. Please contact the system administrator."
		public System.String AccountIsDisabledContactAdmin
		{
			get
			{
				return @"Your account has been disabled. Please contact the system administrator.";
			}
		}
	//text="The user name you provided does not exist"
		public System.String UsernameDoesntExist
		{
			get
			{
				return @"The user name you provided does not exist";
			}
		}
	//text="We cannot reset your password because your password is managed by a third party"
		public System.String CannotResetPasswordForThirdPartyLogin
		{
			get
			{
				return @"We cannot reset your password because your password is managed by a third party";
			}
		}
	//text="This account is not enabled"
		public System.String AccountNotEnabled
		{
			get
			{
				return @"This account is not enabled";
			}
		}
	//text="Your answer is incorrect"
		public System.String WrongAnswer
		{
			get
			{
				return @"Your answer is incorrect";
			}
		}
	//text="Reset Expired"
		public System.String ResetExpiredTitle
		{
			get
			{
				return @"Reset Expired";
			}
		}
	//text="This reset password link has expired. In order to get a new one please go to login page, click forgot password and follow the instructions."
		public System.String ResetExpiredMessage
		{
			get
			{
				return @"This reset password link has expired. In order to get a new one please go to login page, click forgot password and follow the instructions.";
			}
		}
	//text="In order to reset your password you first need to activate your account. Please check your email for the activation link."
		public System.String ToResetFirstActivate
		{
			get
			{
				return @"In order to reset your password you first need to activate your account. Please check your email for the activation link.";
			}
		}
	//text="Continue to Portal."
		public System.String ContinueToPortal
		{
			get
			{
				return @"Continue to Portal.";
			}
		}
	//text="MFT Instance Name"
		public System.String MftInstanceName
		{
			get
			{
				return @"MFT Instance Name";
			}
		}
	//text="Invalid instance name"
		public System.String CompanyInvalid
		{
			get
			{
				return @"Invalid instance name";
			}
		}
		/// <summary>
		/// Resolves sign-in texts by key: null or empty string gives null, and keys holding braces
		/// or brackets go to FromKeyedString.
		/// </summary>
		public override string FromKey(object key)
		{
			if(key==null || (key.GetType()==typeof(System.String) && string.IsNullOrEmpty((System.String)key)))
				return null;
			// Enum keys get their type name as a prefix, so an enum value only matches a case that
			// is written with that prefix.
			string fullkey=key.GetType().IsEnum ? key.GetType().Name + key.ToString() : key.ToString();
			// This must come before the space check, or a keyed string holding spaces would be
			// returned unchanged as text.
			if(key.ToString().Contains("{")||key.ToString().Contains("["))
				return FromKeyedString(key.ToString());
			else if(key.ToString().Trim().Contains(" "))
				return key.ToString();
			// LoginTo and Hi need arguments and have no case, so their keys go to the base class.
			switch(fullkey)
			{
				case "LogonLink":
					return @"Log On";
				case "PasswordChangedMessageTitle":
					return @"Password Changed";
				case "PasswordChangedMessage":
					return @"Your password has been changed";
				case "Company":
					return @"Company";
				case "UsernameOrEmail":
					return @"Username or Email Address";
				case "ForgotPasswordPageTitle":
					return @"Forgot your password?";
				case "ForgotPasswordDetails":
					return @"If you are having difficulty logging in, you can reset your password by typing the email address that you log in with. You will receive an email with instructions on how to reset your password.";
				case "CompanyRequired":
					return @"Company is required";
				case "UsernameRequired":
					return @"Username required";
				case "UsernameInvalid":
					return @"Username is invalid";
				case "UsernameOrEmailInvalid":
					return @"Invalid username or email address";
				case "BackToLoginPage":
					return @"« Login";
				case "LoginPageTitle":
					return @"Login";
				case "ChangeCompany":
					return @"change";
				case "LoginToYourAccount":
					return @"Login to your account";
				case "ForgotPasswordLink":
					return @"I forgot my password";
				case "PasswordResetPageTitle":
					return @"Password Reset";
				case "PasswordResetLinkSentToYou":
					return @"A password reset link was sent to your email address.";
				case "SecurityQuestionPageTitle":
					return @"Security Question";
				case "SecurityQuestionPageDescription":
					return @"In order to reset your password please answer the security question below:";
				case "EnterNewPasswordMessage":
					return @"Please use this form to change your password";
				case "InvalidUsernameOrPassword":
					return @"Invalid username or password";
				case "AccountIsDisabled":
					return @"This account is disabled";
				case "YouMustActivateFirst":
					return @"Please first activate your account using the activation link in your email.";
				case "AccountIsDisabledContactAdmin":
					return @"Your account has been disabled. Please contact the system administrator.";
				case "UsernameDoesntExist":
					return @"The user name you provided does not exist";
				case "CannotResetPasswordForThirdPartyLogin":
					return @"We cannot reset your password because your password is managed by a third party";
				case "AccountNotEnabled":
					return @"This account is not enabled";
				case "WrongAnswer":
					return @"Your answer is incorrect";
				case "ResetExpiredTitle":
					return @"Reset Expired";
				case "ResetExpiredMessage":
					return @"This reset password link has expired. In order to get a new one please go to login page, click forgot password and follow the instructions.";
				case "ToResetFirstActivate":
					return @"In order to reset your password you first need to activate your account. Please check your email for the activation link.";
				case "ContinueToPortal":
					return @"Continue to Portal.";
				case "MftInstanceName":
					return @"MFT Instance Name";
				case "CompanyInvalid":
					return @"Invalid instance name";
				// Any key not handled here, shared texts among them, is passed on to
				// LocalizationEn.FromKey.
				default:
					return base.FromKey(key);
			}
		}
	}
}
