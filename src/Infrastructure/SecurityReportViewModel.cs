/*
 * Shows three counts from the engine's security report: OnShow asks for it, and the
 * OnSecurityReport reply fills Applications, Emails and Webpages. Until the first reply they stay
 * 0, and Close returns to the tools menu.
 */
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// The engine's security report: what it found in applications, e-mails and web pages.
    /// </summary>
    [ContextDefine(typeof(ISecurityReportControl))]
    public class SecurityReportViewModel : BaseViewModel2, ISecurityReportViewModel
    {
        private readonly IMainViewModel _mainViewModel;
        private readonly IAppSocket _appSocket;
        private int _applications;
        private int _emails;
        private int _webpages;

        public ICommand DoButton { get; set; }

        public SecurityReportViewModel(IMainViewModel mainViewModel, IAppSocket appSocket)
        {
            _mainViewModel = mainViewModel;
            _appSocket = appSocket;
            DoButton = new DelegateCommand<string>(doButton);
            // Each reply sets all three; setters skip equal values, so a repeated report raises no
            // notices.
            _appSocket.OnSecurityReport += (sender, report) =>
            {
                Applications = report.Data.Applications;
                Emails = report.Data.Emails;
                Webpages = report.Data.Webpages;
            };
        }

        public int Applications
        {
            get => _applications;
            set
            {
                if (_applications == value)
                    return;
                _applications = value;
                NotifyPropertyChanged(() => Applications);
            }
        }

        public int Emails
        {
            get => _emails;
            set
            {
                if (_emails == value)
                    return;
                _emails = value;
                NotifyPropertyChanged(() => Emails);
            }
        }

        public int Webpages
        {
            get => _webpages;
            set
            {
                if (_webpages == value)
                    return;
                _webpages = value;
                NotifyPropertyChanged(() => Webpages);
            }
        }

        /// <summary>
        /// Asked again on every visit, so the counts refresh each time the screen opens.
        /// </summary>
        public override void OnShow()
        {
            _appSocket.GetSecurityReport();
        }

        /// <summary>
        /// Only Close is handled; any other key does nothing.
        /// </summary>
        private void doButton(string data)
        {
            if (data == "Close")
                _mainViewModel.ShowContent(typeof(IToolsViewModel));
        }
    }
}
