/*
 * Finds numbered tenant upgrade SQL scripts and runs, in ascending order, the ones newer than the
 * version recorded in the database. Scripts come from PathsAndScripts or, when that is empty, from
 * every embedded resource of the data layer assembly. A path filter picks the tenant update set,
 * and the last dot segment of each file name gives the script's number. The current version comes
 * from CurrentVersion or, when that is blank, from the DbVersion row of mftconfig, and
 * ApplyUpgrade writes "V" plus each applied script's number back to that row. Pass the result of
 * GetTenantUpgradeScripts to ApplyUpgrade on an instance that has a dataAccessProvider.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ObdeRen.DataAccess;
using QuariTo.Logging;

#endregion

namespace PRILEVEX.DataLayer
{
    public class ChangeSqlSchema
    {
        public DataAccessProvider dataAccessProvider { get; set; }
        public string DbName { get; set; }
        /// <summary>
        /// Holds a version such as "V1_0" or "V14". When blank, it is read from the database on
        /// first use and then kept here.
        /// </summary>
        public string CurrentVersion { get; set; }
        /// <summary>
        /// Maps resource path to script text. When empty, GetAllUpgradeScripts loads the embedded
        /// resources instead.
        /// </summary>
        public Dictionary<string,string> PathsAndScripts { get; set; }
        public ILogStuff Log { get; set; }
        /// <summary>
        /// With a non-blank currentVersion no query is needed to learn the version, but
        /// ApplyUpgrade still needs dataAccessProvider set through the property before it can run
        /// scripts.
        /// </summary>
        public ChangeSqlSchema(string dbName, string currentVersion, ILogStuff log = null)
        {
            DbName = dbName;
            CurrentVersion = currentVersion;
            Log = log ?? new NoLogger();
            PathsAndScripts = new Dictionary<string, string>();
        }
        /// <summary>
        /// Leaves DbName and CurrentVersion blank, so both are read from mftconfig (the
        /// CompanyAlias and DbVersion rows) when first needed.
        /// </summary>
        public ChangeSqlSchema(DataAccessProvider dataAccessProvider, ILogStuff log = null)
        {
            this.dataAccessProvider = dataAccessProvider;
            Log = log ?? new NoLogger();
            DbName = string.Empty;
            CurrentVersion = string.Empty;
            PathsAndScripts = new Dictionary<string, string>();
        }

        /// <summary>
        /// Keeps only scripts numbered above the current version. For example, with CurrentVersion
        /// "V12" and scripts 10 to 14, it returns 13 and 14.
        /// </summary>
        public SortedList<int, string> GetTenantUpgradeScripts()
        {
            var sortedList = GetAllUpgradeScripts(PathsAndScripts, "Sql", "V1_0", "MySql", "Tenant", "Update");
            var intDbVersion = GetCurrentDbVersion();
            var sl = new SortedList<int, string>();
            foreach( var script in sortedList.Where(script => script.Key > intDbVersion ))
            {
                sl.Add( script.Key, script.Value );
            }
            return sl;
        }

        /// <summary>
        /// Each component is trimmed, lower-cased and joined with dots, so ("Sql", "V1_0", "MySql",
        /// "Tenant", "Update") gives "sql.v1_0.mysql.tenant.update", which may match anywhere in
        /// the lower-cased path. A null or empty dictionary is replaced by all embedded resources.
        /// </summary>
        public static SortedList<int, string> GetAllUpgradeScripts(Dictionary<string, string> pathsAndScripts, params string[] pathComponents)
        {
            if (pathsAndScripts == null || pathsAndScripts.Count == 0)
            {
                pathsAndScripts = LoadAllScripts();
            }

            var sortedList = new SortedList<int, string>();
            var splittedPcs = pathComponents.Select(pc=> pc.ToLower().Trim());
            var joinedPath = string.Join(".", splittedPcs);


            // The "Always" test below runs on the original path, so unlike the path match it is
            // case-sensitive.
            foreach (var kvp in pathsAndScripts)
            {
                var path = kvp.Key;
                var script = kvp.Value;

                //Getting All scripts matching current Path and removing all scripts that always need to run.
                if (path.ToLower().Contains(joinedPath) && !path.Contains("Always"))
                {
                    var number = 0;
                     var fn = GetFileNameFromResourcePath(path);
                     // A path whose number segment does not parse as an int is skipped. Two paths
                     // with the same number, such as "05" and "5", make SortedList.Add throw
                     // ArgumentException.
                     if (Int32.TryParse(fn, out number))
                     {
                        sortedList.Add(number, script);
                     }
                }
            }
            return sortedList;
        }

        /// <summary>
        /// Takes the last dot segment before the extension. For "a.tenant.update.0005.sql",
        /// dropping ".sql" leaves "a.tenant.update.0005", GetExtension gives ".0005", and
        /// Substring(1) returns "0005", which parses to 5.
        /// </summary>
        private static string GetFileNameFromResourcePath(string scriptPath)
        {
            var fileName = Path.GetFileNameWithoutExtension(scriptPath);
            return Path.GetExtension(fileName).Substring(1);
        }

        /// <summary>
        /// Reads every manifest resource as text, keyed by its full resource name, so the result
        /// also holds non-script resources that the path filter later drops. Throws when a listed
        /// resource has no stream.
        /// </summary>
        private static Dictionary<string, string> LoadAllScripts()
        {
            Assembly asm = GetDataLayerAssembly();
            string[] manifestResourceNames = asm.GetManifestResourceNames();

            var pathsAndScripts = new Dictionary<string,string>();

            foreach (var m in manifestResourceNames)
            {
                var str = asm.GetManifestResourceStream(m);
                if (str == null)
                {
                    throw new Exception("MissingResource " + m);
                }
                var script = new StreamReader(str).ReadToEnd();
                pathsAndScripts.Add(m,script);
            }
            return pathsAndScripts;
        }

        /// <summary>
        /// Uses the running assembly when its full name contains "PRILEVEX.DataLayer"; otherwise it
        /// loads PRILEVEX.DataLayer.dll by file name.
        /// </summary>
        private static Assembly GetDataLayerAssembly()
        {
            var asm = Assembly.GetExecutingAssembly();
            if (!asm.FullName.Contains("PRILEVEX.DataLayer"))
            {
                asm = Assembly.LoadFrom("PRILEVEX.DataLayer.dll");
            }
            return asm;
        }


        /// <summary>
        /// A version read from the database is stored in CurrentVersion, so later calls reuse it.
        /// "V1_0" maps to 1; otherwise the text after "V" must parse as an int, so "V14" gives 14,
        /// while "V1_1" or "14" throw FormatException.
        /// </summary>
        private int GetCurrentDbVersion()
        {
            if (string.IsNullOrWhiteSpace(CurrentVersion))
            {
                Log.Log("Reading current version from db...");
                CurrentVersion = ReadCurrentVersionFromDb();
                Log.Log("Current Version is: {0}", CurrentVersion);
            }

            var intDbVersion = 0;
            if (!CurrentVersion.StartsWith("V"))
            {
                throw new FormatException(String.Format("Unknown version format: '{0}'", CurrentVersion));
            }

            if (CurrentVersion == "V1_0")
            {
                intDbVersion = 1;
            }
            else
            {
                var intString = CurrentVersion.Substring(1);
                if (!Int32.TryParse(intString, out intDbVersion))
                {
                    throw new FormatException(String.Format("Unknown version format for: '{0}'", CurrentVersion));
                }
            }
            return intDbVersion;
        }

        /// <summary>
        /// Reads the DbVersion row of mftconfig. Throws NullReferenceException when no provider was
        /// given or the query returns null.
        /// </summary>
        private string ReadCurrentVersionFromDb()
        {
            if (dataAccessProvider == null)
            {
                throw new NullReferenceException("dataAccessProvider ");
            }
            var scalar = dataAccessProvider.PrepareTextCommand("select propertyValue from mftconfig where propertyName='DbVersion'").ExecuteScalar();
            if (scalar == null)
            {
                throw new NullReferenceException("scalar");
            }
            return scalar.ToString();
        }

        /// <summary>
        /// Returns true when there is nothing to apply. The version row is updated after each
        /// script that succeeds.
        /// </summary>
        public bool ApplyUpgrade(SortedList<int, string> sortedList)
        {
            // CurrentVersion can still be blank here if the list was built without reading the
            // version.
            Log.Log("Current Version is: {0}", CurrentVersion);

            // An empty list returns before the provider check, so it succeeds even without a
            // dataAccessProvider. After a full run the method also returns true; failures surface
            // only as exceptions.
            if (sortedList == null || sortedList.Count == 0)
            {
                return true;
            }

            if (dataAccessProvider == null)
            {
                throw new ArgumentNullException("dataAccessProvider");
            }

            // A blank DbName is filled from the CompanyAlias row of mftconfig.
            if (String.IsNullOrWhiteSpace(DbName))
            {
                DbName = dataAccessProvider.PrepareTextCommand("select propertyValue from mftconfig where propertyName='CompanyAlias'").ExecuteScalar().ToString();
            }

            foreach (var script in sortedList)
            {
                var index = script.Key;
                // Scripts are format strings: {0} becomes DbName, and a literal brace in the
                // script text must be doubled, or string.Format throws FormatException before the
                // script runs.
                var formattedScript = string.Format(script.Value, DbName);

                Log.Log("Trying to upgrade to version {0} and apply the following script: \r\n {1}", index, formattedScript);

                try
                {
                    var affectedRows = dataAccessProvider.PrepareTextCommand(formattedScript).ExecuteNonQuery();
                     Log.Log("Script was applied and there were {0} affected rows", affectedRows);
                }
                catch (Exception e)
                {
                    Log.Log("Could not apply the transition to version {0} because of exception: {1}", index, e);
                    // Rethrowing leaves the stored version at the last applied script, so only the
                    // failed script and later ones run again on the next upgrade.
                    throw;
                }

                // This update runs only after the script succeeded. It records "V" plus the
                // script's number, such as "V13", the form GetCurrentDbVersion parses.
                dataAccessProvider.PrepareTextCommand("update mftconfig SET propertyValue = @l_version where propertyName='DbVersion';")
                    .AddParam("version", System.Data.DbType.String, "V" + index).ExecuteNonQuery();
            }
                
            // SortedList iterates keys in ascending order, so the maximum is the last key applied,
            // and this writes the same value as the final per-script update.
            var newVersion = "V" + sortedList.Keys.Max();
                
            var sql = string.Format("update mftconfig SET propertyValue ='{0}' where propertyName='DbVersion';", newVersion);
            Log.Log("Upgrading db version to: {0} ...", newVersion);
            dataAccessProvider.PrepareTextCommand(sql).ExecuteNonQuery();
            Log.Log("Done applying upgrade scripts");
            return true;
        }


        public static Int32 GetLatestTenantUpgradeScript()
        {
            // Passing null always loads the embedded resources, regardless of any instance's
            // PathsAndScripts.
            var sortedList = GetAllUpgradeScripts(null, "Sql", "V1_0", "MySql", "Tenant", "Update");
            // Max throws InvalidOperationException when no tenant update script is found.
            return sortedList.Keys.Max();
        }


    }


}
