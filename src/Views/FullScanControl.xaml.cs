/*
 * Code-behind for the full scan view: it loads the XAML layout and implements IFullScanControl.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for FullScanControl.xaml
    /// </summary>
    public partial class FullScanControl : UserControl, DalveTro.Models.IFullScanControl
    {
        public FullScanControl()
        {
            InitializeComponent();
        }
    }
}
