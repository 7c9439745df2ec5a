/*
 * Backs the log file view with a single command: the Close parameter switches the main view model
 * to the tools view, and any other parameter is ignored.
 */
using DalveTro.Models;
using DalveTro.Mvvm;
using System.Windows.Input;

namespace DalveTro.Infrastructure
{
    [ContextDefine(typeof(ILogFileControl))]
    public class LogFileViewModel : BaseViewModel2, ILogFileViewModel
    {
        private readonly IMainViewModel _mainViewModel;

        public LogFileViewModel(IMainViewModel mainViewModel)
        {
            _mainViewModel = mainViewModel;

            DoButton = new DelegateCommand<string>(doButton, null);
        }

        public ICommand DoButton { get; set; }

        /// <summary>
        /// Protected virtual, so a subclass can handle further parameter values.
        /// </summary>
        protected virtual void doButton(string data)
        {
            switch (data)
            {
                case "Close":
                    _mainViewModel.ShowContent(typeof(IToolsViewModel));
                    break;
            }
        }
    }
}
