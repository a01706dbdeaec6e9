namespace PRILEVEX.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Xunit;

    public class LocalizationGeneratorTests
    {
        [Fact]
        public void GeneratorWritesClassesAndJsFromTheTextFile()
        {
            // The generator reads and writes relative to its working directory, four levels down.
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var work = Directory.CreateDirectory(Path.Combine(root, "a", "b", "c", "d")).FullName;
            var shared = Directory.CreateDirectory(Path.Combine(root, "shared", "PRILEVEX.Localization")).FullName;
            var js = Directory.CreateDirectory(Path.Combine(root, "web ui", "PRILEVEX.WebUI", "Localization")).FullName;
            File.Copy(Path.Combine(RepoRoot(), "PRILEVEX.Localization", "Localization.txt"), Path.Combine(shared, "Localization.txt"));

            var run = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PRILEVEX.Localization.exe") + "\"") { WorkingDirectory = work, UseShellExecute = false, RedirectStandardError = true });
            var error = run.StandardError.ReadToEnd();
            run.WaitForExit();
            Assert.True(run.ExitCode == 0, error);

            var cs = File.ReadAllText(Path.Combine(shared, "GeneratedLocalization.cs"));
            Assert.Contains("public partial interface IExpirationLocalization : ILocalization", cs);
            Assert.Contains("string RemainingDownloadsInterval(object minDownloads, object maxDownloads);", cs);
            Assert.Contains("public partial class ExpirationLocalizationDe : LocalizationDe, IExpirationLocalization", cs);
            Assert.Contains("return @\"zwischen \" + minDownloads + \" und \" + maxDownloads + \" Downloads verbleiben\";", cs);
            Assert.Contains("return @\"The \" + (Convert.ToString(fileCount) == \"1\" ? File : Files) + \" in this transfer will expire in \" + remainingTime;", cs);
            Assert.Contains("return (Convert.ToString(howMany) == \"1\" ? Day : Days);", cs);
            Assert.Contains("public string Files { get { return @\"Dateien\"; } }", cs);
            Assert.Contains("case \"ExpireDateOptionsEnumExpireDateOn\" : return @\"… expire on …\";", cs);
            Assert.Contains("public partial class WidgetLocalizationEn : LocalizationEn, IWidgetLocalization", cs);

            var en = File.ReadAllText(Path.Combine(js, "LocalizationEn.js"));
            Assert.Contains("function Files(){return \"Files\";}", en);
            Assert.Contains("function RemainingDownloadsInterval(minDownloads, maxDownloads){return \"between \" + minDownloads + \" and \" + maxDownloads + \" downloads remaining\";}", en);
            Assert.DoesNotContain("ExpireDateOptionsEnum", en);
            Assert.Contains("function InvalidExpiration(){return \"Ungültiges Ablaufdatum\";}", File.ReadAllText(Path.Combine(js, "LocalizationDe.js")));
            Directory.Delete(root, true);
        }

        private static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "PRILEVEX.Localization"))) dir = dir.Parent;
            return dir.FullName;
        }
    }
}
