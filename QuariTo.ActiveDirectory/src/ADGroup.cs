using System;
using System.Collections.ObjectModel;

namespace QuariTo.ActiveDirectory
{
	/// <summary>
	/// A group read from the directory; Members and MemberOf are read from member and memberOf.
	/// </summary>
	[Serializable]
	public class ADGroup : ADObject, IADGroup
	{
		public ADGroup(IADObject group)
			: base(group.Server, group.Path)
		{
		}

		public ReadOnlyCollection<IADObject> MemberOf
		{
			get { return GetObjects("memberOf"); }
		}

		public ReadOnlyCollection<IADObject> Members
		{
			get { return GetObjects("member"); }
		}
	}
}
