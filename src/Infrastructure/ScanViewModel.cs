/*
 * Routes the scan menu: full and quick scans open the same scan screen and differ only in the
 * caption key handed to it, while the advanced scan opens its own screen.
 */
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// The scan menu: a full or quick scan hands its caption to the scan screen; the advanced scan
    /// opens the folder picker.
    /// </summary>
    [ContextDefine(typeof(IScanControl))]
    public class ScanViewModel : BaseViewModel2, IScanViewModel
    {
        private readonly IMainViewModel _mainViewModel;

        public ICommand DoButton { get; set; }

        public ScanViewModel(IMainViewModel mainViewModel)
        {
            _mainViewModel = mainViewModel;
            DoButton = new DelegateCommand<string>(doButton);
        }

        private void doButton(string data)
        {
            switch (data)
            {
                case "FullScan":
                    ShowScan("FullScanCaption");
                    break;
                case "QuickScan":
                    ShowScan("QuickScanCaption");
                    break;
                case "AdvancedScan":
                    _mainViewModel.ShowContent(typeof(IAdvancedScanViewModel));
                    break;
            }
        }

        /// <summary>
        /// The caption is set on the view model that ShowContent returns, after its OnShow has run;
        /// the cast holds because that object was resolved for IFullScanViewModel.
        /// </summary>
        private void ShowScan(string caption)
        {
            var (viewModel, _) = _mainViewModel.ShowContent(typeof(IFullScanViewModel));
            ((IFullScanViewModel)viewModel).CaptionScan = caption;
        }
    }
}
