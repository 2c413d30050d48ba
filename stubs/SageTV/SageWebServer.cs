// Stand-in for the SageTV web server (the SageTV media server's web interface with the sagex
// API), which the code reaches at Settings.SageServer. A small HttpListener server on 127.0.0.1
// that answers, from a catalogue file, the queries the code sends:
// - /sagex/api?c=GetMediaFileForFilePath&1=<file> (Settings.SageXQueryUrl): the <MediaFile>
//   record of the recording stored under that file path;
// - /sage/Home?xml=... (the settings window's "Test Config"): a <sageShowInfo> listing every
//   recording of the catalogue.
// A file the catalogue does not hold, or any other path, gives 404.
//
// The catalogue file (read again for every request, so a run can rewrite it):
//   <Catalogue user="sage" password="frey">          user/password: optional; when set, every
//     <Recording path="/recordings/show.ts">           request must carry them (HTTP basic).
//       <MediaFile>...</MediaFile>                    the sagex record, returned as it is
//     </Recording>
//   </Catalogue>
// File paths are compared ignoring case, as SageTV does on Windows.
//
// Start: mono bin/SageTVServer.exe <catalogue.xml> [port]   (port 8080 when not given; serves
// until killed).

using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace SageTV
{
    public class SageWebServer : StandIns.StandInServer
    {
        private readonly string _catalogue;

        /// <summary>
        /// Address is what to put in Settings.SageServer.
        /// </summary>
        public SageWebServer(string catalogueFile, int port)
            : base("SageTV stand-in", port, "text/xml; charset=utf-8")
        {
            _catalogue = Path.GetFullPath(catalogueFile);
            Listener.AuthenticationSchemeSelectorDelegate = delegate(HttpListenerRequest request)
            {
                return CatalogueUser().Length > 0 ? AuthenticationSchemes.Basic : AuthenticationSchemes.Anonymous;
            };
        }

        private string CatalogueUser()
        {
            try
            {
                XmlDocument catalogue = new XmlDocument();
                catalogue.XmlResolver = null;
                catalogue.Load(_catalogue);
                return catalogue.DocumentElement.GetAttribute("user");
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        protected override void Answer(HttpListenerContext context)
        {
            XmlDocument catalogue = new XmlDocument();
            catalogue.XmlResolver = null;
            catalogue.Load(_catalogue);
            XmlElement root = catalogue.DocumentElement;

            string user = root.GetAttribute("user");
            if (user.Length > 0)
            {
                HttpListenerBasicIdentity identity = context.User == null ? null : context.User.Identity as HttpListenerBasicIdentity;
                if (identity == null || identity.Name != user || identity.Password != root.GetAttribute("password"))
                {
                    Reply(context, 401, null);
                    return;
                }
            }

            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            string query = context.Request.QueryString["c"];
            if (path.Equals("/sagex/api", StringComparison.OrdinalIgnoreCase) && query == "GetMediaFileForFilePath")
            {
                Reply(context, 200, RecordOf(root, context.Request.QueryString["1"], "MediaFile"));
            }
            else if (path.Equals("/sage/Home", StringComparison.OrdinalIgnoreCase))
            {
                StringBuilder listing = new StringBuilder("<sageShowInfo version=\"1.3\"><showList>");
                foreach (XmlElement recording in root.SelectNodes("Recording"))
                {
                    XmlNode title = recording.SelectSingleNode("MediaFile/Airing/Show/ShowTitle");
                    listing.AppendFormat("<show><title>{0}</title><file>{1}</file></show>",
                        SecurityElement(title == null ? string.Empty : title.InnerText), SecurityElement(recording.GetAttribute("path")));
                }
                listing.Append("</showList></sageShowInfo>");
                Reply(context, 200, listing.ToString());
            }
            else
            {
                Reply(context, 404, null);
            }
        }

        /// <summary>
        /// The named record of the recording stored under that file, or null (404).
        /// </summary>
        private static string RecordOf(XmlElement root, string file, string record)
        {
            if (string.IsNullOrEmpty(file))
            {
                return null;
            }
            foreach (XmlElement recording in root.SelectNodes("Recording"))
            {
                if (string.Equals(recording.GetAttribute("path"), file, StringComparison.OrdinalIgnoreCase))
                {
                    XmlNode answer = recording.SelectSingleNode(record);
                    return answer == null ? null : answer.OuterXml;
                }
            }
            return null;
        }

        private static string SecurityElement(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }

        private void Reply(HttpListenerContext context, int status, string xml)
        {
            Respond(context, status, xml == null ? null : Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml));
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SageTVServer.exe <catalogue.xml> [port]");
                return 2;
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 8080;
            using (SageWebServer server = new SageWebServer(args[0], port))
            {
                server.Start();
                Console.WriteLine("SageTV stand-in at {0}, catalogue {1}", server.Address, server._catalogue);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
