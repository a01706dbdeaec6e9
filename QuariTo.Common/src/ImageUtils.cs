/*
 * Identifies an image's encoding by decoding it with System.Drawing and comparing its RawFormat
 * with known ImageFormat values, then maps that result to a MIME type. The byte-array overloads
 * wrap the data in a MemoryStream and delegate to the stream overloads. The stream MIME overload
 * chains GetImageFormat into the enum-based mapping.
 */
using System;
using System.Drawing;
using System.IO;

namespace QuariTo.Common
{
    public static class ImageUtils
    {
        public static ImageFormatEnum GetImageFormat( byte[] image )
        {
            using ( MemoryStream ms = new MemoryStream( image ) )
            {
                return GetImageFormat( ms );
            }
        }

		public static ImageFormatEnum GetImageFormat(Stream image)
        {
			// Image.FromStream has to decode the data, so input that is not a readable image
			// throws ArgumentException instead of returning Unknown. The using block releases the
			// decoded image before returning.
			using (Image i = Image.FromStream(image))
                {
                    if (i.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
                        return ImageFormatEnum.JPG;
                    // MemoryBmp, the format of bitmaps built in memory, is also reported as BMP.
                    if (i.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp) || i.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.MemoryBmp))
                        return ImageFormatEnum.BMP;
                    if (i.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
                        return ImageFormatEnum.PNG;
                    if (i.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Tiff))
                        return ImageFormatEnum.TIFF;
                    if (i.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif))
                        return ImageFormatEnum.GIF;
                }
            
            // Reached for decodable formats other than the five checked, such as icons or
            // metafiles.
            return ImageFormatEnum.Unknown;
        }

        public static string GetImageMIMEType( byte[] image )
        {
            using ( MemoryStream ms = new MemoryStream( image ) )
            {
                return GetImageMIMEType( ms );
            }
        }

		public static string GetImageMIMEType(Stream image)
        {
            return GetImageMIMEType( GetImageFormat( image ) );
        }

        public static string GetImageMIMEType( ImageFormatEnum type )
        {
            switch ( type )
            {
                case ImageFormatEnum.BMP:
                    return PathUtils.GetMIMEType( ".bmp" );
                case ImageFormatEnum.JPG:
                    return PathUtils.GetMIMEType( ".jpg" );
                case ImageFormatEnum.PNG:
                    return PathUtils.GetMIMEType( ".png" );
                case ImageFormatEnum.TIFF:
                    return PathUtils.GetMIMEType( ".tif" );
                case ImageFormatEnum.GIF:
                    return PathUtils.GetMIMEType( ".gif" );
                // Unknown and any unlisted value fall back to the generic binary MIME type.
                default:
                    return "application/octet-stream";
            }
        }
    }
}
