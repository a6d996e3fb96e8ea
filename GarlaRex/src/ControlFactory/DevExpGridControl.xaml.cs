/*
 * Grid control subclass that adds only a public MenuItemId field, TransactionId, which starts at
 * its default value. It changes no grid behavior.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaRex.Helpers;
using System.Windows.Markup;
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using DevExpress.Xpf.Printing;
using TalleTor.DataModel;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Charts;
using TalleTor.Rules;
using System.Windows.Media.Effects;
using TalleTor.Helpers;
using System.Windows.Threading;
using TalleTor.FusilEnums;

namespace GarlaRex.ControlFactory
{
    public class DevExpGridControl : DevExpress.Xpf.Grid.GridControl
    {
        public MenuItemId TransactionId = default(MenuItemId);

        public DevExpGridControl()
        {
        }
    }
}
