namespace PRILEVEX.WebUI
{
    public partial class Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
