namespace PRILEVEX.Tests
{
    using ObdeRen.Formatting;
    using Xunit;

    public class FormattingTests
    {
        [Fact]
        public void ToNiceSizePicksTheUnitAndTruncates()
        {
            var separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            Assert.Equal("1" + separator + "46 KB", FileSize.ToNiceSize(1500));
            Assert.Equal("?", FileSize.ToNiceSize(-1));
        }
    }
}
