using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace zaltania.VeraControllerLib.JsonObjects
{
    /// <summary>
    /// One Vera unit as the locator lists it. CurrentUser and CurrentPassword are the account
    /// chosen for it here, and Device its data once read from the unit; none of them comes from
    /// the locator.
    /// </summary>
    [DataContract]
    public class Unit
    {
        [DataMember]
        public string serialNumber = string.Empty;

        [DataMember]
        public string ipAddress = string.Empty;

        [DataMember]
        public List<string> users = new List<string>();

        public string CurrentUser { get; set; }

        public string CurrentPassword { get; set; }

        public UserData Device { get; set; }

        public override string ToString()
        {
            return string.Format("{0} ({1})", this.serialNumber, this.ipAddress);
        }
    }
}
