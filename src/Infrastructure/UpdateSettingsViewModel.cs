/*
 * Edits the engine's update interval: OnShow asks for the settings, the OnUpdateSettings reply
 * sets IntervalTime, and Save sends the edited value and then asks again.
 */
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// The engine's update interval: read from OnUpdateSettings, sent on Save.
    /// </summary>
    [ContextDefine(typeof(IUpdateSettingsControl))]
    public class UpdateSettingsViewModel : BaseViewModel2, IUpdateSettingsViewModel
    {
        private readonly IMainViewModel _mainViewModel;
        private readonly IAppSocket _appSocket;
        private int _intervalTime;

        public ICommand DoButton { get; set; }

        public UpdateSettingsViewModel(IMainViewModel mainViewModel, IAppSocket appSocket)
        {
            _mainViewModel = mainViewModel;
            _appSocket = appSocket;
            DoButton = new DelegateCommand<string>(doButton);
            // A reply overwrites whatever was typed but not saved.
            _appSocket.OnUpdateSettings += (sender, settings) => IntervalTime = settings.Data.IntervalTime;
        }

        public int IntervalTime
        {
            get => _intervalTime;
            set
            {
                if (_intervalTime == value)
                    return;
                _intervalTime = value;
                NotifyPropertyChanged(() => IntervalTime);
            }
        }

        public override void OnShow()
        {
            _appSocket.GetUpdateSettings();
        }

        private void doButton(string data)
        {
            switch (data)
            {
                // Asking again right after Save makes the field show the value the engine keeps,
                // not only what was sent; the value is sent unchecked, so 0 or a negative number
                // goes out as is.
                case "Save":
                    _appSocket.SetUpdateSettingsIntervalTime(IntervalTime);
                    _appSocket.GetUpdateSettings();
                    break;
                // Close leaves without sending; the next visit's OnShow reloads the engine's value
                // over any unsaved edit.
                case "Close":
                    _mainViewModel.ShowContent(typeof(IOptionsViewModel));
                    break;
            }
        }
    }
}
