/*
 * Routes the tools menu's four buttons to the quarantine, security report, watch-activity and
 * log-file screens; the quarantine and security report screens return here on Close.
 */
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// The tools menu.
    /// </summary>
    [ContextDefine(typeof(IToolsControl))]
    public class ToolsViewModel : BaseViewModel2, IToolsViewModel
    {
        private readonly IMainViewModel _mainViewModel;

        public ICommand DoButton { get; set; }

        public ToolsViewModel(IMainViewModel mainViewModel)
        {
            _mainViewModel = mainViewModel;
            DoButton = new DelegateCommand<string>(doButton);
        }

        /// <summary>
        /// Any key outside the four does nothing. No engine request is sent from this menu; the
        /// quarantine and security report screens ask for their data in their own OnShow.
        /// </summary>
        private void doButton(string data)
        {
            switch (data)
            {
                case "Quarantine":
                    _mainViewModel.ShowContent(typeof(IQuarantineViewModel));
                    break;
                case "SecurityReport":
                    _mainViewModel.ShowContent(typeof(ISecurityReportViewModel));
                    break;
                case "WatchActivity":
                    _mainViewModel.ShowContent(typeof(IWatchActivityViewModel));
                    break;
                case "LogFile":
                    _mainViewModel.ShowContent(typeof(ILogFileViewModel));
                    break;
            }
        }
    }
}
