/*
 * Code-behind for the privacy view: it loads its XAML layout and implements IPrivacyControl.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for PrivacyControl.xaml
    /// </summary>
    public partial class PrivacyControl : UserControl, DalveTro.Models.IPrivacyControl
    {
        public PrivacyControl()
        {
            InitializeComponent();
        }
    }
}
