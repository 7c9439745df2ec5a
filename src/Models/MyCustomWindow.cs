/*
 * Window base class that draws its own chrome. It binds the standard SystemCommands for close,
 * maximize, minimize, restore and the system menu to its own handlers, and lets the user drag the
 * window by pressing the left button on it. Maximize, restore and minimize are enabled according
 * to ResizeMode.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace DalveTro.Models
{

    public class MyCustomWindow : Window
    {
        public MyCustomWindow()
        {
            // Makes WPF look up a style keyed on this type instead of on Window.
            this.DefaultStyleKey = typeof(MyCustomWindow);
            CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, this.CloseWindow));
            CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, this.MaximizeWindow, this.CanResizeWindow));
            CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, this.MinimizeWindow, this.CanMinimizeWindow));
            CommandBindings.Add(new CommandBinding(SystemCommands.RestoreWindowCommand, this.RestoreWindow, this.CanResizeWindow));
            CommandBindings.Add(new CommandBinding(SystemCommands.ShowSystemMenuCommand, this.ShowSystemMenu));
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // Drags only while the button is pressed, since DragMove requires the left button to
            // be down.
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            if (SizeToContent == SizeToContent.WidthAndHeight)
                InvalidateMeasure();
        }

        private void CanResizeWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (ResizeMode == ResizeMode.CanResize || ResizeMode == ResizeMode.CanResizeWithGrip);
        }

        private void CanMinimizeWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            // Minimize stays available under CanMinimize as well as under the two resizable modes.
            e.CanExecute = ResizeMode != ResizeMode.NoResize;
        }

        private void CloseWindow(object sender, ExecutedRoutedEventArgs e)
        {
            // If a Closing handler cancels Close, the window stays hidden and off the taskbar.
            ShowInTaskbar = false;
            Hide();
            Close();
        }

        private void MaximizeWindow(object sender, ExecutedRoutedEventArgs e) => SystemCommands.MaximizeWindow(this);

        private void MinimizeWindow(object sender, ExecutedRoutedEventArgs e) => SystemCommands.MinimizeWindow(this);

        private void RestoreWindow(object sender, ExecutedRoutedEventArgs e) => SystemCommands.RestoreWindow(this);

        private void ShowSystemMenu(object sender, ExecutedRoutedEventArgs e)
        {
            // Commands from a source that is not a FrameworkElement are ignored.
            var element = e.OriginalSource as FrameworkElement;
            if (element == null)
                return;

            // Places the menu at the element's bottom edge. When the window is not maximized, the
            // window position and border thickness are added before the point is mapped into
            // window coordinates.
            var point = WindowState == WindowState.Maximized ?
                new Point(0, element.ActualHeight) :
                new Point(Left + BorderThickness.Left, element.ActualHeight + Top + BorderThickness.Top);
            point = element.TransformToAncestor(this).Transform(point);
            SystemCommands.ShowSystemMenu(this, point);
        }
    }
}
