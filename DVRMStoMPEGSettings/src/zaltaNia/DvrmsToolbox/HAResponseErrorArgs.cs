using System;

namespace zaltaNia.DvrmsToolbox
{
    /// <summary>
    /// A request to the home controller that failed.
    /// </summary>
    public class HAResponseErrorArgs : EventArgs
    {
        public HAResponseErrorArgs(Exception error)
        {
            this.Error = error;
        }

        public Exception Error { get; private set; }
    }
}
