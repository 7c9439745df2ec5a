/*
 * Drives the activation choice screen: enter a license, open the shop page, start a trial, or
 * close. ShowTrial is the inverse of TrialUsed from the socket's initialization info. It is
 * refreshed both when that event fires and each time the screen is shown, from the cached detail.
 * Command strings select the action, and "Close" only navigates away while the license is active.
 */
using System.Diagnostics;
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Models.SocketModels;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    [ContextDefine(typeof(IChooseActivationControl))]
    public class ChooseActivationViewModel : BaseViewModel2, IChooseActivationViewModel
    {
        private readonly IAppSocket _appSocket;
        private readonly IMainViewModel _mainViewModel;
        private bool _showTrial;

        public ICommand DoButton { get; set; }

        public ChooseActivationViewModel(IMainViewModel mainViewModel, IAppSocket appSocket)
        {
            _mainViewModel = mainViewModel;
            _appSocket = appSocket;

            // Hides the trial option as soon as an initialization message reports the trial as
            // used.
            _appSocket.OnInitializeInformation += (sender, detail) => { ShowTrial = !detail.TrialUsed; };

            DoButton = new DelegateCommand<string>(doButton);
        }

        public override void OnShow()
        {
            base.OnShow();
            // InitializeInformationDetail is null until initialization info is available. In that
            // case ShowTrial keeps its last value.
            if (_appSocket.InitializeInformationDetail != null)
            {
                ShowTrial = !_appSocket.InitializeInformationDetail.TrialUsed;
            }
        }
        protected virtual void doButton(string data)
        {
            if (data == "UseLicense")
            {
                _mainViewModel.ShowContent(typeof(ILicenseEnterViewModel));
                return;
            }

            if (data == "Buy")
            {
                // With UseShellExecute set to true, the address is opened by the system's default
                // handler instead of being started as an executable file.
                var startInfo = new ProcessStartInfo
                {
                    FileName = "https://vendor.example/shop",
                    UseShellExecute = true
                };

                Process.Start(startInfo);

                return;
            }

            if (data == "Trial")
            {
                var (viewModel, _) = _mainViewModel.ShowContent(typeof(ILicenseViewModel));
                // If ShowContent returns anything other than a license view, nothing is changed.
                if (!(viewModel is ILicenseViewModel license))
                {
                    return;
                }

                // The flag is set on the instance ShowContent returned, after that view has
                // already been shown.
                license.NoTrial = false;
            }
            else if (data == "Close")
            {
                // The null-conditional access compared with true means that a missing detail and
                // an inactive license both leave the user on this screen.
                if (_appSocket.InitializeInformationDetail?.IsActive == true)
                {
                    _mainViewModel.ShowContent(typeof(IOptionsViewModel));
                }
            }
        }

        public bool ShowTrial
        {
            get => _showTrial;
            set
            {
                // Skips PropertyChanged when the value is unchanged.
                if (Equals(_showTrial, value))
                {
                    return;
                }

                _showTrial = value;
                NotifyPropertyChanged(() => ShowTrial);
            }
        }
    }
}
