/*
 * A scene as a unit's user_data answer lists it: the JSON reader fills name and id, and ToString
 * shows the name.
 */
using System;
using System.Runtime.Serialization;

namespace zaltania.VeraControllerLib.JsonObjects
{
    /// <summary>
    /// A scene of the unit.
    /// </summary>
    [DataContract]
    public class Scene
    {
        [DataMember]
        public string name = string.Empty;

        [DataMember]
        public int id;

        public override string ToString()
        {
            return this.name;
        }
    }
}
