/*
 * Subclasses WPF TreeViewItem, adding only an empty parameterless constructor.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class LandevelMstTreeViewItem : TreeViewItem
    {
        public LandevelMstTreeViewItem() { }
    }
}
