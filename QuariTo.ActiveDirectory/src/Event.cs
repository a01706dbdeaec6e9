/*
 * Event data for ADSync. UpdateObject receives the object and whether it changed or was deleted.
 * ServerStatus receives the server and whether it answered. All properties have public setters.
 */
using System;

namespace QuariTo.ActiveDirectory
{
	[Serializable]
	public class ADUpdateObjectEventArgs
	{
		public IADObject Object { get; set; }
		public ADUpdateObjectReasonEnum Reason { get; set; }

		public ADUpdateObjectEventArgs(IADObject obj, ADUpdateObjectReasonEnum reason)
		{
			Object = obj;
			Reason = reason;
		}
	}

	[Serializable]
	public class ADServerStatusEventArgs
	{
		public IADServer Server { get; set; }
		public ADServerStatusEnum Status { get; set; }

		public ADServerStatusEventArgs(IADServer server, ADServerStatusEnum status)
		{
			Server = server;
			Status = status;
		}
	}
}
