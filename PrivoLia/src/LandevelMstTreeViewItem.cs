/*
 * A tree view item subclass that adds nothing to the base TreeViewItem.
 */
using System.Windows.Controls;

namespace PrivoLia
{
    public class LandevelMstTreeViewItem : TreeViewItem
    {
        public LandevelMstTreeViewItem()
            : base()
        {

        }
    }
}
