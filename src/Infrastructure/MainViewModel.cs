/*
 * Drives the main window: every screen change goes through ShowContent, which the buttons, the
 * engine's events and a five-second timer all call. The timer's Watch connects while the socket is
 * closed. While the socket is open, Watch counts an initialize reply older than 20 seconds as a
 * lost engine, and EngineLost then shows the server-status screen once, until OnConnect brings
 * Home back. Each socket handler is posted to the dispatcher before it touches screens or window
 * resources.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Extensions.DependencyInjection;
using WebSocketSharp;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// The main window's view model: its Content is the screen shown. It navigates, switches the
    /// language, and keeps the engine connection alive.
    /// </summary>
    public class MainViewModel : BaseViewModel2, IMainViewModel
    {
        /// <summary>
        /// An engine that has not answered an initialize request for this long counts as lost.
        /// </summary>
        private static readonly TimeSpan ReplyBound = TimeSpan.FromSeconds(20);

        private readonly IServiceProvider _serviceProvider;
        private readonly IAppSocket _appSocket;
        private readonly DispatcherTimer _timer;
        /// <summary>
        /// The screen shown, whose OnExit runs when the next one is shown; null before the first
        /// ShowContent.
        /// </summary>
        private IBaseViewControl _current;
        /// <summary>
        /// The interface type shown; EngineLost and Lan read it.
        /// </summary>
        private Type _currentType;
        private int _lan = 1;

        public ICommand DoButton { get; set; }
        public Action<int, string, string> DoScanTip { get; set; }
        public Action<int, string, string> DoToolTip { get; set; }

        public MainViewModel(IServiceProvider serviceProvider, IAppSocket appSocket)
        {
            _serviceProvider = serviceProvider;
            _appSocket = appSocket;
            DoButton = new DelegateCommand<string>(doButton);

            // Asks only once the socket has opened: WebSocketSharp-netstandard stops taking replies
            // for good if one arrives while its open event is still running.
            _appSocket.OnConnect += (sender, args) => Application.Current.Dispatcher.BeginInvoke(() =>
            {
                _appSocket.GetInitializeInformation();
                _appSocket.GetLicense();
                _appSocket.GetPrivacy();
                DoToolTip?.Invoke(2, null, null);
                ShowContent(typeof(IHomeViewModel));
            });
            _appSocket.OnDisconnect += (sender, args) => Application.Current.Dispatcher.BeginInvoke(EngineLost);
            // Picks the title by IsStopped and fills the message's {0} with Scanned and {1} with
            // TotalInfected.
            _appSocket.OnScanningFinish += (sender, finishing) => Application.Current.Dispatcher.BeginInvoke(() =>
            {
                var title = (string)Application.Current.FindResource(finishing.Data.IsStopped ? "ScanCanceled" : "ScanFinished");
                var message = string.Format((string)Application.Current.FindResource("ScanTipMessage"),
                    finishing.Data.Scanned, finishing.Data.TotalInfected);
                DoScanTip?.Invoke(1, message, title);
            });

            // Runs once the window is up, then keeps watch: connect while closed, else ask for the
            // initialize information that refreshes LastReciveInitialize.
            _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
            _timer.Tick += (sender, args) => Watch();
            _timer.Start();
            // Posted, so the first check runs soon after start instead of waiting five seconds for
            // the first tick.
            Application.Current.Dispatcher.BeginInvoke(Watch);
        }

        /// <summary>
        /// A failed Connect counts as a lost engine at once. When the socket is open, the age check
        /// reads the last reply received so far: if it came 25 seconds ago, 25 &gt; 20 and
        /// EngineLost runs, and it runs again on each later tick.
        /// </summary>
        private void Watch()
        {
            if (_appSocket.State != WebSocketState.Open)
            {
                if (!_appSocket.Connect())
                    EngineLost();
                return;
            }

            _appSocket.GetInitializeInformation();
            if (DateTime.Now - _appSocket.LastReciveInitialize > ReplyBound)
                EngineLost();
        }

        /// <summary>
        /// The guard keeps the timer from showing the status screen again and repeating the tip
        /// every five seconds.
        /// </summary>
        private void EngineLost()
        {
            if (_currentType == typeof(IServerStatusViewModel))
                return;
            ShowContent(typeof(IServerStatusViewModel));
            DoToolTip?.Invoke(3, (string)Application.Current.FindResource("EngineLostMessage"),
                (string)Application.Current.FindResource("EngineLostTitle"));
        }

        /// <summary>
        /// Needs a ContextDefine attribute on the resolved class, else define is null and this
        /// throws; an unregistered type throws in GetRequiredService before anything changes. The
        /// old screen's OnExit runs before the new one's OnShow, and Content is set last.
        /// </summary>
        public (object viewModel, object control) ShowContent(Type viewModelType)
        {
            var viewModel = (IBaseViewControl)_serviceProvider.GetRequiredService(viewModelType);
            var define = (ContextDefine)Attribute.GetCustomAttribute(viewModel.GetType(), typeof(ContextDefine));
            var control = (FrameworkElement)_serviceProvider.GetRequiredService(define.DeclareType);
            control.DataContext = viewModel;

            _current?.OnExit();
            _current = viewModel;
            _currentType = viewModelType;
            viewModel.OnShow();
            Content = control;
            return (viewModel, control);
        }

        /// <summary>
        /// 0: Persian (fa-IR), 1: English (en-US).
        /// </summary>
        public int Lan
        {
            get => _lan;
            set
            {
                if (_lan == value)
                    return;
                _lan = value;

                var dictionaries = Application.Current.Resources.MergedDictionaries;
                var old = dictionaries.FirstOrDefault(x => x.Source?.OriginalString.Contains("Languages/") == true);
                dictionaries.Remove(old);
                dictionaries.Add(new ResourceDictionary { Source = new Uri($"Languages/{Language}.xaml", UriKind.Relative) });

                // Only 0 selects Persian and right-to-left; any other value, e.g. 5, gives English
                // and left-to-right, as Language does.
                if (value == 0)
                    Culture.SetCultureInfoFa();
                else
                    Culture.SetCultureInfoEn();
                Application.Current.MainWindow.FlowDirection = value == 0 ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;

                NotifyPropertyChanged(() => Lan);
                NotifyPropertyChanged(() => Language);
                // Shows the current screen again, running its OnExit and OnShow, so it is shown
                // under the new language.
                if (_currentType != null)
                    ShowContent(_currentType);
            }
        }

        public string Language => _lan == 0 ? "fa" : "en";

        /// <summary>
        /// Unknown keys do nothing.
        /// </summary>
        private void doButton(string data)
        {
            switch (data)
            {
                case "Home":
                    ShowContent(typeof(IHomeViewModel));
                    break;
                case "Scan":
                    ShowContent(typeof(IScanViewModel));
                    break;
                case "Privacy":
                    ShowContent(typeof(IPrivacyViewModel));
                    break;
                case "Tools":
                    ShowContent(typeof(IToolsViewModel));
                    break;
                case "Update":
                    ShowContent(typeof(IUpdateViewModel));
                    break;
                case "Options":
                    ShowContent(typeof(IOptionsViewModel));
                    break;
                case "Show":
                    // From the tray: brings the hidden window back.
                    var window = Application.Current.MainWindow;
                    // Restores the taskbar entry, shows the window, undoes a minimize and brings
                    // the window to the front.
                    window.ShowInTaskbar = true;
                    window.Show();
                    window.WindowState = WindowState.Normal;
                    window.Activate();
                    break;
            }
        }
    }
}
