/*
 * Declares the strings for the license pages: titles, amounts per license type, line-item names,
 * table headers and license validation results. Because it extends ILocalization, an
 * implementation must also supply every shared string and section property declared there.
 */
using System;

namespace PRILEVEX.Localization
{
	public interface ILicenseLocalization : ILocalization
	{
		string AvailableLicensesTitle { get; }

		string UserLicenseAmount(object quantity);
		string ExchangeAgentLicenseAmount(object quantity);
		string WidgetLicenseAmount(object quantity);

		// line items
		string ExchangeAgentLicense { get; }
		string ExchangeAgentLicenses { get; }
		/// <summary>
		/// Count-taking form next to the fixed singular and plural; the count is typed object, so
		/// any numeric type can be passed.
		/// </summary>
		string ExchangeAgentLicense_s(object howMany);

		string WidgetLicense { get; }
		string WidgetLicenses { get; }
		string WidgetLicense_s(object howMany);

		string UserLicense { get; }
		string UserLicenses { get; }
		string UserLicense_s(object howMany);

		// misc
		string Unlimited(object licenseType);
		string AlreadyInstalled { get; }
		string AddNew { get; }
		string ConfirmRemoval { get; }

		// table header
		string Key { get; }
		string Type { get; }

		// license validation strings
		string NoError { get; }
		string InvalidLicense { get; }
		string WrongApplication { get; }
		string WrongApplicationVersion { get; }
		string ExpiredLicense { get; }
		string ExpiresOn { get; }
		string Valid { get; }
		string Expired { get; }
	}
}
