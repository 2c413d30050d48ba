/*
 * Hosts the DTBService Windows service. On start it creates and starts a FileProcess, then builds
 * a RemoteWorker on a thread-pool thread after a delay. On stop it stops the FileProcess and
 * waits. Exceptions in start and stop go to the event log through Program.WriteError and are then
 * rethrown.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using Wellenor.DVRMSFileWatcher;
using zaltaNia.DvrmsToolbox.Shared;

namespace zaltania.DvrmsToolbox.DTBFWService
{
    public class WatchService : ServiceBase
    {
        
        FileProcess fp;
        RemoteWorker rw;
        private System.ComponentModel.IContainer components;

        public WatchService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                fp = new FileProcess("Service");
                fp.Start();
                // QueueStart runs after OnStart returns, so an exception there is not caught by
                // this handler.
                ThreadPool.QueueUserWorkItem(QueueStart);//start up the Remote so we don't hang up the startup
            }
            catch (Exception ex)
            {
                Program.WriteError(ex.ToString());
                throw ex;
            }
        }

        void QueueStart(object state)
        {
            // Because of this delay, rw stays null for about the first ten seconds the service
            // runs.
            Thread.Sleep(10000);//give the service time to start up

            // The worker receives the service name, which is DTBService as set in
            // InitializeComponent.
            rw = new RemoteWorker(this.ServiceName);
        }

        protected override void OnStop()
        {
            try
            {
                // Only the FileProcess is stopped here; rw is left as it is.
                fp.Stop();
                Thread.Sleep(5000);//give the service time to shut down
            }
            catch (Exception ex)
            {
                Program.WriteError(ex.ToString());
                throw ex;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ServiceName must equal the name ProjectInstaller registers and net start uses.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // WatchService
            // 
            this.ServiceName = "DTBService";
        }
    }
}
