using System;
using System.IO;
using System.Linq;
using System.ServiceModel.Channels;
using Microsoft.Samples.GZipEncoder;
using ObdeRen.FileSystem;
using PRILEVEX.Business;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Search;
using PRILEVEX.WcfCommon;
using Xunit;
using File = PRILEVEX.DataLayer.Schema.File;

namespace PRILEVEX.Tests
{
    public class DataLayerRulesTests
    {
        [Fact]
        public void ContentEncryptionRoundTripsTextAndBytes()
        {
            const string plain = "server=127.0.0.1;database=data;uid=mft;password=pässword;";
            var encrypted = plain.EncryptToBase64();

            Assert.NotEqual(plain, encrypted);
            Assert.Equal(plain, encrypted.DecryptFromBase64());
            Assert.Null(ContentEncryption.DecryptFromBase64(null));
            Assert.ThrowsAny<Exception>(() => ContentEncryption.DecryptFromBase64(plain));

            var bytes = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
            Assert.Equal(bytes, ContentEncryption.Decrypt(ContentEncryption.Encrypt(bytes)));
        }

        [Fact]
        public void EncryptedStreamHashEqualsFileChecksum()
        {
            var encrypted = ContentEncryption.Encrypt(new MemoryStream(new byte[] { 1, 2, 3 }));
            var bytes = ((MemoryStream)encrypted).ToArray();

            Assert.Equal(new byte[] { 1, 2, 3 }, ContentEncryption.Decrypt(bytes));
            Assert.Equal(Checksum.CalculateChecksum(bytes), ContentEncryption.HashMd5(encrypted));
            Assert.Equal(Checksum.CalculateChecksum(bytes), ContentEncryption.HashMd5(bytes));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", "abc".HashMd5());
        }

        [Fact]
        public void WcfBindingGzipsMessages()
        {
            var binding = (CustomBinding)EndpointConfigurator.GetWcfBinding();
            Assert.Equal("http", binding.Scheme);
            var encoder = binding.Elements.Find<MessageEncodingBindingElement>().CreateMessageEncoderFactory().Encoder;
            var buffers = BufferManager.CreateBufferManager(1 << 20, 1 << 20);
            var text = new string('x', 100000);

            var written = encoder.WriteMessage(Message.CreateMessage(encoder.MessageVersion, "urn:test", text), 1 << 20, buffers);
            Assert.Equal(new byte[] { 0x1f, 0x8b }, written.Array.Skip(written.Offset).Take(2));
            Assert.True(written.Count < 10000);

            var read = encoder.ReadMessage(written, buffers, encoder.ContentType);
            Assert.Equal("urn:test", read.Headers.Action);
            Assert.Equal(text, read.GetBody<string>());
        }

        [Fact]
        public void LicenceIsOverlicensedOnlyWhenLimitedAndOverused()
        {
            var config = new ConfigGeneric<LicenseConfig>();
            config.SetConfigPropertyValue_FOR_UNITTESTING("IsUnlimited=False;Used=12;Total=10;");
            var licence = config.Properties;

            Assert.Equal(-2, licence.Available);
            Assert.True(licence.IsOverlicensed);
            licence.IsUnlimited = true;
            Assert.False(licence.IsOverlicensed);
            licence.IsUnlimited = false;
            licence.Total = 12;
            Assert.False(licence.IsOverlicensed);

            Assert.True(new License().SetHasTimeLimit(YesNoByte.No).SetExpirationDate(DateTime.Now.AddDays(-1)).IsValid);
            Assert.False(new License().SetHasTimeLimit(YesNoByte.Yes).SetExpirationDate(DateTime.Now.AddDays(-1)).IsValid);
        }

        [Fact]
        public void ConfigFieldsRoundTripThroughStoredTextWithPasswordEncrypted()
        {
            var written = new ConfigGeneric<SmtpConfig>();
            written.Properties.Host = "mail;local";
            written.Properties.Port = "25";
            written.Properties.Password = "se=cret;";
            var stored = written.Fields.ToString();

            var read = new ConfigGeneric<SmtpConfig>();
            read.SetConfigPropertyValue_FOR_UNITTESTING(stored);
            Assert.DoesNotContain("se=cret", stored);
            Assert.Equal("mail;local", read.Properties.Host);
            Assert.Equal(25, read.Properties.PortInt);
            Assert.Equal("se=cret;", read.Properties.Password);
            read.Properties.Password = "";
            Assert.Equal("", read.Properties.Password);
        }

        [Fact]
        public void FileExpiresByDateOrDownloadLimit()
        {
            var now = DateTime.Now;
            var file = new File().SetExpirationDate(now.AddDays(1)).SetMaxDownloads(2).SetUsedDirectDownloads(1);

            Assert.False(FileExpiration.IsExpired(file, DownloadAuthenticationMode.StandardAuthentication, now));
            Assert.True(FileExpiration.IsExpired(file, DownloadAuthenticationMode.StandardAuthentication, now.AddDays(1)));
            file.SetUsedDirectDownloads(2);
            Assert.True(FileExpiration.IsExpired(file, DownloadAuthenticationMode.StandardAuthentication, now));

            var expiration = new FileExpiration(file);
            Assert.False(expiration.IsExpiredWithAdvancedAuth(now, new[] { 2, 1 }));
            Assert.True(expiration.IsExpiredWithAdvancedAuth(now, new[] { 2, 3 }));
            Assert.True(expiration.IsExpiredWithAdvancedAuth(now, new int[0]));
            Assert.Throws<InvalidOperationException>(() =>
                { new CheckDownloadLimit(DownloadAuthenticationMode.AdvancedAuthentication, file).IsDownloadLimitNoAuthentication(); });
        }

        [Fact]
        public void SearchIndexFindsReplacesAndForgetsTransfers()
        {
            LuceneSearch.AddUpdateLuceneIndex(new[] { new SearchData { SearchId = 9001, FileTransferId = "77", Subject = "quarterly report" } });
            Assert.Equal(new[] { "77" }, LuceneSearch.Search("quarterly", "").Select(r => r.FileTransferId));

            LuceneSearch.AddUpdateLuceneIndex(new[] { new SearchData { SearchId = 9001, FileTransferId = "77", Subject = "annual summary" } });
            Assert.Empty(LuceneSearch.Search("quarterly", ""));
            Assert.Single(LuceneSearch.Search("summary (", "Subject"));

            LuceneSearch.ClearLuceneIndexRecord(9001);
            LuceneSearch.Optimize();
            Assert.Empty(LuceneSearch.Search("summary", ""));
        }

        [Fact]
        public void EveryMailTypeSentHasItsMergeFields()
        {
            foreach (var type in new[] { TemplateType.Activation, TemplateType.FailedUpload, TemplateType.Invitation, TemplateType.PasswordReset,
                TemplateType.ReceiveFiles, TemplateType.SuccessfulDownload, TemplateType.SuccessfulDownloadAnonymous, TemplateType.SuccessfulUpload, TemplateType.Signature })
            {
                Assert.NotNull(Templates.GetAvailableFieldsForTemplate(type));
            }
            var template = new Templates { Type = TemplateType.SuccessfulDownloadAnonymous, TextBody = "[%]FileName[%] at [%]DateAndTime[%]" };
            Assert.Equal("a.txt at noon", template.RenderPlainBody(new MergeFieldData { FileName = "a.txt", DateAndTime = "noon" }));
        }
    }
}
