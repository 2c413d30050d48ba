using System.Net;

namespace Wellenor.Plugins
{
    /// <summary>
    /// The web client the actions use for the SageTV server.
    /// </summary>
    public class DtbWebClient : WebClient
    {
    }
}
