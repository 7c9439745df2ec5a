/*
 * Shows the progress and results of a scan, lets the user start, stop or leave it, and restores
 * files from the infected list. Socket events drive the state. Each progress event updates the
 * counters, the current file name and the Start/Stop flags, and prepends infected files to List.
 * The finish event writes the final counters and a finished or canceled state. CaptionScan is a
 * resource key set by the caller: it selects the localized Caption and decides which socket scan
 * method "Start" calls. PathScanCustom supplies the folders for a custom scan.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Models.SocketModels;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    [ContextDefine(typeof(IFullScanControl))]
    public class FullScanViewModel : BaseViewModel2, IFullScanViewModel
    {
        private readonly IAppSocket _appSocket;
        private readonly IMainViewModel _mainViewModel;
        /// <summary>
        /// Holds a resource key such as "FullScanCaption", not display text.
        /// </summary>
        private string _captionScan;
        private long _scannedFile;
        private int _elapsedTime;
        private long _infectedFile;
        private long _unresolved;
        private string _stateName;
        private string _fileName;
        private bool _canStart;
        private bool _canStop;
        private bool _canCancel;

        public ICommand DoButton { get; set; }
        public ICommand RestoreFile { get; set; }
        public string PathScan { get; set; }
        /// <summary>
        /// Handed over by the advanced scan screen and read only when the caption key is
        /// "AdvanceScanCaption".
        /// </summary>
        public string[] PathScanCustom { get; set; }


        public FullScanViewModel(IAppSocket appSocket, IMainViewModel mainViewModel)
        {
            _appSocket = appSocket;
            _mainViewModel = mainViewModel;
            List = new ObservableCollection<QuarantineFilesView>();

            DoButton = new DelegateCommand<string>(doButton);
            RestoreFile = new DelegateCommand<QuarantineFilesView>(DoRestoreFile);

            // Initial state: a scan can be started or the screen left, but nothing can be stopped
            // yet.
            CanStart = true; CanStop = false; CanCancel = true;
            StateName = string.Empty;

            // Scalar properties are set directly, while the insert into List goes through the
            // dispatcher. An ObservableCollection bound in WPF must be changed on its UI thread.
            appSocket.OnScaning += (sender, detail) =>
            {
                StateName = (string)Application.Current.FindResource("Scanning");

                CanStop = true;
                CanStart = false;
                // Trims the path to its last 50 characters so long paths fit. A 70-character path
                // shows its final 50 characters followed by "...".
                FileName = Right(detail.Data.Name, 50);
                ScannedFile = detail.Data.Scanned;
                Unresolved = detail.Data.Unresolved;
                InfectedFile = detail.Data.TotalInfected;

                if (detail.Data.Infected)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // Inserting at index 0 puts the newest infected file first.
                        List.Insert(0, new QuarantineFilesView {Location = detail.Data.Name});
                    });
                }
            };

            appSocket.OnScanningFinish += (sender, finishing) =>
            {
                // IsStopped selects the resource key, so a stop shows the canceled text rather
                // than the finished text.
                var stateKey = finishing.Data.IsStopped ? "ScanCanceled" : "ScanFinished";
                StateName = (string)Application.Current.FindResource(stateKey);

                CanStop = false;
                CanStart = true;
                ScannedFile = finishing.Data.Scanned;
                Unresolved = finishing.Data.Unresolved;
                InfectedFile = finishing.Data.TotalInfected;
            };
        }

        /// <summary>
        /// Asks the socket to restore the file by location. List is then replaced with a copy that
        /// lacks every entry at that location, so duplicate entries for one path all disappear.
        /// </summary>
        private void DoRestoreFile(QuarantineFilesView file)
        {
            _appSocket.RestoreQuarantineFileByName(file.Location);
            Application.Current.Dispatcher.Invoke(() =>
            {
                var others = List.Where(x => x.Location != file.Location).ToList();
                List = new ObservableCollection<QuarantineFilesView>(others);
            });

            // List is an auto-property, so assigning it raises no notification. Without this call
            // the view would keep showing the old collection.
            NotifyPropertyChanged(() => List);
        }

        /// <summary>
        /// Keeps the end of the string: for a 60-character path and max 50, the last
        /// 50 characters plus "..." are returned. Null or empty input is returned as is; a negative
        /// length counts as positive.
        /// </summary>
        public static string Right(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;
            maxLength = Math.Abs(maxLength);

            // Worked case: with maxLength 0, any non-empty string becomes just "...", because
            // Substring at the full length returns an empty string.
            if (value.Length > maxLength)
                return value.Substring(value.Length - maxLength) + "...";

            return value;
        }

        public string Caption { get; set; }
        
        public string CaptionScan
        {
            get => _captionScan;
            set
            {
                if (Equals(_captionScan, value)) return;
                _captionScan = value;
                NotifyPropertyChanged(() => CaptionScan);
                // The key is looked up in the application resources. If the lookup yields null,
                // Caption keeps its previous text.
                var caption = Application.Current.FindResource(CaptionScan);
                if (caption == null)
                {
                    return;
                }

                // Caption is a plain auto-property, so its notification is raised by hand here.
                Caption = (string)caption;
                NotifyPropertyChanged(() => Caption);
            }
        }

        public ObservableCollection<QuarantineFilesView> List { get; set; }

        private void doButton(string data)
        {
            if (data == "Start")
            {
                // An unset caption key falls back to a full scan.
                if (string.IsNullOrEmpty(CaptionScan) || CaptionScan == "FullScanCaption")
                {
                    // Full and quick scans both start from the C: drive root.
                    _appSocket.FullScan(@"c:\");
                }
                else if (CaptionScan == "QuickScanCaption")
                {
                    _appSocket.QuickScan(@"c:\");
                }
                else if (CaptionScan == "AdvanceScanCaption")
                {
                    // Uses the paths from the advanced scan screen. A caption key that matches
                    // none of the three branches starts nothing.
                    _appSocket.CustomScan(PathScanCustom);
                }
            }
            else if (data == "Cancel")
            {
                _mainViewModel.ShowContent(typeof(IScanViewModel));
            }
            else
            {
                // Any command other than "Start" or "Cancel", null included, stops the scan.
                _appSocket.StopScan();
            }
        }

        public long ScannedFile
        {
            get => _scannedFile;
            set
            {
                // The counter setters skip notification for equal values, so progress events that
                // repeat the same counts do not refresh the bindings.
                if (_scannedFile == value)
                {
                    return;
                }

                _scannedFile = value;
                NotifyPropertyChanged(() => ScannedFile);
            }
        }

        public int ElapsedTime
        {
            get => _elapsedTime;
            set
            {
                if (_elapsedTime == value)
                {
                    return;
                }

                _elapsedTime = value;
                NotifyPropertyChanged(() => ElapsedTime);
            }
        }

        public long InfectedFile
        {
            get => _infectedFile;
            set
            {
                if (_infectedFile == value)
                {
                    return;
                }

                _infectedFile = value;
                NotifyPropertyChanged(() => InfectedFile);
            }
        }

        public long Unresolved
        {
            get => _unresolved;
            set
            {
                if (_unresolved == value)
                {
                    return;
                }

                _unresolved = value;
                NotifyPropertyChanged(() => Unresolved);
            }
        }

        public string StateName
        {
            get => _stateName;
            set
            {
                if (Equals(_stateName, value))
                {
                    return;
                }

                _stateName = value;
                NotifyPropertyChanged(() => StateName);
            }
        }

        public string FileName
        {
            get => _fileName;
            set
            {
                if (Equals(_fileName, value))
                {
                    return;
                }

                _fileName = value;
                NotifyPropertyChanged(() => FileName);
            }
        }

        public bool CanStart
        {
            get => _canStart;
            set
            {
                if (_canStart == value) return;
                _canStart = value;
                NotifyPropertyChanged(() => CanStart);
            }
        }

        public bool CanStop
        {
            get => _canStop;
            set
            {
                if (_canStop == value) return;
                _canStop = value;
                NotifyPropertyChanged(() => CanStop);
            }
        }

        public bool CanCancel
        {
            get => _canCancel;
            set
            {
                if (_canCancel == value) return;
                _canCancel = value;
                NotifyPropertyChanged(() => CanCancel);
            }
        }
    }
}
