using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace zaltania.VeraControllerLib.JsonObjects
{
    /// <summary>
    /// The unit's configuration data (data_request id=user_data); only its scenes are read.
    /// </summary>
    [DataContract]
    public class UserData
    {
        [DataMember]
        public List<Scene> scenes = new List<Scene>();
    }
}
