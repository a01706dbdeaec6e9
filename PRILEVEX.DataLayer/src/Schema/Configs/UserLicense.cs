using PRILEVEX.DataLayer.Schema.Types;
using System.ComponentModel.DataAnnotations;
using PRILEVEX.DataLayer.Providers;

namespace PRILEVEX.DataLayer.Schema.Configs
{
	/// <summary>
	/// Holds user license parameters.
	/// </summary>
	public class UserLicense : LicenseConfig
	{
		/// <summary>
		/// All license settings come from LicenseConfig; this type only gives user licenses their
		/// own type.
		/// </summary>
		public UserLicense()
		{
		}
	}
}
