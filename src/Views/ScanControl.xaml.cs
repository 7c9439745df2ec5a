using System.Windows.Controls;
using DalveTro.Models;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for ScanControl.xaml
    /// </summary>
    public partial class ScanControl : UserControl, IScanControl
    {
        /// <summary>
        /// Resolved as a singleton through IScanControl, so one instance and its loaded XAML tree
        /// is reused for the life of the container.
        /// </summary>
        public ScanControl()
        {
            InitializeComponent();
        }
    }
}
