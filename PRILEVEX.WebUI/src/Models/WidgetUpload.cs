using System.ComponentModel.DataAnnotations;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.WebUI.Helpers;

namespace PRILEVEX.WebUI.Models
{
	/// <summary>
	/// We may want to merge the WebUI and Widget versions of the model back into one model and validate depending on the context
	/// </summary>
	public class WidgetUpload
		: UploadBase
	{
		public WidgetUpload(ContextData context) : base(context)
		{
		}

		public WidgetUpload()
		{
		}

		[Required(ErrorMessage = "[MessageRequired]")]
		[StringLength(4000, ErrorMessage = "[MessageTooLong]")]
		public string Message
		{
			get { return message; }
			set { message = value; }
		}
	}
}
