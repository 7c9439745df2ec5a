/*
 * Tests AppSocket against the engine held by the shared engine fixture. Each test connects, sends
 * requests, waits until the reply's event or callback has fired, checks the socket's cached state
 * and closes the socket. Between them they fix how replies are routed: which replies raise OnPing
 * or fall through to OnMessage, and when Mode is set relative to its event. One test stops the
 * fixture's engine and puts a scripted engine on the same port, so that it can answer with a
 * stored licence.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using DalveTro.Engine;
using DalveTro.Infrastructure;
using DalveTro.Models;
using DalveTro.Models.SocketModels;
using WebSocketSharp;
using Xunit;
using static DalveTro.Tests.Helpers;

namespace DalveTro.Tests
{
    /// <summary>
    /// xUnit does not run tests of one collection in parallel, so one test borrowing the engine's
    /// port cannot disturb another test that uses it.
    /// </summary>
    [Collection("engine")]
    public class AppSocketTests
    {
        private readonly EngineFixture _fixture;

        public AppSocketTests(EngineFixture fixture) => _fixture = fixture;

        [Fact]
        public void InitializeReplyFillsDetailAndCountsAsLiveness()
        {
            var socket = Connect();
            // This is read before the request goes out, so the later comparison shows that this
            // reply moved the time forward.
            var before = socket.LastReciveInitialize;
            InitializeInformationDetail raised = null;
            string ping = null;
            socket.OnInitializeInformation += (sender, detail) => raised = detail;
            socket.OnPing += (sender, data) => ping = data;

            socket.GetInitializeInformation();

            WaitFor(() => raised != null && ping != null);
            Assert.Same(raised, socket.InitializeInformationDetail);
            Assert.False(raised.IsActive);
            Assert.Contains("get-initialize-information", ping);
            Assert.True(socket.LastReciveInitialize > before);
            socket.Close();
        }

        [Fact]
        public void ModeReplySetsModeBeforeItsEvent()
        {
            var socket = Connect();
            var seen = -1;
            // The handler copies socket.Mode at the moment the event fires, so it sees the new
            // value only if Mode is assigned before the event is raised.
            socket.OnGetMode += (sender, result) => seen = socket.Mode;

            // The engine answers one connection's requests in the order they arrive, so this get
            // reply carries the mode just set.
            socket.SetMode(1);
            socket.GetMode();
            WaitFor(() => seen == 1);

            // seen already holds 1, so reaching 0 shows that a second reply updated Mode.
            socket.SetMode(0);
            socket.GetMode();
            WaitFor(() => seen == 0);
            Assert.Equal(0, socket.Mode);
            socket.Close();
        }

        [Fact]
        public void SetReplyThatIsNotRoutedReachesOnMessage()
        {
            var socket = Connect();
            var messages = new List<string>();
            // The handler runs on the socket's thread and the test reads the list on its own
            // thread, so both sides lock it.
            socket.OnMessage += (sender, message) => { lock (messages) messages.Add(message); };

            // IAppSocket has events for the realtime and web-access settings but none for gamer
            // mode, so this reply must arrive as a message.
            socket.SetPrivacyGamer(false);
            socket.ClearDbCache();

            // clear-db-cache is sent second and replies come back in order, so once its reply is
            // seen the gamer-mode reply has already arrived.
            WaitFor(() => { lock (messages) return messages.Exists(x => x.Contains("clear-db-cache")); });
            lock (messages)
                Assert.Contains(messages, x => x.Contains("set-privacy-item-gamer-mode-status"));
            socket.Close();
        }

        [Fact]
        public void SendWhileDisconnectedDoesNotThrowAndReportsTheError()
        {
            // This socket is never connected.
            var socket = new AppSocket();
            string message = null;
            socket.OnMessage += (sender, text) => message = text;

            // The request still returns true, and its failure shows up only as text on OnMessage.
            Assert.True(socket.GetAbout());
            Assert.False(string.IsNullOrEmpty(message));
            Assert.NotEqual(WebSocketState.Open, socket.State);
        }

        [Fact]
        public void ConnectReturnsFalseWhenAlreadyOpen()
        {
            var socket = Connect();
            Assert.False(socket.Connect());
            Assert.Equal(WebSocketState.Open, socket.State);
            socket.Close();
        }

        /// <summary>
        /// The stand-in answers an empty licence, so a scripted server takes its port for a while
        /// to answer a stored one.
        /// </summary>
        [Fact]
        public void StoredLicenseIsMaskedAndShownByTheLicenseScreen()
        {
            // Stopping the fixture's engine frees EngineServer.Port for the scripted engine. Its
            // Root is null, which is fine because it never maps paths.
            _fixture.Engine.Stop();
            var scripted = new ScriptedEngine();
            scripted.Start();
            try
            {
                var socket = Connect();
                ResultLicense raised = null;
                socket.OnResultLicense = license => raised = license;
                socket.GetLicense();
                WaitFor(() => raised != null);

                Assert.Same(raised.Data, socket.License);
                // "ABCDEFGHIJ" keeps its first five characters and masks the other five.
                // "0912345689" keeps its first four and last two digits with four masked between
                // them. An expire_date of 86400 seconds after the Unix epoch gives 1970/01/02.
                Assert.Equal("ABCDE*****", socket.License.License);
                Assert.Equal("0912****89", socket.License.PhoneNumber);
                Assert.Equal("1970/01/02", socket.License.ExpirationTime);

                // No main view model is passed, because the test only calls OnShow.
                var show = new LicenseShowViewModel(null, socket);
                show.OnShow();
                Assert.Same(socket.License, show.ViewClass);

                var choose = new ChooseActivationViewModel(null, socket);
                socket.GetInitializeInformation();
                WaitFor(() => socket.InitializeInformationDetail != null);
                choose.OnShow();
                Assert.True(socket.InitializeInformationDetail.TrialUsed);
                // The scripted reply sets trialUsed to true, so the activation screen hides the
                // trial choice.
                Assert.False(choose.ShowTrial);
                socket.Close();
            }
            finally
            {
                // The finally block gives the port back even when an assertion fails, so later
                // tests in the collection still find the fixture's engine.
                scripted.Stop();
                _fixture.Engine.Start();
            }
        }

        private class ScriptedEngine : EngineServer
        {
            public ScriptedEngine() : base(null) { }

            /// <summary>
            /// Only these two request types get a reply; every other request is dropped without any
            /// answer.
            /// </summary>
            protected override void Answer(Session session, string type, JsonElement data)
            {
                if (type == "get-license-information")
                    session.Reply(new
                    {
                        type, res = Res(),
                        data = new { first_name = "Sara", last_name = "Ahmadi", license = "ABCDEFGHIJ", phone_number = "0912345689", expire_date = 86400 }
                    });
                else if (type == "get-initialize-information")
                    // Lower-case keys, as the other replies have, are read as well.
                    session.Reply(new { type, data = new { isActive = false, trialUsed = true } });
            }
        }
    }
}
