namespace QuariTo.Common
{
  public enum SizeUnitEnum
  {
    Bytes,
    KB,
    MB,
    GB,
  }
}
