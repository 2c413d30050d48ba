using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace zaltania.VeraControllerLib.JsonObjects
{
    /// <summary>
    /// The locator's answer: the Vera units it knows of.
    /// </summary>
    [DataContract]
    public class Units
    {
        [DataMember]
        public List<Unit> units = new List<Unit>();
    }
}
