/*
 * Hands one upload-manager service instance to the Windows service control manager, which then
 * drives it.
 */
using System.ServiceProcess;

namespace PRILEVEX.UploadManagerService
{
    internal static class Program
    {
        private static void Main() {
            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[]
			{ new UploadManagerService()
			};

            ServiceBase.Run(ServicesToRun);
        }
    }
}
