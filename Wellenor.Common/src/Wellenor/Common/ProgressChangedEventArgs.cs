using System;

namespace Wellenor.Common
{
    public delegate void ProgressChangedEventHandler(object sender, ProgressChangedEventArgs e);

    /// <summary>
    /// Progress of a conversion in percent.
    /// </summary>
    public class ProgressChangedEventArgs : EventArgs
    {
        private int _progressPercentage;

        public ProgressChangedEventArgs(int progressPercentage)
        {
            _progressPercentage = progressPercentage;
        }

        public int ProgressPercentage
        {
            get { return _progressPercentage; }
        }
    }

    /// <summary>
    /// What FileConverter.RunGraph does when the graph reports that it has completed.
    /// </summary>
    public enum CompleteBehaviour
    {
        /// <summary>Checks the completion status, throws when it is a failure, and stops the graph.</summary>
        UseStatus,
        /// <summary>Stops the graph.</summary>
        Stop,
        /// <summary>Reports 100 percent and leaves the graph as it is.</summary>
        Nothing,
        /// <summary>Returns at once, with no last progress report and without stopping.</summary>
        ImmediateExit
    }
}
