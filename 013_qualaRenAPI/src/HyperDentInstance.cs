/*
 * Drives one HyperDent server from the client side. Commands are XML strings sent through the API
 * to the server's pipe, with the reply text read back as the value. Requests that the API routes
 * here by sender id are handled by element name. Text, progress and status requests are parsed
 * into message objects and raised as events, and the others bind, lock or unlock the instance. The
 * pipe name doubles as connection state: a placeholder after PrepareInstance, the server pipe
 * after ConnectTo, and null after a goodbye or a failed process check.
 */
using System;
using System.Security;
using System.Xml;
using System.Threading;
using System.Diagnostics;
using Sylenix.Utils;

namespace qualaRen.API
{
    /// <summary>
    /// Represents an instance of a HyperDent application in memory.
    /// </summary>
    public sealed class HyperDentInstance
    {
        public delegate void HandleTextMessageRequestDelegate(TextMessage msg);
        public delegate void HandleProgressMessageRequestDelegate(ProgressMessage msg);
        public delegate void HandleStatusMessageRequestDelegate(StatusMessage msg);

        public event HandleTextMessageRequestDelegate HandleTextMessageRequest;
        public event HandleProgressMessageRequestDelegate HandleProgressMessageRequest;
        public event HandleStatusMessageRequestDelegate HandleStatusMessageRequest;

        // general
        private Mutex mtx;
        private int mProcessId = -1; // an id that represents a process. Note: The process my be already terminated!
        private string mPipeName;
        private string mInstanceId = "";
        private API mApi;
        /// <summary>
        /// Set and cleared by lockinstance and unlockinstance requests; while set, IsSystemLocked
        /// answers true without asking the server.
        /// </summary>
        private bool mLocked = false;

        // constructor
        internal HyperDentInstance(string instanceId, int processId, string pipeName, API api)
        {
            // The mutex starts owned by the constructing thread and is released before the
            // constructor ends, so it starts free.
            mtx = new Mutex(true);
            mPipeName = pipeName;
            mInstanceId = instanceId;
            mProcessId = processId;
            mApi = api;
            mtx.ReleaseMutex();
        }

        internal HyperDentInstance(string instanceId, API api)
        {
            mtx = new Mutex(true);
            mPipeName = "##blocked##";
            mInstanceId = instanceId;
            mProcessId = -1;
            mApi = api;
            mtx.ReleaseMutex();
        }

        /// <summary>
        /// Matches element names in any letter case and returns "1" for a recognised name and "0"
        /// otherwise; the API sends this back as the reply. A connectto body that is not an integer
        /// makes Int32.Parse throw to the caller.
        /// </summary>
        internal string HandleServerXMLRequest(XmlNode request)
        {
            var docElName = request.Name;
            var retVal = "1";

            if (docElName.ToLowerInvariant() == "txtmsg")
            {
                HandleServerTextMessageRequest(request);
            }
            else if (docElName.ToLowerInvariant() == "progressmsg")
            {
                HandleServerProgressMessageRequest(request);
            }
            else if (docElName.ToLowerInvariant() == "statusmsg")
            {
                HandleServerStatusMessageRequest(request);
            }
            else if (request.Name.ToLowerInvariant() == "connectto")
            {
                this.ConnectTo(Int32.Parse(request.InnerText));
            }
            else if (request.Name.ToLowerInvariant() == "lockinstance")
            {
                this.mLocked = true;
            }
            else if (request.Name.ToLowerInvariant() == "unlockinstance")
            {
                this.mLocked = false;
            }
            else
            {
                retVal = "0";
            }

            return retVal;
        }

        internal void HandleServerTextMessageRequest(XmlNode request)
        {
            // Nothing is parsed when no one subscribes; the same holds for progress and status
            // requests.
            if (HandleTextMessageRequest == null)
            {
                return;
            }

            var msg = new TextMessage();
            msg.FromXML(request);

            HandleTextMessageRequest(msg);
        }

        internal void HandleServerProgressMessageRequest(XmlNode request)
        {
            if (HandleProgressMessageRequest == null)
            {
                return;
            }

            var msg = new ProgressMessage();
            msg.FromXML(request);

            HandleProgressMessageRequest(msg);
        }

        internal void HandleServerStatusMessageRequest(XmlNode request)
        {
            if (HandleStatusMessageRequest == null)
            {
                return;
            }

            var msg = new StatusMessage();
            msg.FromXML(request);

            HandleStatusMessageRequest(msg);

            // Runs only after a subscriber was notified, because the method returns early without
            // one. Once the pipe name and API are cleared, IsConnected reports false and the
            // commands below fall into their catch branches.
            if (msg.Message == "goodbye")
            {
                // remove connection
                var owned = mtx.WaitOne(1000);
                mPipeName = null;
                mApi = null;
                if (owned) mtx.ReleaseMutex();
            }
        }

        ~HyperDentInstance()
        {
        }

        /// <summary>
        /// Registers for broadcasts with the given process's server and tells it this instance's
        /// id; process 4312 gives pipe hyperDENT4312_srv. The process id and pipe name change only
        /// when both sends succeed. Failures are rethrown.
        /// </summary>
        public void ConnectTo(int ProcessId)
        {
            var serverPipeName = "hyperDENT" + ProcessId.ToString() + "_srv";

            try
            {
                mApi.SendMessage(serverPipeName, "<AddToBroadcast>hdMonitor</AddToBroadcast>");
                mApi.SendMessage(serverPipeName, "<setInstanceId>" + mInstanceId + "</setInstanceId>");
            }
            catch (Exception exp)
            {
                var msg = exp.Message;
                throw;
            }

            mProcessId = ProcessId;
            mPipeName = serverPipeName;
        }

