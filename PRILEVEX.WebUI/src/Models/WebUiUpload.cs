/*
 * Web UI upload model: exposes the shared message field as an optional Message of at most 4000
 * characters, whereas the widget variant makes it required.
 */
using System.ComponentModel.DataAnnotations;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.WebUI.Helpers;

namespace PRILEVEX.WebUI.Models
{
	public class WebUiUpload : UploadBase
	{
		public WebUiUpload(ContextData context) : base(context)
		{
		}

		public WebUiUpload()
		{
		}

		[StringLength(4000, ErrorMessage="Message is too long")]
		public string Message
		{
			get { return message; }
			set { message = value; }
		}
	}
}
