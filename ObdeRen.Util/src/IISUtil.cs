using System;
using System.Diagnostics;
using System.DirectoryServices;
using System.Runtime.InteropServices;

namespace ObdeRen.Util
{
	// see http://support.microsoft.com/kb/816600
	public static class IISUtil
	{

		/*
		* This method will create a virtual directory on (in this example) the root
		* of IIS, using the default AppPool
		*
		*		siteID:			a unique ID or name for the virtual directory. 
		*		siteName:		alias for the virtual directory.
		*		physicalPath:	the physical path to where the files reside on the drive.
		*		HostHeaderName: the Host Header name.
		*       metabasePath:   the metabase path or IIS URL to where you want to add this virtual dir, for example, to site ID=7 - IIS://Localhost/W3SVC/7/Root
		**/
		public static void CreateSite(string siteID, string siteName, string physicalPath, string HostHeaderName = "", string metabasePath = "IIS://Localhost/W3SVC"){
			Console.WriteLine("\nCreating site {0}/{1}, mapping the Root application to {2}:", metabasePath, siteID, physicalPath);
			try{
				// Create the new virtual directory
				DirectoryEntry root = new DirectoryEntry(metabasePath);
				string newChildKeyClass = root.SchemaClassName.ToString();
				// The path must be a service node. Its schema class name with Service replaced by
				// Server gives the site class, e.g. IIsWebService to IIsWebServer.
				if (newChildKeyClass.EndsWith("Service")){ 
					DirectoryEntries vdirs = root.Children;
					DirectoryEntry newVDir = vdirs.Add(siteID, newChildKeyClass.Replace("Service","Server"));
					newVDir.Properties["ServerComment"].Value = siteName;
					// ":80:" plus the host header binds port 80 on all addresses. An empty header
					// answers any host name.
					newVDir.Properties["ServerBindings"].Value = ":80:" + HostHeaderName;
					newVDir.CommitChanges();

					DirectoryEntry newApp = newVDir.Children.Add("Root", "IIsWebVirtualDir");
					newApp.Properties["Path"][0] = physicalPath;
					newApp.Properties["AccessScript"][0] = true;
					//This will cause the newApp property changes to be saved in IIS.
					newApp.CommitChanges();
					Console.WriteLine(" Done. Your site will not start until you set the ServerBindings or SecureBindings property.");	
				} 
				else {
					Console.WriteLine(" Failed. A site can only be created in a service node.");	
				}
			}
			catch(Exception e){
				Console.WriteLine("Failed in CreateSite with the following exception: \n{0}", e.Message);
			}
		}


		/// <summary>
		/// Nothing is caught here, so any metabase or process error reaches the caller, possibly
		/// after part of the site is saved.
		/// </summary>
		public static void CreateWebSite(string siteID, string siteName, string physicalPath, string appPoolName, string HostHeaderName = "", string metabasePath = "IIS://Localhost/W3SVC"){
			// Create the new web Site with a web virtual directory named root
			DirectoryEntry root = new DirectoryEntry(metabasePath);
			// siteID becomes the metabase key, and AppRoot and the aspnet_regiis path below are
			// built from it, so all three must agree.
			DirectoryEntry newSite = (DirectoryEntry)root.Invoke("Create", new object[2] {"IIsWebServer", siteID});
			newSite.Invoke("Put", new object[2] {"ServerComment", siteName});
			newSite.Invoke("Put", new object[2] {"KeyType", "IIsWebServer"});
			newSite.Invoke("Put", new object[2] {"ServerBindings", ":80:" + HostHeaderName}); // *.EXTERNALCONFIG.HostHeaderName
			newSite.Invoke("Put", new object[2] {"ServerState", 2});
			newSite.Invoke("Put", new object[2] {"FrontPageWeb", 1});
			newSite.Invoke("Put", new object[2] {"DefaultDoc", ""});
			newSite.Invoke("Put", new object[2] {"ServerAutoStart", 1});
			newSite.Invoke("Put", new object[2] {"ServerSize", 1}); // Website should be configured for small size to avoid warning in IIS Manager!
			newSite.Invoke("SetInfo");
			DirectoryEntry newApp = newSite.Children.Add("Root", "IISWebVirtualDir");
			newApp.Properties["AppIsolated"][0] = 2;	// high isolation == out of process
			newApp.Properties["Path"][0] = physicalPath;
			newApp.Properties["AccessFlags"][0] = 513;
			newApp.Properties["FrontPageWeb"][0] = 1;
			newApp.Properties["AppRoot"][0] = "LM/W3SVC/" + siteID + "/Root";
			newApp.Properties["AppFriendlyName"][0] = "mft";
			newApp.CommitChanges();
			newSite.CommitChanges();

			// Adds a second binding on the machine name besides the host-header binding set above.
			newSite.Properties["ServerBindings"].Add(":80:" + Environment.MachineName);
			newSite.CommitChanges();
			//This will actually create the new app

			object[] args = new object[3] {0, appPoolName, true}; // 0 = InProc, 1 = OutOfProcDefaultPool, 2 = OutOfProcOwnPool
			// The third argument asks for appPoolName to be created when it does not exist.
			newApp.Invoke("AppCreate3", args);
			//This will set the app pool associated with the new app
			newApp.Properties["managedRuntimeVersion"].Value = "v4.0";
			newApp.InvokeSet("ManagedPipelineMode", new object[1] { 0 }); // 0 = Integrated, 1 = Classic
			newApp.CommitChanges();

			string version = "4.0.30319";

			// The last folder of the runtime path is dropped and the fixed version folder
			// appended. For example, ...\Framework64\v4.0.30319\ becomes
			// ...\Framework64\v4.0.30319\, so Framework or Framework64 follows the calling
			// process.
			var runtimeDirectory = RuntimeEnvironment.GetRuntimeDirectory();
			// Cut off trailing '\'.
			int pos = runtimeDirectory.Remove(runtimeDirectory.Length-1, 1).LastIndexOf("\\");
			string frameworkDirectory = runtimeDirectory.Remove(pos, runtimeDirectory.Length-pos);
			frameworkDirectory = frameworkDirectory + "\\v" + version + "\\";

			Process proc = new Process();
			proc.StartInfo.UseShellExecute = false;
			proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			proc.StartInfo.CreateNoWindow = true;
			proc.StartInfo.RedirectStandardOutput = true;
			proc.StartInfo.RedirectStandardError = true;
			proc.StartInfo.FileName = frameworkDirectory + "aspnet_regiis";
			// Quotes are stripped from siteID so the argument stays one quoted path. A null siteID
			// gives "/W3SVC//Root".
			proc.StartInfo.Arguments = "-s \"/W3SVC/" + (siteID ?? "").Replace("\"", "") + "/Root\"";
			proc.Start();
			proc.WaitForExit();
		}


