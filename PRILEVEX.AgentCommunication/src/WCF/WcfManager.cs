/*
 * Hosts the agent's WCF service and, once it is open, tells the upload server that the agent
 * exists. StartWcfService stores the session manager for shared use, has Init copy app settings
 * into the security entries, then opens a ServiceHost at the stored agent address with one
 * explicit endpoint. After the host opens, a separate thread checks that the server is alive and
 * announces the agent. The static host is shared with StopWcfService, so Start must have run
 * before Stop.
 */
using System;
using System.ServiceModel;
using System.Threading;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Agent;
using PRILEVEX.AgentCommunication.Schema;
using PRILEVEX.Logging;
using PRILEVEX.Util;
using PRILEVEX.WcfCommon;

namespace PRILEVEX.AgentCommunication.WCF
{
    public class WcfManager
    {
        /// <summary>
        /// Ten seconds, used as the limit for both opening and closing the host.
        /// </summary>
        private static readonly TimeSpan Timeout = new TimeSpan(0, 0, 10);

        /// <summary>
        /// Set by StartWcfService and read by StopWcfService.
        /// </summary>
        private static ServiceHost ServiceHost = null;

        public static void StartWcfService(IDataSessionManager dataSessionManager)
        {
            try
            {
                // This must be set before Init runs, because Init and the notification thread get
                // their sessions from DataSessionProvider, not from the manager passed in here.
                DataSessionProvider.DataSessionManager = dataSessionManager;

                using (var dataSession = dataSessionManager.GetSession())
                {
                    MftContext.ForAgent.StartingWcfService().Log();
                    // Init stores agentAddress from app settings, so it must run before the
                    // address is read back on the next lines.
                    Init();
                    MftContext.ForAgent.OpeningWcf().Log();
                    var agentAddressAsString = SecurityEntries.AgentAddress.GetValue(dataSession);

                    ServiceHost = new ServiceHost(typeof (AgentServer), new Uri(agentAddressAsString));
                    // Mono's ServiceHost adds no default endpoints; the server calls <agentAddress>/ep1 with the GZip binding.
                    ServiceHost.AddServiceEndpoint(typeof(AgentServerContract), EndpointConfigurator.GetWcfBinding(), "ep1");
                    ServiceHost.Open(Timeout);

                    // Open can return without throwing while the host is still not Opened, so that
                    // case is treated as a failure too. The outer catch then wraps this exception
                    // again.
                    if (ServiceHost.State != CommunicationState.Opened)
                        throw MftContext.ForAgent.StartingWcfServiceFailed("" + ServiceHost.State).ToAgentException();

                    // Runs last, so the server is contacted only once the host can take its calls.
                    // Startup does not wait for the reply, and failures in the notification are
                    // only logged.
                    SendThreadedNotificationToServer();
                }
            }
            catch (Exception e)
            {
                throw MftContext.ForAgent.StartingWcfServiceFailed(e).ToAgentException();
            }
        }

        public static void StopWcfService()
        {
            try
            {
                MftContext.ForAgent.ClosingAgentWcf().Log();
                ServiceHost.Close(Timeout);

                // If Close ends in any state other than Closed, Abort tears the host down at once.
                if (ServiceHost.State != CommunicationState.Closed)
                {
                    MftContext.ForAgent.StoppingWcfServiceFailed().Log();
                    ServiceHost.Abort();
                }
            }
            catch (Exception e)
            {
                // Errors are only logged, so stopping never throws to the caller.
                MftContext.UnexpectedErrorIn("Agent.Wcf.Stop", e).Log();
            }
        }

        private static void Init()
        {
            try
            {
                MftContext.ForAgent.InitializingAgent().Log();

                using (var dataSession = DataSessionProvider.GetSession())
                {
                    SecurityEntries.Company.SetRecord(System.Configuration.ConfigurationManager.AppSettings.Get("company"), dataSession);
                    SecurityEntries.AgentKey.SetRecord(System.Configuration.ConfigurationManager.AppSettings.Get("agentKey"), dataSession);
                    SecurityEntries.AgentName.SetRecord(System.Configuration.ConfigurationManager.AppSettings.Get("agentName"), dataSession);
                    SecurityEntries.AgentAddress.SetRecord(System.Configuration.ConfigurationManager.AppSettings.Get("agentAddress"), dataSession);
                    SecurityEntries.ServerAddress.SetRecord(System.Configuration.ConfigurationManager.AppSettings.Get("serverAddress"), dataSession);
                }
            }
            catch (Exception e)
            {
                // The failure is logged as fatal and rethrown, and StartWcfService wraps it again.
                throw MftContext.ForAgent.GenericContext("Failed to initialize DB", e).Log(Severity.FATAL).ToException();
            }
        }

        private static void SendThreadedNotificationToServer()
        {
            MftContext.ForAgent.PrepairingToSendNotificationToServer().Log();
            // A new Thread is a foreground thread by default, so an unfinished notification keeps
            // the process alive.
            new Thread(SendNotificationToServer).Start();
        }

        private static void SendNotificationToServer()
        {
            try
            {
                using (var dataSession = DataSessionProvider.GetSession())
                {
                    MftContext.ForAgent.SendingNotificationToServer().Log();

                    var uploadManagerProxy =
                        new UploadManagerContractClient(SecurityEntries.ServerAddress.GetValue(dataSession) + "/ep3");
                    const int dumpDepth = 1;
                    Context.ObjectDump(uploadManagerProxy, "UploadManager dump", null, dumpDepth);

                    // These calls come before the liveness check, so an exception here skips both
                    // IsAlive and the announcement.
                    uploadManagerProxy.GenericTest<Gt0>("");
                    uploadManagerProxy.GenericTest<Gt1>("");

                    var serverIsAlive = uploadManagerProxy.IsAlive(SecurityEntries.Company.GetRecord(dataSession));
                    
                    if (serverIsAlive)
                    {
                        MftContext.ForAgent.NotificationInfo("Yes, the server is alive!").Log();
                        MftContext.ForAgent.NotificationInfo(
                            SecurityEntries.Company.GetValue(dataSession) + " " + SecurityEntries.AgentName.GetValue(dataSession) + " "
                            + SecurityEntries.AgentAddress.GetValue(dataSession) + " " + SecurityEntries.ServerAddress.GetValue(dataSession)).Log();


                        MftContext.ForAgent.NotificationInfo("Announcing agent...").Log();
                        // Sends the stored agent identity plus the running assembly's version.
                        // "Done." is logged whatever this call returns.
                        uploadManagerProxy.AgentAnnounce(SecurityEntries.Company.GetRecord(dataSession), SecurityEntries.AgentKey.GetRecord(dataSession),
                                 SecurityEntries.ServerKey.GetRecord(dataSession), SecurityEntries.AgentName.GetRecord(dataSession),
                                 SecurityEntries.AgentAddress.GetRecord(dataSession),
                                 AssemblyVersion.GetApplicationVersion());
                        MftContext.ForAgent.NotificationInfo("Done.").Log();
                    }
                    else
                    {
                        MftContext.ForAgent.ServerNotAlive().Log();
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, from the session or the proxy, ends the notification with only this
                // log entry, and nothing retries it.
                MftContext.ForAgent.UnableToSendNotificationToServer(e).Log();
            }
        }
    }
}
