/*
 * Code-behind for the license entry view: it loads the XAML layout and implements
 * ILicenseEnterControl.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for LicenseEnterControl.xaml
    /// </summary>
    public partial class LicenseEnterControl : UserControl, DalveTro.Models.ILicenseEnterControl
    {
        public LicenseEnterControl()
        {
            InitializeComponent();
        }
    }
}
