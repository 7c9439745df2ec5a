/*
 * ServerStatusControl user control whose constructor loads its XAML layout; the container resolves
 * it through IServerStatusControl.
 */
using System.Windows.Controls;
using DalveTro.Models;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for ServerStatusControl.xaml
    /// </summary>
    public partial class ServerStatusControl : UserControl, IServerStatusControl
    {
        public ServerStatusControl()
        {
            InitializeComponent();
        }
    }
}
