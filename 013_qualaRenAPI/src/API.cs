/*
 * Lets client code exchange XML strings with HyperDent server processes over named pipes.
 * SendMessage closes a gate while an outgoing call runs. Incoming requests that arrive meanwhile,
 * or behind earlier queued ones, wait on their own event in a mutex-guarded list. They are
 * released in arrival order when the send ends. Each released request goes to the cached instance
 * named by its sender attribute, or else to this class's own event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Threading;
using System.Diagnostics;
using fmIPC.PipeServer;

namespace qualaRen.API
{
    public class API
    {
        public delegate string HandleServerXMLRequestDelegate(XmlNode request);
        /// <summary>
        /// Fallback for requests whose sender matches no cached instance; its return string is the
        /// reply, and an empty string is returned when nobody subscribes.
        /// </summary>
        public event HandleServerXMLRequestDelegate HandleServerXMLRequest;

        private string mName;
        private Mutex mBufferedRequestsMtx;
        /// <summary>
        /// Signalled while no outgoing send runs; SendMessage resets it so incoming requests queue
        /// instead of being handled during the send.
        /// </summary>
        private ManualResetEvent mCanHandleRequests = new ManualResetEvent(true);
        /// <summary>
        /// Queue of parked requests, each with the event its handler thread waits on; only touched
        /// while holding mBufferedRequestsMtx.
        /// </summary>
        private List<KeyValuePair<ManualResetEvent, XmlNode>> mBufferedRequests;
        PipeManager mPipeManager;
        Dictionary<string, HyperDentInstance> mInstanceMap;

        private PipeManager PipeManager { get { return mPipeManager; } }

        /// <summary>
        /// Returns the parsed document's first child, or null when the string is null or malformed,
        /// because the exception is swallowed. With XmlResolver cleared, no external entities or
        /// DTDs are fetched. A leading XML declaration would be returned instead of the root
        /// element.
        /// </summary>
        internal static XmlNode rvToXmlNode(string str)
        {
            XmlDocument xmlDoc = null;
            XmlNode rv = null;

            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(new StringReader(str));
                rv = xmlDoc.FirstChild;
            }
            catch (Exception exp)
            {
                var msg = exp.Message;
            }

            return rv;
        }

        private ManualResetEvent AddToRequests(XmlNode request)
        {
            mBufferedRequestsMtx.WaitOne();

            ManualResetEvent evnt = null;
            try
            {
                // WaitOne(1) only tests the gate: true means no send is running. A request is
                // handled at once only if that holds and nothing is queued ahead of it, so order
                // is kept. Example: with the gate closed, A then B both queue and are later
                // released A first.
                if (mCanHandleRequests.WaitOne(1) && mBufferedRequests.Count == 0)
                {
                    return null;
                }

                evnt = new ManualResetEvent(false);
                mBufferedRequests.Add(new KeyValuePair<ManualResetEvent, XmlNode>(evnt, request));
            }
            finally
            {
                mBufferedRequestsMtx.ReleaseMutex();
            }

            return evnt;
        }

        /// <summary>
        /// Drains the queue front to back, waking each parked handler. The mutex is dropped around
        /// each Set so other threads can keep queuing, then retaken before the count is checked
        /// again. The finally releases the hold from the last check.
        /// </summary>
        private void HandleWaitingRequests()
        {
            try
            {
                mBufferedRequestsMtx.WaitOne();

                while (mBufferedRequests.Count > 0)
                {
                    var pair = mBufferedRequests[0];
                    var evnt = pair.Key;
                    var request = mBufferedRequests[0].Value;
                    mBufferedRequests.RemoveAt(0);

                    mBufferedRequestsMtx.ReleaseMutex();

                    evnt.Set();

                    mBufferedRequestsMtx.WaitOne();
                }

            }
            finally
            {
                mBufferedRequestsMtx.ReleaseMutex();
            }
        }

        /// <summary>
        /// With multiProcess, the pipe name gets the process id and _srv appended; name hdMonitor
        /// in process 4312 becomes hdMonitor4312_srv, the same pattern ConnectTo uses for servers.
        /// </summary>
        public API(string name, bool multiProcess)
        {
            mName = name;
            if (multiProcess == true)
            {
                var procId = Process.GetCurrentProcess().Id;
                var procIdS = procId.ToString();
                mPipeManager = new PipeManager(mName + procIdS + "_srv");
            }
            else
            {
                mPipeManager = new PipeManager(mName);
            }
            mBufferedRequests = new List<KeyValuePair<ManualResetEvent, XmlNode>>();
            mBufferedRequestsMtx = new Mutex();
            mPipeManager.Initialize();
            mPipeManager.HandleServerXMLRequest += new PipeManager.HandleServerXMLRequestDelegate(PipeManager_HandleServerXMLRequest);
        }

        public void Release()
        {
            if (mPipeManager != null)
            {
                mPipeManager.Stop();
            }
            if (mInstanceMap != null)
            {
                mInstanceMap.Clear();
            }
        }

        private HyperDentInstance instanceFromId(string instanceId)
        {
            if (instanceId == null)
            {
                return null;
            }
            if (mInstanceMap != null && mInstanceMap.ContainsKey(instanceId))
            {
                return mInstanceMap[instanceId];
            }
            return null;
        }

        public HyperDentInstance Create(string installFolder)
        {
            return null;
        }

        /// <summary>
        /// While the send runs, incoming requests are parked. The finally reopens the gate and then
        /// releases everything queued meanwhile, even when the send throws.
        /// </summary>
        internal string SendMessage(string pipeName, string message)
        {
            mCanHandleRequests.Reset();
            try
            {
                return PipeManager.SendMessage(pipeName, message);
            }
            finally
            {
                mCanHandleRequests.Set();
                HandleWaitingRequests();
            }
        }

        /// <summary>
        /// Returns the cached instance for the id, or caches a new one with no process and a
        /// placeholder pipe, for a later connectto request to bind.
        /// </summary>
        public HyperDentInstance PrepareInstance(string instanceId)
        {
            if (mInstanceMap == null)
            {
                mInstanceMap = new Dictionary<string, HyperDentInstance>();
            }
            
            if (mInstanceMap.ContainsKey(instanceId))
            {
                return mInstanceMap[instanceId];
            }

            var instance = new HyperDentInstance(instanceId, this);
            mInstanceMap.Add(instanceId, instance);
            return instance;
        }

        /// <summary>
        /// Registers for broadcasts with the server of the given process and asks it for its
        /// instance id. These sends bypass SendMessage, so incoming requests are not parked
        /// meanwhile. Pipe errors are rethrown, and an unparseable reply returns null. A known id
        /// returns the cached instance unchanged.
        /// </summary>
        public HyperDentInstance ConnectTo(int ProcessId)
        {
            var serverPipeName = "hyperDENT" + ProcessId.ToString() + "_srv";
            string instanceId = null;

            try
            {
                PipeManager.SendMessage(serverPipeName, "<AddToBroadcast>hdMonitor</AddToBroadcast>");
                var idv = PipeManager.SendMessage(serverPipeName, "<getInstanceId/>");
                var xml = rvToXmlNode(idv);
                if (xml != null)
                {
                    instanceId = xml.InnerText;
                }
            }
            catch (Exception exp)
            {
                var msg = exp.Message;
                throw;
            }

            if (instanceId == null)
            {
                return null;
            }

            if (mInstanceMap == null)
            {
                mInstanceMap = new Dictionary<string, HyperDentInstance>();
            }

            if (mInstanceMap.ContainsKey(instanceId))
            {
                return mInstanceMap[instanceId];
            }

            var instance = new HyperDentInstance(instanceId, ProcessId, serverPipeName, this);
            mInstanceMap.Add(instanceId, instance);

            return instance;
        }

        /// <summary>
        /// Blocks on the queue event, if one was given, until SendMessage releases it. It then
        /// looks for an attribute named sender in any letter case and returns that instance's
        /// reply.
        /// </summary>
        string PipeManager_HandleServerXMLRequest(XmlNode request)
        {
            var returnEvnt = AddToRequests(request);
            if (returnEvnt != null)
            {
                returnEvnt.WaitOne();
            }

            HyperDentInstance instance = null;

            var docAttributes = request.Attributes;
            foreach (XmlAttribute dat in docAttributes)
            {
                if (dat.Name.ToLowerInvariant() == "sender")
                {
                    instance = instanceFromId(dat.Value);
                    break;
                }
            }

            if (instance != null)
            {
                return instance.HandleServerXMLRequest(request);
            }

            var handler = HandleServerXMLRequest;
            return handler != null ? handler(request) : string.Empty;
        }
    }
}
