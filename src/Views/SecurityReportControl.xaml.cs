/*
 * SecurityReportControl user control whose constructor loads its XAML layout; the container
 * resolves it through ISecurityReportControl.
 */
using System.Windows.Controls;
using DalveTro.Models;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for SecurityReportControl.xaml
    /// </summary>
    public partial class SecurityReportControl : UserControl, ISecurityReportControl
    {
        public SecurityReportControl()
        {
            InitializeComponent();
        }
    }
}
