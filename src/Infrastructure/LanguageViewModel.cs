using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// Language picker; the selected index is stored in the main view model.
    /// </summary>
    [ContextDefine(typeof(ILanguageControl))]
    public class LanguageViewModel : BaseViewModel2, ILanguageViewModel
    {
        private readonly IMainViewModel _mainViewModal;

        public ICommand DoButton { get; set; }

        public LanguageViewModel(IMainViewModel mainViewModal)
        {
            DoButton = new DelegateCommand<string>(doButton);
            _mainViewModal = mainViewModal;
        }

        public int Lan
        {
            get => _mainViewModal.Lan;
            set => _mainViewModal.Lan = value;
        }

        /// <summary>
        /// Only "0" and "1" are accepted; any other value leaves the language unchanged.
        /// </summary>
        protected virtual void doButton(string value)
        {
            if (value == "0")
            {
                _mainViewModal.Lan = 0;
            }
            else if (value == "1")
            {
                _mainViewModal.Lan = 1;
            }
        }
    }
}
