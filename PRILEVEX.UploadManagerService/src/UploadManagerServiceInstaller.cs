/*
 * Registered with the install tooling, this sets the service to run as LocalSystem with automatic
 * start, then starts it as soon as installation finishes.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace PRILEVEX.UploadManagerService
{
    [RunInstaller(true)]
    public class UploadManagerServiceInstaller : Installer
    {
        /// <summary>
        /// Must equal the name set on serviceInstaller, because OnAfterInstall looks the service up
        /// by this value to start it.
        /// </summary>
        private readonly string ServiceName = "Policy Patrol MFT Upload Manager";
        private ServiceInstaller serviceInstaller;
        private ServiceProcessInstaller processInstaller;

        public UploadManagerServiceInstaller()
        {
            processInstaller = new ServiceProcessInstaller();
            serviceInstaller = new ServiceInstaller();

            processInstaller.Account = ServiceAccount.LocalSystem;

            serviceInstaller.StartType = ServiceStartMode.Automatic;
            serviceInstaller.ServiceName = "Policy Patrol MFT Upload Manager";
            serviceInstaller.Description = "Do not stop this service because it is a requirement for Managed File Transfer. The service handles file transfers and Active Directory syncronization.";

            Installers.Add(serviceInstaller);
            Installers.Add(processInstaller);
        }

        protected override void OnAfterInstall(System.Collections.IDictionary savedState)
        {
            base.OnAfterInstall(savedState);

            // Starting the service here makes it run right after install instead of waiting for
            // the next boot.
            ServiceController controller = new ServiceController(ServiceName);
            controller.Start();
        }
    }
}
