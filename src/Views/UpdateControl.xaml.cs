/*
 * UpdateControl user control whose constructor loads its XAML layout; the container resolves it
 * through IUpdateControl.
 */
using System.Windows.Controls;
using DalveTro.Models;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for UpdateControl.xaml
    /// </summary>
    public partial class UpdateControl : UserControl, IUpdateControl
    {
        public UpdateControl()
        {
            InitializeComponent();
        }
    }
}
