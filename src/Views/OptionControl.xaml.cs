/*
 * Code-behind for the options view: it loads its XAML layout and implements IOptionControl.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for OptionControl.xaml
    /// </summary>
    public partial class OptionControl : UserControl, DalveTro.Models.IOptionControl
    {
        public OptionControl()
        {
            InitializeComponent();
        }
    }
}
