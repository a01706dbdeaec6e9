/*
 * An empty attribute that can be placed on any target and carries no data.
 */
using System;

namespace PRILEVEX.WebUI
{
	[AttributeUsage(AttributeTargets.All)]
	public class MyAttribute : Attribute
	{
	}
}
