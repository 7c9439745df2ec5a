/*
 * Lets the user pick folders from a tree and start a custom scan over them. The tree is built once
 * by FolderViewModel.CreateFolders at construction. On "Start" the tree is flattened and the
 * checked nodes that have a path are sent to the socket's CustomScan. The full-scan view is then
 * shown and given the caption key and the same paths, so it can label the scan and start it again.
 * "Cancel" returns to the scan menu, and any other command string stops the running scan.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    [ContextDefine(typeof(IAdvancedScanControl))]
    public class AdvancedScanViewModel : BaseViewModel2, IAdvancedScanViewModel
    {
        private readonly IAppSocket _appSocket;
        private readonly IMainViewModel _mainViewModel;
        private List<FolderViewModel> _folderView;
        private string _message;

        public AdvancedScanViewModel(IAppSocket appSocket, IMainViewModel mainViewModel)
        {
            _appSocket = appSocket;
            _mainViewModel = mainViewModel;
            DoButton = new DelegateCommand<string>(doButton);
            FolderView = FolderViewModel.CreateFolders();
        }

        /// <summary>
        /// Yields each node before its descendants, recursing through Children. A root with
        /// children A and B, where A has child A1, gives root, A, A1, B.
        /// </summary>
        private IEnumerable<FolderViewModel> GetNodeAndChildren(FolderViewModel node)
        {
            return new[] {node}.Concat(node.Children.SelectMany(GetNodeAndChildren));
        }

        public ICommand DoButton { get; set; }

        private void doButton(string data)
        {
            if (data == "Start")
            {
                // IsChecked is compared with true, so a null (partly checked) state is skipped.
                // Nodes with a null or empty path are dropped too.
                var checkedFolders = FolderView.SelectMany(GetNodeAndChildren).Where(x => x.IsChecked == true && !string.IsNullOrEmpty(x.Path))
                    .ToArray();

                if (!checkedFolders.Any())
                {
                    // With nothing selected, the localized warning is shown and no scan starts.
                    Message = (string)Application.Current.FindResource("NoSelectFolder");

                    return;
                }

                // Clears an earlier warning before the scan begins.
                Message = string.Empty;
                var paths = checkedFolders.Select(x => x.Path).ToArray();

                _appSocket.CustomScan(paths);
                // Only the view model from the returned pair is used. It is cast to
                // IFullScanViewModel, so ShowContent must return that type for this key.
                var (viewModel, _) = _mainViewModel.ShowContent(typeof(IFullScanViewModel));
                
                ((IFullScanViewModel)viewModel).CaptionScan = "AdvanceScanCaption";
                ((IFullScanViewModel)viewModel).PathScanCustom = paths;
                return;
            }

            if (data == "Cancel")
            {
                _mainViewModel.ShowContent(typeof(IScanViewModel));
                return;
            }

            // Reached for any value other than "Start" or "Cancel", null included.
            _appSocket.StopScan();
        }

        public List<FolderViewModel> FolderView
        {
            get => _folderView;
            set
            {
                // Notifies only on a real change.
                if (!Equals(_folderView, value))
                {
                    _folderView = value;
                    NotifyPropertyChanged(() => FolderView);
                }
            }
        }

        public string Message
        {
            get => _message;
            set
            {
                if (!Equals(_message, value))
                {
                    _message = value;
                    NotifyPropertyChanged(() => Message);
                }
            }
        }
    }
}
