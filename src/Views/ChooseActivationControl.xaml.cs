/*
 * Code-behind for the choose-activation view: it loads its XAML layout and implements the
 * IChooseActivationControl interface.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for ChooseActivationControl.xaml
    /// </summary>
    public partial class ChooseActivationControl : UserControl, DalveTro.Models.IChooseActivationControl
    {
        public ChooseActivationControl()
        {
            InitializeComponent();
        }
    }
}
