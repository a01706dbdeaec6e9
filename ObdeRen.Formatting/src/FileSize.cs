using System;

namespace ObdeRen.Formatting
{
	/// <summary>
	/// Conversion of a file size in bytes to a nice unit prefixed string.
	/// </summary>
	/// <remarks>
	/// Use <see cref="ToNiceSize"/> to construct a user friendly label for
	/// a file.
	/// </remarks>
	public static class FileSize
	{
		private static double unitSize = Math.Pow(2, 10); // 1024;
		private const string invalidSize = "?";
		private enum FileSizeUnit
		{
			B = 0,
			KB,
			MB,
			GB,
			TB,
			PB,
			EB,
			Max = EB
		}
		/// <summary>
		/// To the nice size representation.
		/// </summary>
		/// <param name="sizeInBytes">Size in bytes.</param>
		/// <returns>Size in nearest order of magnitude, with two digits after
		/// the decimal point.</returns>
		/// <remarks>
		/// This method does not round. File size of 1503B (1.4677KB), returns
		/// "1.46 KB", not "1.47 KB"!
		/// </remarks>
		public static string ToNiceSize(long sizeInBytes)
		{
			if (sizeInBytes < 0)
			{
				return invalidSize;
			}
			int unit = (int)FileSizeUnit.B;
			double size = (double)sizeInBytes;
			// Stopping at Max keeps every long within EB; long.MaxValue is just under 8 EB, so the
			// loop never runs out of unit names.
			while ((unit < (int)FileSizeUnit.Max) && (size >= unitSize))
			{
				++unit;
				size /= unitSize;
			}
			// Truncate rather than round: 1503 B gives 1.4677 KB, then 146.77 becomes 146, so the
			// label reads 1.46.
			size = Math.Truncate(size * 100) / 100;

			// The unit is printed by its enum name, and the decimal separator follows the current
			// culture.
			return string.Format("{0:0.00} {1}", size, (FileSizeUnit)unit);
		}
	}
}
