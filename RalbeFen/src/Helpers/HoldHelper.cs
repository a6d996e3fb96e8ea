/*
 * Shows a modal hold-voucher dialog for one of several sales view models and returns the data the
 * dialog holds once it closes. Each method builds a dialog control from a caption, the menu item
 * id, the vs string, the voucher number and the caller's view model, then shows its window and
 * returns the control's _data.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Windows;
using DevExpress.Xpf.Grid;
using PrivoLia.HospitalManagementModel;
using RalbeFen.Tools;

namespace RalbeFen.Helpers
{
    public class HoldHelper
    {
        public HoldedTransactionsData HoldedVoucherProcess(int menuItemId, string vs, int vno, AccountingPOSViewModel viewModel)
        {
            HoldedVouchersUC hold = new HoldedVouchersUC("Hold Voucher", menuItemId, vs, vno, viewModel);
            // ShowDialog blocks until the window closes, so _data is read only after the user has
            // finished with the dialog.
            hold.cwin.ShowDialog();
            return hold._data;
        }

        public HoldedTransactionsData HoldedVoucherProcess(int menuItemId, string vs, int vno, AccPOSNewViewModel viewModel)
        {
            HoldedVouchersUC hold = new HoldedVouchersUC("Hold Voucher", menuItemId, vs, vno, viewModel);
            hold.cwin.ShowDialog();
            return hold._data;
        }
        /// <summary>
        /// The medicine-sales view model gets its own dialog control type, but the method returns
        /// the same data type as the two overloads above.
        /// </summary>
        public HoldedTransactionsData HoldedVoucherProcess(int menuItemId, string vs, int vno, HSPMedicinesSalesViewModel viewModel)
        {
            HSPMedSaleHoldedVouchersUC hold = new HSPMedSaleHoldedVouchersUC("Hold Voucher", menuItemId, vs, vno, viewModel);
            hold.cwin.ShowDialog();
            return hold._data;
        }

        public SMHoldedTransactionsData SMHoldedVoucherProcess(int menuItemId, string vs, int vno, AccountingPOSAdvancedViewModel viewModel)
        {
            SMHoldedVouchersUC hold = new SMHoldedVouchersUC("Hold Voucher", menuItemId, vs, vno, viewModel);
            hold.cwin.ShowDialog();
            return hold._data;
        }

        public SMHoldedTransactionsData SMOnHoldedVoucherProcess(int menuItemId, string vs, int vno, AccountingPOSAdvancedViewModel viewModel)
        {
            // The caption here differs from the hold variant, and both build the same control type
            // with the same view model type.
            SMHoldedVouchersUC hold = new SMHoldedVouchersUC("Un Hold Voucher", menuItemId, vs, vno, viewModel);

            // If the control's data already reports okClicked right after construction, the window
            // is never shown and that data is returned unchanged.
            if (hold._data.okClicked == false)
                hold.cwin.ShowDialog();
            return hold._data;
        }
    }
}
