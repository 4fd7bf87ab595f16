// Stand-in for the registration web server that Sylenix.Registration (RegAPICall) calls. The
// real service is not rebuilt: this listener on this machine answers every "http/<script>.php"
// request with the service's refusal, an XML reply whose ERROR is 1 (the service's general
// failure) with an ERRORTEXT, so every call runs its refusal path. Other paths get HTTP 404.
// It listens at the registration BaseURL setting (Sylenix.Registration.Globals) or at the URL
// given as the first argument.
namespace RegistrationServer
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading;

    public class RegistrationServer : IDisposable
    {
        public const string RefusalText = "The registration service is not available (stand-in).";

        private static readonly byte[] Refusal = Encoding.UTF8.GetBytes(
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<RESULT><ERROR>1</ERROR><ERRORTEXT>" + RefusalText + "</ERRORTEXT></RESULT>\n");

        private readonly HttpListener listener = new HttpListener();
        private readonly string basePath;
        private readonly Thread thread;

        /// <summary>
        /// Starts listening at baseUrl (ending in "/").
        /// </summary>
        public RegistrationServer(string baseUrl)
        {
            basePath = new Uri(baseUrl).AbsolutePath;
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "RegistrationServer" };
            thread.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Answer(context);
                }
                catch (Exception)
                {
                    // the client went away; go on with the next request
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            context.Request.InputStream.CopyTo(Stream.Null);
            HttpListenerResponse response = context.Response;
            response.KeepAlive = false;

            string path = context.Request.Url.AbsolutePath;
            if (path.StartsWith(basePath + "http/", StringComparison.Ordinal) && path.EndsWith(".php", StringComparison.Ordinal))
            {
                response.ContentType = "text/xml; charset=utf-8";
                response.ContentLength64 = Refusal.Length;
                response.OutputStream.Write(Refusal, 0, Refusal.Length);
            }
            else
            {
                response.StatusCode = 404;
            }
            response.Close();
        }

        public void Dispose()
        {
            listener.Close();
            thread.Join();
        }

        public static void Main(string[] args)
        {
            string baseUrl = (args.Length > 0) ? args[0] : Sylenix.Registration.Globals.Instance().BaseURL;
            using (new RegistrationServer(baseUrl))
            {
                Console.WriteLine("Registration server stand-in at {0}: refuses every call. Press Enter to stop.", baseUrl);
                Console.ReadLine();
            }
        }
    }
}
