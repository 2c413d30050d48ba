using System;

namespace DVRMStoMPEGSettings
{
    /// <summary>
    /// One dependant field of ConfigurePlugin: the control of ChangedProperty is enabled only while
    /// the control of TrackedProperty holds EnableWhen.
    /// </summary>
    public class DependancyTracker
    {
        private string changedProperty;
        private string trackedProperty;
        private object enableWhen;

        /// <param name="changedProperty">Property whose control is enabled or disabled.</param>
        /// <param name="trackedProperty">Property whose value decides it.</param>
        /// <param name="enableWhen">Value (bool or enum) of the tracked property that enables it.</param>
        public DependancyTracker(string changedProperty, string trackedProperty, object enableWhen)
        {
            this.changedProperty = changedProperty;
            this.trackedProperty = trackedProperty;
            this.enableWhen = enableWhen;
        }

        public string ChangedProperty
        {
            get { return this.changedProperty; }
        }

        public string TrackedProperty
        {
            get { return this.trackedProperty; }
        }

        public object EnableWhen
        {
            get { return this.enableWhen; }
        }

        public Type EnableWhenType
        {
            get { return this.enableWhen.GetType(); }
        }
    }
}
