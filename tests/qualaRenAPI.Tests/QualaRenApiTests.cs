using System;
using System.Diagnostics;
using System.Threading;
using fmIPC.PipeServer;
using qualaRen.API;
using Xunit;

namespace qualaRenAPI.Tests
{
    /// <summary>
    /// The test process plays the main program: its PipeManager serves "hyperDENT&lt;pid&gt;_srv"
    /// as the main form does, and a monitor connects to it through the API by process id.
    /// </summary>
    public class QualaRenApiTests
    {
        static readonly int Pid = Process.GetCurrentProcess().Id;

        [Fact]
        public void RequestAndReplyTravelThroughTheApi()
        {
            var api = new API("hdMonitor", false);
            var server = new PipeManager("hyperDENT" + Pid + "_srv");
            try
            {
                // The main program opens its pipe late, so a monitor retries until ConnectTo works.
                Assert.ThrowsAny<Exception>(() => api.ConnectTo(Pid));

                string seen = null;
                server.HandleServerXMLRequest += request => { seen = request.OuterXml; return "<rv>qualaRen</rv>"; };
                server.Initialize();
                var instance = api.ConnectTo(Pid);

                Assert.Equal("qualaRen", instance.AppName);
                Assert.Equal("<getappname />", seen);
            }
            finally
            {
                server.Stop();
                api.Release();
            }
        }

        [Fact]
        public void BroadcastReachesTheConnectedInstance()
        {
            var api = new API("hdMonitor", false);
            var server = new PipeManager("hyperDENT" + Pid + "_srv");
            try
            {
                server.Initialize();
                var instance = api.ConnectTo(Pid);
                TextMessage got = null;
                var arrived = new ManualResetEvent(false);
                instance.HandleTextMessageRequest += msg => { got = msg; arrived.Set(); };

                server.SendBroadcastMessage(new TextMessage { Text = "Invalid macro", Severity = MsgSeverity.msError }.ToXML());

                Assert.True(arrived.WaitOne(5000));
                Assert.Equal("Invalid macro", got.Text);
                Assert.Equal(MsgSeverity.Error, got.Severity);
            }
            finally
            {
                server.Stop();
                api.Release();
            }
        }
    }
}
