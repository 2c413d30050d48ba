/*
 * Exposes AddinRemoteServices as a remoting singleton over both an IPC channel and a TCP channel
 * built from one shared property set and port setting. The constructor reads FWSettings, creates
 * and registers both channels, registers the service and logs each listening URI. Any failure
 * there is logged, not thrown. Dispose stops and unregisters whichever channels exist, and its
 * teardown runs at most once.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;
using System.Security.Principal;

using Wellenor.Common;
using Wellenor.Common.DVRMSFileWatcher;
using System.Security.Permissions;
using zaltaNia.DvrmsToolbox.Shared;
using zaltaNia.DvrmsToolbox.Net;

namespace zaltaNia.DvrmsToolbox.Shared
{
    public class RemoteServicesServer: IDisposable
    {
        IpcServerChannel ipcServerChannel;
        TcpServerChannel tcpServerChannel;

        private bool disposed = false;

        [SecurityPermission(SecurityAction.Demand, Infrastructure = true)]
        public RemoteServicesServer()
        {
            try
            {
                // One property bag feeds both channels, and each channel reads the keys it
                // recognises.
                IDictionary props = new Hashtable();

                FWSettings settings = new FWSettings();

                // Off sends full exception details to remote callers as well as local ones.
                RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;

                props["port"] = settings.Port;
                // The IPC pipe name joins machine name and port, so a machine BOX with port 8085
                // gives "BOX:8085".
                props["portName"] = string.Format("{0}:{1}", Environment.MachineName, settings.Port);
				// Only members of the group resolved from the authenticated-users SID may connect
				// over IPC.
				props["authorizedGroup"] = BaseSettings.GetNTAccountName(WellKnownSidType.AuthenticatedUserSid);
                props["impersonationLevel"] = "None";
                props["exclusiveAddressUse"] = false;

                BinaryServerFormatterSinkProvider sinkProvider = new BinaryServerFormatterSinkProvider();
                // Low restricts which types the binary formatter will deserialize from incoming
                // calls.
                sinkProvider.TypeFilterLevel = TypeFilterLevel.Low;

                ipcServerChannel = new IpcServerChannel(props, sinkProvider);
                // Each channel gets its own provider: a channel appends its dispatch sink to the
                // provider chain it is given.
                BinaryServerFormatterSinkProvider tcpSinkProvider = new BinaryServerFormatterSinkProvider();
                tcpSinkProvider.TypeFilterLevel = TypeFilterLevel.Low;
                tcpServerChannel = new TcpServerChannel(props, tcpSinkProvider);

                // Passing false registers the channel without requiring channel security.
                ChannelServices.RegisterChannel(ipcServerChannel, false);
                ChannelServices.RegisterChannel(tcpServerChannel, false);

                // Singleton mode means one AddinRemoteServices instance answers every call at this
                // URI, over either channel.
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(AddinRemoteServices), "AddinRemoteServices.rem", WellKnownObjectMode.Singleton);

                // The channels listen from their construction.
                FileLogger.Log("Ipc Server Listening on {0}", ipcServerChannel.GetChannelUri());

                FileLogger.Log("Tcp Server Listening on {0}", tcpServerChannel.GetChannelUri());
            }
            catch (Exception ex)
            {
                // Because the error is swallowed, the object still exists when setup failed
                // partway, and either channel field may be null. Dispose checks for that.
                FileLogger.Log("Error Creating RemoteServicesServer: {0}", ex.ToString());
            }

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Each channel is released in its own try, so an IPC failure does not skip the
                    // TCP teardown.
                    try
                    {
                        if (ipcServerChannel != null)
                        {
                            ipcServerChannel.StopListening(null);
                            ChannelServices.UnregisterChannel(ipcServerChannel);
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        if (tcpServerChannel != null)
                        {
                            tcpServerChannel.StopListening(null);
                            ChannelServices.UnregisterChannel(tcpServerChannel);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Set outside the check, so repeated Dispose calls do nothing.
            disposed = true;
        }

    }

}
