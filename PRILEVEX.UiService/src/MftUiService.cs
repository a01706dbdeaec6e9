/*
 * Runs as a Windows service. On start it takes the first company data provider, the first storage
 * of a non-deleted host agent and the configured base file URL. It then starts a file server on
 * that storage path for the URL's host, plus a background widget transfer cleaner. On stop it
 * shuts both down.
 */
namespace PRILEVEX.UiService
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.ServiceProcess;

    using ObdeRen.LoggingAndExceptions;
    using ObdeRen.Util;
    using PRILEVEX.DataLayer;
    using PRILEVEX.FileServer.Server;
    using PRILEVEX.Logging;
    using PRILEVEX.WebUI;

    using Schema = PRILEVEX.DataLayer.Schema;

    public class MftUiService : ServiceBase
    {
        private IContainer components = null;

        public MftUiService()
        {
            this.InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            MftContext.GenericContext("Starting UiService").Log();

            try
            {
                MftContext.ForWebUi.GenericContext("Starting UiServices").Log();

                // With no provider it logs a critical message and returns normally, so the service
                // counts as started with nothing running.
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

                // The group captures what follows :// up to the next slash or colon, which is the
                // host without port or path.
                var HostName = RegexHelper.MatchFirst("://([^/:]+)", baseUrl);

                FileServerRunner.StartService(basePath, HostName);
                WidgetTransferCleaner.StartAsync();
            }
            catch (Exception ex)
            {
                // Rethrowing makes the start fail rather than leave the service half started.
                throw MftContext.GenericContext("Failed to start UiService", ex).ToException();
            }
        }

        protected override void OnStop()
        {
            try
            {
                // Signalling first lets the cleaner wind down while the file server stops, and
                // StopJoin then waits for it.
                WidgetTransferCleaner.SendStopSignal();
                FileServerRunner.StopService();
                WidgetTransferCleaner.StopJoin();
            }
            catch (Exception ex)
            {
                Logger.Log("Could not stop service!", ex, false, Severity.Debug);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region component initialization

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "MFT UI Service";
        }

        #endregion
    }
}
