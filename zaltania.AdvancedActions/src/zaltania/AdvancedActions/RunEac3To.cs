/*
 * Runs an external program twice. Progress and completion events from the first run are appended
 * line by line to _results under _objLock. VideoRegex and AudioRegex are then matched against that
 * text, and their first capture groups are spliced into ConvertArguments for the second run.
 * Success comes from the second run, and any exception logs and sets it false.
 */
using System;
using System.Text;
using Wellenor.Common;
using Wellenor.Plugins;

using System.Text.RegularExpressions;

namespace zaltania.AdvancedActions
{
    [Serializable()]
    public class RunEac3To : RunExternal
    {
        #region Private Members
        private string _videoRegex = "";
        private string _audioRegex = "";
        private string _convertArguments = string.Empty;

        /// <summary>
        /// Not serialized, so both are created afresh at the start of each Process call, before
        /// base.Process starts the first run.
        /// </summary>
        [NonSerialized()]
        private StringBuilder _results;
        [NonSerialized()]
        private object _objLock;
        #endregion

        public string VideoRegex { get { return _videoRegex; } set { _videoRegex = value; } }

        public string AudioRegex { get { return _audioRegex; } set { _audioRegex = value; } }

        public string ConvertArguments { get { return _convertArguments; } set { _convertArguments = value; } }

        protected override string GetDescription()
        {
            return "Run Ea3To";
        }

        public override void Process()
        {
            try
            {
                _results = new StringBuilder();
                _objLock = new Object();

                base.Process();

                Match mv = Regex.Match(_results.ToString(), VideoRegex);
                Match ma = Regex.Match(_results.ToString(), AudioRegex);

                // Groups[1] of a failed match is an empty string, so a regex that doesn't match
                // just removes its placeholder; for example, VideoRegex "(\d+): h264" on "2: h264"
                // turns "$1" into "2".
                string newArgs = ConvertArguments.Replace("$1", mv.Groups[1].Value).Replace("$2", ma.Groups[1].Value);

                _results = new StringBuilder();

                RunExternal cv = new RunExternal();
                cv.Context = this.Context;
                Success = cv.Run(ProcessName, newArgs);
            }
            catch (System.Exception ex)
            {
                lows.Info("Error: {0}", ex.Message);
                Success = false;
            }
        }

        protected override void ap_ProgressChanged(object sender, AProgressChangedEventArgs e)
        {
            lock (_objLock)
            {
                _results.AppendLine(e.Status);
            }
            base.ap_ProgressChanged(sender, e);
        }

        protected override void ap_ProcessComplete(object sender, AProcessCompletedEventArgs e)
        {
            lock (_objLock)
            {
                _results.AppendLine(e.Result.ToString());
            }
            base.ap_ProcessComplete(sender, e);
        }
    }
}
