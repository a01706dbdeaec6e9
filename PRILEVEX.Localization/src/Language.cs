namespace PRILEVEX.Localization
{
	public enum Language
	{
		En = 0,
		De = 1,
		/// <summary>Served by the En classes (see LocalizationFactory).</summary>
		BritishEnglish = 2,
		/// <summary>
		/// Default is an alias of En and shares the value 0, so an unset Language field resolves to
		/// English.
		/// </summary>
		Default = En
	}
}
