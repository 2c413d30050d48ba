/*
 * Carries which kind of home-automation data changed when HomeAutomation raises HADataChanged.
 */
using System;

namespace zaltaNia.DvrmsToolbox
{
    public class HAChangeEventArgs : EventArgs
    {
        public HAChangeEventArgs(HAChangeType change)
        {
            this.Change = change;
        }

        public HAChangeType Change { get; private set; }
    }
}
