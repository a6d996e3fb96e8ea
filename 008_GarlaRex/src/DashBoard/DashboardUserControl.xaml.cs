using System.Collections.Generic;
using System.Windows.Controls;
using TalleTor.Constants;

namespace GarlaRex.DashBoard
{
    /// <summary>
    /// The dashboard of the main window: it lists the logged-in user's quick menu items.
    /// </summary>
    public partial class DashboardUserControl : UserControl
    {
        public DashboardUserControl()
        {
            InitializeComponent();
        }

        public void SetQuickMenuListViewByLogin(List<LandevelMenuItemData> quickMenuList)
        {
            lbQuickMenu.ItemsSource = quickMenuList;
        }
    }
}
