/*
 * Code-behind for the license view: the constructor loads its XAML layout, and the class
 * implements ILicenseControl so other code can refer to the view through that interface.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for LicenseControl.xaml
    /// </summary>
    public partial class LicenseControl : UserControl, DalveTro.Models.ILicenseControl
    {
        public LicenseControl()
        {
            InitializeComponent();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            
        }
    }
}
