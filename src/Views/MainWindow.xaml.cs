/*
 * Main window that stays alive behind a tray icon. Closing it only hides it unless ShutDown is
 * true, and the menu click handler sets that flag before ending the application. The constructor
 * binds the given view model as DataContext and gives it two callbacks, DoScanTip and DoToolTip.
 * Through these callbacks the view model shows or hides balloons on MyNotifyIcon without holding a
 * reference to the window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Hardcodet.Wpf.TaskbarNotification;
using DalveTro.Infrastructure;
using DalveTro.Models;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MyCustomWindow, IMainWindow
    {
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!ShutDown)
            {
                //we cancel the Close event, and just hide the window.
                e.Cancel = true;
                // Hiding from the taskbar as well leaves the tray icon as the only visible trace
                // of the running app.
                ShowInTaskbar = false;
                Hide();
            }
            else
            {
                // The tray icon is disposed only on the real shutdown path, so it stays in the
                // tray while the window is merely hidden.
                MyNotifyIcon.Dispose();
                base.OnClosing(e);
            }
        }



        public bool ShutDown { get; set; } = false;

        public MainWindow(IMainViewModel view)
        {
            InitializeComponent();

            DataContext = view;

            // The type argument is ignored here: every call shows a custom ScanBalloon that fades
            // out after 6 * 1000 = 6000 ms.
            view.DoScanTip = (type, message, title) =>
            {
                var balloon = new ScanBalloon() { BalloonText = message, BalloonTitle = title };

                this.MyNotifyIcon.ShowCustomBalloon(balloon, PopupAnimation.Fade, 6 * 1000);
            };
            view.DoToolTip = (type, message, title) =>
            {
                // Type codes: 1 shows a custom balloon for 6 seconds, 2 hides the standard balloon
                // tip, 3 shows a standard tip using the tray icon's own icon, and 4 closes the
                // custom balloon; any other value does nothing.
                if (type == 1)
                {
                    var balloon = new ScanBalloon() { BalloonText = message, BalloonTitle = title };

                    this.MyNotifyIcon.ShowCustomBalloon(balloon, PopupAnimation.Fade, 6 * 1000);
                }
                else if (type == 2)
                {
                    this.MyNotifyIcon.HideBalloonTip();
                }
                else if (type == 3)
                {
                    this.MyNotifyIcon.ShowBalloonTip(title, message, this.MyNotifyIcon.Icon, false);
                }
                else if (type == 4)
                {
                    this.MyNotifyIcon.CloseBalloon();
                }
            };
        }

        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // The flag is set first so that OnClosing, when it runs for this window during
            // shutdown, disposes the tray icon instead of cancelling and hiding.
            ShutDown = true;
            Application.Current.Shutdown();
        }
    }
}
