namespace QuariTo.Common
{
  using System;

	public enum ProductTypeEnum
  {
    PolicyPatrolEmail8 = 0,
    PolicyPatrolAutoReplies1 = 1,
  }

  public interface IComputer
  {
    ProductTypeEnum ProductType { get; }
		String Name { get; }
    String Pipe { get; }
    Int32 Port { get;}
  }
}
