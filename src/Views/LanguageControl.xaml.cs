/*
 * Code-behind for the language view: it loads the XAML layout and implements ILanguageControl.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalveTro.Views
{
    /// <summary>
    /// Interaction logic for LanguageControl.xaml
    /// </summary>
    public partial class LanguageControl : UserControl, DalveTro.Models.ILanguageControl
    {
        public LanguageControl()
        {
            InitializeComponent();
        }
    }
}
