/*
 * Forwards menu item data to a new CYRARELMenuHelper on each call and returns the UserControl it
 * builds, either the regular view or the report view. The struct keeps no state.
 */
using TalleTor.Constants;
using WelvoNo.Transactions;
using System.Windows.Controls;

namespace CyviRex.Helpers
{
    public struct CYRARELViewsHelper
    {
        public UserControl GetUCData(FusilMenuItemData userMenuItemData)
        {
            CYRARELMenuHelper _CYRARELMenu = new CYRARELMenuHelper();
            return _CYRARELMenu.GetUCData(userMenuItemData);
        }

        public UserControl GetReportUCData(FusilMenuItemData userMenuItemData)
        {
            // Same delegation as GetUCData, but asks for the report control.
            CYRARELMenuHelper _CYRARELMenu = new CYRARELMenuHelper();
            return _CYRARELMenu.GetReportUCData(userMenuItemData);
        }
    }
}
