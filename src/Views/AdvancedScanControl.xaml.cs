/*
 * Code-behind for the advanced scan view: it loads the XAML layout and implements
 * IAdvancedScanControl.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for AdvancedScanControl.xaml
    /// </summary>
    public partial class AdvancedScanControl : UserControl, DalveTro.Models.IAdvancedScanControl
    {
        public AdvancedScanControl()
        {
            InitializeComponent();
        }
    }
}
