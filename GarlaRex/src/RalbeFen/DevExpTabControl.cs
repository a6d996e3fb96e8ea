/*
 * Tab control that carries a public transaction menu id, which defaults to NewPurchaseBill.
 */
using System.Windows;
using System.Windows.Controls;
using TalleTor;

namespace RalbeFen
{
    public class DevExpTabControl : TabControl
    {
        public LandevelEnums.MenuItemId TransactionId = LandevelEnums.MenuItemId.NewPurchaseBill;

        public DevExpTabControl() : base()
        {
        }
    }
}
