/*
 * Builds the localization sources from a tab-separated text table. Lines are read, quoted
 * multi-line cells are rejoined, and each row is turned into ResourceRecord items. The row listing
 * "Section(s)" supplies the language names and is removed before output. From the rest, one C#
 * file is written with an interface and one class per language for every distinct section. One
 * JavaScript file per language holds the non-enum records. All paths are relative to the working
 * directory, and existing outputs are overwritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using ObdeRen.Util;

namespace PRILEVEX.Localization
{
    public static class Generator
    {
        private const string localizationFileName = "../../../../shared/PRILEVEX.Localization/Localization.txt";
        private const string JsLocalizationFileNames = "../../../../web ui/PRILEVEX.WebUI/Localization/Localization{0}.js";
        private const string generatedLocalizationClassesFileName = "../../../../shared/PRILEVEX.Localization/GeneratedLocalization.cs";
        private const string generatedLocalizationNamespace = "PRILEVEX.Localization";

        static List<string[]> LoadLocalizationRecordsFromFile()
        {
            // Non-breaking spaces become plain spaces before splitting on tabs, and rows with a
            // blank second column are dropped; every row needs at least one tab, or item[1]
            // throws.
            var records = ConcatMultiline(File.ReadLines(localizationFileName, Encoding.Default))
                .Select(line => FixWhitespace(line).Split(new[] {'\t'}))
                .Where(item => !string.IsNullOrWhiteSpace(item[1]))
                .ToList();

            return records;
        }

        /// <summary>
        /// While the record built so far has an odd number of double quotes it is still inside a
        /// quoted cell, so the next line is appended after a CRLF. Example: a&lt;tab&gt;"x followed
        /// by y" joins into one record with two quotes, and the line after that starts a new
        /// record. The last record is added after the loop.
        /// </summary>
        static IEnumerable<string> ConcatMultiline(IEnumerable<string> records)
        {
            var result = new List<string>();
            string lastRecord = null;
            records.ForEach(record =>
            {
                if (IsCountQuotesOdd(lastRecord))
                {
                    lastRecord += "\r\n" + record;
                    return;
                }
                if (lastRecord != null)
                    result.Add(lastRecord);
                lastRecord = record;
            });

            if (lastRecord != null)
                result.Add(lastRecord);

            return result;
        }

        static bool IsCountQuotesOdd(string buff)
        {
            // null counts as even, so the first line always opens a new record.
            if (buff != null)
                return buff.Count(c => c == '"')%2 == 1;
            return false;
        }

        static string FixWhitespace(string text)
        {
            return text.Replace('\u00A0', ' ');
        }

        public static void GenerateLocalizationFromResourceFile()
        {
            var records = LoadLocalizationRecordsFromFile()
                .SelectMany(ResourceRecord.CreateFromRecord)
                .ToList();

            GenerateLocalizationFile(records);
        }

        internal static void GenerateLocalizationFile(List<ResourceRecord> records)
        {
            // ExtractLanguages removes the header row from records, so it has to run before
            // generation, which then sees only data rows.
            var languages = ExtractLanguages(records);
            var localization = GenerateLocalization(records, languages);
            if (File.Exists(generatedLocalizationClassesFileName))
            {
                // File.WriteAllText fails on a read-only file, so the attribute is reset to Normal
                // first.
                File.SetAttributes(generatedLocalizationClassesFileName, FileAttributes.Normal);
            }
            File.WriteAllText(generatedLocalizationClassesFileName, localization);
            int langIndex = 0;
            languages.ForEach(lang =>
            {
                // langIndex counts up with the languages, pairing the n-th language name with
                // index n.
                var jsContent = GenerateJsLocalization(records, lang, langIndex++);
                var jsFilename = String.Format(JsLocalizationFileNames, lang);
                if (File.Exists(jsFilename))
                {
                    File.SetAttributes(jsFilename, FileAttributes.Normal);
                }
                File.WriteAllText(jsFilename, jsContent);
            });
        }

        private static string GenerateLocalization(List<ResourceRecord> records, string[] languages)
        {
            var sections = records.SelectMany(rec => rec.Sections).Distinct();
            // Aggregate without a seed throws on an empty sequence, so at least one section must
            // exist; the appended "\r\n}" supplies the file's final closing brace.
            var body = sections
                .Select(sect => GenerateSectionClasses(
                    sect,
                    records.Where(rec => rec.Sections.Contains(sect)).ToList(),
                    languages,
                    sections.ToArray(),
                    records))
                .Aggregate((accu, item) => accu + item);
            return Template.FilePrefix(generatedLocalizationNamespace) + body + "\r\n}";
        }

        static string GenerateSectionClasses(string section, List<ResourceRecord> records, string[] languages, string[] allSections, List<ResourceRecord> allRecords)
        {
            // langIndex restarts at 0 for every section, matching the order of the language
            // header.
            var langIndex = 0;
            return GenerateSectionInterface(section, records, allSections) +
                   languages.Select(lang =>
                   {
                       var classItem = GenerateSectionLanguageClass(section, records, lang, langIndex++, allSections, allRecords);
                       return classItem;
                   }).Aggregate((accu, item) => accu + item);
        }

        static string GenerateSectionInterface(string section, IEnumerable<ResourceRecord> records, string[] allSections)
        {
            // A blank section name marks the common interface, which also gets an InterfaceSection
            // entry for every section, the blank one included.
            var hasSection = !string.IsNullOrWhiteSpace(section);
            return Template.InterfacePrefix(hasSection, section) +
                   records.Select(Template.InterfaceField).Aggregate((accu, item) => accu + item) +
                   (hasSection ? "" : allSections.Select(Template.InterfaceSection).Aggregate((accu, item) => accu + item)) +
                   Template.InterfaceSuffix();
        }

        static string GenerateSectionLanguageClass(string section, IEnumerable<ResourceRecord> records, string lang, int langIndex, string[] allSections, List<ResourceRecord> allRecords)
        {
            var hasSection = !string.IsNullOrWhiteSpace(section);
            string classRecords =
                records.Select(rec => Template.ClassField(rec, langIndex))
                    .Aggregate((accu, item) => accu + item);
            return Template.ClassPrefix(section, hasSection, lang) +
                   classRecords +
                   (hasSection ? "" : allSections.Select(sec => Template.ClassSection(sec, lang)).Aggregate((accu, item) => accu + item)) +
                   Template.ClassSuffix(hasSection, langIndex, hasSection ? records : allRecords);
        }

        static string GenerateJsLocalization(List<ResourceRecord> records, string lang, int langIndex)
        {
            // Aggregate puts each item before the running text, so records A, B, C come out as C,
            // B, A; enum records are left out of the script.
            return records
                .Where(rec => !rec.IsEnum)
                .Select(rec => Template.JsField(rec, langIndex))
                .Aggregate((accu, item) => item + accu);
        }

        static string[] ExtractLanguages(List<ResourceRecord> records)
        {
            // First throws if no record lists the Section(s) section; that row's texts are the
            // language names in column order.
            var langsRecord = records.First(rec => rec.Sections.Contains("Section(s)")); //row with languages
            var languages = langsRecord.TextInLanguage;
            records.Remove(langsRecord);
            return languages;
        }
    }
}
