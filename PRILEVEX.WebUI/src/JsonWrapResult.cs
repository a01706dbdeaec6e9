/*
 * A JsonResult subclass that adds MaxJsonLength and RecursionLimit properties, which the
 * constructor sets to 1024000 and 100. ExecuteResult simply hands off to the base JsonResult.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;


namespace PRILEVEX.WebUI
{
	public class JsonWrapResult : JsonResult
	{
		private const string JsonRequest_GetNotAllowed = "This request has been blocked because sensitive information could be disclosed to third party web sites when this is used in a GET request. To allow GET requests, set JsonRequestBehavior to AllowGet.";

		public JsonWrapResult()
		{
			MaxJsonLength = 1024000;
			RecursionLimit = 100;
		}

		public int MaxJsonLength { get; set; }

		public int RecursionLimit { get; set; }

		public override void ExecuteResult(ControllerContext context)
		{
			base.ExecuteResult(context);
		}
	}
}
