/*
 * Web Forms page whose code-behind adds no behavior of its own: the load and button-click handlers
 * are empty, and pre-init only calls the base page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PRILEVEX.WebUI
{
    public partial class Form : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);
        }

        protected void Button1_Click(object sender, EventArgs e)
        {

        }
    }
}
