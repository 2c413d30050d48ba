/*
 * Runs the WatchService under the Windows service controller, but only when this process is the
 * first to create the named system mutex. Otherwise it logs an informational event and exits.
 * Startup failures are written to the event log under the DVRMSToolbox source.
 */
using System;
using System.Security.Principal;
using System.ServiceProcess;

using System.Threading;
using System.Diagnostics;

namespace zaltania.DvrmsToolbox.DTBFWService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Makes Thread.CurrentPrincipal a WindowsPrincipal built from the process identity, so
            // role checks see the service account.
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);

            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { new WatchService() };

            const string MutexId = "DVRMSFileWatcher";
            bool mutexIsNew;
            // The mutex is requested with initial ownership, and mutexIsNew is false when another
            // process already created it. The using block holds the handle, and so claims the
            // name, for as long as ServiceBase.Run blocks.
            using (Mutex mutex = new Mutex(true, MutexId, out mutexIsNew))
            {
                try
                {
                    if (!mutexIsNew)
                    {
                        WriteLog("Another instance of the FileWatcher is already running");
                    }
                    else
                    {
                        ServiceBase.Run(ServicesToRun);
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged before the rethrow, so it reaches the event log even if
                    // the process then ends.
                    WriteError(ex.ToString());
                    throw ex;
                }
            }
        }

        public static void WriteError(string Message)
        {
            EventLog.WriteEntry("DVRMSToolbox", Message, EventLogEntryType.Error);
        }

        public static void WriteLog(string Message)
        {
            EventLog.WriteEntry("DVRMSToolbox", Message, EventLogEntryType.Information);
        }
    }
}
