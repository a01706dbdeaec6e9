/*
 * A base for controller models that adds the current user, their permissions and a current email
 * to the data-layer provider it inherits.
 */
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.UiDataViews;

namespace PRILEVEX.WebUI.Models
{
	public class ModelForController : WithDataLayerProvider<DataLayerProviderForUi>
	{
		public PRILEVEX.DataLayer.Schema.User CurrentUser { get; set; }

		public PermissionsDictionary Permissions { get; set; }

		private Email currentEmail;

		public Email CurrentEmail
		{
			get
			{
				// Unless an email was assigned, the first read caches CurrentUser.DefaultEmail, so
				// CurrentUser must be set by then.
				return currentEmail ?? (currentEmail = CurrentUser.DefaultEmail);
			}
			set
			{
				currentEmail = value;
			}
		}
	}
}
