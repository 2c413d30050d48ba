using System;
using Wellenor.Common;

namespace zaltaNia.DvrmsToolbox
{
    /// <summary>
    /// Maps an event of an experience, for one PC user, to a controller scene. A new mapping gets
    /// a new Id.
    /// </summary>
    [Serializable]
    public class HAExperienceEvent
    {
        public HAExperienceEvent()
        {
            this.Id = Guid.NewGuid().ToString();
        }

        public string Id { get; set; }

        public string UserName { get; set; }

        public WolExperience Experience { get; set; }

        public ExperienceEvent Event { get; set; }

        public SavedScene Scene { get; set; }

        public override string ToString()
        {
            return string.Format("{0}: {1} {2} -> {3}", this.UserName, this.Experience, this.Event, this.Scene);
        }
    }
}
