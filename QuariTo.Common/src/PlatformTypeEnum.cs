namespace QuariTo.Common
{
  public enum PlatformTypeEnum
  {
    Unknown,
    Win32,
    x64,
  }
}
