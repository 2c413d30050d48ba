using System;
using Wellenor.Common;

namespace Wellenor.Plugins
{
    /// <summary>
    /// Runs a program and succeeds when it exits with 0. In Arguments, {0} stands for
    /// Context["InputFile"] and {1} for Context["OutputFile"], as in the file watcher's ProcessArg;
    /// literal braces are written twice. Each line the program writes is logged.
    /// </summary>
    [Serializable]
    public class RunExternal : BaseAction
    {
        private string _processName = string.Empty;
        private string _arguments = string.Empty;

        [NonSerialized]
        private bool _runSucceeded;

        [PluginConfigure("Program", ConfigType.File, "Programs|*.exe|All Files|*.*")]
        public string ProcessName
        {
            get { return _processName; }
            set { _processName = value; }
        }

        [PluginConfigure("Arguments", ConfigType.TextBox)]
        public string Arguments
        {
            get { return _arguments; }
            set { _arguments = value; }
        }

        protected override string GetDescription()
        {
            return string.Format("Run {0}", ProcessName);
        }

        public override void Process()
        {
            try
            {
                string args = string.Format(Arguments, Context["InputFile"], Context["OutputFile"]);
                Success = Run(ProcessName, args);
            }
            catch (Exception ex)
            {
                lows.Info("Error: {0}", ex.Message);
                Success = false;
            }
        }

        /// <summary>
        /// Runs the program to its end; true when it exited with 0.
        /// </summary>
        public bool Run(string exe, string args)
        {
            lows.Info("Running {0} {1}", exe, args);
            _runSucceeded = false;

            AsyncProcess ap = new AsyncProcess(exe, args);
            ap.ProgressChanged += new AProgressChangedEventHandler(ap_ProgressChanged);
            ap.ProcessComplete += new AProcessCompletedEventHandler(ap_ProcessComplete);
            ap.Run();

            return _runSucceeded;
        }

        protected virtual void ap_ProgressChanged(object sender, AProgressChangedEventArgs e)
        {
            lows.Info(e.Status);
        }

        protected virtual void ap_ProcessComplete(object sender, AProcessCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                lows.Info("Error: {0}", e.Error.Message);
            }
            _runSucceeded = e.Error == null;
        }
    }
}
