/*
 * Code-behind for the log file view: it loads its XAML layout and implements ILogFileControl.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for LogFileControl.xaml
    /// </summary>
    public partial class LogFileControl : UserControl, DalveTro.Models.ILogFileControl
    {
        public LogFileControl()
        {
            InitializeComponent();
        }
    }
}
