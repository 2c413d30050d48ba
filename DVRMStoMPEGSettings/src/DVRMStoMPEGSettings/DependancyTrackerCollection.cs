using System;
using System.Collections.Generic;

namespace DVRMStoMPEGSettings
{
    /// <summary>
    /// The dependant fields of one ConfigurePlugin dialog, in the order they were registered.
    /// </summary>
    public class DependancyTrackerCollection : List<DependancyTracker>
    {
    }
}
