/*
 * Reads a SQL script embedded in this assembly's manifest resources and returns its whole text as
 * one string.
 */
using System.Reflection;
using System.IO;

namespace PRILEVEX.DataLayer
{
    public class ResourceLoadTest
    {
        public static string LoadResourceTest()
        {
            Assembly currentAssembly = Assembly.GetExecutingAssembly();

            currentAssembly.GetManifestResourceStream("PRILEVEX.DataLayer.Sql.GeneratedAllSpCreatorsMerged.sql");

            // The resource name must match exactly; on a miss the stream is null and the
            // StreamReader constructor throws ArgumentNullException. Disposing the reader also
            // closes the stream.
            using(StreamReader streamReader = new StreamReader(currentAssembly.GetManifestResourceStream("PRILEVEX.DataLayer.Sql.GeneratedAllSpCreatorsMerged.sql")))
            {
                return streamReader.ReadToEnd();
            }
        }
    }
}
