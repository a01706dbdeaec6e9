using System;
using System.ServiceModel;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Logging;
using PRILEVEX.WcfCommon;

namespace PRILEVEX.UploadManager.WCF
{
    public class WcfManager
    {
        /// <summary>
        /// Ten seconds, bounding both Open and Close.
        /// </summary>
        private static readonly TimeSpan Timeout = new TimeSpan(0, 0, 10);
        /// <summary>
        /// Shared by start and stop; each start replaces it.
        /// </summary>
        private static ServiceHost ServiceHost = null;

        public static void StartWcfService(string serviceSocket)
        {
            try
            {
                Init();

                MftContext.ForUploadManager.StartingWcfService().Log();

                ServiceHost = new ServiceHost(typeof(UploadManagerWcf), new Uri("http://" + serviceSocket + "/MftUploadManager"));
                // Mono's ServiceHost adds no default endpoints; agents call <base>/ep3 with the GZip binding.
                ServiceHost.AddServiceEndpoint(typeof(UploadManagerContract), EndpointConfigurator.GetWcfBinding(), "ep3");

                ServiceHost.Open(Timeout);
                // Mono's ServiceHost.Open leaves an ambient transaction on this thread, in which every later database
                // call of the start would fail.
                System.Transactions.Transaction.Current = null;

                // The exception thrown here is caught below and wrapped again as a start failure.
                if(ServiceHost.State != CommunicationState.Opened)
                {
                    throw MftContext.ForUploadManager.FailedToStartWcfAndIsNow(ServiceHost.State.ToString()).ToUploadManagerException();
                }
            }
            catch(Exception e)
            {
                throw MftContext.ForUploadManager.FailedToStartWcf(e).ToUploadManagerException();
            }
        }

        private static void Init()
        {
        }

        public static void StopWcfService()
        {
            try
            {
                MftContext.ForUploadManager.ClosingUploadManagerWcf().Log();

                ServiceHost.Close(Timeout);

                // A host that has not reached Closed within the timeout is aborted so it shuts
                // down at once.
                if(ServiceHost.State != CommunicationState.Closed)
                {
                    MftContext.ForUploadManager.UploadManagerStopFailed().Log();
                    ServiceHost.Abort();
                }
            }
            catch(Exception e)
            {
                // Stop errors are only logged, never rethrown, so the caller's shutdown continues.
                MftContext.UnexpectedErrorIn("UploadManager.Wcf.StopWcfService", e).Log();
            }
        }
    }
}
