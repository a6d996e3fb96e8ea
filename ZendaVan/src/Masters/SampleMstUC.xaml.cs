/*
 * Code-behind for a WPF user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace ZendaVan.Masters
{
    public partial class SampleMstUC : UserControl
    {
        public SampleMstUC()
        {
            InitializeComponent();
        }
    }
}
