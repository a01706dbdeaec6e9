namespace QuariTo.Common
{
  public enum ImageFormatEnum
  {
    Unknown,
    BMP,
    GIF,
    JPG,
    PNG,
    TIFF,
  }
}
