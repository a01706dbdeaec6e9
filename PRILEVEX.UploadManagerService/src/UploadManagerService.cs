/*
 * Hosts the upload manager as a Windows service. OnStart logs the version, runs the manager's
 * Start on a new thread, then opens the WCF endpoint named by the serviceSocket app setting.
 * OnStop stops the manager, waits up to joinMs for the thread, aborts it and closes WCF. Both
 * callbacks share the static manager and thread, which OnStop expects OnStart to have set.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Threading;

using System.ServiceProcess;

using PRILEVEX.UploadManager;
using PRILEVEX.UploadManager.WCF;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Util;

namespace PRILEVEX.UploadManagerService
{
    class UploadManagerService : ServiceBase
    {
        /// <summary>
        /// Milliseconds OnStop waits for the worker thread to finish (here seven seconds) before
        /// aborting it.
        /// </summary>
        private static int joinMs = 7000;
        private static PRILEVEX.UploadManager.UploadManager uploadManager;
        private static Thread workerThread;
		private System.ComponentModel.IContainer components;
		
        public UploadManagerService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
	        try
	        {
		          Context.GenericContext("Starting UploadManager version: " + AssemblyVersion.GetLogFileVersion()).Log();
	              string serviceSocket = ConfigurationManager.AppSettings.Get("serviceSocket");

		          uploadManager = new UploadManager.UploadManager();
		          workerThread = new Thread(uploadManager.Start);
		          workerThread.Start();

		          WcfManager.StartWcfService(serviceSocket);
	        }
	        catch ( Exception ex )
	        {
		          (Context.GenericContext("UploadManager OnStart unhandled exception", ex)).Log();
		          // This is null when the manager's construction itself threw. Otherwise the
		          // worker may already be running, so it is stopped before the rethrow marks the
		          // start as failed.
		          if (uploadManager != null)
		          {
			          uploadManager.Stop();
		          }
		          throw;
	        }
        }

        protected override void OnStop()
        {
	        try
	        {
		          Context.GenericContext("Executing stop command").Log();
		          uploadManager.Stop();
		          workerThread.Join(joinMs);
		          workerThread.Abort();

		          WcfManager.StopWcfService();
	        }
	        catch ( Exception ex )
	        {
		          (Context.GenericContext("UploadManager OnStop unhandled exception", ex)).ToException();
	        }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "MFT Upload Manager";
        }
    }
}
