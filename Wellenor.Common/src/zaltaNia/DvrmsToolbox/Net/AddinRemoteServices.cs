using System;
using Wellenor.Common;
using Wellenor.Common.DVRMSFileWatcher;
using Wellenor.DVRMSFileWatcher;
using zaltaNia.DvrmsToolbox.Shared;

namespace zaltaNia.DvrmsToolbox.Net
{
    /// <summary>
    /// The object RemoteServicesServer publishes as "AddinRemoteServices.rem": RemoteServicesClient
    /// queues files into the running file watcher through it.
    /// </summary>
    public class AddinRemoteServices : MarshalByRefObject
    {
        public void ProcessFile(string file)
        {
            ProcessFile(file, string.Empty, string.Empty, false);
        }

        public void ProcessFile(string file, string outFile, string action)
        {
            ProcessFile(file, outFile, action, false);
        }

        /// <summary>
        /// Queues the file into the running FileProcess; unless skipExtCheck, only files with a
        /// VideoTypes extension are taken.
        /// </summary>
        public void ProcessFile(string file, string outFile, string action, bool skipExtCheck)
        {
            FileProcess fp = FileProcess.Running;

            if (fp == null)
            {
                FileLogger.Log("Remote request ignored, the file watcher is not running: {0}", file);
                return;
            }

            if (!skipExtCheck && !FileProcess.HasExtension(file, new FWSettings().VideoTypes))
            {
                FileLogger.Log("Remote request ignored, not a video type: {0}", file);
                return;
            }

            fp.Queue(file, outFile, action);
        }

        public void ResetSystemTimer()
        {
            BaseSettings.ResetStandbyTimer();
        }

        public void UnregisterClient(RemoteServicesClient client)
        {
            // No state is kept per client: a client calls this when it is disposed, and the
            // channels' Low type filter refuses the client sent by reference, which it ignores.
        }
    }
}
