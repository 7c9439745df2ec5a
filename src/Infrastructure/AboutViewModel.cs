/*
 * Backs an about screen with three strings, Current, Cloud and Installer, that arrive through the
 * socket's OnAbout event. The constructor attaches the handler and then calls GetAbout. OnShow
 * calls GetAbout again each time the view is shown. Each property setter returns early on an equal
 * value, so a repeated identical report raises no change notifications.
 */
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Models.SocketModels;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// Tags the view model with the IAboutControl type through ContextDefine, which only stores
    /// that Type on the class.
    /// </summary>
    [ContextDefine(typeof(IAboutControl))]
    public class AboutViewModel : BaseViewModel2, IAboutViewModel
    {
        private readonly IMainViewModel _mainViewModel;
        private readonly IAppSocket _appSocket;
        private string _current;
        private string _cloud;
        private string _installer;
        public ICommand DoButton { get; set; }
        public AboutViewModel(IMainViewModel mainViewModel,
            IAppSocket appSocket)
        {
            _mainViewModel = mainViewModel;
            _appSocket = appSocket;
            // Copies all three strings from the report, and a report whose Data is null throws
            // here. The handler is attached before the GetAbout call below, so any OnAbout raised
            // from that call already reaches it.
            _appSocket.OnAbout += (sender, report) =>
            {
                Current = report.Data.Current;
                Cloud = report.Data.Cloud;
                Installer = report.Data.Installer;
            };
            _appSocket.GetAbout();
            // The command hands its string parameter to doButton, which does nothing here but is
            // virtual so a derived class can act on it.
            DoButton = new DelegateCommand<string>(doButton);
        }
        public override void OnShow()
        {
            _appSocket.GetAbout();
        }
        protected virtual void doButton(string data)
        {
        }
        public string Current
        {
            get => _current;
            set
            {
                if (_current == value)
                    return;
                _current = value;
                NotifyPropertyChanged(() => Current);
            }
        }
        public string Cloud
        {
            get => _cloud;
            set
            {
                if (_cloud == value)
                    return;
                _cloud = value;
                NotifyPropertyChanged(() => Cloud);
            }
        }
        public string Installer
        {
            get => _installer;
            set
            {
                if (_installer == value)
                    return;
                _installer = value;
                NotifyPropertyChanged(() => Installer);
            }
        }
    }
}
