using PRILEVEX.DataLayer.Schema.Types;
using System.ComponentModel.DataAnnotations;
using PRILEVEX.DataLayer.Providers;

namespace PRILEVEX.DataLayer.Schema.Configs
{
	/// <summary>
	/// Holds widget license parameters.
	/// </summary>
	public class WidgetLicense : LicenseConfig
	{
		/// <summary>
		/// All license settings come from LicenseConfig; this type only gives widget licenses their
		/// own type.
		/// </summary>
		public WidgetLicense()
		{
		}
	}
}
