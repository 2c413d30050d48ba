using System;

namespace zaltaNia.DvrmsToolbox
{
    /// <summary>
    /// What home-automation data changed.
    /// </summary>
    public enum HAChangeType
    {
        DeviceList,
        Unit,
        Scene,
        Event,
        Variables
    }
}
