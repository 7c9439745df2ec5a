/*
 * Routes the options menu's buttons to their screens with MainViewModel.ShowContent; only the
 * licence entry looks at engine state before it chooses.
 */
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// The options menu; the licence entry shows the licence while it is active, else the
    /// activation choice.
    /// </summary>
    [ContextDefine(typeof(IOptionControl))]
    public class OptionsViewModel : BaseViewModel2, IOptionsViewModel
    {
        /// <summary>
        /// Used only to navigate; every branch ends in a ShowContent call.
        /// </summary>
        private readonly IMainViewModel _mainViewModel;
        private readonly IAppSocket _appSocket;

        public ICommand DoButton { get; set; }

        public OptionsViewModel(IMainViewModel mainViewModel, IAppSocket appSocket)
        {
            _mainViewModel = mainViewModel;
            _appSocket = appSocket;
            DoButton = new DelegateCommand<string>(doButton);
        }

        private void doButton(string data)
        {
            switch (data)
            {
                // Reads the last initialize reply cached on the socket. IsActive true shows the
                // licence; false, or no reply yet (a null detail makes the test false), shows the
                // activation choice.
                case "License":
                    if (_appSocket.InitializeInformationDetail?.IsActive == true)
                        _mainViewModel.ShowContent(typeof(ILicenseShowViewModel));
                    else
                        _mainViewModel.ShowContent(typeof(IChooseActivationViewModel));
                    break;
                // The other keys map one to one onto their screens, and an unknown key does
                // nothing.
                case "Language":
                    _mainViewModel.ShowContent(typeof(ILanguageViewModel));
                    break;
                case "About":
                    _mainViewModel.ShowContent(typeof(IAboutViewModel));
                    break;
                case "Mode":
                    _mainViewModel.ShowContent(typeof(IModeViewModel));
                    break;
                case "UpdateSettings":
                    _mainViewModel.ShowContent(typeof(IUpdateSettingsViewModel));
                    break;
            }
        }
    }
}
