using TalleTor.Constants;

namespace GarlaRex
{
    /// <summary>
    /// The voucher series and number dialog that the transaction screens open to edit, view or
    /// cancel a voucher: the edit window, its series taken from the screen's last voucher and its
    /// header naming the job ("Edit Transaction" unless the screen names another).
    /// </summary>
    public class NewEditTransactionWindow : V2EditTransWindow
    {
        public NewEditTransactionWindow()
            : this(string.Empty, false)
        {
        }

        /// <summary>
        /// The series comes from the screen; this window has only the layout that the super
        /// market screens ask for with isSuperMarket.
        /// </summary>
        public NewEditTransactionWindow(string voucherSeries, bool isSuperMarket)
            : base(new LandevelMenuItemData { LastVoucherSeries = voucherSeries })
        {
        }

        public NewEditTransactionWindow(LandevelMenuItemData fmData, string menuItemHeader = "Edit Transaction")
            : base(fmData)
        {
            cwin.lblHeader.Text = menuItemHeader;
        }
    }
}
