/*
 * Values carried by the sync events: why an object was reported, and whether its server answered.
 */
namespace QuariTo.ActiveDirectory
{
	public enum ADUpdateObjectReasonEnum
	{
		Changed = 0,
		Deleted = 1,
	}

	public enum ADServerStatusEnum
	{
		Running = 0,
		ConnectionFailure = 1,		
	}
}
