/*
 * Wraps a .NET Remoting proxy to a remote AddinRemoteServices object, so callers can have files
 * processed by another process or machine. Each constructor ends in Init, which registers a
 * freshly named IPC or TCP channel, builds the endpoint URI and gets the proxy stored in _service.
 * The public methods forward to that proxy and log any errors. Dispose first deregisters this
 * client with the service, then unregisters whichever channel Init registered.
 */
using System;
using System.Security.Cryptography;
using System.Security.Permissions;

using zaltaNia.DvrmsToolbox.Net;

using System.Collections;

using System.Net.NetworkInformation;
using System.Net.Sockets;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Messaging;

using Wellenor.Common.DVRMSFileWatcher;

namespace zaltaNia.DvrmsToolbox.Shared
{
    [Serializable]
    public class RemoteServicesClient : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Holds the remoting proxy. It stays null if Init fails, because Init only logs its
        /// exceptions.
        /// </summary>
        private AddinRemoteServices _service;
        [NonSerialized]
        private IpcChannel _ipcChannel = null;
        [NonSerialized]
        private TcpChannel _tcpChannel = null;

        /// <summary>
        /// Makes repeated Dispose calls do nothing after the first.
        /// </summary>
        private bool disposed = false;

        [SecurityPermission(SecurityAction.Demand)]
        public RemoteServicesClient()
            : this(true)
        {
        }

        /// <summary>
        /// Connection timeout in seconds. Init multiplies it by 1000 for the channel's millisecond
        /// setting, so the default 30 becomes 30000.
        /// </summary>
        private int _timeout = 30;

        [SecurityPermission(SecurityAction.Demand)]
        public RemoteServicesClient(bool useIpc)
        {
            FWSettings fws = new FWSettings();
            // Connects to the local machine on the configured port, using the default 30-second
            // timeout.
            Init(Environment.MachineName, fws.Port, useIpc);
        }

        [SecurityPermission(SecurityAction.Demand)]
        public RemoteServicesClient(string remoteServer, int port, bool useIpc, int timeout)
        {
            // Must be set before Init, because Init reads _timeout when it builds the channel
            // properties.
            _timeout = timeout;
            Init(remoteServer, port, useIpc);
        }

        private void Init(string remoteServer, int port, bool useIpc)
        {
            try
            {
                BinaryClientFormatterSinkProvider _clientProv = new BinaryClientFormatterSinkProvider();
                BinaryServerFormatterSinkProvider _serverProv = new BinaryServerFormatterSinkProvider();

                _serverProv.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

                Hashtable Props = new Hashtable();
                // A new GUID as the channel name lets several instances register channels side by
                // side. ChannelServices rejects a second channel with a name that is already
                // registered.
                string CUID = Guid.NewGuid().ToString();
                Props["name"] = CUID;
                Props["typeFilterLevel"] = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

                Props.Add("connectionTimeout", _timeout * 1000);

                if (useIpc)
                {
                    _ipcChannel = new IpcChannel(Props, _clientProv, _serverProv);
                    // Registers without security, since the second argument is false. The channel
                    // must be registered before the proxy can send calls.
                    ChannelServices.RegisterChannel(_ipcChannel, false);
                }
                else
                {
                    _tcpChannel = new TcpChannel(Props, _clientProv, _serverProv);
                    ChannelServices.RegisterChannel(_tcpChannel, false);
                }

                string uri = string.Format("{2}://{1}:{0}/AddinRemoteServices.rem", port, remoteServer, useIpc ? "ipc" : "tcp");

                /*** procure our object ***/
                _service = (AddinRemoteServices)Activator.GetObject(
                    typeof(AddinRemoteServices), uri);
            }
            catch (Exception ex)
            {
                // Exceptions from Init are logged in full but never rethrown, so the constructor
                // still succeeds.
                FileLogger.Log("Error creating  RemoteServicesClient: {0}", ex.ToString());
            }
        }

        public void ProcessFile(string FilePath)
        {
            try
            {
                // Activator.GetObject does not contact the server, so connection failures first
                // show up on calls like this one.
                _service.ProcessFile(FilePath);
            }
            catch (Exception ex)
            {
                FileLogger.Log("Error RSC ProcessFile: {0}", ex.Message);
                // A bare throw rethrows the original exception with its stack trace intact after
                // logging the message.
                throw;
            }
        }

        public void ProcessFile(string FilePath, string Action)
        {
            try
            {
                // Passes an empty output path, so only the file and action are given.
                _service.ProcessFile(FilePath, string.Empty, Action);
            }
            catch (Exception ex)
            {
                FileLogger.Log("Error RSC ProcessFile: {0}", ex.Message);
                throw;
            }
        }

        public void ProcessFile(string FilePath, string OutFile, string Action)
        {
            try
            {
                _service.ProcessFile(FilePath, OutFile, Action);
            }
            catch (Exception ex)
            {
                FileLogger.Log("Error RSC ProcessFile: {0}", ex.Message);
                throw;
            }
        }

        public void ProcessFile(string FilePath, string OutFile, string Action, bool SkipExtCheck)
        {
            try
            {
                _service.ProcessFile(FilePath, OutFile, Action, SkipExtCheck);
            }
            catch (Exception ex)
            {
                FileLogger.Log("Error RSC ProcessFile: {0}", ex.Message);
                throw;
            }
        }

        public void ResetSystemTimer()
        {
            try
            {
                // Unlike the ProcessFile overloads, failures here are only logged and are not
                // rethrown.
                _service.ResetSystemTimer();
            }
            catch (Exception ex)
            {
                FileLogger.Log("Error RSC ResetSystemTimer: {0}", ex.Message);
            }
        }

        /* IDisposable members */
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
                    try
                    {
                        if (_service != null)
                        {
                            // Done before the channels are unregistered, because this remote call
                            // needs the channel to reach the server.
                            _service.UnregisterClient(this);
                        }
                    }
                    catch { }

                    // Each cleanup step has its own try block, so one failure does not skip the
                    // next step.
                    try
                    {
                        if (_ipcChannel != null)
                        {
                            ChannelServices.UnregisterChannel(_ipcChannel);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        if (_tcpChannel != null)
                        {
                            ChannelServices.UnregisterChannel(_tcpChannel);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Set even when disposing is false.
            disposed = true;
        }

    }
}
