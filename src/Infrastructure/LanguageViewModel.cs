/*
 * Switches the interface language index stored on the main view model. Lan reads and writes that
 * value directly, so this screen keeps no state of its own. The command accepts "0" or "1" and
 * ignores any other string, null included.
 */
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    [ContextDefine(typeof(ILanguageControl))]
    public class LanguageViewModel : BaseViewModel2, ILanguageViewModel
    {
        private readonly IMainViewModel _mainViewModel;

        public ICommand DoButton { get; set; }

        public LanguageViewModel(IMainViewModel mainViewModel)
        {
            DoButton = new DelegateCommand<string>(doButton);
            _mainViewModel = mainViewModel;
        }

        public int Lan
        {
            get => _mainViewModel.Lan;
            set => _mainViewModel.Lan = value;
        }

        protected virtual void doButton(string value)
        {
            if (value == "0")
            {
                _mainViewModel.Lan = 0;
            }
            else if (value == "1")
            {
                _mainViewModel.Lan = 1;
            }
        }
    }
}
