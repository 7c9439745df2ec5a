using System.Windows.Controls;
using DalveTro.Models;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for ToolsControl.xaml
    /// </summary>
    public partial class ToolsControl : UserControl, IToolsControl
    {
        /// <summary>
        /// Resolved as a singleton through IToolsControl, so its XAML tree is built once and
        /// reused.
        /// </summary>
        public ToolsControl()
        {
            InitializeComponent();
        }
    }
}
