/*
 * Holds an immutable pair of code and type strings that a notification lists as its components and
 * that lookups match by exact text.
 */
using System;

namespace QuariTo.Updates
{
	[Serializable]
	public class Component
	{
		#region Properties
		private string _code;
		private string _type;
		#endregion

		#region Constructors
		public Component(string code, string type)
		{
			_code = code;
			_type = type;
		}
		#endregion
		#region Accessors
		public string Code
		{
			get { return _code; }
		}

		public string Type
		{
			get { return _type; }
		}
		#endregion
	}
}
