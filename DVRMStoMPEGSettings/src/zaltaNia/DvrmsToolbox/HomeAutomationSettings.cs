using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Wellenor.Common;
using zaltania.VeraControllerLib.JsonObjects;

namespace zaltaNia.DvrmsToolbox
{
    /// <summary>
    /// The home controller in use (its unit, account and where it is reached) and the
    /// experience/event to scene mappings, stored under the "HomeAutomation" key. The mappings
    /// are kept as one XML value.
    /// </summary>
    public class HomeAutomationSettings : BaseSettings
    {
        public HomeAutomationSettings()
            : base("HomeAutomation")
        {
        }

        /// <summary>
        /// Address of the Vera locator, which lists the units.
        /// </summary>
        [SaveInRegistry(true, "https://sta1.mios.com/locator_json.php")]
        public string LocatorUrl { get; set; }

        /// <summary>
        /// Port the units answer data requests on.
        /// </summary>
        [SaveInRegistry(true, 3480)]
        public int UnitPort { get; set; }

        [SaveInRegistry(true, "")]
        public string SerialNumber { get; set; }

        [SaveInRegistry(true, "")]
        public string IpAddress { get; set; }

        [SaveInRegistry(true, "")]
        public string UserName { get; set; }

        [SaveInRegistry(true, "")]
        public string Password { get; set; }

        [SaveInRegistry(true, "")]
        public string Events { get; set; }

        /// <summary>
        /// The saved unit, with the saved account as its only user; a unit with no address when
        /// none is saved.
        /// </summary>
        public Unit GetUnit()
        {
            Unit unit = new Unit();
            unit.serialNumber = this.SerialNumber;
            unit.ipAddress = this.IpAddress;
            unit.users.Add(this.UserName);
            unit.CurrentUser = this.UserName;
            unit.CurrentPassword = this.Password;
            return unit;
        }

        /// <summary>
        /// The saved mappings in their saved order.
        /// </summary>
        public List<HAExperienceEvent> GetEvents()
        {
            if (string.IsNullOrEmpty(this.Events))
            {
                return new List<HAExperienceEvent>();
            }

            using (StringReader reader = new StringReader(this.Events))
            {
                return (List<HAExperienceEvent>)new XmlSerializer(typeof(List<HAExperienceEvent>)).Deserialize(reader);
            }
        }

        public void SetValues(Unit unit)
        {
            this.SerialNumber = unit.serialNumber;
            this.IpAddress = unit.ipAddress;
            this.UserName = unit.CurrentUser;
            this.Password = unit.CurrentPassword;
        }

        /// <summary>
        /// Saves the unit and replaces the saved mappings with these.
        /// </summary>
        public void Save(List<HAExperienceEvent> events)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(List<HAExperienceEvent>)).Serialize(writer, events);
                this.Events = writer.ToString();
            }
            this.Save();
        }
    }
}
