using System.Windows;
using System.Windows.Controls;
using TalleTor.Constants;

namespace RalbeFen
{
    /// <summary>
    /// The retail point of sale's "More" window: the cancel, delete, view, manual voucher and
    /// print design buttons, which the screen wires to its own handlers. Delete and print design
    /// are hidden without the menu item's right, as the screen hides its own buttons.
    /// </summary>
    public partial class RetailPOSMoreWindowUC : UserControl
    {
        public RetailPOSMoreWindowUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            if (fmData.CanDelete == 0)
                btnDelete.Visibility = Visibility.Collapsed;
            if (fmData.CanPrintDesign == 0)
                btnPrintDesign.Visibility = Visibility.Collapsed;
        }
    }
}
