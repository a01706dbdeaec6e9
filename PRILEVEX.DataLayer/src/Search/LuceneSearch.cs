using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;

namespace PRILEVEX.Search
{
    /// <summary>
    /// One indexed mftSearch row: the text of a transfer (subject, body, parties, file names).
    /// </summary>
    public class SearchData
    {
        public int SearchId { get; set; }
        public string FileTransferId { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Sender { get; set; }
        public string Recepiet { get; set; }
        public string FileName { get; set; }
    }

    /// <summary>
    /// The transfer search index, shared by the upload manager (writer) and the web UI (reader). Its folder is
    /// appSettings "luceneIndexFolder", by default "LuceneIndex" under the application's base directory.
    /// </summary>
    public static class LuceneSearch
    {
        private const LuceneVersion Version = LuceneVersion.LUCENE_48;
        private const int MaxHits = 1000;
        private static readonly string[] TextFields = { "Subject", "Body", "Sender", "Recepiet", "FileName" };

        private static FSDirectory OpenDirectory()
        {
            return FSDirectory.Open(new DirectoryInfo(ConfigurationManager.AppSettings["luceneIndexFolder"]
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LuceneIndex")));
        }

        private static void Write(Action<IndexWriter> action)
        {
            using (var directory = OpenDirectory())
            using (var writer = new IndexWriter(directory, new IndexWriterConfig(Version, new StandardAnalyzer(Version))))
            {
                action(writer);
            }
        }

        /// <summary>
        /// Adds each row, replacing the document already indexed under its SearchId.
        /// </summary>
        public static void AddUpdateLuceneIndex(IEnumerable<SearchData> searchData)
        {
            Write(writer =>
            {
                foreach (var data in searchData)
                {
                    var document = new Document
                    {
                        new StringField("SearchId", data.SearchId.ToString(), Field.Store.YES),
                        new StringField("FileTransferId", data.FileTransferId ?? "", Field.Store.YES)
                    };
                    var values = new[] { data.Subject, data.Body, data.Sender, data.Recepiet, data.FileName };
                    for (int i = 0; i < TextFields.Length; i++)
                    {
                        document.Add(new TextField(TextFields[i], values[i] ?? "", Field.Store.YES));
                    }
                    writer.UpdateDocument(new Term("SearchId", data.SearchId.ToString()), document);
                }
            });
        }

        public static void ClearLuceneIndexRecord(long searchId)
        {
            Write(writer => writer.DeleteDocuments(new Term("SearchId", searchId.ToString())));
        }

        public static void Optimize()
        {
            Write(writer => writer.ForceMerge(1));
        }

        /// <summary>
        /// Searches one field, or every text field when fieldName is empty. Text that is no valid query
        /// syntax is searched as plain words. An empty term or a missing index gives no hits.
        /// </summary>
        public static IEnumerable<SearchData> Search(string input, string fieldName)
        {
            using (var directory = OpenDirectory())
            {
                if (string.IsNullOrWhiteSpace(input) || !DirectoryReader.IndexExists(directory))
                {
                    return new List<SearchData>();
                }
                var analyzer = new StandardAnalyzer(Version);
                var parser = string.IsNullOrEmpty(fieldName)
                    ? new MultiFieldQueryParser(Version, TextFields, analyzer)
                    : new QueryParser(Version, fieldName, analyzer);
                Query query;
                try
                {
                    query = parser.Parse(input.Trim());
                }
                catch (ParseException)
                {
                    query = parser.Parse(QueryParserBase.Escape(input.Trim()));
                }
                using (var reader = DirectoryReader.Open(directory))
                {
                    var searcher = new IndexSearcher(reader);
                    return searcher.Search(query, MaxHits).ScoreDocs.Select(hit => ToSearchData(searcher.Doc(hit.Doc))).ToList();
                }
            }
        }

        private static SearchData ToSearchData(Document document)
        {
            return new SearchData
            {
                SearchId = int.Parse(document.Get("SearchId")),
                FileTransferId = document.Get("FileTransferId"),
                Subject = document.Get("Subject"),
                Body = document.Get("Body"),
                Sender = document.Get("Sender"),
                Recepiet = document.Get("Recepiet"),
                FileName = document.Get("FileName")
            };
        }
    }
}
