/*
 * Hosts one child panel at a time in mainGrid: it starts on the main sync panel, and
 * SetChildrenLayout clears the grid before adding the next one.
 */
using System.Windows.Controls;

namespace FenlaTra.Designs
{
    /// <summary>
    /// Interaction logic for InfinitySyncWindowUC.xaml
    /// </summary>
    public partial class InfinitySyncWindowUC : UserControl
    {
        public InfinitySyncWindowUC()
        {
            InitializeComponent();
            SetChildrenLayout(new InfinitySyncMainPanelUC(this));
        }

        public void SetChildrenLayout(UserControl uc)
        {
            mainGrid.Children.Clear();
            mainGrid.Children.Add(uc);
        }
    }
}
