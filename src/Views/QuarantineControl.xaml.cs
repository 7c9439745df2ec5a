/*
 * Code-behind for the quarantine view: it loads the XAML layout and implements IQuarantineControl.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for QuarantineControl.xaml
    /// </summary>
    public partial class QuarantineControl : UserControl, DalveTro.Models.IQuarantineControl
    {
        public QuarantineControl()
        {
            InitializeComponent();
        }
    }
}
