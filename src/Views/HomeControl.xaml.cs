/*
 * Code-behind for the home view: it loads its XAML layout and implements the IHomeControl
 * interface.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for HomeControl.xaml
    /// </summary>
    public partial class HomeControl : UserControl, DalveTro.Models.IHomeControl
    {
        public HomeControl()
        {
            InitializeComponent();
        }
    }
}
