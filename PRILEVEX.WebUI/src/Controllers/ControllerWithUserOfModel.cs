/*
 * Gives controllers a business model of type T. On the first read of BusinessModel it is built
 * from the controller's provider, user, email and view-data permissions, then cached until the
 * setter replaces it.
 */
using PRILEVEX.WebUI.Models;

namespace PRILEVEX.WebUI.Controllers
{
    public class ControllerWithUser<T> : ControllerWithUser where T : ModelForController, new()
    {
        private T businessModel;

        public T BusinessModel
        {
            get
            {
                return businessModel ?? (businessModel = new T
                {
                    Provider = Provider,
                    CurrentUser = CurrentUser,
                    CurrentEmail = CurrentEmail,
                    Permissions = ViewData.Permissions()
                });
            }
            set { businessModel = value; }
        }
    }
}
