using System.Web.Mvc;

namespace PRILEVEX.WebUI
{
    /// <summary>
    /// The JSON answer to a file posted through an upload form's hidden iframe. It goes out as
    /// text/html, which the iframe shows as text for the page script to read; browsers offer an
    /// application/json answer there as a download.
    /// </summary>
    public class FileUploadJsonResult : JsonResult
    {
        public override void ExecuteResult(ControllerContext context)
        {
            ContentType = "text/html";
            base.ExecuteResult(context);
        }
    }
}
