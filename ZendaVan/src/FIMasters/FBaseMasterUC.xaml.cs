/*
 * Code-behind for a WPF user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;


namespace ZendaVan.FIMasters
{
    public partial class FBaseMasterUC : UserControl
    {
        public FBaseMasterUC()
        {
            // Builds the control's elements from its paired XAML markup.
            InitializeComponent();
        }
    }
}
