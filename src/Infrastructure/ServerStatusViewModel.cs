/*
 * Shows the socket's state and the time of its last initialize reply, both read through from
 * IAppSocket, along with the last raw message the socket received. State and LastReceive have no
 * fields, so socket events raise their change notices, and OnShow raises them again on entry so
 * that bindings left from an earlier visit refresh.
 */
using System;
using System.Windows.Input;
using WebSocketSharp;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// Shown while the engine is not reachable: the socket's state, its last answer and its last
    /// message or error.
    /// </summary>
    [ContextDefine(typeof(IServerStatusControl))]
    public class ServerStatusViewModel : BaseViewModel2, IServerStatusViewModel
    {
        private readonly IAppSocket _appSocket;
        private string _message;

        public ICommand DoButton { get; set; }

        public ServerStatusViewModel(IAppSocket appSocket)
        {
            _appSocket = appSocket;
            DoButton = new DelegateCommand<string>(doButton);

            _appSocket.OnPing += (sender, data) => NotifyPropertyChanged(() => LastReceive);
            _appSocket.OnMessage += (sender, message) => Message = message;
            _appSocket.OnConnect += (sender, args) => NotifyPropertyChanged(() => State);
            _appSocket.OnDisconnect += (sender, args) => NotifyPropertyChanged(() => State);
        }

        public WebSocketState State => _appSocket.State;

        /// <summary>
        /// Reads LastReciveInitialize, the same time that Watch in MainViewModel compares against
        /// 20 seconds.
        /// </summary>
        public DateTime LastReceive => _appSocket.LastReciveInitialize;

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

        public override void OnShow()
        {
            NotifyPropertyChanged(() => State);
            NotifyPropertyChanged(() => LastReceive);
        }

        private void doButton(string data)
        {
            // Retry ignores Connect's result; State is announced right after, and the OnConnect or
            // OnDisconnect handlers announce it again when the socket raises them.
            if (data == "Retry")
            {
                _appSocket.Connect();
                NotifyPropertyChanged(() => State);
            }
        }
    }
}
