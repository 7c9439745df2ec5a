/*
 * Mirrors the engine's four privacy switches and sends changes. A click sends the opposite of the
 * shown value and leaves the property as it is until an OnPrivacyStatus reply rewrites all four.
 * Failed set replies put the engine's message in Message.
 */
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Models.SocketModels;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// The engine's privacy items; a toggle sends the item's new state and the items are asked
    /// again.
    /// </summary>
    [ContextDefine(typeof(IPrivacyControl))]
    public class PrivacyViewModel : BaseViewModel2, IPrivacyViewModel
    {
        private readonly IAppSocket _appSocket;
        /// <summary>
        /// Empty or null while the last result succeeded or none has come; otherwise the engine's
        /// error text.
        /// </summary>
        private string _message;

        public ICommand DoButton { get; set; }

        public PrivacyViewModel(IAppSocket appSocket)
        {
            _appSocket = appSocket;
            DoButton = new DelegateCommand<string>(doButton);

            // Each status reply overwrites all four switches; the setters skip equal values, so
            // only the changed ones notify.
            _appSocket.OnPrivacyStatus += (sender, report) =>
            {
                RealTime = report.Data.RealTime;
                Gamer = report.Data.Gamer;
                Email = report.Data.Email;
                Web = report.Data.Web;
            };
            // The real-time reply is followed by GetPrivacy in HomeViewModel.
            _appSocket.OnSetPrivacyItemRealtimeStatus += (sender, result) => ShowResult(result);
            _appSocket.OnSetPrivacyItemWebAccessStatus += (sender, result) =>
            {
                ShowResult(result);
                _appSocket.GetPrivacy();
            };
        }

        private bool _realTime;
        public bool RealTime
        {
            get => _realTime;
            set
            {
                if (_realTime == value)
                    return;
                _realTime = value;
                NotifyPropertyChanged(() => RealTime);
            }
        }

        private bool _gamer;
        public bool Gamer
        {
            get => _gamer;
            set
            {
                if (_gamer == value)
                    return;
                _gamer = value;
                NotifyPropertyChanged(() => Gamer);
            }
        }

        private bool _email;
        public bool Email
        {
            get => _email;
            set
            {
                if (_email == value)
                    return;
                _email = value;
                NotifyPropertyChanged(() => Email);
            }
        }

        private bool _web;
        public bool Web
        {
            get => _web;
            set
            {
                if (_web == value)
                    return;
                _web = value;
                NotifyPropertyChanged(() => Web);
            }
        }

        public string Message
        {
            get => _message;
            set
            {
                if (_message == value)
                    return;
                _message = value;
                NotifyPropertyChanged(() => Message);
            }
        }

        /// <summary>
        /// Clears a message left from an earlier visit before asking for fresh states.
        /// </summary>
        public override void OnShow()
        {
            Message = string.Empty;
            _appSocket.GetPrivacy();
        }

        /// <summary>
        /// Code 0 clears the message and any other code shows Result.Message. A null Result makes
        /// the test false and, through ?., sets Message to null.
        /// </summary>
        private void ShowResult(ResultPacket result)
        {
            Message = result.Result?.Code == 0 ? string.Empty : result.Result?.Message;
        }

        /// <summary>
        /// Each button sends the negation of the current value, e.g. Web true sends false; the
        /// switch flips only when the next status reply says so.
        /// </summary>
        private void doButton(string data)
        {
            switch (data)
            {
                // RealTime and Web send nothing more here; their result events set Message and,
                // for Web, ask for the states again.
                case "RealTime":
                    _appSocket.SetPrivacyRealtime(!RealTime);
                    break;
                case "Web":
                    _appSocket.SetPrivacyWeb(!Web);
                    break;
                // The engine's gamer and e-mail replies raise no event, so the items are asked
                // again here.
                case "Gamer":
                    _appSocket.SetPrivacyGamer(!Gamer);
                    _appSocket.GetPrivacy();
                    break;
                case "Email":
                    _appSocket.SetPrivacyEmail(!Email);
                    _appSocket.GetPrivacy();
                    break;
            }
        }
    }
}
