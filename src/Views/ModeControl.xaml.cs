/*
 * Code-behind for the mode view: it loads its XAML layout and implements IModeControl.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for ModeControl.xaml
    /// </summary>
    public partial class ModeControl : UserControl, DalveTro.Models.IModeControl
    {
        public ModeControl()
        {
            InitializeComponent();
        }
    }
}
