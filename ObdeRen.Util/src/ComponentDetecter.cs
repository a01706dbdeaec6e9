/*
 * Locates a Windows service's config file. It picks the one installed service whose name contains
 * ServiceName, reads that service's ImagePath from the registry, strips any quotes, takes the
 * folder and checks that ServiceConfigFileName exists there. Any failure along the way yields an
 * empty string, and the error is written to the console.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.ServiceProcess;

namespace ObdeRen.Util
{
    //---------------------------------------------------------------------------------
    #region ComponentDetecter Class
    /// <summary>
    /// MFT component detection
    /// </summary>
    public class ComponentDetecter
    {
        #region Constant Variables
        private const string CONFIG_FILE_NAME = "PRILEVEX.UploadManagerService.exe.config";
        private const string SERVICE_NAME = "PRILEVEX.UploadManagerService";
        #endregion Constant Variables
        #region Global Variables
        /// <summary>
        /// Used as a case-sensitive substring of installed service names, not as an exact name.
        /// </summary>
        private string _serviceName;
        private string _serviceConfigFileName;
        #endregion Global Variables

        #region Properties
        public string ServiceName
        {
            get {return _serviceName;}
            set {_serviceName = value;}
        }
        public string ServiceConfigFileName
        {
            get {return _serviceConfigFileName;}
            set { _serviceConfigFileName = value; }
        }
        #endregion Properties
        #region Constructors

        /// <summary>
        /// ComponentDetecter class default Constructor
        /// </summary>
        public ComponentDetecter(string serviceName = SERVICE_NAME, string serviceConfigFileName = CONFIG_FILE_NAME)
        {
            ServiceName = serviceName;
            ServiceConfigFileName = serviceConfigFileName;
        }
        /// <summary>
        /// ComponentDetecter class overloaded Constructor
        /// </summary>
        public ComponentDetecter()
        {
            ServiceName = SERVICE_NAME;
            ServiceConfigFileName = CONFIG_FILE_NAME;
        }
        #endregion Constructors
        #region Class Functions
        /// <summary>
        ///  Finds the config file of the MFT service in the service's install directory
        /// </summary>
        /// <returns> Config file path, or an empty string if not found </returns>
        public string DetectMFTComponent()
        {
            ServiceController service = new ServiceController();
            string sImagePath = string.Empty;
            string sPlayerConfigFilePath = string.Empty;

            try
            {
                ServiceController[] services = ServiceController.GetServices();
                // Single throws when no service name, or more than one, contains ServiceName. The
                // catch below turns either case into an empty result.
                service = services.Single(svc => svc.ServiceName.Contains(ServiceName));

                sImagePath = GetServiceImagePath(service.ServiceName).Trim();
                Console.WriteLine("Service Image Path: " + sImagePath);
                // A quoted ImagePath may be followed by arguments. For example,
                // "\"C:\\App\\svc.exe\" -run" becomes C:\App\svc.exe. With no closing quote,
                // IndexOf returns -1, so everything after the opening quote is kept.
                if (sImagePath.StartsWith("\""))
                {
                    int closingQuote = sImagePath.IndexOf('"', 1);
                    sImagePath = closingQuote > 0 ? sImagePath.Substring(1, closingQuote - 1) : sImagePath.Substring(1);
                }

                // Reduces the executable path to its folder, for example C:\App, which is where
                // the config file is looked for.
                sImagePath = Path.GetDirectoryName(sImagePath);
                Console.WriteLine("Service Image Path: " + sImagePath);

                Console.WriteLine("Config: " + sImagePath + "\\" + ServiceConfigFileName);
                // If the file is absent, sPlayerConfigFilePath keeps its initial empty string.
                if (File.Exists(sImagePath + "\\" + ServiceConfigFileName))
                    sPlayerConfigFilePath = sImagePath + "\\" + ServiceConfigFileName;
            }
            catch (Exception e)
            {
                Console.WriteLine("Service not found.");
                Console.WriteLine("Exception: " + e.Message);
                Console.WriteLine("StackTrace: " + e.StackTrace);
            }
            return sPlayerConfigFilePath;
        }
        /// <summary>
        /// Returns windows service image path by service name.
        /// </summary>
        /// <param name="serviceName" type="string">
        /// <para>
        /// Windows service name.
        /// </para>
        /// </param>
        /// <returns>
        /// Image path name
        /// </returns>
        private string GetServiceImagePath(string serviceName)
        {
            // The service's key under HKEY_LOCAL_MACHINE holds its ImagePath value.
            string serviceRootKey = @"SYSTEM\CurrentControlSet\Services\" + serviceName;
            string imagePathName = string.Empty;
            RegistryKey localMachine = Registry.LocalMachine;
            try
            {
                RegistryKey key = localMachine.OpenSubKey(serviceRootKey);
                // A missing key makes OpenSubKey return null, and a missing value makes GetValue
                // return null. Either one throws here, and the catch maps it to an empty string.
                imagePathName = key.GetValue("ImagePath").ToString();
                key.Close();

                // Expands any %VAR% tokens left in the path, so it can be used as a file system
                // path.
                imagePathName = System.Environment.ExpandEnvironmentVariables(imagePathName);
            }
            catch (System.Exception)
            {
                imagePathName = string.Empty;
            }
            return imagePathName;
        }
        #endregion Class Functions
    }
    #endregion ComponentDetecter Class
    //---------------------------------------------------------------------------------
}
