using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen
{
    public partial class HSPFinalBillUC : UserControl
    {
        #region Invoice Events

        /// <summary>
        /// Unchecking the card box switches the settlement back to cash: the cash radio is set, the
        /// credit radio cleared, and only the cash account combo stays editable so the two payment
        /// paths never post together.
        /// </summary>
        void chbxCard_Unchecked(object sender, RoutedEventArgs e)
        {
            btnCash.IsChecked = true;
            btnCredit.IsChecked = false;
            comboCashAccount.IsEnabled = true;
            comboPatientAccount.IsEnabled = false;
            // Ledger rows are rebuilt only after both radio buttons and both combos have been
            // flipped, so the posting reads the new cash state rather than the old credit one.
            CashBillLevelLedgerPosting();
        }

        /// <summary>
        /// The branch combo forwards its raw key events so the shared lookup logic can drive the
        /// suggestion list; the same three-event pattern is repeated for every account combo below.
        /// </summary>
        void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            BranchPreviewKeyDown(e);
        }

        void comboBranch_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            BranchPreviewKeyUp(e);
        }

        void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            BranchPreviewTextInput();
        }

        void comboSalesAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            SalesAccountPreviewKeyDown(e);
        }

        void comboSalesAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            SalesAccountPreviewKeyUp(e);
        }

        void comboSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            SalesAccountPreviewTextInput();
        }

        /// <summary>
        /// The helper names for the patient account are spelled as they are declared elsewhere in
        /// the class; renaming here alone would stop this file compiling.
        /// </summary>
        void comboPatientAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            PatientAccontPreviewKeyDown(e);
        }

        void comboPatientAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            PatientAccontPreviewKeyUp(e);
        }

        void comboPatientAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            PatientAccontPreviewTextInput();
        }

        void comboCashAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            CashAccountd_PreviewKeyDown(e);
        }

        void comboCashAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            CashAccountd_PreviewKeyUp(e);
        }

        void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            CashAccountd_PreviewTextInput();
        }

        void comboCardAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            CardAccountPreviewKeyDown(e);
        }

        void comboCardAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            CardAccountPreviewKeyUp(e);
        }

        void comboCardAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            CardAccountPreviewTextInput();
        }

        /// <summary>
        /// Checking the card box is the mirror of unchecking it: credit replaces cash, and the
        /// patient account combo becomes the only editable settlement account.
        /// </summary>
        private void chbxCard_Checked(object sender, RoutedEventArgs e)
        {
            btnCash.IsChecked = false;
            btnCredit.IsChecked = true;
            comboCashAccount.IsEnabled = false;
            comboPatientAccount.IsEnabled = true;
            // Posting is rebuilt against the patient account after the radios and combos have
            // changed, so the ledger reflects the credit path that was just chosen.
            PartyBillLevelLedgerPosting();
        }

        #endregion

    }
}
