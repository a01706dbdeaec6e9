/*
 * Base contract: looks up a string by a key of any type.
 */
namespace PRILEVEX.Localization
{
	public interface ILocalizationBase
	{
		string FromKey(object key);
	}
}
