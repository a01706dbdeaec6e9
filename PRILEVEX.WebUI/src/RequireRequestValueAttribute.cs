/*
 * Two action selector attributes let ASP.NET MVC choose between actions by a named route value.
 * One accepts the request only when RouteData holds the key, and the other only when it lacks it,
 * whatever the key's value.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Reflection;

namespace PRILEVEX.WebUI
{
	public class RequireRequestValueAttribute : ActionMethodSelectorAttribute
	{
		public RequireRequestValueAttribute(string valueName)
		{
			ValueName = valueName;
		}

		public override bool IsValidForRequest(ControllerContext controllerContext, MethodInfo methodInfo)
		{
			return (controllerContext.RouteData.Values.Keys.Contains(ValueName));
		}

		public string ValueName { get; private set; }
	}

	public class RequireMissingRequestValueAttribute : ActionMethodSelectorAttribute
	{
		public RequireMissingRequestValueAttribute(string valueName)
		{
			ValueName = valueName;
		}

		public override bool IsValidForRequest(ControllerContext controllerContext, MethodInfo methodInfo)
		{
			return (!controllerContext.RouteData.Values.Keys.Contains(ValueName));
		}

		public string ValueName { get; private set; }
	}
}
