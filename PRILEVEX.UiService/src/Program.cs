/*
 * Entry point that waits ten seconds, then hands a single MftUiService instance to the service
 * control manager, which calls its OnStart and OnStop. It also holds a private OnStart that
 * repeats the service's startup steps but logs failures at Error level rather than rethrowing
 * them.
 */
namespace PRILEVEX.UiService
{
    using System;
    using System.Linq;
    using System.ServiceProcess;

    using ObdeRen.LoggingAndExceptions;
    using ObdeRen.Util;
    using PRILEVEX.DataLayer;
    using PRILEVEX.FileServer.Server;
    using PRILEVEX.Logging;
    using PRILEVEX.WebUI;

    using Schema = PRILEVEX.DataLayer.Schema;

    static class Program
    {
        static void Main()
        {
            // ServiceBase.Run is only reached after this ten second pause, so the process
            // registers with the service control manager that much later.
            System.Threading.Thread.Sleep(10000);
            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[] 
            { 
                new MftUiService()
            };

            ServiceBase.Run(ServicesToRun);
        }

        private static void OnStart()
        {
            try
            {
                MftContext.ForWebUi.GenericContext("Starting UiServices").Log();

                // With no company provider the method logs a critical message and returns without
                // starting anything.
                var dataLayerProvider = CodataProvider.GetProvidersForAllCompanies().FirstOrDefault();
                if (dataLayerProvider == null)
                {
                    MftContext.ForWebUi.GenericContext("DB Company provider is null").Log(Severity.Critical);
                    return;
                }
                
                var activeAgentStorage = dataLayerProvider.AgentProvider.GetByType(Schema.Types.AgentType.Host)
                                            .Where(agent => agent.AgentState != Schema.Types.AgentState.Deleted)
                                            .FirstOrDefault()
                                        .GetFirstStorage();
                    
                var basePath = activeAgentStorage.BasePath;
                var baseUrl = dataLayerProvider.ConfigProvider.GetBaseFileUrl();

                var HostName = RegexHelper.MatchFirst("://([^/:]+)", baseUrl);
                
                FileServerRunner.StartService(basePath, HostName);
                WidgetTransferCleaner.StartAsync();
            }
            catch (Exception ex)
            {
                MftContext.ForWebUi.GenericContext("Unable to start UiServices", ex).Log(Severity.Error);
            }
        }
    }
}
