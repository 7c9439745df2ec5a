/*
 * Shows the license held by the socket. OnShow copies _appSocket.License into ViewClass and
 * installs a callback that replaces it with each later license result, and OnExit removes that
 * callback. The command switches to the activation choice or back to the options view.
 */
using DalveTro.Models;
using DalveTro.Models.SocketModels;
using DalveTro.Mvvm;
using System.Windows.Input;

namespace DalveTro.Infrastructure
{
    [ContextDefine(typeof(ILicenseShowControl))]
    public class LicenseShowViewModel : BaseViewModel2, ILicenseShowViewModel
    {
        private readonly IMainViewModel _mainViewModel;
        private readonly IAppSocket _appSocket;
        private DataLicenseRes _viewClass;

        public LicenseShowViewModel(IMainViewModel mainViewModel, IAppSocket appSocket)
        {
            _mainViewModel = mainViewModel;
            _appSocket = appSocket;

            DoButton = new DelegateCommand<string>(doButton, null);
        }


        public ICommand DoButton { get; set; }

        public override void OnExit()
        {
            // Without this, later license results would keep updating ViewClass after the view is
            // left.
            _appSocket.OnResultLicense = null;
        }

        public override void OnShow()
        {
            ViewClass = _appSocket.License;
            // The callback is assigned, not added, so it replaces any earlier one.
            _appSocket.OnResultLicense = (license) => { ViewClass = license.Data; };
        }

        protected virtual void doButton(string data)
        {
            // Other parameter values are ignored.
            switch (data)
            {
                case "ChangeLicense":
                    _mainViewModel.ShowContent(typeof(IChooseActivationViewModel));
                    break;
                case "Close":
                    _mainViewModel.ShowContent(typeof(IOptionsViewModel));
                    break;
            }
        }

        public DataLicenseRes ViewClass
        {
            get => _viewClass;
            set
            {
                if (_viewClass == value)
                    return;

                _viewClass = value;
                NotifyPropertyChanged(() => ViewClass);
            }
        }
    }
}
