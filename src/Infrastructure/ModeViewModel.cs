/*
 * Shows and sets the engine's mode: OnShow asks for it, and the displayed Mode changes only when
 * the OnGetMode reply arrives.
 */
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// The engine's mode: shown from OnGetMode, set by choosing 0 or 1.
    /// </summary>
    [ContextDefine(typeof(IModeControl))]
    public class ModeViewModel : BaseViewModel2, IModeViewModel
    {
        private readonly IMainViewModel _mainViewModel;
        private readonly IAppSocket _appSocket;
        private int _mode;

        public ICommand DoButton { get; set; }

        public ModeViewModel(IMainViewModel mainViewModel, IAppSocket appSocket)
        {
            _mainViewModel = mainViewModel;
            _appSocket = appSocket;
            DoButton = new DelegateCommand<string>(doButton);
            // AppSocket.Mode is set before this event is raised.
            _appSocket.OnGetMode += (sender, result) => Mode = _appSocket.Mode;
        }

        public int Mode
        {
            get => _mode;
            set
            {
                // Equal values return early, so a reply that repeats the mode raises no change
                // notice.
                if (_mode == value)
                    return;
                _mode = value;
                NotifyPropertyChanged(() => Mode);
            }
        }

        public override void OnShow()
        {
            _appSocket.GetMode();
        }

        private void doButton(string data)
        {
            switch (data)
            {
                // Only the keys 0 and 1 reach int.Parse. After SetMode, GetMode asks again, so the
                // view shows what the engine reports rather than the button pressed.
                case "0":
                case "1":
                    _appSocket.SetMode(int.Parse(data));
                    _appSocket.GetMode();
                    break;
                // Close returns to the options menu, where this screen opens from.
                case "Close":
                    _mainViewModel.ShowContent(typeof(IOptionsViewModel));
                    break;
            }
        }
    }
}