        /// <summary>
        /// Returns whether this instance is still connected and running.
        /// </summary>
        public bool IsConnected
        {
            // Process.GetProcessById throws when no process has that id, and the catch then clears
            // the pipe name and logs. A prepared instance still has id -1, so this check also
            // clears its placeholder. A live process that reused the id counts as connected.
            get
            {
                if (mPipeName == null)
                {
                    return false;
                }

                try
                {
                    if (Process.GetProcessById(mProcessId) == null)
                    {
                        var owned = mtx.WaitOne(1000);
                        mPipeName = null;
                        if (owned) mtx.ReleaseMutex();
                        return false;
                    }
                    return true;
                }
                catch (Exception e)
                {
                    var owned = mtx.WaitOne(1000);
                    mPipeName = null;
                    if (owned) mtx.ReleaseMutex();

                    Logger AFM_logger = new Logger("qualaRen.API.HyperDentInstance");
                    AFM_logger.Log_Info(e.Message, "HyperDentInstance.cs", 68, "IsConnected");
                }

                return false;
            }
        }

        public bool IsSystemLocked
        {
            // A lockinstance request takes precedence. Otherwise the server is asked, and "true"
            // or "1" in any case counts as locked. Any failure, including a null parse result,
            // yields false.
            get 
            {
                try
                {
                    if (mLocked)
                    {
                        return true;
                    }
                    var node = API.rvToXmlNode(mApi.SendMessage(mPipeName, "<issystemlocked/>"));
                    return node.InnerText.ToLowerInvariant() == "true" || node.InnerText.ToLowerInvariant() == "1";
                }
                catch (Exception exp)
                {
                    var x = exp.Message;
                }
                return false;
            }
        }

        public bool ShowWindow
        {
            // "true" or "1" in any case means shown; any failure yields false.
            get
            {
                try
                {
                    var node = API.rvToXmlNode(mApi.SendMessage(mPipeName, "<getshowwindow/>"));
                    return node.InnerText.ToLowerInvariant() == "true" || node.InnerText.ToLowerInvariant() == "1";
                }
                catch (Exception exp)
                {
                    var x = exp.Message;
                }
                return false;
            }
            // Sends true or false and discards the reply. Errors are swallowed, so the caller
            // cannot tell whether the server applied it.
            set
            {
                try
                {
                    var val = value ? "true" : "false";
                    API.rvToXmlNode(mApi.SendMessage(mPipeName, "<showwindow>" + val + "</showwindow>"));
                }
                catch (Exception exp)
                {
                    var x = exp.Message;
                }
            }
        }

        public bool CanShowWindow
        {
            get
            {
                try
                {
                    var node = API.rvToXmlNode(mApi.SendMessage(mPipeName, "<canshowwindow/>"));
                    return node.InnerText.ToLowerInvariant() == "true" || node.InnerText.ToLowerInvariant() == "1";
                }
                catch (Exception exp)
                {
                    var x = exp.Message;
                }
                return false;
            }
        }

        /// <summary>
        /// Like the other commands here, it discards the reply and swallows every error.
        /// </summary>
        public void SaveProject()
        {
            try
            {
                API.rvToXmlNode(mApi.SendMessage(mPipeName, "<saveproject/>"));
            }
            catch (Exception exp)
            {
                var x = exp.Message;
            }
        }

        public void SaveProjectCopy(string path)
        {
            try
            {
                // SecurityElement.Escape turns XML special characters in the path into entities so
                // they cannot break the command markup; SetSetting does the same for key and
                // value.
                API.rvToXmlNode(mApi.SendMessage(mPipeName, "<saveprojectcopy>" + "<file>" + SecurityElement.Escape(path) + "</file></saveprojectcopy>"));
            }
            catch (Exception exp)
            {
                var x = exp.Message;
            }
        }

        public void CloseInstance()
        {
            try
            {
                API.rvToXmlNode(mApi.SendMessage(mPipeName, "<close/>"));
            }
            catch (Exception exp)
            {
                var x = exp.Message;
            }
        }

        public void SetSetting(string key, string value)
        {
            try
            {
                API.rvToXmlNode(mApi.SendMessage(mPipeName, "<setsetting><name>" + SecurityElement.Escape(key) + "</name><value>" + SecurityElement.Escape(value) + "</value></setsetting>"));
            }
            catch (Exception exp)
            {
                var x = exp.Message;
            }
        }

        /// <summary>
        /// On failure the exception message is returned in place of the name, so an error looks
        /// like a value; AppVersion does the same.
        /// </summary>
        public string AppName
        {
            get
            {
                try
                {
                    var xnode = API.rvToXmlNode(mApi.SendMessage(mPipeName, "<getappname/>"));
                    return xnode.InnerText;
                }
                catch (Exception exp)
                {
                    return exp.Message;
                }
            }
        }

        public string AppVersion
        {
            get
            {
                try
                {
                    var xnode = API.rvToXmlNode(mApi.SendMessage(mPipeName, "<getappversion/>"));
                    return xnode.InnerText;
                }
                catch (Exception exp)
                {
                    return exp.Message;
                }
            }
        }
    }
}
