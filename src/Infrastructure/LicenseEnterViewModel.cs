/*
 * Handles entry of a license code. The Activate button sends Code through the socket's
 * LicenseStep1, and the reply comes back through a callback that OnShow installs and OnExit
 * removes. The reply's status text and code are shown, and its status code decides the next step:
 * 902 opens the license form in no-trial mode with the code filled in, 903 requests the license
 * and switches to the home view, and several other codes only request the license again. Back and
 * Close navigate away; Close picks the options view when the socket's InitializeInformationDetail
 * is active.
 */
using System.Diagnostics;
using System.Windows.Input;
using Microsoft.Extensions.FileProviders;
using DalveTro.Models;
using DalveTro.Models.SocketModels;
using DalveTro.Mvvm;
using System.ComponentModel;
using System.Text.Json;
using System.Windows;

namespace DalveTro.Infrastructure
{
    [ContextDefine(typeof(ILicenseEnterControl))]
    public class LicenseEnterViewModel : BaseViewModel2, ILicenseEnterViewModel
    {
       
        private readonly IMainViewModel _mainViewModel;
        private readonly IAppSocket _appSocket;

        public LicenseEnterViewModel(IMainViewModel mainViewModel, IAppSocket appSocket)
        {
            _mainViewModel = mainViewModel;
            _appSocket = appSocket;
            DoButton = new DelegateCommand<string>(doButton, null);
            HyperLinkClick = new DelegateCommand<string>(DoHyperLinkClick, null);
        }

        public ICommand HyperLinkClick { get; set; }
        public ICommand DoButton { get; set; }

        public override void OnExit()
        {
            // Clearing the callback keeps late LicenseStep1 replies from changing this view's
            // fields or navigating after the view has been left.
            _appSocket.OnResultLicenseStep1 = null;
        }

        public override void OnShow()
        {
            // Each showing starts clean. Setting Code to empty also clears Message through its
            // setter, but only if Code was not already empty, because the setter returns early on
            // an equal value.
            ErrorCode = 0;
            Code = string.Empty;

            // LanSystem has no backing field and reads the main view model's Language, so its
            // change notification is raised by hand here.
            NotifyPropertyChanged(() => LanSystem);

            // Assignment replaces any earlier callback rather than adding one.
            _appSocket.OnResultLicenseStep1 = licenseModel =>
            {
                Message = licenseModel.Data.Status;
                ErrorCode = licenseModel.Data.StatusCode;


                // Every code, listed or not, leaves Message and ErrorCode as set above; for
                // example, 905 only adds a fresh license request.
                switch (licenseModel.Data.StatusCode)
                {
                    case 904:
                    case 905:
                    case 907:
                    case 908:
                        _appSocket.GetLicense();
                        break;

                    case 902:
                        // Invoke runs the navigation on the WPF UI thread and waits for it before
                        // the callback continues.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            var (shown, _) = _mainViewModel.ShowContent(typeof(ILicenseViewModel));
                            if (!(shown is ILicenseViewModel viewModel))
                                return;
                            // NoTrial is set before the code is copied, so the form keeps this
                            // License on submit instead of replacing it with TRIAL.
                            viewModel.NoTrial = true;
                            viewModel.ViewClass.License = Code;
                        });
                        break;

                    case 903:
                        _appSocket.GetLicense();
                        Application.Current.Dispatcher.Invoke(() => { _mainViewModel.ShowContent(typeof(IHomeViewModel)); });

                        _appSocket.GetLicense();

                        break;

                    case 910:
                        _appSocket.GetLicense();
                        break;

                    case 906:
                        _appSocket.GetLicense();
                        break;

                    case 911:
                        _appSocket.GetLicense();

                        break;
                   
                }
            };
        }

        private void DoHyperLinkClick(string data)
        {
            ProcessStartInfo sInfo = new ProcessStartInfo("https://vendor.example")
            {
                UseShellExecute = true,
            };
            Process.Start(sInfo);
        }

        protected virtual void doButton(string data)
        {
            switch (data)
            {
                case "Back":
                    _mainViewModel.ShowContent(typeof(IChooseActivationViewModel));

                    break;
                case "Close":
                    // A null InitializeInformationDetail counts as inactive and leads back to the
                    // activation choice.
                    if (_appSocket.InitializeInformationDetail?.IsActive ?? false)
                        _mainViewModel.ShowContent(typeof(IOptionsViewModel));
                    else
                        _mainViewModel.ShowContent(typeof(IChooseActivationViewModel));
                    break;
                case "Activate":
                    // No reply is returned here; the result arrives through the
                    // OnResultLicenseStep1 callback set in OnShow.
                    _appSocket.LicenseStep1(Code);
                    break;
            }
        }

        public string LanSystem => _mainViewModel.Language;

        private string _code;
        public string Code
        {
            get => _code;
            set
            {
                if (_code == value)
                    return;

                _code = value;
                NotifyPropertyChanged(() => Code);
                // Editing the code clears the previous server message.
                Message = string.Empty;
            }
        }


        private int _errorCode;
        public int ErrorCode
        {
            get => _errorCode;
            set
            {
                if (_errorCode == value)
                    return;

                _errorCode = value;
                NotifyPropertyChanged(() => ErrorCode);
            }
        }

        private string _message;
        public string Message
        {
            get => _message;
            set
            {
                if (_message == value)
                    return;

                _message = value;
                NotifyPropertyChanged(() => Message);
            }
        }
    }
}
