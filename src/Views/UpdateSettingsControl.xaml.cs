/*
 * UpdateSettingsControl user control whose constructor loads its XAML layout; the container
 * resolves it through IUpdateSettingsControl.
 */
using System.Windows.Controls;
using DalveTro.Models;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for UpdateSettingsControl.xaml
    /// </summary>
    public partial class UpdateSettingsControl : UserControl, IUpdateSettingsControl
    {
        public UpdateSettingsControl()
        {
            InitializeComponent();
        }
    }
}
