/*
 * Sends the engine's upgrade and cache-clearing requests from their buttons; no reply is handled
 * here, and Close returns to the update screen.
 */
using System.Windows.Input;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// The engine's upgrade and database-cache operations.
    /// </summary>
    [ContextDefine(typeof(IUpdateOpsControl))]
    public class UpdateOpsViewModel : BaseViewModel2, IUpdateOpsViewModel
    {
        private readonly IMainViewModel _mainViewModel;
        private readonly IAppSocket _appSocket;

        public ICommand DoButton { get; set; }

        public UpdateOpsViewModel(IMainViewModel mainViewModel, IAppSocket appSocket)
        {
            _mainViewModel = mainViewModel;
            _appSocket = appSocket;
            DoButton = new DelegateCommand<string>(doButton);
        }

        private void doButton(string data)
        {
            switch (data)
            {
                // Each request is sent on every click with no guard, so two clicks send it twice.
                case "PerformUpgrade":
                    _appSocket.PerformUpgradAV();
                    break;
                case "ClearCache":
                    _appSocket.ClearDbCache();
                    break;
                // The update screen opens this one through its Ops button.
                case "Close":
                    _mainViewModel.ShowContent(typeof(IUpdateViewModel));
                    break;
            }
        }
    }
}
