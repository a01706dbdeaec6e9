using System.Web;
using System.Web.Mvc;
using Microsoft.Samples.GZipEncoder;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using File = PRILEVEX.DataLayer.Schema.File;

namespace PRILEVEX.WebUI
{
    /// <summary>
    /// Sends a stored file as an attachment named FileDownloadName. Files are kept encrypted at
    /// rest (UploadCommon, the agents), so the stored bytes are decrypted first. Once sent, the
    /// download is counted for Email (null for an anonymous download) and the sender gets the
    /// notice DownloadNotice asks for.
    /// </summary>
    public class DownloadResult : FileResult
    {
        public enum PathType { Physical }

        public DownloadResult() : base("application/octet-stream")
        {
        }

        public string PhysicalPath { get; set; }

        public PathType FilePathType { get; set; }

        public File File { get; set; }

        public Email Email { get; set; }

        public DownloadNotice DownloadNotice { get; set; }

        public override void ExecuteResult(ControllerContext context)
        {
            base.ExecuteResult(context);
            File.UseOneDownloadAndUpdateAndSendNotice(Email, DownloadNotice, context.HttpContext.Request.UserHostAddress);
        }

        protected override void WriteFile(HttpResponseBase response)
        {
            var content = ContentEncryption.Decrypt(System.IO.File.ReadAllBytes(PhysicalPath));
            response.OutputStream.Write(content, 0, content.Length);
        }
    }
}
