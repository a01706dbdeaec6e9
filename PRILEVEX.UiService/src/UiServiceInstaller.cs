/*
 * Install-time setup, found by installer tools through RunInstaller, that registers the service to
 * run as LocalSystem with automatic start and starts it right after installation.
 */
namespace PRILEVEX.UiService
{
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.ServiceProcess;

    [RunInstaller(true)]
    public class UiServiceInstaller : Installer
    {
        private readonly string ServiceName = "PRILEVEX UiService";
        private ServiceInstaller serviceInstaller;
        private ServiceProcessInstaller processInstaller;

        public UiServiceInstaller()
        {
            processInstaller = new ServiceProcessInstaller();
            serviceInstaller = new ServiceInstaller();

            processInstaller.Account = ServiceAccount.LocalSystem;
            serviceInstaller.StartType = ServiceStartMode.Automatic;

            serviceInstaller.ServiceName = "Policy Patrol MFT Portal";
            serviceInstaller.Description = "This service could be used in case the Policy Patrol MFT Upload Manager service is moved on another machine. ";
            this.Installers.Add(serviceInstaller);
            this.Installers.Add(processInstaller);
        }

        protected override void OnAfterInstall(System.Collections.IDictionary savedState)
        {
            base.OnAfterInstall(savedState);
            // The controller targets the name given to serviceInstaller, since that is the name
            // the service was registered under; Start returns without waiting for the service to
            // reach Running.
            var sc = new ServiceController(this.serviceInstaller.ServiceName);
            sc.Start();
        }
    }
}