		/// <summary>
		/// This method will set a single property of a metabase (IIS) path.
		/// For example, propertyName SecureBindings with value "X:443:" at metabasePath /W3SVC/5
		/// to set web 5's secure bindings to port 443
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="newValue"></param>
		/// <param name="metabasePath"></param>
		public static void SetSingleProperty(string propertyName, object newValue, string metabasePath = "IIS://Localhost/W3SVC"){
			// newValue is dereferenced here, outside the try, so a null value throws to the
			// caller.
			Console.WriteLine("\nSetting single property at {0}/{1} to {2} ({3}):", metabasePath, propertyName, newValue, newValue.GetType());
			try{
				DirectoryEntry de = new DirectoryEntry(metabasePath);
				PropertyValueCollection oldValuePVC = de.Properties[propertyName];
				String oldType = oldValuePVC.Value.GetType().ToString();
				String newType = newValue.GetType().ToString();
				Console.WriteLine(" Old value of {0} is {1} ({2})", propertyName, oldValuePVC.Value, oldType);
				// Writes only when the runtime type names match, so an int for a property holding
				// a string is refused. A property without a value throws and lands in the catch.
				if (newType.Equals(oldType)){
					de.Properties[propertyName][0] = newValue;
					de.CommitChanges();
					Console.WriteLine("Done");
				}
				else{
					Console.WriteLine(" Failed in SetSingleProperty; type of new value does not match property");	
				}
			}
			catch(Exception e){
				// The check needs this exact message text; any other wording falls to the generic
				// branch.
				if ("HRESULT 0x80005006" == e.Message)
					Console.WriteLine(" Property {0} does not exist at {1}", propertyName, metabasePath); 
				else
					Console.WriteLine("Failed in SetSingleProperty with the following exception: \n{0}", e.Message);
			}
		}

		/// <summary>
		/// Tries IDs from 1 upward and returns the first whose Add does not throw. The added entry
		/// is never committed, so nothing is created. Any exception from Add, not only an ID in use,
		/// moves on to the next ID. An unreachable path or a non-service node throws to the caller.
		/// </summary>
		public static int FindNextAvailableSiteID(string metabasePath = "IIS://Localhost/W3SVC"){
			int siteID = 1;
			bool open = true;
			while (open) {
				DirectoryEntry root = new DirectoryEntry(metabasePath);
				string newChildKeyClass = root.SchemaClassName.ToString();
				if (!newChildKeyClass.EndsWith("Service"))
					throw new InvalidOperationException("A site ID can only be found in a service node.");
				try{
					DirectoryEntries vdirs = root.Children;
					DirectoryEntry newVDir = vdirs.Add(siteID.ToString(), newChildKeyClass.Replace("Service", "Server"));
					open = false;
				}
				catch {
					siteID++;
				}
			}
			return siteID;
		}
	}
}
