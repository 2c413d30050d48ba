/*
 * Holds the settings for a remote connection and for watching one executable, as plain properties
 * on a BaseSettings subclass. Each backing field has an initial value, and each property carries a
 * SaveInRegistry attribute whose second argument gives a default. Writing and reading those tagged
 * properties is left to BaseSettings.
 */
using Wellenor.Common;
using zaltaNia.DvrmsToolbox.Shared;

namespace zaltaNia.DvrmsToolbox.Shared
{
    public class RemoteSettings : BaseSettings
    {
        /// <summary>
        /// The only setup is passing the fixed name "RemoteSettings" to the base constructor; every
        /// value starts from its field initializer.
        /// </summary>
        public RemoteSettings()
            : base("RemoteSettings")
        {
        }

        private string _remoteHost = string.Empty;
        [SaveInRegistry(true, "")]
        public string RemoteHost
        {
            get
            {
                return _remoteHost;
            }
            set
            {
                _remoteHost = value;
            }
        }

        /// <summary>
        /// Starts at 9199. The setter has no range check, so zero or negative ports are stored as
        /// given.
        /// </summary>
        private int _remotePort = 9199;
        [SaveInRegistry(true, 9199)]
        public int RemotePort
        {
            get
            {
                return _remotePort;
            }
            set
            {
                _remotePort = value;
            }
        }

        /// <summary>
        /// Stays ResetTimerMode.None until a caller or the base class assigns another mode.
        /// </summary>
        private ResetTimerMode _mode = ResetTimerMode.None;
        [SaveInRegistry(true, ResetTimerMode.None)]
        public ResetTimerMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
            }
        }

        private string _watchedExe = "sagetvclient.exe";
        [SaveInRegistry(true, "SageTVClient.exe")]
        public string WatchedExe
        {
            get
            {
                return _watchedExe;
            }
            set
            {
                _watchedExe = value;
            }
        }

        /// <summary>
        /// Starts at 30000. Like PollTime, it accepts any int without validation.
        /// </summary>
        private int _timeOut = 30000;
        [SaveInRegistry(true, 30000)]
        public int TimeOut
        {
            get
            {
                return _timeOut;
            }
            set
            {
                _timeOut = value;
            }
        }

        private int _pollTime = 10000;
        [SaveInRegistry(true, 10000)]
        public int PollTime
        {
            get
            {
                return _pollTime;
            }
            set
            {
                _pollTime = value;
            }
        }
    }
}
