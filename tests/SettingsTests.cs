/*
 * Checks the settings view models against the shared engine: the About versions, the privacy
 * toggles, protection mode, the update interval, and running and stopping an update. Toggles and
 * mode are set back to their starting values, and the saved interval is read back through a second
 * view model, so the values are shown to come from the engine.
 */
using System.Windows.Input;
using DalveTro.Engine;
using DalveTro.Infrastructure;
using Xunit;
using static DalveTro.Tests.Helpers;

namespace DalveTro.Tests
{
    [Collection("engine")]
    public class SettingsTests
    {
        public SettingsTests(EngineFixture fixture) { }

        [Fact]
        public void AboutShowsTheEngineVersions()
        {
            var socket = Connect();
            var about = new AboutViewModel(null, socket);

            // Installer being set is the sign that the version reply has reached the view model.
            WaitFor(() => about.Installer != null);
            Assert.Equal(typeof(EngineServer).Assembly.GetName().Version.ToString(), about.Current);
            Assert.Contains(about.Current, about.Cloud);
            socket.Close();
        }

        [Fact]
        public void PrivacyShowsTheItemsAndEachToggleRoundTrips()
        {
            var socket = Connect();
            var privacy = new PrivacyViewModel(socket);
            var home = new HomeViewModel(null, socket);
            privacy.OnShow();
            // RealTime turning true is taken as the sign that the state requested by OnShow has
            // arrived.
            WaitFor(() => privacy.RealTime);

            foreach (var item in new[] { "Web", "Gamer", "Email", "RealTime" })
            {
                // Each command parameter is also the name of the bool property it flips, read here
                // by reflection; the second Execute flips it back so the shared engine keeps its
                // state.
                var before = (bool)typeof(PrivacyViewModel).GetProperty(item).GetValue(privacy);
                ((ICommand)privacy.DoButton).Execute(item);
                WaitFor(() => (bool)typeof(PrivacyViewModel).GetProperty(item).GetValue(privacy) != before);
                ((ICommand)privacy.DoButton).Execute(item);
                WaitFor(() => (bool)typeof(PrivacyViewModel).GetProperty(item).GetValue(privacy) == before);
            }
            Assert.Equal(string.Empty, privacy.Message);
            socket.Close();
        }

        [Fact]
        public void ModeAndUpdateIntervalRoundTrip()
        {
            var socket = Connect();
            var mode = new ModeViewModel(null, socket);
            ((ICommand)mode.DoButton).Execute("1");
            WaitFor(() => mode.Mode == 1);
            ((ICommand)mode.DoButton).Execute("0");
            WaitFor(() => mode.Mode == 0);

            var settings = new UpdateSettingsViewModel(null, socket);
            settings.IntervalTime = 45;
            ((ICommand)settings.DoButton).Execute("Save");
            var other = new UpdateSettingsViewModel(null, socket);
            other.OnShow();
            // A fresh view model reading 45 after OnShow shows the value was saved in the engine,
            // not only in the first view model.
            WaitFor(() => other.IntervalTime == 45);
            socket.Close();
        }

        [Fact]
        public void UpdateRunsToSuccessAndAStoppedOneFails()
        {
            var socket = Connect();
            var update = new UpdateViewModel(null, socket);
            ((ICommand)update.DoButton).Execute("Update");
            WaitFor(() => update.State == "UpdateSucceeded");
            Assert.Equal(100, update.Percent);
            Assert.False(update.Running);

            ((ICommand)update.DoButton).Execute("Update");
            ((ICommand)update.DoButton).Execute("Stop");
            WaitFor(() => update.State == "UpdateFailed");
            Assert.True(update.Percent < 100);

            socket.GetInitializeInformation();
            // LastUpdate is filled once the initialize-information reply arrives.
            WaitFor(() => update.LastUpdate != null);
            socket.Close();
        }
    }
}
