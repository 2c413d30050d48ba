using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using zaltania.VeraControllerLib.JsonObjects;

namespace zaltania.VeraControllerLib
{
    /// <summary>
    /// Reaches Vera units over HTTP/JSON: the locator lists the units, and each unit answers
    /// data requests on its port.
    /// </summary>
    public class VeraController
    {
        private string locatorUrl;
        private int unitPort;

        /// <param name="locatorUrl">Address of the locator (locator_json.php).</param>
        /// <param name="unitPort">Port the units answer data requests on.</param>
        public VeraController(string locatorUrl, int unitPort)
        {
            this.locatorUrl = locatorUrl;
            this.unitPort = unitPort;
        }

        public Units FindUnits()
        {
            return Get<Units>(this.locatorUrl);
        }

        public UserData GetUserData(Unit unit)
        {
            return Get<UserData>(string.Format("http://{0}:{1}/data_request?id=user_data&output_format=json", unit.ipAddress, this.unitPort));
        }

        private static T Get<T>(string url)
        {
            using (WebClient client = new WebClient())
            using (MemoryStream answer = new MemoryStream(client.DownloadData(url)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(answer);
            }
        }
    }
}
