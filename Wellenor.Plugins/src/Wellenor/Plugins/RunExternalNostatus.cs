/*
 * Runs a program the way RunExternal does, but the empty ap_ProgressChanged override drops each
 * output line instead of logging it.
 */
using System;
using Wellenor.Common;

namespace Wellenor.Plugins
{
    /// <summary>
    /// RunExternal without logging the program's output lines.
    /// </summary>
    [Serializable]
    public class RunExternalNostatus : RunExternal
    {
        protected override string GetDescription()
        {
            return string.Format("Run {0} without its output", ProcessName);
        }

        protected override void ap_ProgressChanged(object sender, AProgressChangedEventArgs e)
        {
        }
    }
}
