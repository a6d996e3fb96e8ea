/*
 * Tab item subclass whose only behaviour is the base TabItem's, under its own type name.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;

namespace RalbeFen
{
    public class DevExpTabItem : TabItem
    {
        public DevExpTabItem() : base() 
        {
        }
    }
}
