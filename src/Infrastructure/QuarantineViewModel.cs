/*
 * Lists the engine's quarantined files and acts on them. Every restore, delete or add is sent and
 * then followed by GetQuarantine, and the OnResultQuarantine reply replaces the list. Files are
 * addressed by their Source path, and Close returns to the tools menu.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Models.SocketModels;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// The engine's quarantine: each file can be restored or deleted by its source path, and a
    /// typed path can be added.
    /// </summary>
    [ContextDefine(typeof(IQuarantineControl))]
    public class QuarantineViewModel : BaseViewModel2, IQuarantineViewModel
    {
        private readonly IMainViewModel _mainViewModel;
        private readonly IAppSocket _appSocket;
        /// <summary>
        /// Starts empty so the view binds to a list before the first reply.
        /// </summary>
        private ObservableCollection<QuarantineFile> _files = new ObservableCollection<QuarantineFile>();
        private string _fileName;

        public ICommand DoButton { get; set; }
        public ICommand RestoreFile { get; set; }
        public ICommand DeleteFile { get; set; }

        public QuarantineViewModel(IMainViewModel mainViewModel, IAppSocket appSocket)
        {
            _mainViewModel = mainViewModel;
            _appSocket = appSocket;
            DoButton = new DelegateCommand<string>(doButton);
            // Sends the file's Source, then asks for the list again, so the list shown is rebuilt
            // only from the engine's reply.
            RestoreFile = new DelegateCommand<QuarantineFile>(file =>
            {
                _appSocket.RestoreQuarantineFileByName(file.Source);
                _appSocket.GetQuarantine();
            });
            DeleteFile = new DelegateCommand<QuarantineFile>(file =>
            {
                _appSocket.DeleteQuarantineFileByName(file.Source);
                _appSocket.GetQuarantine();
            });
            // A new collection each time, so the reference check in Files always raises the
            // change; a null Files array gives an empty list instead of an exception.
            _appSocket.OnResultQuarantine += (sender, result) =>
                Files = new ObservableCollection<QuarantineFile>(result.Data.Files ?? new QuarantineFile[0]);
        }

        public ObservableCollection<QuarantineFile> Files
        {
            get => _files;
            set
            {
                if (_files == value)
                    return;
                _files = value;
                NotifyPropertyChanged(() => Files);
            }
        }

        public string FileName
        {
            get => _fileName;
            set
            {
                if (_fileName == value)
                    return;
                _fileName = value;
                NotifyPropertyChanged(() => FileName);
            }
        }

        public override void OnShow()
        {
            _appSocket.GetQuarantine();
        }

        private void doButton(string data)
        {
            switch (data)
            {
                // Sends FileName as typed, which is null or empty if nothing was entered, and does
                // not clear it afterwards.
                case "Add":
                    _appSocket.AddQuarantineFileByName(FileName);
                    _appSocket.GetQuarantine();
                    break;
                case "Close":
                    _mainViewModel.ShowContent(typeof(IToolsViewModel));
                    break;
            }
        }
    }
}
