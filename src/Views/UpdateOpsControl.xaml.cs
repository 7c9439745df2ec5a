/*
 * UpdateOpsControl user control whose constructor loads its XAML layout; the container resolves it
 * through IUpdateOpsControl.
 */
using System.Windows.Controls;
using DalveTro.Models;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for UpdateOpsControl.xaml
    /// </summary>
    public partial class UpdateOpsControl : UserControl, IUpdateOpsControl
    {
        public UpdateOpsControl()
        {
            InitializeComponent();
        }
    }
}
