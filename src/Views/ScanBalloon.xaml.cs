using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Hardcodet.Wpf.TaskbarNotification;

namespace DalveTro.Views
{
    /// <summary>
    /// A custom balloon tooltip shown from the tray icon for scan messages.
    /// </summary>
    public partial class ScanBalloon : UserControl
    {
        #region Dependency properties

        /// <summary>
        /// The balloon's text.
        /// </summary>
        public static readonly DependencyProperty BalloonTextProperty =
            DependencyProperty.Register("BalloonText", typeof(string),
                typeof(ScanBalloon), new FrameworkPropertyMetadata(string.Empty));



        /// <summary>
        /// The balloon's title.
        /// </summary>
        public static readonly DependencyProperty BalloonTitleProperty =
            DependencyProperty.Register("BalloonTitle",
                typeof(string), typeof(ScanBalloon),
                new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// The balloon's text.
        /// </summary>
        public string BalloonText
        {
            get { return (string)GetValue(BalloonTextProperty); }
            set { SetValue(BalloonTextProperty, value); }
        }

        /// <summary>
        /// The balloon's title.
        /// </summary>
        public string BalloonTitle
        {
            get { return (string)GetValue(BalloonTitleProperty); }
            set { SetValue(BalloonTitleProperty, value); }
        }

        #endregion
        /// <summary>
        /// This turns true once the tray icon starts closing the balloon, and it stays true, so
        /// hovering cannot restart the timer during the fade-out.
        /// </summary>
        private bool isClosing;
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanBalloon"/> class.
        /// </summary>
        public ScanBalloon()
        {
            InitializeComponent();

            // Handle the attached BalloonClosingEvent - when this event is raised in code
            // While this balloon is displayed, the BalloonClosingEvent on the antecedent
            // TaskbarIcon instance will be raised as a preview event:
            TaskbarIcon.AddBalloonClosingHandler(this, OnBalloonClosing);

        }

        /// <summary>
        /// By subscribing to the <see cref="TaskbarIcon.BalloonClosingEvent"/>
        /// and setting the "Handled" property to true, we suppress the popup
        /// from being closed in order to display the custom fade-out animation.
        /// </summary>
        private void OnBalloonClosing(object sender, RoutedEventArgs e)
        {
            e.Handled = true; //suppresses the popup from being closed immediately
            // grid_MouseEnter reads this flag to tell a real hover from one during the fade-out.
            isClosing = true;
        }


        /// <summary>
        /// Resolves the <see cref="TaskbarIcon" /> that displayed
        /// the balloon and requests a close action.
        /// </summary>
        private void imgClose_MouseDown(object sender, MouseButtonEventArgs e)
        {

            //the tray icon assigned this attached property to simplify access
            var taskbarIcon = TaskbarIcon.GetParentTaskbarIcon(this);
            // This only asks for a close; OnBalloonClosing cancels the immediate close so the
            // fade-out can run first.
            taskbarIcon.CloseBalloon();
        }

        /// <summary>
        /// If the user hovers over the balloon, we want to stop the automatic
        /// closure timer.
        /// </summary>
        private void grid_MouseEnter(object sender, MouseEventArgs e)
        {
            // make sure this isn't the fade-away animation playing
            if (isClosing) return;

            var taskbarIcon = TaskbarIcon.GetParentTaskbarIcon(this);
            // Hovering restarts the close countdown, so the balloon stays up while the mouse is
            // over it.
            taskbarIcon.ResetBalloonCloseTimer();
        }

        /// <summary>
        /// When the fade-out animation has completed, we can actually
        /// dismiss the popup - without the user having to wait for the
        /// balloon's timer to elapse.
        /// </summary>
        private void OnFadeOutCompleted(object sender, EventArgs e)
        {
            // The parent must be the hosting Popup or the cast throws; closing it removes the
            // balloon as soon as the fade ends.
            var popup = (Popup)Parent;
            popup.IsOpen = false;
        }


    }
}
