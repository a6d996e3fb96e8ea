/*
 * Holds the state and the transaction hooks of a WPF user control that implements ITransaction.
 * The constructor builds a TransactionWindowsService bound to this control and listens for its
 * TransactionGotFocus event; on that event the control stores itself in
 * DataGridObject.transactionUC. The fields keep data tables, counters and a combo selection list
 * that the control's methods share. ClearFields resets the header combos, check boxes, dates and
 * balance label. The other ITransaction methods are the hooks for new, edit, delete, cancel and
 * save, and for amount calculation and control toggling.
 */
using PrivoLia;
using GarlaRex;
using BrivaVio;
using TalleTor;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using FenlaTra;
using ZendaVan;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleSalesInvoicesUC.xaml
    /// </summary>
    public partial class VehicleSalesInvoicesUC : UserControl, ITransaction
    {
        #region Variables

        /// <summary>
        /// Created once in the constructor with this control as its argument; its focus event is
        /// what registers the control with DataGridObject.
        /// </summary>
        TransactionWindowsService service;

        DataTable partyDetailsPostingDataTable;

        DataTable vehicleModelDataTable;

        DataTable vehicleSalesInvoiceDetailsDataTable;

        DataTable vehicleSalesInvoicePendingOrdersDataTable;

        DataTable vehicleSalesInvoicePendingDeliveryNotesDataTable;

        DataTable executiveSalesInvoicesDataTable;

        bool isRetailOutlet = false;

        /// <summary>
        /// ClearFields reads this count: above zero, the party box is emptied rather than set to
        /// its first entry.
        /// </summary>
        int partyNameCharCount = 0;

        string vehicleCode = null;

        string vehicleDescription = null;

        int lineNo = 0;

        /// <summary>
        /// Created with the control, so it is never null even before any click is recorded.
        /// </summary>
        Hashtable clickTimeInfoHashTable = new Hashtable();

        /// <summary>
        /// Created with the control as an empty table with no columns.
        /// </summary>
        DataTable itemPostingDataTable = new DataTable();

        DataTable itemAveragePurchaseRateDataTable = new DataTable();

        string outStandingType;

        List<ComboSelectedValue> comboSelectedValueList = new List<ComboSelectedValue>();

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent runs first so the XAML controls exist before the service is created;
        /// the focus handler is subscribed once per instance.
        /// </summary>
        public VehicleSalesInvoicesUC()
        {
            InitializeComponent();
            service = new TransactionWindowsService(this);
            service.TransactionGotFocus += Service_TransactionGotFocus;
        }

        #endregion

        #region Events

        void Service_TransactionGotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Each time this form gets focus it replaces whatever transactionUC held before, so
            // that field points to the form focused most recently.
            DataGridObject.transactionUC = this;
        }

        #endregion

        #region Other Methods

        public void ClearFields()
        {
            propertiesTabControl.SelectedIndex = 0;

            // A positive count blanks the party text; at zero or below, the first party is
            // selected, but only when the list has items.
            if (partyNameCharCount > 0)
            {
                comboParty.Text = "";
            }
            else
            {
                if (comboParty.Items.Count > 0)
                {
                    comboParty.SelectedIndex = 0;
                }
            }

            // Each combo is moved to its first entry only when it has items; an empty list keeps
            // its current state.
            if (comboBranch.Items.Count > 0)
            {
                comboBranch.SelectedIndex = 0;
            }
            if (comboLocation.Items.Count > 0)
            {
                comboLocation.SelectedIndex = 0;
            }
            if (comboStorageBin.Items.Count > 0)
            {
                comboStorageBin.SelectedIndex = 0;
            }
            if (comboVehicleGroup.Items.Count > 0)
            {
                comboVehicleGroup.SelectedIndex = 0;
            }
            if (comboTaxClass.Items.Count > 0)
            {
                comboTaxClass.SelectedIndex = 0;
            }
            if (comboPriceList.Items.Count > 0)
            {
                comboPriceList.SelectedIndex = 0;
            }
            if (comboContraAccount.Items.Count > 0)
            {
                comboContraAccount.SelectedIndex = 0;
            }
            if (comboDivision.Items.Count > 0)
            {
                comboDivision.SelectedIndex = 0;
            }
            if (comboVoucherType.Items.Count > 0)
            {
                comboVoucherType.SelectedIndex = 0;
            }
            if (comboAgent.Items.Count > 0)
            {
                comboAgent.SelectedIndex = 0;
            }
            if (comboCostCenter.Items.Count > 0)
            {
                comboCostCenter.SelectedIndex = 0;
            }
            if (comboReason.Items.Count > 0)
            {
                comboReason.SelectedIndex = 0;
            }
            if (comboTransporter.Items.Count > 0)
            {
                comboTransporter.SelectedIndex = 0;
            }
            if (comboFinancer.Items.Count > 0)
            {
                comboFinancer.SelectedIndex = 0;
            }
            if (comboExecutive.Items.Count > 0)
            {
                comboExecutive.SelectedIndex = 0;
            }

            // Convert.ToBoolean turns the setting into the inclusive flag, so a null setting gives
            // false, and if the setting is numeric, any non-zero value gives true.
            chbxInclusive.IsChecked = Convert.ToBoolean(Configurations.Settings.TaxOnMRPRate);
            // Hypothecation, INT and import always start unchecked, whatever the configuration
            // says.
            chbxHypothecation.IsChecked = false;
            chbxINT.IsChecked = false;
            chbxImport.IsChecked = false;

            isCopyGSTIN = true;
            labelMessageFlag = 0;

            // All four date pickers take Configurations.CurrentDate, not the machine clock, so a
            // cleared form shows the configured working date.
            dpDate.SelectedDate = Configurations.CurrentDate;
            dpDueDate.SelectedDate = Configurations.CurrentDate;
            dpRefBillDate.SelectedDate = Configurations.CurrentDate;
            dpLRDate.SelectedDate = Configurations.CurrentDate;

            // Both the stored content and the visibility are reset, so no old balance stays behind
            // a collapsed label.
            lblBalance.OriginalContent = "";
            lblBalance.Visibility = Visibility.Collapsed;
            lblEmpty.Visibility = Visibility.Collapsed;
            transSupply = null;
            // Each cancel delegate is invoked only when one is assigned; invoking a null delegate
            // would throw a NullReferenceException.
            if (DataGridObject.tsLoader.cancelTransQty != null)
            {
                DataGridObject.tsLoader.cancelTransQty();
            }
            if (DataGridObject.ftsLoader.cancelFtrTransQty != null)
            {
                DataGridObject.ftsLoader.cancelFtrTransQty();
            }

        }

        /// <summary>
        /// After New, the five bill-level amount boxes (charges, deductions, bill discount rate,
        /// bill discount and round-off) are emptied and disabled, so they cannot be typed into.
        /// </summary>
        public void AfterNewButtonClicked()
        {
            txtCharges.Text = "";
            txtCharges.IsEnabled = false;

            txtDeductions.Text = "";
            txtDeductions.IsEnabled = false;

            txtBillDiscRate.Text = "";
            txtBillDiscRate.IsEnabled = false;

            txtBillDisc.Text = "";
            txtBillDisc.IsEnabled = false;

            txtRoundoff.Text = "";
            txtRoundoff.IsEnabled = false;
        }

        public void AfterEditButtonClicked()
        {
            // Editing puts the cursor on the document date first.
            dpDate.Focus();
        }

        public void AfterDeleteButtonClicked()
        {

        }

        public void AfterCancelButtonClicked()
        {

        }

        /// <summary>
        /// Always returns true, so this hook never stops a save.
        /// </summary>
        public bool BeforeSaveButtonClicked()
        {
            return true;
        }

        public void AfterSaveButtonClicked(string savedTransNo)
        {

        }

        /// <summary>
        /// The cost center combo is enabled only when it has at least one item and is disabled when
        /// its list is empty.
        /// </summary>
        public void ToggleControls()
        {
            if (comboCostCenter.Items.Count > 0)
            {
                comboCostCenter.IsEnabled = true;
            }
            else
            {
                comboCostCenter.IsEnabled = false;
            }
        }

        public void ControlActions()
        {

        }

        /// <summary>
        /// CalculateAmounts passes straight to CalculateTotalAmounts, so any amount recalculation
        /// requested through the ITransaction interface runs that method.
        /// </summary>
        public void CalculateAmounts()
        {
            CalculateTotalAmounts();
        }

        public void OnDataGridSetTheRow(int rowIndex)
        {

        }

        public void ControlChanges()
        {

        }

        public void DataGridAfterLoad()
        {

        }

        #endregion

        #region Controls Event

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnPay_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {

        }



        private void chbxINT_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void chbxINT_Unchecked(object sender, RoutedEventArgs e)
        {

        }




        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        private void chbxHypothecation_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void chbxHypothecation_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        private void comboFinancer_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnPendingDeliveries_Click(object sender, RoutedEventArgs e)
        {

        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion
    }
}
