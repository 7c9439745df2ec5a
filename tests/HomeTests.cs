/*
 * Checks that the Home and ServerStatus view models turn engine replies into what their screens
 * show. That covers the connection error and retry, the licence alert and last update time, the
 * real-time protection alert, and the alert for a stopped scan. Each test builds the view model
 * over a socket, drives the engine through socket requests or a view model's DoButton command, and
 * waits until the view model's state changes. All the tests share the fixture's engine through the
 * engine collection.
 */
using System.IO;
using System.Linq;
using System.Windows.Input;
using DalveTro.Infrastructure;
using DalveTro.Models;
using Xunit;
using static DalveTro.Tests.Helpers;

namespace DalveTro.Tests
{
    [Collection("engine")]
    public class HomeTests
    {
        private readonly EngineFixture _fixture;

        public HomeTests(EngineFixture fixture) => _fixture = fixture;

        [Fact]
        public void ServerStatusShowsTheSocketErrorAndRetryConnects()
        {
            // This socket is not connected, so GetAbout fails to send and its error text should
            // reach status.Message.
            var socket = new AppSocket();
            var status = new ServerStatusViewModel(socket);
            socket.GetAbout();
            Assert.False(string.IsNullOrEmpty(status.Message));
            Assert.NotEqual(WebSocketSharp.WebSocketState.Open, status.State);

            ((ICommand)status.DoButton).Execute("Retry");
            // The state is checked straight after Execute, so Retry is expected to connect before
            // it returns.
            Assert.Equal(WebSocketSharp.WebSocketState.Open, status.State);
            socket.Close();
        }

        [Fact]
        public void InitializeInformationGivesTheLicenceAlertAndTheLastUpdate()
        {
            var socket = Connect();
            var home = new HomeViewModel(null, socket);
            var update = new UpdateViewModel(null, socket);
            ((ICommand)update.DoButton).Execute("Update");
            WaitFor(() => update.State == "UpdateSucceeded");

            socket.GetInitializeInformation();
            WaitFor(() => home.LastUpdate != null);

            // The engine reports an inactive licence with no expiry date, so exactly one NoActive
            // alert is expected and no remaining time.
            var alert = Assert.Single(home.Messages, x => x.MessageType == MessageType.NoActive);
            Assert.Equal("LicenseExpireTitle", alert.Title);
            Assert.Null(home.Remining);

            // A second reply keeps one licence alert.
            socket.GetInitializeInformation();
            socket.GetPrivacy();
            WaitFor(() => home.Messages.Count(x => x.MessageType == MessageType.NoActive) == 1);
            socket.Close();
        }

        [Fact]
        public void RealTimeOffAddsItsAlertAndOnRemovesIt()
        {
            var socket = Connect();
            var home = new HomeViewModel(null, socket);

            socket.SetPrivacyRealtime(false);
            WaitFor(() => home.Messages.Any(x => x.MessageType == MessageType.RealTimeProtection));
            // The real-time alert is expected at the top of Messages, with the Danger image.
            Assert.Equal(ImageMessageType.Danger, home.Messages[0].ImageMessageType);

            socket.SetPrivacyRealtime(true);
            WaitFor(() => home.Messages.All(x => x.MessageType != MessageType.RealTimeProtection));
            socket.Close();
        }

        [Fact]
        public void StoppedScanAddsItsAlertAndFinishedScanDoesNot()
        {
            var folder = MakeFolder(200);
            var socket = Connect();
            var home = new HomeViewModel(null, socket);
            var finished = 0;
            socket.OnScanningFinish += (sender, finishing) => finished++;

            // A quick scan of a single file runs to its end, so its finish must not raise the
            // stopped-scan alert.
            socket.QuickScan(Path.Combine(folder, "0.txt"));
            WaitFor(() => finished == 1);
            Assert.DoesNotContain(home.Messages, x => x.MessageType == MessageType.ScanNoComileted);

            socket.CustomScan(new[] { folder });
            // The stop follows the start at once, while the folder is still being scanned. The
            // finish reply then reports a stopped scan, which Home turns into ScanNoComileted.
            socket.StopScan();
            WaitFor(() => finished == 2);
            Assert.Contains(home.Messages, x => x.MessageType == MessageType.ScanNoComileted);
            socket.Close();
            Directory.Delete(folder, true);
        }
    }
}
