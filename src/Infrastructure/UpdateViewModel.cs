/*
 * Starts and stops the engine's database update and follows it through three events: OnUpdateStart
 * resets the bar, OnUpdate moves Percent, and OnUpdateFinish ends the run with a success or
 * failure key. LastUpdate comes from the initialize information: the cached detail on OnShow, and
 * each OnInitializeInformation reply, which MainViewModel's timer asks for every five seconds
 * while the socket is open.
 */
using System;
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// Updates the engine's database and follows its progress. State holds a resource key that the
    /// view looks up.
    /// </summary>
    [ContextDefine(typeof(IUpdateControl))]
    public class UpdateViewModel : BaseViewModel2, IUpdateViewModel
    {
        private readonly IMainViewModel _mainViewModel;
        private readonly IAppSocket _appSocket;
        private int _percent;
        private string _state;
        private bool _running;
        private string _lastUpdate;

        public ICommand DoButton { get; set; }

        public UpdateViewModel(IMainViewModel mainViewModel, IAppSocket appSocket)
        {
            _mainViewModel = mainViewModel;
            _appSocket = appSocket;
            DoButton = new DelegateCommand<string>(doButton);

            // Percent is reset before Running turns true, so a new run never starts from the last
            // run's value.
            _appSocket.OnUpdateStart += (sender, start) =>
            {
                Percent = 0;
                Running = true;
                State = "UpdateRunning";
            };
            _appSocket.OnUpdate += (sender, progress) => Percent = progress.Data.Percent;
            // Percent keeps its last value after the finish, so a failed run shows how far it got.
            _appSocket.OnUpdateFinish += (sender, finish) =>
            {
                Running = false;
                State = finish.Data.Success ? "UpdateSucceeded" : "UpdateFailed";
            };
            _appSocket.OnInitializeInformation += (sender, detail) => ShowLastUpdate(detail.LastSuccessfulUpdateTime);
        }

        /// <summary>
        /// Shown as the home screen shows it: Unix seconds, in local time, small values taken as unset.
        /// </summary>
        private void ShowLastUpdate(double time)
        {
            // Times at or below 864000 seconds leave LastUpdate as it was, so a 0 never replaces
            // an earlier text and a first 0 leaves it null; tt gives the current culture's AM/PM
            // designator.
            if (time > 864000)
                LastUpdate = DateTime.UnixEpoch.AddSeconds(time).ToLocalTime().ToString("yyyy/MM/dd h:mm tt");
        }

        public override void OnShow()
        {
            // The detail is null until the first initialize reply; until then LastUpdate waits for
            // the event.
            if (_appSocket.InitializeInformationDetail != null)
                ShowLastUpdate(_appSocket.InitializeInformationDetail.LastSuccessfulUpdateTime);
        }

        public int Percent
        {
            get => _percent;
            set
            {
                if (_percent == value)
                    return;
                _percent = value;
                NotifyPropertyChanged(() => Percent);
            }
        }

        public string State
        {
            get => _state;
            set
            {
                if (_state == value)
                    return;
                _state = value;
                NotifyPropertyChanged(() => State);
            }
        }

        public bool Running
        {
            get => _running;
            set
            {
                if (_running == value)
                    return;
                _running = value;
                NotifyPropertyChanged(() => Running);
            }
        }

        public string LastUpdate
        {
            get => _lastUpdate;
            set
            {
                if (_lastUpdate == value)
                    return;
                _lastUpdate = value;
                NotifyPropertyChanged(() => LastUpdate);
            }
        }

        private void doButton(string data)
        {
            switch (data)
            {
                // Update and Stop only send requests; Running and State change only through the
                // engine's start and finish events.
                case "Update":
                    _appSocket.GetUpdate();
                    break;
                case "Stop":
                    _appSocket.StopUpdateDb();
                    break;
                case "Ops":
                    _mainViewModel.ShowContent(typeof(IUpdateOpsViewModel));
                    break;
            }
        }
    }
}
