namespace PRILEVEX.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using log4net;
    using log4net.Appender;
    using log4net.Repository.Hierarchy;
    using Microsoft.Samples.GZipEncoder;
    using ObdeRen.FileSystem;
    using ObdeRen.LoggingAndExceptions;
    using ObdeRen.Util;
    using PRILEVEX.Licensing;
    using PRILEVEX.Localization;
    using Xunit;

    public class BaseLibrariesTests
    {
        [Fact]
        public void LoggerWritesTheNewSeverities()
        {
            var id = Guid.NewGuid().ToString();
            Context.GenericContext("warning " + id).Log(Severity.Warning);
            Context.GenericContext("critical " + id).Log(Severity.Critical);

            var file = ((Hierarchy)LogManager.GetRepository()).Root.Appenders.OfType<RollingFileAppender>().First().File;
            string[] lines;
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                lines = reader.ReadToEnd().Split('\n');
            Assert.Contains(lines, l => l.Contains("\tWARN \t") && l.Contains("warning " + id));
            Assert.Contains(lines, l => l.Contains("\tFATAL\t") && l.Contains("critical " + id));
        }

        [Theory]
        [InlineData("de-DE", typeof(ExpirationLocalizationDe))]
        [InlineData("en-GB", typeof(ExpirationLocalizationEn))]
        [InlineData("fr-FR", typeof(ExpirationLocalizationEn))]
        public void LocalizationFactoryPicksTheLanguageOfACulture(string culture, Type expected)
        {
            var localization = LocalizationFactory<IExpirationLocalization>.GetLocalization(LanguageUtil.FromCultureString(culture));
            Assert.IsType(expected, localization);
        }

        [Fact]
        public void BritishEnglishIsServedByTheEnglishTexts()
        {
            Assert.IsType<DefaultTemplatesLocalizationEn>(LocalizationFactory<IDefaultTemplatesLocalization>.GetLocalization(Language.BritishEnglish));
        }

        [Fact]
        public void LicenserRefusesAMalformedKey()
        {
            var licenser = new Licenser("bad", "PP_ManagedFileTransfer", 1);
            Assert.False(licenser.IsValid);
            Assert.Equal(ValidationErrorType.InvalidLicense, licenser.ValidationError);
        }

        [Fact]
        public void NameValueCollectionStringRoundTrips()
        {
            var text = new NameValueCollectionString("a", "x;y", "n", 5).ToString();
            var loaded = new NameValueCollectionString(text);
            Assert.Equal("x;y", loaded.GetString("a"));
            Assert.Equal("5", loaded.GetString("n"));
            Assert.Equal(text, loaded.ToString());
        }

        [Fact]
        public void ChecksumIsTheLowercaseMd5OfTheContent()
        {
            var bytes = System.Text.Encoding.ASCII.GetBytes("abc");
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, bytes);
            var stream = new MemoryStream();
            stream.Write(bytes, 0, bytes.Length);

            // The upload manager compares file checksums with hashes made by ContentEncryption.
            Assert.Equal(ContentEncryption.HashMd5(bytes), Checksum.CalculateFileChecksum(path));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Checksum.CalculateChecksum(bytes));
            // A stream left at its end, as an upload copied into memory, is hashed from its start.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Checksum.CalculateChecksum(stream));
            Assert.Throws<FileSystemException>(() => Checksum.CalculateFileChecksum(path + ".missing"));
            File.Delete(path);
        }

        [Fact]
        public void DirectFileCopyCopiesABlockStreamInBlocks()
        {
            var source = Path.GetTempFileName();
            var content = new byte[1300 * 1000];
            new Random(1).NextBytes(content);
            File.WriteAllBytes(source, content);
            var destination = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "copy.bin");
            var blocks = 0;
            var stream = new BlockStream(content.Length, (position, count) =>
            {
                blocks++;
                return content.Skip((int)position).Take((int)count).ToArray();
            });

            var copy = new DirectFileCopy(stream, destination, content.Length);
            Assert.True(copy.TryOpenStreams());
            while (copy.ContinueCopying()) { }

            Assert.True(copy.IsCopyComplete);
            Assert.Equal(3, blocks);
            Assert.Equal(Checksum.CalculateFileChecksum(source), Checksum.CalculateFileChecksum(destination));
            Assert.True(FileIO.TryDelete(source));
            Assert.False(File.Exists(source));
            Directory.Delete(Path.GetDirectoryName(destination), true);
        }

        [Fact]
        public void DirectFileCopyCopiesAFile()
        {
            var source = Path.GetTempFileName();
            File.WriteAllText(source, "content");
            var destination = source + ".copy";
            var copy = new DirectFileCopy(source, destination);
            copy.PrepareToCopy();
            while (copy.ContinueCopying()) { }

            Assert.True(copy.IsCopyComplete);
            Assert.Equal("content", File.ReadAllText(destination));
            File.Delete(source);
            File.Delete(destination);
        }

        [Fact]
        public void DirectFileCopyIsIncompleteWhenTheSourceEndsEarly()
        {
            var destination = Path.GetTempFileName();
            var copy = new DirectFileCopy(new BlockStream(10, (position, count) => new byte[0]), destination, 10);
            Assert.True(copy.TryOpenStreams());
            Assert.False(copy.ContinueCopying());
            Assert.False(copy.IsCopyComplete);
            File.Delete(destination);
        }

        private enum Direction { None = 0, In = 1, Out = 2, Both = 3, Far = 4 }

        [Fact]
        public void CondensedEnumListTakesTheLargestMembersAndTheEmptyOneOnlyAlone()
        {
            Assert.Equal("Far Both", string.Join(" ", (Direction.Both | Direction.Far).EnumToCondensedList()));
            Assert.Equal("None", string.Join(" ", Direction.None.EnumToCondensedList()));
        }

        [Fact]
        public void TimeSpanExCountsAYearAs365Days()
        {
            Assert.Equal(TimeSpan.FromDays(730), new QuariTo.Common.TimeSpanEx(QuariTo.Common.TimeSpanExOperatorEnum.Year, 2).ToTimeSpan());
        }
    }
}
