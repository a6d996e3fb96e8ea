/*
 * Fills a sales-return voucher screen from the master and transaction DataTables, then handles a
 * few combo, discount and worker events. The constructor loads form settings and master-data
 * tables, sets up the body and footer grids, and makes one binding pass. That pass runs only when
 * dtMaster holds at least one row, because every binding step reads dtMaster.Rows[0]. It binds, in
 * order, the combo sources, the header and footer fields, the snapshot copies of the tables, the
 * constraint between transactions and master, and then the grids. The discount button and the
 * background worker both disable controls while they work, and the worker's completion handler
 * turns them back on.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using FensaLia;
using TalleTor;
using TalleTor.Rules;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesNewReturnsUC.xaml
    /// </summary>
    public partial class HSPMedicinesNewReturnsUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        #region Construction and Destruction

        /// <summary>
        /// Holds the collection returned by InitializeControlFocus; it stays null until
        /// InitializeControlVariable runs, so any use of its members has to come after that call.
        /// </summary>
        TransactionControlCollection tcc = null;
        /// <summary>
        /// Index of the grid row being edited; the constructor sets it to 0 after the binding pass.
        /// </summary>
        Int32 EditSelectedIndex;
        public HSPMedicinesNewReturnsUC()
        {
            // InitializeComponent has to run first so that the named controls used by every later
            // step exist.
            InitializeComponent();
            // ControlVariables runs before any binding so that the caption, dates, screen-size
            // settings and access-level tables are ready when the screen is filled.
            ControlVariables();
            DesignLabels();
            // The grids are set up before FetchInitialData. BindGrid's later ItemsSource
            // assignment then replaces the DataContext binding made in DataGridSettings, rather
            // than the other way round.
            DataGridSettings();
            FooterDataGridSettings();
            // When dtMaster is null or empty, this pass does nothing and the controls keep their
            // markup defaults.
            FetchInitialData();
            // Loaded is hooked after the binding pass, so its handler sees data that is already
            // bound.
            this.Loaded += MedicinesNewReturnsUC_Loaded;
            // Percentage and PreventRunSummaryUpdate are set only after binding. During
            // FetchInitialData, Percentage is still 0.00 and PreventRunSummaryUpdate is still
            // false.
            Percentage = FormSettings.GetFormDiscPercent;
            PreventRunSummaryUpdate = true;
            EditSelectedIndex = 0;
            HS.OTFrmKeyPress ERO = new HS.OTFrmKeyPress();
        }

        #endregion

        #region ITransaction Members
        /// <summary>
        /// Cancelling through ITransaction only clears InclusiveRecord; no other field or control
        /// is reset here.
        /// </summary>
        public void CanclePressed()
        {
            InclusiveRecord = false;
        }
        #endregion

        #region Control Variables
        public bool ByPassReport = false;
        List<string> AddlText = new List<string>();
        List<string> ABCPolicySO = new List<string>();
        List<string> ARestrictSO = new List<string>();
        List<string> BRestrictSO = new List<string>();
        List<string> CRestrictSO = new List<string>();
        /// <summary>
        /// Builds the control-focus collection, stores it in tcc and copies its PrincipleControl
        /// out. The caller gets the same instance that the field now holds.
        /// </summary>
        private TransactionControlCollection InitializeControlVariable()
        {
            #region Transactions Initialisation

            tcc = InitializeControlFocus();
            PrincipleControl = tcc.PrincipleControl;
            return tcc;
            #endregion
        }

        #region Properties
        /// <summary>
        /// Backing field for Percentage; it starts at 0.00 until the constructor assigns the form's
        /// discount setting.
        /// </summary>
        double _Percentage = 0.00;

        /// <summary>
        /// Plain pass-through property with no range check, so any double, including a negative
        /// one, is stored as given.
        /// </summary>
        public double Percentage
        {
            get { return _Percentage; }
            set { _Percentage = value; }
        }

        /// <summary>
        /// Control Variable Initialisation
        /// </summary>
        /// 
        string TransactionTableType = string.Empty;
        /// <summary>
        /// Starts false and is switched to true by the constructor once the initial binding pass
        /// has finished.
        /// </summary>
        public bool PreventRunSummaryUpdate = false;
        /// <summary>
        /// Mirrors the inverse of cbAgainstInvNo; its checked and unchecked handlers and the
        /// voucher load update it.
        /// </summary>
        public bool AgainstInvoice = false;
        /// <summary>
        /// Back-reference to the owning sales control. HSPMedicinesNewUC's constructor assigns it
        /// right after creating this control, so it is still null while this constructor and its
        /// binding pass run.
        /// </summary>
        public HSPMedicinesNewUC ParentTransaction;
        /// <summary>
        /// Cleared by CanclePressed when the transaction is cancelled.
        /// </summary>
        public bool InclusiveRecord = false;
        string ReceiptAccountId = string.Empty, ReceiptAccountName = string.Empty, BillNo = string.Empty;
        public bool clearBarCodeTextHasFocus = false;

        public string FormName { get; set; }
        /// <summary>
        /// Loads form-level state from global settings. This includes the sales-return caption and
        /// view name, the long and short dates, and the screen-size setting, which goes to both
        /// ControlFactory and ScreenSizeSettings. It also sets the product and user tables from
        /// AllMasterData.
        /// </summary>
        private void ControlVariables()
        {
            Title = ObjGlobal.ReturnCaption(VariableHelper.PharmaSalesReturn);
            longDate = Convert.ToDateTime(FormResultsDate.logDate);
            shortDate = Convert.ToDateTime(FormResultsDate.shortDate);
            strScreenSizeSettings = FormResultsData.strScreenSizeSettings;
            ControlFactory.SetScreenSizeSettings = strScreenSizeSettings;
            ScreenSizeSettings.SetScreenSize(strScreenSizeSettings.ToString());
            formViewName = Convert.ToString(VariableHelper.PharmaSalesReturn);
            // Each level table keeps only the module-access rows whose MasterLevel column matches
            // its level, taken in order as product group, category, sub-category and type.
            dtLevel1 = DataAccess.MasterFilterTable(AllMasterData.dtModuleAccessLevel1, "MasterLevel", VariableHelper.ProductGroup);
            dtLevel2 = DataAccess.MasterFilterTable(AllMasterData.dtModuleAccessLevel2, "MasterLevel", VariableHelper.ProductCategory);
            dtLevel3 = DataAccess.MasterFilterTable(AllMasterData.dtModuleAccessLevel3, "MasterLevel", VariableHelper.ProductSubCategory);
            dtLevel4 = DataAccess.MasterFilterTable(AllMasterData.dtModuleAccessLevel4, "MasterLevel", VariableHelper.ProductType);
            dtProduct = AllMasterData.dtProduct;

            dtUser = AllMasterData.dtUser;

        }

        #endregion

        #endregion

        #region Bind All
        /// <summary>
        /// Combo sources are bound first, so they are in place before BindHeaderData assigns their
        /// SelectedValue. The table snapshots are taken before the transaction grid is constrained
        /// and bound.
        /// </summary>
        private void BindAll()
        {
            if (dtMaster != null && dtMaster.Rows.Count > 0)
            {
                BindScreenControls();
                BindHeaderData();
                BindFooterData();
                // The copies are taken after the header and footer are filled, so they reflect
                // dtMaster as loaded and not any later edits.
                SpilitTable();
                FetchGrid();
                BindFooterDataGrid();
                BindGrid();
                BindHeaderCombos();
                FillMedicinesType();
                Barcode();
            }
        }
        #endregion

        #region BackGround Task Populator
        /// <summary>
        /// Loads the background data.
        /// </summary>
        private void FetchInitialData()
        {
            BindAll();
        }

        #endregion

        #region Binding The Result Set

        #region Header Data
        /// <summary>
        /// Copies row 0 of dtMaster into the header controls. Most columns are skipped when DBNull,
        /// which leaves the control's current value in place. Dates are written as yyyy/MM/dd text
        /// and amounts with two decimals, so an exchange rate of 74.5 shows as "74.50".
        /// </summary>
        private void BindHeaderData()
        {
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.VoucherDate])
                dpDate.Text = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.VoucherDate]));
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.BranchId])
                comboBranch.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.BranchId].ToString();

            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.CurrencyId])
                comboCurrency.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.CurrencyId].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.ExchangeRateType])
                comboExchangeRateType.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.ExchangeRateType].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.ExchangeRate])
                txtExchangeRate.Text = string.Format("{0:0.00}", Convert.ToDecimal(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.ExchangeRate]));

            // Location and storage bin are bound only when the locations table for the current
            // company and financial year is in the database's table list. That table name is the
            // prefix followed by the company id and the year id.
            if (ObjQlikview.ListofTablesInDatabase.Contains(DBTables.LqdStr.strLQD1_Locations + FormResultsData.strCompanyId + FormResultsData.strFinYearId))
            {
                if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.LocationId])
                    comboLocation.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.LocationId].ToString();
                // FillStorageCombo reads comboLocation.SelectedValue, so the location assignment
                // just above has to come first.
                if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.BinId])
                    ObjQlikview.FillStorageCombo(comboStorageBin, comboLocation.SelectedValue.ToString(), dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.BinId].ToString());
            }
            // The checkbox shows the inverse of InvoiceNumberAuto. AgainstInvoice is set from the
            // checkbox afterwards, so it ends up equal to the stored flag.
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.InvoiceNumberAuto])
            {
                cbAgainstInvNo.IsChecked = ControlFactory.ReturnBool(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.InvoiceNumberAuto].ToString()) == true ? false : true;
                AgainstInvoice = !ControlFactory.ReturnBool(cbAgainstInvNo.IsChecked);
            }
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.InvoiceNumber])
                txtInvNo.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.InvoiceNumber].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.InvoiceDate])
                txtInvDate.Text = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.InvoiceDate]));
            // When present, PartyBillDate replaces the invoice date just written to txtInvDate; it
            // also fills dpRefBillDate further down.
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyBillDate])
                txtInvDate.Text = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyBillDate]));

            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyAliasId])
                comboPartyAlias.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyAliasId].ToString();

            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyId])
                comboParty.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyId].ToString();

            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyInvoiceNo])
                txtInvRefBillNo.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyInvoiceNo].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyInvoiceDate])
                txtInvRefBillDate.Text = string.Format("{0:yyyy/MM/dd}", Convert.ToString(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyInvoiceDate]));
            // GroupName and Description are read without a DBNull check. Convert.ToString and
            // ToString turn DBNull into an empty string, so a missing value clears the box.
            txtGroup.Text = Convert.ToString(dtMaster.Rows[0][DBTables.LedMas.LedgerTable.GroupName]);

            txtDescription.Text = dtMaster.Rows[0][DBTables.LedMas.LedgerTable.Description].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.LedMas.LedgerTable.CreditLimit])
                txtCreditLimit.Text = dtMaster.Rows[0][DBTables.LedMas.LedgerTable.CreditLimit].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.LedMas.LedgerTable.CreditDays])
                txtCreditDays.Text = dtMaster.Rows[0][DBTables.LedMas.LedgerTable.CreditDays].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.LedMas.LedgerTable.LeadDays])
                txtLeadDays.Text = dtMaster.Rows[0][DBTables.LedMas.LedgerTable.LeadDays].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.LedMas.LedgerTable.CurrentBalance])
                txtPartyBalance.Text = string.Format("{0:0.00}", Convert.ToDecimal(dtMaster.Rows[0][DBTables.LedMas.LedgerTable.CurrentBalance]));

            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.DueDate])
                dpDueDate.Text = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.DueDate]));
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.ContraLedgerAccountId])
                comboContraAccount.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.ContraLedgerAccountId].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.CashLedgerAccountId])
                comboCashAccount.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.CashLedgerAccountId].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.TaxClassificationId])
                comboTaxClass.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.TaxClassificationId].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PriceListLevelId])
                comboPriceList.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PriceListLevelId].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.MstSales.LedgerParameterTable.BarcodePolicyId])
                comboBarcodePolicy.SelectedValue = dtMaster.Rows[0][DBTables.MstSales.LedgerParameterTable.BarcodePolicyId].ToString();
            // clBarcodePolicy depends only on the ContextItemLevelMaster policy flags, not on the
            // BarcodePolicyId just selected in comboBarcodePolicy.
            if (ContextItemLevelMaster.IsBarcodePolicyAll || ContextItemLevelMaster.IsBarcodePolicyOP)
            {
                clBarcodePolicy.Value = 1;
            }
            else
            {
                clBarcodePolicy.Value = 13;
            }
            if (DBNull.Value != dtMaster.Rows[0][DBTables.MstSales.LedgerParameterTable.DiscountStructureId])
                comboDiscStructure.SelectedValue = dtMaster.Rows[0][DBTables.MstSales.LedgerParameterTable.DiscountStructureId].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.AgentId])
                comboAgent.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.AgentId].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.TransporterId])
                comboTransporter.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.TransporterId].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.ExecutiveId])
                comboExecutive.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.ExecutiveId].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.CostCenterId])
                comboCostCentre.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.CostCenterId].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.DivisionId])
                comboDivision.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.DivisionId].ToString();
            // From here on, the text fields are written unconditionally, so a null column clears
            // the control instead of leaving it unchanged.
            txtCustomer.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyName].ToString();
            txtMobileNo.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.Mobile].ToString();
            txtCopyVNo.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.CopyVoucherNumber].ToString();
            txtRefBillNo.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyBillNo].ToString();
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyBillDate])
                dpRefBillDate.Text = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.PartyBillDate]));
            txtLRNo.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.LrNumber].ToString();
            if (dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.LrDate] != DBNull.Value)
                dpLRDate.Text = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.LrDate]));
            txtBroker.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.BrokerName].ToString();
            txtWaybill.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.Waybill].ToString();
            txtVehicle.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.VehicleName].ToString();
            txtDriver.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.DriverName].ToString();
            txtDiscRate.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.DiscRateFinal1].ToString();
            txtRemarks.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.Remarks].ToString();
        }

        /// <summary>
        /// Runs the secondary lookup for the party-alias combo and then for the party combo, both
        /// with the customer type and the same txtGroup box; the party call runs second.
        /// </summary>
        private void BindHeaderCombos()
        {
            ObjQlikview.RunSecondaryInformations(VariableHelper.PartyAliasLedger, comboPartyAlias, VariableHelper.CustomerType, txtGroup);

            ObjQlikview.RunSecondaryInformations(VariableHelper.Party, comboParty, VariableHelper.CustomerType, txtGroup);

        }
        #endregion

        #region Footer
        /// <summary>
        /// Fills the narrations, charges, deductions, round-off and totals from row 0. The amount
        /// columns go through Convert.ToDecimal without a DBNull check, which throws on DBNull, so
        /// they must hold values. For example, a balance of 120 shows as "120.00".
        /// </summary>
        private void BindFooterData()
        {
            txtNarration1.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.Narration1].ToString();
            txtNarration5.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.Narration5].ToString();
            txtChargesRemarks.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.ChargesRemarks].ToString();
            txtOtherChargesLedgerId.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.OtherChargesLedgerAccountId].ToString();
            txtCharges.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.OtherCharges].ToString();
            txtDeductionsLedgerId.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.OtherDeductionsLedgerAccountId].ToString();
            txtDeductions.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.OtherDeductions].ToString();
            // The round-off combo is filled before its SelectedValue is set from RoundoffLedgerId,
            // so the stored id has items to match.
            ObjQlikview.FillRoundoffCombo(comboRoundoffType);
            comboRoundoffType.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.RoundoffLedgerId].ToString();
            txtRoundoff.Text = string.Format("{0:0.00}", Convert.ToDecimal(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.RoundoffAmount]));
            txtBillValue.Text = string.Format("{0:0.00}", Convert.ToDecimal(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.NetValueAmount]));
            txtAdjusted.Text = string.Format("{0:0.00}", Convert.ToDecimal(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.AdjustedAmount]));
            // Row 0 has already been read above, so this branch runs every time the method is
            // reached.
            if (dtMaster.Rows.Count > 0)
            {
                txtPayments.Text = string.Empty;
                // Setting ItemsSource to null first makes the payments grid drop its old items and
                // rebuild from dtPayment's view.
                dgPayments.ItemsSource = null;
                dgPayments.ItemsSource = dtPayment.DefaultView;
            }
            txtBalance.Text = string.Format("{0:0.00}", Convert.ToDecimal(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.BalanceAmount]));
        }
        #endregion

        #region Split Table
        /// <summary>
        /// DataTable.Copy duplicates both schema and rows, so the bill-adjustment and trail tables
        /// become independent snapshots of dtMaster at this point. Clone copies only the schema, so
        /// dtSerialNo starts as an empty table shaped like dtTransactions.
        /// </summary>
        void SpilitTable()
        {
            if (dtMaster != null && dtMaster.Rows.Count > 0)
            {
                dtTransBillAdjustment = dtMaster.Copy();
                dtTransTrail = dtMaster.Copy();
                dtSerialNo = dtTransactions.Clone();
            }

        }
        #endregion
        #region Fetch Grids
        /// <summary>
        /// Ties dtTransactions to dtMaster through the AutoKeyInvoice column on both sides, then
        /// rebinds the footer and body grids over the constrained data.
        /// </summary>
        private void FetchGrid()
        {
            #region Transaction Table
            dcConstraints.ConstraintByMaster(dtTransactions, dtMaster, DBTables.TrnMain.SalesTransTable.AutoKeyInvoice, DBTables.TrnMain.SalesTransTable.AutoKeyInvoice);
            BindFooterDataGrid();
            BindGrid();
            #endregion
        }
        #endregion

        #region Bind Screen Controls
        /// <summary>
        /// Points each header combo at its lookup table's default view. comboLocation is bound only
        /// when the per-company, per-year locations table exists, which matches the check in
        /// BindHeaderData.
        /// </summary>
        private void BindScreenControls()
        {
            if (ObjQlikview.ListofTablesInDatabase.Contains(DBTables.LqdStr.strLQD1_Locations + FormResultsData.strCompanyId + FormResultsData.strFinYearId))
                comboLocation.ItemsSource = dtLocations.DefaultView;
            comboTaxClass.ItemsSource = dtTaxClassification.DefaultView;
            comboPriceList.ItemsSource = dtPriceListLevel.DefaultView;
            comboBarcodePolicy.ItemsSource = dtBarcodePolicy.DefaultView;
            comboDiscStructure.ItemsSource = dtDiscountStructure.DefaultView;
            comboAgent.ItemsSource = dtAgent.DefaultView;
            comboTransporter.ItemsSource = dtTransporter.DefaultView;
            comboExecutive.ItemsSource = dtExecutive.DefaultView;
            comboCostCentre.ItemsSource = dtCostCenter.DefaultView;
            comboDivision.ItemsSource = dtDivision.DefaultView;
        }
        #endregion
        #region Binding Grid
        /// <summary>
        /// With an empty dtTransactions, the grid keeps whatever source it had, such as the
        /// DataContext binding from DataGridSettings. After binding the body, it binds the footer,
        /// which only proceeds once dgBody has items.
        /// </summary>
        private void BindGrid()
        {
            if (dtTransactions.Rows.Count > 0)
            {
                dgBody.ItemsSource = dtTransactions.DefaultView;
                dgBody.UpdateDefaultStyle();
                BindFooterDataGrid();
            }
        }
        #endregion
        #region Footer
        /// <summary>
        /// The footer uses dtTransactions as both its summary table and its item source, so the
        /// totals and the rows come from the same data.
        /// </summary>
        private void BindFooterDataGrid()
        {
            if (dgBody.HasItem)
            {
                dgFooter.SummaryDataTable = dtTransactions;
                dgFooter.ItemsSource = dtTransactions.DefaultView;
                dgFooter.UpdateDefaultStyle();

            }
        }
        #endregion
        #endregion

        #region Setting The Data Grid
        /// <summary>
        /// Resets the body grid's layout and ends by binding ItemsSource to the DataContext with an
        /// empty Binding, which replaces any source set by BindGrid. The contra and cash account
        /// key-up handlers also call this method, so they reapply this layout and binding.
        /// </summary>
        private void DataGridSettings()
        {
            // On this screen the body grid accepts new rows from the start.
            dgBody.CanInsertNewRow = true;
            dgBody.AddMinRow = false;
            dgBody.ClearBinding();
            dgBody.AutoGenerateColumns = false;
            dgBody.VisibleNewRow = false;
            dgBody.MinRow = 1;
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.ColumnWidth = 50;
            dgBody.RowHeaderWidth = 10;
            dgBody.SetBinding(ItemsControl.ItemsSourceProperty, new Binding());
        }
        #endregion
        #region Setting The Footer Data Grid
        private void FooterDataGridSettings()
        {
            dgFooter.VisibleNewRow = false;
        }
        #endregion
        bool cbAgainstInvNoHasChecked = false;
        #region Controls Event
        #region Common Controls Events



        #endregion
        #region Footer Grid Events

        #endregion

        #region Navigation Events

        #endregion

        #region Combo Box Events



        /// <summary>
        /// Does nothing while the combo reports CancelChange or no account text is selected.
        /// Otherwise it resets the grid layout and then runs AccountWiseTrail for the contra
        /// account.
        /// </summary>
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (!comboContraAccount.CancelChange && IsAccountTextSelected)
            {
                DataGridSettings();
                AccountWiseTrail(comboContraAccount, txtContraAccountBalance, lblContraAccountBalance);
            }
        }

        /// <summary>
        /// Progressive search over dtCash that matches typed text against LedgerName and keeps Id
        /// as the value.
        /// </summary>
        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ObjQlikview.ProgressiveSearch(e, comboCashAccount, dtCash, DBTables.LedMas.LedgerTable.LedgerName, DBTables.LedMas.LedgerTable.Id);
        }

        /// <summary>
        /// Uses the same gating as the contra handler, so nothing happens while CancelChange is set
        /// or IsAccountTextSelected is false.
        /// </summary>
        private void comboCashAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (!comboCashAccount.CancelChange && IsAccountTextSelected)
            {
                DataGridSettings();
                AccountWiseTrail(comboCashAccount, txtContraAccountBalance, lblContraAccountBalance);
            }
        }

        #endregion

        #region Control Barcode

        #endregion
        /// <summary>
        /// Replaced by a new instance on every BindDataCommission call, with fresh handlers
        /// attached to it.
        /// </summary>
        BackgroundWorker DiscWorker;
        /// <summary>
        /// Calls with a null sender are ignored. The value-change logic runs on txtDiscRate first;
        /// discounts are fetched only when the body grid has a selected row. The rate is parsed as
        /// a decimal and passed back as text, so "5" goes through as "5".
        /// </summary>
        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                AfterValueChange(txtDiscRate, null);
                if (dgBody.IsSelectedIndex)
                {
                    FetchDiscountData(ControlFactory.ReturnDecimal(txtDiscRate.Text).ToString(), false);
                }
            }
        }

        /// <summary>
        /// Disables the header panel and the discount, copy-fill and invoice-fill buttons, then
        /// starts the worker. They stay disabled until its completion handler runs.
        /// </summary>
        private void BindDataCommission()
        {
            ErrorHandler.EnableControls(false, wpHeader, btnDiscUpdate, btnCopyFill, btnInvFill);

            DiscWorker = new BackgroundWorker();
            DiscWorker.DoWork += DiscWorker_DoWork;
            DiscWorker.RunWorkerCompleted += DiscWorker_RunWorkerCompleted;
            DiscWorker.RunWorkerAsync();
        }
        void DiscWorker_DoWork(object sender, DoWorkEventArgs e)
        {

        }

        /// <summary>
        /// BackgroundWorker raises RunWorkerCompleted on the starting thread when that thread has a
        /// synchronization context, as the WPF UI thread does, so the controls can be re-enabled
        /// here directly.
        /// </summary>
        void DiscWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ErrorHandler.EnableControls(true, wpHeader, btnDiscUpdate, btnCopyFill, btnInvFill);
        }
    }
    #endregion
}
