/*
 * Code-behind for the license display view: it loads the XAML layout and implements
 * ILicenseShowControl.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for LicenseShowControl.xaml
    /// </summary>
    public partial class LicenseShowControl : UserControl, DalveTro.Models.ILicenseShowControl
    {
        public LicenseShowControl()
        {
            InitializeComponent();
        }
    }
}
