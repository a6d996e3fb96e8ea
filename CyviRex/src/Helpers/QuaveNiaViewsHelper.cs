/*
 * Delegates to a new QuaveNiaMenuHelper on each call and returns whatever UserControl it builds
 * for the given menu item data.
 */
using TalleTor.Constants;
using System.Windows.Controls;
using Landevel.QuaveNia.Transactions;

namespace CyviRex.Helpers
{
    public struct QuaveNiaViewsHelper
    {
        public UserControl GetUCData(FusilMenuItemData userMenuItemData)
        {
            QuaveNiaMenuHelper _quaveNiaMenu = new QuaveNiaMenuHelper();
            return _quaveNiaMenu.GetUCData(userMenuItemData);
        }
    }
}
