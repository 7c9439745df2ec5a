/*
 * Code-behind for the about view: it loads the XAML layout and implements the IAboutControl
 * interface.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for AboutControl.xaml
    /// </summary>
    public partial class AboutControl : UserControl, DalveTro.Models.IAboutControl
    {
        public AboutControl()
        {
            InitializeComponent();
        }
    }
}
