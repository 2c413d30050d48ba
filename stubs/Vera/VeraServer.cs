// Stand-in for a Vera home controller (Micasaverde) and its locator, which the settings window
// reaches through zaltania.VeraControllerLib at HomeAutomationSettings.LocatorUrl and
// HomeAutomationSettings.UnitPort. A small HttpListener server on 127.0.0.1 that answers, from a
// JSON file, the two requests the library sends:
// - /locator_json.php: {"units":[{"serialNumber":..,"ipAddress":..,"users":[..]}, ..]}, every
//   unit of the file (without its scenes);
// - /data_request?id=user_data: {"scenes":[{"name":..,"id":..}, ..]}, the scenes of the file's
//   first unit whose ipAddress is the address the request came to (127.0.0.1).
// Any other path or request id gives 404.
//
// The JSON file (read again for every request, so a run can rewrite it):
//   {"units":[{"serialNumber":"35012345","ipAddress":"127.0.0.1","users":["alice","bob"],
//              "scenes":[{"name":"Lights off","id":1},{"name":"Movie","id":2}]}]}
//
// Start: mono bin/VeraServer.exe <vera.json> [port]   (port 3480, the units' port, when not given;
// serves until killed). Point HomeAutomationSettings.LocatorUrl at
// http://127.0.0.1:<port>/locator_json.php and HomeAutomationSettings.UnitPort at <port>.

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading;

namespace Vera
{
    public class VeraServer : StandIns.StandInServer
    {
        private readonly string _file;

        public VeraServer(string jsonFile, int port)
            : base("Vera stand-in", port, "application/json")
        {
            _file = Path.GetFullPath(jsonFile);
        }

        protected override void Answer(HttpListenerContext context)
        {
            Controllers controllers;
            using (FileStream file = File.OpenRead(_file))
            {
                controllers = (Controllers)new DataContractJsonSerializer(typeof(Controllers)).ReadObject(file);
            }

            string path = context.Request.Url.AbsolutePath;
            if (path == "/locator_json.php")
            {
                Locator locator = new Locator();
                foreach (Unit unit in controllers.units)
                {
                    locator.units.Add(new LocatedUnit { serialNumber = unit.serialNumber, ipAddress = unit.ipAddress, users = unit.users });
                }
                Reply(context, 200, locator);
            }
            else if (path == "/data_request" && context.Request.QueryString["id"] == "user_data")
            {
                string address = context.Request.LocalEndPoint.Address.ToString();
                Unit unit = controllers.units.Find(u => u.ipAddress == address);
                Reply(context, 200, unit == null ? null : new UserData { scenes = unit.scenes });
            }
            else
            {
                Reply(context, 404, null);
            }
        }

        private void Reply(HttpListenerContext context, int status, object answer)
        {
            byte[] body = null;
            if (answer != null)
            {
                using (MemoryStream json = new MemoryStream())
                {
                    new DataContractJsonSerializer(answer.GetType()).WriteObject(json, answer);
                    body = json.ToArray();
                }
            }
            Respond(context, status, body);
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: VeraServer.exe <vera.json> [port]");
                return 2;
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 3480;
            using (VeraServer server = new VeraServer(args[0], port))
            {
                server.Start();
                Console.WriteLine("Vera stand-in at {0}, units from {1}", server.Address, server._file);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        [DataContract]
        private class Controllers
        {
            [DataMember]
            public List<Unit> units = new List<Unit>();
        }

        [DataContract]
        private class Unit
        {
            [DataMember]
            public string serialNumber;

            [DataMember]
            public string ipAddress;

            [DataMember]
            public List<string> users = new List<string>();

            [DataMember]
            public List<Scene> scenes = new List<Scene>();
        }

        [DataContract]
        private class Scene
        {
            [DataMember]
            public string name;

            [DataMember]
            public int id;
        }

        [DataContract]
        private class Locator
        {
            [DataMember]
            public List<LocatedUnit> units = new List<LocatedUnit>();
        }

        [DataContract]
        private class LocatedUnit
        {
            [DataMember]
            public string serialNumber;

            [DataMember]
            public string ipAddress;

            [DataMember]
            public List<string> users;
        }

        [DataContract]
        private class UserData
        {
            [DataMember]
            public List<Scene> scenes;
        }
    }
}
