/*
 * Code-behind for a WPF user control that builds its XAML layout and exposes the logged-in
 * session's menu items whose type id equals the Transactions menu type.
 */
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Utility = TalleTor.LandevelEnums;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for SaveAsConfigurationUC.xaml
    /// </summary>
    public partial class SaveAsConfigurationUC : UserControl
    {
        public SaveAsConfigurationUC()
        {
            InitializeComponent();
        }
        public List<LandevelMenuItemData> GetTransactionsList()
        {
            // Filters the static session list again on every call; ToList returns a new list, so
            // adding or removing entries in the result leaves the session list unchanged.
            var LandevelMenuItemDatalist = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemTypeId.Equals((int)Utility.MenuItemType.Transactions)).ToList();
            return LandevelMenuItemDatalist;
        }

    }
}
