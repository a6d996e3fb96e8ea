/*
 * Restores cash payment when the card box is cleared: it selects cash, clears credit, enables the
 * cash account, disables the patient account, then calls CashBillLevelLedgerPosting.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen
{
    public partial class HSPFinalBillUC : UserControl
    {
        #region Invoice Events

        void chbxCard_Unchecked(object sender, RoutedEventArgs e)
        {
            btnCash.IsChecked = true;
            btnCredit.IsChecked = false;
            comboCashAccount.IsEnabled = true;
            comboPatientAccount.IsEnabled = false;
            CashBillLevelLedgerPosting();
        }

















        #endregion

    }
}
