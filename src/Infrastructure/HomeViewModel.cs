/*
 * Maintains the home screen's list of status notices and the last-update and expiry texts. Socket
 * events add or remove notices by MessageType: a stopped scan, real-time protection, a successful
 * update and the license state each map to one type. NewMessageServer keeps one notice per type,
 * with the newest first. Every change replaces the whole collection instead of editing it, so the
 * Messages setter raises one notification per change. Choosing a notice navigates to the screen
 * that deals with it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Models.SocketModels;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    [ContextDefine(typeof(IHomeControl))]
    public class HomeViewModel : BaseViewModel2, IHomeViewModel
    {
        /// <summary>
        /// Read by the event handlers and the commands, and replaced as a whole on each change.
        /// </summary>
        private ObservableCollection<MessageServer> _messages;
        private readonly IMainViewModel _mainViewModel;
        private readonly IAppSocket _appSocket;
        private string _lastUpdate;
        private string _remining;

        public ObservableCollection<MessageServer> Messages
        {
            get => _messages;
            set
            {
                // Compares references, so only a new collection instance raises a notification.
                if (value == _messages) return;
                _messages = value;
                NotifyPropertyChanged(() => Messages);
            }
        }

        public ICommand DoButton { get; set; }
        public ICommand MessageChoice { get; set; }
        public ICommand MessageExpand { get; set; }


        public HomeViewModel(IMainViewModel mainViewModel, IAppSocket appSocket)
        {
            _mainViewModel = mainViewModel;
            _appSocket = appSocket;
            DoButton = new DelegateCommand<string>(doButton);
            MessageChoice = new DelegateCommand<MessageServer>(DoMessageChoice);
            MessageExpand = new DelegateCommand<MessageServer>(DoMessageExpand);
            Messages = new ObservableCollection<MessageServer>();

            // Only a stopped scan adds a notice. A scan that finishes normally leaves the list
            // unchanged.
            _appSocket.OnScanningFinish += (sender, finishing) =>
            {
                if (finishing.Data.IsStopped)
                {
                    NewMessageServer(new MessageServer
                    {
                        Title = "LastScanCancelTitle", Message = "LastScanCancelMessage",
                        MessageType = MessageType.ScanNoComileted,
                        ImageMessageType = ImageMessageType.Danger
                    });
                }
            };

            _appSocket.OnSetPrivacyItemRealtimeStatus += (sender, report) =>
            {
                // A change to a real-time privacy setting triggers a fresh privacy query. Its
                // answer arrives through OnPrivacyStatus below.
                appSocket.GetPrivacy();
            };

            _appSocket.OnPrivacyStatus += (sender, report) =>
            {
                // With real-time protection on, its notice is removed. With it off,
                // NewMessageServer adds the notice or replaces the existing one.
                if (report.Data.RealTime)
                {
                    var others = _messages.Where(x => x.MessageType != MessageType.RealTimeProtection).ToList();
                    Messages = new ObservableCollection<MessageServer>(others);
                }
                else
                {
                    NewMessageServer(new MessageServer
                    {
                        ImageMessageType = ImageMessageType.Danger,
                        Title = "ProtectionTitle",
                        Message = "ProtectionMessage",
                        MessageType = MessageType.RealTimeProtection
                    });
                }
            };

            _appSocket.OnUpdateFinish += (sender, finish) =>
            {
                if (finish.Data.Success)
                {
                    // Only a successful update clears the NoUpdate notice. A failed update leaves
                    // it in place.
                    var others = _messages.Where(x => x.MessageType != MessageType.NoUpdate)
                        .ToList();

                    Messages = new ObservableCollection<MessageServer>(others);
                }
            };

            _appSocket.OnInitializeInformation += (sender, detail) =>
            {
                // Active and NoActive notices exclude each other. The opposite notice is removed
                // first, and the matching one is added only if absent, so repeated initialization
                // messages do not move it back to the top.
                if (!detail.IsActive)
                {
                    if (Messages.Count(x => x.MessageType == MessageType.Active) > 0)
                    {
                        var others = Messages.Where(x => x.MessageType != MessageType.Active).ToList();
                        Messages = new ObservableCollection<MessageServer>(others);
                    }
                    
                    if (Messages.Count(x => x.MessageType == MessageType.NoActive) < 1)
                    {
                        NewMessageServer(new MessageServer
                        {
                            ImageMessageType = ImageMessageType.Warning,
                            Title = "LicenseExpireTitle",
                            Message = "LicenseExpireMessage",
                            MessageType = MessageType.NoActive
                        });
                    }
                }
                else if(detail.IsActive)
                {
                    if (Messages.Count(x => x.MessageType == MessageType.NoActive) > 0)
                    {
                        var others = Messages.Where(x => x.MessageType != MessageType.NoActive).ToList();
                        Messages = new ObservableCollection<MessageServer>(others);
                    }
                    
                    if (Messages.Count(x => x.MessageType == MessageType.Active) <1)
                    {
                        NewMessageServer(new MessageServer
                        {
                            ImageMessageType = ImageMessageType.Protected,
                            Title = "ActiveZalnomexTitle",
                            Message = "ActiveZalnomexMessage",
                            MessageType = MessageType.Active
                        });
                    }
                }

                // Server times are Unix seconds. Values up to 864000 seconds (ten days after the
                // epoch) are taken as unset, and the old text is kept. For example, 1600000000 gives
                // a date in September 2020.
                if (detail.LastSuccessfulUpdateTime > 864000)
                {
                    try
                    {
                        // AddSeconds throws for a value beyond DateTime's range. The empty catch
                        // then leaves LastUpdate unchanged.
                        var t = DateTime.UnixEpoch.AddSeconds(detail.LastSuccessfulUpdateTime).ToLocalTime();
                        // "h:mm tt" gives a 12-hour clock with the current culture's AM/PM
                        // designator, and the format ends with a space.
                        LastUpdate = t.ToString("yyyy/MM/dd h:mm tt ");
                    }
                    catch
                    {
                    }

                }

                if (detail.ExpireDate > 864000)
                {
                    try
                    {
                        // Unlike the last-update time, the expiry date stays in UTC and is shown
                        // without a time.
                        var t = DateTime.UnixEpoch.AddSeconds(detail.ExpireDate);
                        Remining = t.ToString("yyyy/MM/dd");
                    }
                    catch
                    {
                    }

                }
            };
        }

        /// <summary>
        /// Drops any notice of the same type, inserts the new one at the top and swaps in a new
        /// collection. For example, [Active, NoUpdate] plus a new NoUpdate notice gives [new
        /// NoUpdate, Active]. It returns true in every case.
        /// </summary>
        public bool NewMessageServer(MessageServer message)
        {
            var messages = Messages.Where(x => x.MessageType != message.MessageType).ToList();
            messages.Insert(0, message);
            Messages = new ObservableCollection<MessageServer>(messages);
            return true;
        }

        public override void OnShow()
        {
            // Re-raises notifications by name on the list and on each notice, so bindings re-read
            // Title and Message whenever the screen is shown again.
            NotifyPropertyChanged(() => Messages);

            foreach (var m in Messages)
            {
                m.NotifyPropertyChanged("Title");
                m.NotifyPropertyChanged("Message");
            }
        }

        private void DoMessageChoice(MessageServer data)
        {
            // Each notice type leads to its own screen. Active and any other type do nothing.
            if (data.MessageType == MessageType.NoActive)
                _mainViewModel.ShowContent(typeof(IChooseActivationViewModel));
            else if (data.MessageType == MessageType.RealTimeProtection)
                _mainViewModel.ShowContent(typeof(IPrivacyViewModel));
            else if (data.MessageType == MessageType.ScanNoComileted)
                _mainViewModel.ShowContent(typeof(IScanViewModel));
            else if (data.MessageType == MessageType.NoUpdate)
            {
                // For NoUpdate, the update screen is shown and an update check is requested at
                // once.
                _mainViewModel.ShowContent(typeof(IUpdateViewModel));
                _appSocket.GetUpdate();
            }
        }

        private void DoMessageExpand(MessageServer data)
        {
            // Only sets the flag to true; this class never resets it.
            data.IsExpand = true;
        }

        public string LastUpdate
        {
            get => _lastUpdate;
            set
            {
                if (Equals(_lastUpdate, value))
                {
                    return;
                }

                _lastUpdate = value;
                NotifyPropertyChanged(() => LastUpdate);
            }
        }

        public string Remining
        {
            get => _remining;
            set
            {
                if (Equals(_remining, value))
                {
                    return;
                }

                _remining = value;
                NotifyPropertyChanged(() => Remining);
            }
        }

        protected virtual void doButton(string data)
        {
            // Command strings other than the three listed are ignored.
            if (data == "Scan")
            {
                _mainViewModel.ShowContent(typeof(IScanViewModel));
            }
            else if (data == "Privacy")
            {
                _mainViewModel.ShowContent(typeof(IPrivacyViewModel));
            }
            else if (data == "Tools")
            {
                _mainViewModel.ShowContent(typeof(IToolsViewModel));
            }
        }
    }
}
