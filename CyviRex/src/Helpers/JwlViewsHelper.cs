/*
 * Passes menu item data to a new JwlMenuHelper on each call and returns the UserControl it gives
 * back.
 */
using TalleTor.Constants;
using System.Windows.Controls;
using TalvaTec.Transactions;

namespace CyviRex.Helpers
{
    public struct JwlViewsHelper
    {
        public UserControl GetUCData(FusilMenuItemData userMenuItemData)
        {
            JwlMenuHelper _JwlMenu = new JwlMenuHelper();
            return _JwlMenu.GetUCData(userMenuItemData);
        }
    }
}
