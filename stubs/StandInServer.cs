// Shared by the stand-in servers of stubs/SageTV and stubs/Vera (each project compiles this file
// in): an HttpListener on 127.0.0.1 that hands every request to the server's Answer on a
// background thread and replies 500 when Answer throws.

using System;
using System.Net;
using System.Threading;

namespace StandIns
{
    public abstract class StandInServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _name;
        private readonly string _contentType;

        protected StandInServer(string name, int port, string contentType)
        {
            _name = name;
            _contentType = contentType;
            Address = string.Format("http://127.0.0.1:{0}", port);
            _listener.Prefixes.Add(Address + "/");
        }

        /// <summary>
        /// The server's address (no trailing slash).
        /// </summary>
        public string Address { get; private set; }

        protected HttpListener Listener
        {
            get { return _listener; }
        }

        public void Start()
        {
            _listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Name = _name;
            thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        protected abstract void Answer(HttpListenerContext context);

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{0}: {1}", _name, ex.Message);
                    Respond(context, 500, null);
                }
            }
        }

        /// <summary>
        /// Sends the body (none when null); a 200 without a body becomes 404.
        /// </summary>
        protected void Respond(HttpListenerContext context, int status, byte[] body)
        {
            HttpListenerResponse response = context.Response;
            if (body == null && status == 200)
            {
                status = 404;
            }
            response.StatusCode = status;
            body = body ?? new byte[0];
            response.ContentType = _contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
