/*
 * WatchActivityControl user control whose constructor loads its XAML layout; the container
 * resolves it through IWatchActivityControl.
 */
using System.Windows.Controls;
using DalveTro.Models;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for WatchActivityControl.xaml
    /// </summary>
    public partial class WatchActivityControl : UserControl, IWatchActivityControl
    {
        public WatchActivityControl()
        {
            InitializeComponent();
        }
    }
}
