/*
 * Keeps a per-area allow flag in a string-keyed dictionary and answers access checks from it. An
 * area that was never set reads as false, so access is denied unless explicitly granted.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ObdeRen.Util;

namespace PRILEVEX.DataLayer
{
	[DebuggerDisplay("DebuggerDisplay")]
	public class PermissionsDictionary
	{
		private readonly IDictionary<string, bool> dictionary = new Dictionary<string, bool>();

		public bool this[PermissionArea index]
		{
			// An absent key returns false instead of throwing, and the setter adds or overwrites
			// the entry.
			get { return !dictionary.ContainsKey(index) ? false : dictionary[index]; }
			set { dictionary[index] = value; }
		}

		public bool CanAccess(PermissionArea action)
		{
			return this[action];
		}

		public bool CanAccessAny(params PermissionArea[] action)
		{
			// Stops at the first allowed area; an empty argument list returns false.
			return action.Any(CanAccess);
		}

		public bool Set(PermissionArea action, bool value)
		{
			// Returns the value just assigned.
			return this[action] = value;
		}

		private string DebuggerDisplay
		{
			get { return dictionary.Keys.Select(k => k.ToString()).Aggregate((accu, item) => accu + "\r\n" + item); }
		}
	}
}
