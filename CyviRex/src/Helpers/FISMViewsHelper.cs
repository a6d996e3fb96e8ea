/*
 * Hands menu item data to a new SMMenuHelper and returns the UserControl it builds. The struct
 * keeps no state.
 */
using TalleTor.Constants;
using System.Windows.Controls;
using ZensaTro.Transactions;

namespace CyviRex.Helpers
{
    public struct FISMViewsHelper
    {
        public UserControl GetUCData(FusilMenuItemData userMenuItemData)
        {
            SMMenuHelper _SMMenu = new SMMenuHelper();
            return _SMMenu.GetUCData(userMenuItemData);
        }
    }
}
