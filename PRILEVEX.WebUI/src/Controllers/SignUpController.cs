/*
 * Serves the sign-up pages. The GET builds a SignUp model with a suggested company name. The POST
 * rejects invalid input or a company name already taken, then creates the tenant, sends an
 * invitation and redirects to a check-your-email message. Two actions store and then read a
 * session value across a redirect, which shows whether session state persists.
 */
using PRILEVEX.DataLayer;
using System;
using System.Web;
using System.Web.Mvc;
using PRILEVEX.WebUI.Models;
using PRILEVEX.Logging;
using PRILEVEX.WebUI.Helpers;

namespace PRILEVEX.WebUI.Controllers
{
    public class SignUpController : ControllerWithUser
    {
		public ActionResult Index()
		{
			return View();
		}

		public ActionResult SessionTestWrite()
		{
			Session.Add("duda", Guid.NewGuid().ToString("N"));
			return RedirectToMftRoute("SessionTestRead");
		}

		public ActionResult SessionTestRead()
		{
			// Empty when the value did not survive the redirect.
			return Content((string)Session["duda"] ?? "");
		}

		public ActionResult EvaluationUser()
		{
			var signUp = new SignUp(CodataProvider.Instance, Session);
			signUp.NextDefaultCompany();
			return View("EvaluationUser", signUp);
		}

		[HttpPost]
		public ActionResult EvaluationUser(SignUp signUp)
		{
			// Assigned right after binding so that the company check and tenant creation below
			// have a provider to work with.
			signUp.CodataProvider = CodataProvider.Instance;

			if(!ModelState.IsValid)
			{
				return View("EvaluationUser", signUp);
			}

			if(signUp.CompanyAlreadyExists())
			{
				ModelState.AddModelError("DefaultCompany", "Please try another company name, because this is already taken");
				return View("EvaluationUser", signUp);
			}

			signUp.CreateTenantAndSendInvitation();
			// Redirecting after a successful POST keeps a browser refresh from submitting the form
			// again.
			return RedirectToAction("TenantCreated");
		}

		public ActionResult TenantCreated()
		{
			var result = new MessageResult()
			{
				Title = "Check your email",
				Message = "An invitation link was sent to your email account",
				Wrapper = WrapperMode.Login
			};

			return result;
		}
	}
}
