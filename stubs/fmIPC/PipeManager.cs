// Stand-in for the fmIPC library (named-pipe server and client between the suite's programs), which
// NuGet does not serve. Written from its callers (006 fmHyperDentForm, 013 API/HyperDentInstance)
// over System.IO.Pipes: only the members they call. Each message travels as one length-prefixed
// UTF-8 string (byte mode, which Mono on Linux supports) over a connection of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace fmIPC.PipeServer
{
    /// <summary>
    /// Serves the pipe of its own name (each connection on its own thread, since handlers may block
    /// until the program answers) and sends requests to other pipes. Answers &lt;AddToBroadcast&gt;,
    /// &lt;getInstanceId/&gt; and &lt;setInstanceId&gt; itself; passes other XML requests to
    /// HandleServerXMLRequest and the rest to HandleServerStringRequest.
    /// </summary>
    public class PipeManager
    {
        public delegate string HandleServerXMLRequestDelegate(XmlNode request);
        public delegate string HandleServerStringRequestDelegate(string request);

        public event HandleServerXMLRequestDelegate HandleServerXMLRequest;
        public event HandleServerStringRequestDelegate HandleServerStringRequest;

        private const int ConnectTimeout = 2000;

        private string mPipeName;
        private string mInstanceId = Guid.NewGuid().ToString();
        private List<string> mBroadcastNames = new List<string>();
        private Queue<string> mBroadcasts = new Queue<string>();
        private NamedPipeServerStream mListening;
        private Thread mBroadcaster;
        private volatile bool mStopped;

        public PipeManager(string pipeName)
        {
            mPipeName = pipeName;
        }

        /// <summary>
        /// Opens the pipe (it exists when this returns) and starts listening and broadcasting.
        /// Broadcasts still queued when the process ends are sent first.
        /// </summary>
        public void Initialize()
        {
            mListening = NewServerStream();
            new Thread(Listen) { IsBackground = true, Name = "PipeManager " + mPipeName }.Start();
            mBroadcaster = new Thread(Broadcast) { IsBackground = true, Name = "PipeManager broadcast" };
            mBroadcaster.Start();
            AppDomain.CurrentDomain.ProcessExit += delegate { Stop(); };
        }

        public void Stop()
        {
            if (mStopped || mBroadcaster == null)
            {
                return;
            }
            mStopped = true;
            lock (mBroadcasts)
            {
                Monitor.PulseAll(mBroadcasts);
            }
            mBroadcaster.Join(ConnectTimeout);
            // Wakes the listener, which then closes the pipe.
            try
            {
                using (var wake = new NamedPipeClientStream(".", mPipeName, PipeDirection.InOut))
                {
                    wake.Connect(ConnectTimeout);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends one message and waits for the reply. Throws when the pipe does not exist.
        /// </summary>
        public string SendMessage(string pipeName, string msg)
        {
            using (var client = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
            {
                client.Connect(ConnectTimeout);
                var writer = new BinaryWriter(client, Encoding.UTF8);
                writer.Write(msg);
                writer.Flush();
                return new BinaryReader(client, Encoding.UTF8).ReadString();
            }
        }

        /// <summary>
        /// Queues the message, stamped with this instance's id as "sender", for every name that
        /// asked for broadcasts. It goes out on another thread: a receiver may hold it until its
        /// own request to this program is answered.
        /// </summary>
        public void SendBroadcastMessage(XmlNode msg)
        {
            var element = msg as XmlElement;
            if (element == null)
            {
                return;
            }
            element = (XmlElement)element.CloneNode(true);
            element.SetAttribute("sender", mInstanceId);
            lock (mBroadcasts)
            {
                mBroadcasts.Enqueue(element.OuterXml);
                Monitor.PulseAll(mBroadcasts);
            }
        }

        private NamedPipeServerStream NewServerStream()
        {
            return new NamedPipeServerStream(mPipeName, PipeDirection.InOut,
                NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte);
        }

        private void Listen()
        {
            while (true)
            {
                var connected = mListening;
                try
                {
                    connected.WaitForConnection();
                }
                catch (Exception)
                {
                    mStopped = true;
                }
                if (mStopped)
                {
                    connected.Dispose();
                    return;
                }
                mListening = NewServerStream();
                new Thread(() => Serve(connected)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Answers each request of one connection until the client closes it.
        /// </summary>
        private void Serve(NamedPipeServerStream stream)
        {
            try
            {
                var reader = new BinaryReader(stream, Encoding.UTF8);
                var writer = new BinaryWriter(stream, Encoding.UTF8);
                while (true)
                {
                    writer.Write(Answer(reader.ReadString()));
                    writer.Flush();
                }
            }
            catch (Exception)
            {
                // End of the connection, or a handler failed: the client sees the pipe close.
            }
            finally
            {
                stream.Dispose();
            }
        }

        private string Answer(string msg)
        {
            XmlElement request = null;
            try
            {
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(msg);
                request = doc.DocumentElement;
            }
            catch (XmlException)
            {
            }

            if (request == null)
            {
                return HandleServerStringRequest != null ? HandleServerStringRequest(msg) : "";
            }

            var name = request.Name.ToLowerInvariant();
            if (name == "addtobroadcast")
            {
                lock (mBroadcastNames)
                {
                    if (!mBroadcastNames.Contains(request.InnerText))
                    {
                        mBroadcastNames.Add(request.InnerText);
                    }
                }
                return "<rv>1</rv>";
            }
            if (name == "getinstanceid")
            {
                return "<rv>" + SecurityElement.Escape(mInstanceId) + "</rv>";
            }
            if (name == "setinstanceid")
            {
                mInstanceId = request.InnerText;
                return "<rv>1</rv>";
            }

            if (HandleServerXMLRequest != null)
            {
                return HandleServerXMLRequest(request);
            }
            return HandleServerStringRequest != null ? HandleServerStringRequest(msg) : "";
        }

        /// <summary>
        /// Sends the queued broadcasts in order. A name that cannot be reached is dropped until it
        /// asks again.
        /// </summary>
        private void Broadcast()
        {
            while (true)
            {
                string msg;
                lock (mBroadcasts)
                {
                    while (mBroadcasts.Count == 0)
                    {
                        if (mStopped)
                        {
                            return;
                        }
                        Monitor.Wait(mBroadcasts);
                    }
                    msg = mBroadcasts.Dequeue();
                }

                string[] names;
                lock (mBroadcastNames)
                {
                    names = mBroadcastNames.ToArray();
                }
                foreach (var name in names)
                {
                    try
                    {
                        SendMessage(name, msg);
                    }
                    catch (Exception)
                    {
                        lock (mBroadcastNames)
                        {
                            mBroadcastNames.Remove(name);
                        }
                    }
                }
            }
        }
    }
}
