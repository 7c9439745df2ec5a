/*
 * Shows the machine's performance counters and keeps them current while the screen is up. OnShow
 * reads the provider once and starts a one-second DispatcherTimer whose Tick reads again into
 * Counters, and the Counters setter raises the change notification. OnExit stops the timer, so
 * each showing pairs one start with one stop. The Close button sends the main view model to the
 * tools screen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;
using DalveTro.Models;
using DalveTro.Mvvm;

namespace DalveTro.Infrastructure
{
    /// <summary>
    /// The machine's activity counters, read again each second while the screen shows.
    /// </summary>
    [ContextDefine(typeof(IWatchActivityControl))]
    public class WatchActivityViewModel : BaseViewModel2, IWatchActivityViewModel
    {
        private readonly IMainViewModel _mainViewModel;
        private readonly IPerformanceCounterProvider _counterProvider;
        /// <summary>
        /// A DispatcherTimer raises Tick on the dispatcher of the thread that built it, which is
        /// the thread that constructs this view model.
        /// </summary>
        private readonly DispatcherTimer _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private IList<Counter> _counters;

        public ICommand DoButton { get; set; }

        public WatchActivityViewModel(IMainViewModel mainViewModel, IPerformanceCounterProvider counterProvider)
        {
            _mainViewModel = mainViewModel;
            _counterProvider = counterProvider;
            DoButton = new DelegateCommand<string>(doButton);
            _timer.Tick += (sender, args) => Counters = _counterProvider.Read();
        }

        public IList<Counter> Counters
        {
            get => _counters;
            set
            {
                // This is a reference comparison, so a provider that hands back the same list
                // instance raises no notification.
                if (_counters == value)
                    return;
                _counters = value;
                NotifyPropertyChanged(() => Counters);
            }
        }

        public override void OnShow()
        {
            // The first read happens here, so the screen does not wait a full interval for its
            // first values.
            Counters = _counterProvider.Read();
            _timer.Start();
        }

        public override void OnExit()
        {
            _timer.Stop();
        }

        private void doButton(string data)
        {
            // Any other command parameter does nothing.
            if (data == "Close")
                _mainViewModel.ShowContent(typeof(IToolsViewModel));
        }
    }
}
