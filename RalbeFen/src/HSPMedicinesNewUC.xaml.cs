/*
 * Drives a pharmacy sales voucher screen: it binds the stored voucher into header, footer and grid
 * controls and then handles keys, new rows, payments and combo searches. The constructor creates a
 * report object and a sales-return control and points both back at this control. After that it
 * loads settings and makes the same guarded binding pass over dtMaster row 0. The body grid starts
 * closed to inserts, and only NewRecord opens it to add a keyed row and start editing. Key
 * handling adds an Insert action and a Ctrl+X history view. The against-invoice checkbox and the
 * AgainstInvoice flag are kept as inverses.
 */
using DevExpress.Xpf.Editors.Settings;
using PrivoLia;
using GarlaRex.ControlFactory;
using FensaLia;
using TalleTor;
using TalleTor.Rules;
using FenlaTra;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesNewUC.xaml
    /// </summary>
    public partial class HSPMedicinesNewUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        #region Construction and Destruction

        /// <summary>
        /// NewRecord reads tcc.dgtcGMD, so InitializeControlVariable must have run before a new row
        /// is added.
        /// </summary>
        TransactionControlCollection tcc = null;
        Int32 EditSelectedIndex;
        public HSPMedicinesNewUC()
        {
            InitializeComponent();
            // The returns control's own constructor runs its binding pass before ParentTransaction
            // is assigned just below, so that pass cannot reach this control.
            ObjMedicinesNewReport = new HSPMedicinesNewReport();
            ObjMedicinesNewReturnsUC = new HSPMedicinesNewReturnsUC();
            ObjMedicinesNewReport.ParentTransaction = this;
            ObjMedicinesNewReturnsUC.ParentTransaction = this;
            // The bill number and bill date labels start collapsed.
            lblBillNo.Visibility = Visibility.Collapsed;
            lblBillDate.Visibility = Visibility.Collapsed;
            ControlVariables();
            DesignLabels();
            DataGridSettings();
            FooterDataGridSettings();
            // Runs with Percentage still 0.00 and PreventRunSummaryUpdate still unset, because
            // both are assigned after it.
            FetchInitialData();          
            this.Loaded += MedicinesNewUC_Loaded;
            Percentage = FormSettings.GetFormDiscPercent;
            PreventRunSummaryUpdate = true;
            wpCustomGridTotals.ApplyHighlightFlip = false;
            EditSelectedIndex = 0;
            // The quantity box defaults to 1 for the next product added.
            txtQty.Text = Convert.ToString(1);
            // TransactionTableType is assigned after the binding pass, so it is still empty while
            // that pass runs.
            TransactionTableType = DBTables.TrnMain.SalesTransTable.DatabaseTableName;
            HS.OTFrmKeyPress ERO = new HS.OTFrmKeyPress();
        }

        #endregion 

        #region ITransaction Members
      
		   /// <summary>
		   /// Cancelling through ITransaction only clears InclusiveRecord.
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
        /// Builds the control-focus collection, stores it in tcc for later use by NewRecord, and
        /// copies out its PrincipleControl.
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
        double _Percentage = 0.00;

        /// <summary>
        /// Plain pass-through over _Percentage with no range check; the constructor sets it from
        /// the form's discount setting.
        /// </summary>
        public double Percentage
        {
            get { return _Percentage; }
            set { _Percentage = value; }
        }

        string TransactionTableType = string.Empty;
        /// <summary>
        /// Left at its default false until the constructor sets it to true after binding.
        /// </summary>
        public bool PreventRunSummaryUpdate;
        /// <summary>
        /// The Checked and Unchecked handlers keep this as the inverse of cbAgainstInvNo.
        /// </summary>
        public bool AgainstInvoice = false;
        /// <summary>
        /// Created in the constructor; both this object and ObjMedicinesNewReturnsUC get this
        /// control as their ParentTransaction.
        /// </summary>
        public HSPMedicinesNewReport ObjMedicinesNewReport;
        public HSPMedicinesNewReturnsUC ObjMedicinesNewReturnsUC;
        public bool InclusiveRecord = false;
        string ReceiptAccountId = string.Empty, ReceiptAccountName = string.Empty, BillNo = string.Empty;
        public bool clearBarCodeTextHasFocus = false;

        public string FormName { get; set; }
        /// <summary>
        /// Loads form-level state with the pharma sales caption and view name. This includes the
        /// dates, screen-size settings and the four product access levels filtered by MasterLevel,
        /// plus the product and user tables.
        /// </summary>
        private void ControlVariables()
        {
            Title = ObjGlobal.ReturnCaption(VariableHelper.PharmaSales);
            longDate = Convert.ToDateTime(FormResultsDate.logDate);
            shortDate = Convert.ToDateTime(FormResultsDate.shortDate);
            strScreenSizeSettings = FormResultsData.strScreenSizeSettings;
            ControlFactory.SetScreenSizeSettings = strScreenSizeSettings;
            ScreenSizeSettings.SetScreenSize(strScreenSizeSettings.ToString());
            formViewName = Convert.ToString(VariableHelper.PharmaSales);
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
        /// Here the header is bound before BindScreenControls. As a result, the tax, price-list,
        /// agent and other combos get their SelectedValue before their ItemsSource is set. The
        /// whole pass needs at least one master row.
        /// </summary>
        private void BindAll()
        {
            if (dtMaster != null && dtMaster.Rows.Count > 0)
            {
                BindHeaderData();
                BindHeaderCombos();
                BindScreenControls();
                BindFooterData();
                SpilitTable();
                FetchGrid();
                BindFooterDataGrid();
                BindGrid();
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
        /// Copies row 0 of dtMaster into the header. DBNull columns are skipped, dates become
        /// yyyy/MM/dd text, and amounts get two decimals, so a party balance of 250.5 shows as
        /// "250.50".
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

            // Location and bin are bound only when the per-company, per-year locations table
            // exists. The bin fill reads the location just selected, so the two assignments must
            // stay in this order.
            if (ObjQlikview.ListofTablesInDatabase.Contains(DBTables.LqdStr.strLQD1_Locations + FormResultsData.strCompanyId + FormResultsData.strFinYearId))
            {
                if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.LocationId])
                    comboLocation.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.LocationId].ToString();
                if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.BinId])
                    ObjQlikview.FillStorageCombo(comboStorageBin, comboLocation.SelectedValue.ToString(), dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.BinId].ToString());
            }

            // The box is set to the inverse of InvoiceNumberAuto. AgainstInvoice follows only when
            // this assignment actually changes IsChecked and so raises Checked or Unchecked; if
            // the value is unchanged, the flag keeps its previous value.
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.InvoiceNumberAuto])
                cbAgainstInvNo.IsChecked = ControlFactory.ReturnBool(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.InvoiceNumberAuto].ToString()) == true ? false : true;
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.InvoiceNumber])
                txtInvNo.Text = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.InvoiceNumber].ToString();
            // When PartyBillDate is present, it overwrites this invoice date on the next statement.
            if (DBNull.Value != dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.InvoiceDate])
                txtInvDate.Text = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.InvoiceDate]));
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
            // GroupName and Description have no DBNull check; a null value becomes an empty string
            // and clears the box.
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
            // The barcode-policy column value depends only on the ContextItemLevelMaster flags,
            // not on the policy chosen in comboBarcodePolicy above.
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
            // These text fields are written unconditionally, so a null column clears the control.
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
        /// Runs the secondary lookup for the alias combo first and the party combo second, both
        /// with the customer type and sharing txtGroup.
        /// </summary>
        private void BindHeaderCombos()
        {
            ObjQlikview.RunSecondaryInformations(VariableHelper.PartyAliasLedger, comboPartyAlias, VariableHelper.CustomerType, txtGroup);

            ObjQlikview.RunSecondaryInformations(VariableHelper.Party, comboParty, VariableHelper.CustomerType, txtGroup);
           
        }
        #endregion
        #region Footer
        /// <summary>
        /// Fills the narrations, charges, deductions, round-off and totals from row 0. The
        /// round-off, bill value, adjusted and balance columns must be non-null, because
        /// Convert.ToDecimal throws on DBNull.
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
            // The round-off combo is filled before its SelectedValue is assigned, so the stored
            // ledger id has items to match.
            ObjQlikview.FillRoundoffCombo(comboRoundoffType);
            comboRoundoffType.SelectedValue = dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.RoundoffLedgerId].ToString();
            txtRoundoff.Text = string.Format("{0:0.00}", Convert.ToDecimal(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.RoundoffAmount]));
            txtBillValue.Text = string.Format("{0:0.00}", Convert.ToDecimal(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.NetValueAmount]));
            txtAdjusted.Text = string.Format("{0:0.00}", Convert.ToDecimal(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.AdjustedAmount]));
            // Row 0 was already read above, so this branch runs every time the method is reached.
            if (dtMaster.Rows.Count > 0)
            {
                txtPayments.Text = string.Empty;
                // Clearing ItemsSource first makes the payments grid rebuild from dtPayment's
                // view.
                dgPayments.ItemsSource = null;
                dgPayments.ItemsSource = dtPayment.DefaultView;
            }
            txtBalance.Text = string.Format("{0:0.00}", Convert.ToDecimal(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.BalanceAmount]));

        }
        #endregion
        #region Split Table
        /// <summary>
        /// Copy gives the bill-adjustment and trail tables their own schema and rows taken from
        /// dtMaster now. Clone gives dtSerialNo only the transactions schema, with no rows.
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
        /// Constrains dtTransactions to dtMaster on AutoKeyInvoice, then rebinds the footer and
        /// body grids.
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
        /// Sets each lookup combo's source to its table's default view; comboLocation is set only
        /// when the per-year locations table is listed.
        /// </summary>
        private void BindScreenControls()
        {
            if(ObjQlikview.ListofTablesInDatabase.Contains(DBTables.LqdStr.strLQD1_Locations + FormResultsData.strCompanyId + FormResultsData.strFinYearId))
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
        /// Binds the body only when dtTransactions has rows, then binds the footer, which requires
        /// dgBody to have items.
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
        /// The footer's summary table and item source are both dtTransactions, so its totals track
        /// the same rows as the body.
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
        #region CalculationForGeneration
        /// <summary>
        /// Runs only when there are transaction rows, the payments grid has a source, and dtPayment
        /// has rows. It then commits pending payment edits and rebinds the payments grid.
        /// </summary>
        private void PaymentCalcForGen()
        {
            if (dtTransactions.Rows.Count > 0)
            {
                if (dgPayments.ItemsSource != null)
                {
                    if (dtPayment.Rows.Count > 0)
                    {
                        // An empty txtPayments counts as 0. Any other text must parse as a
                        // decimal, or Convert.ToDecimal throws.
                        decimal bal = string.IsNullOrEmpty(txtPayments.Text) ? 0m : Convert.ToDecimal(txtPayments.Text);
                        decimal net = 0m;
                        if (dtTransactions.Rows.Count > 0)
                        {
                            // Sums the column named by the table name followed by "NetAmt" over
                            // all rows, because the filter "True" matches every row. If every
                            // value is null, Compute returns DBNull, whose empty text
                            // Convert.ToDecimal cannot parse.
                            net = Convert.ToDecimal(dtTransactions.Compute("Sum(" + DBTables.TrnMain.SalesTransTable.DatabaseTableName + "NetAmt)", "True").ToString());
                        }
                        decimal fin = net - bal;
                        // AcceptChanges commits the pending edits, so every payment row ends up in
                        // the Unchanged state.
                        dtPayment.AcceptChanges();
                        dgPayments.ItemsSource = dtPayment.DefaultView;
                        dtPayment.AcceptChanges();
                        dgPayments.ItemsSource = dtPayment.DefaultView;
                    }
                }
            }
        }
        #endregion
        #region CTRLU Event
        /// <summary>
        /// Insert runs the grid's invoice-information action. Ctrl+X opens modification history
        /// when the grid is editable and the user's edit access equals the view mode value.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if(e.Key==Key.Insert)
            {
            dgBody.ExecuteActionInvInformation();
            }
            else if (e.Key == Key.X && e.KeyboardDevice.Modifiers == ModifierKeys.Control && dgBody.IsReadOnly == false)
            {
                // Modifiers must equal Control exactly, so Ctrl+Shift+X does not match.
                if (ObjGlobal.SysAccessTransactionEdit == VariableHelper.UserAccessModeView)
                {
                    // With a row selected, history is taken from the grid's ColumnAutoKeyId; the
                    // IsLHR flag switches to the history viewer built from the master,
                    // bill-adjustment and transaction tables.
                    if (dgBody.SelectedItem != null)
                    {
                        if (!Convert.ToBoolean(ObjGlobal.IsLHR))
                            ObjAccess.ModifiedHistory(dgBody.ColumnAutoKeyId, DBTables.TrnMain.SalesTransTable.DatabaseTableName, false, formViewName);
                        else
                            ObjAccess.CreateHistoryViewer(dtMaster, dtTransBillAdjustment, dtTransactions, VariableHelper.OP);
                    }
                    else
                    {
                        // Without braces, the else pairs with the inner IsLHR check, so a null
                        // dtMaster does nothing in either mode. Otherwise the history key is row
                        // 0's AutoKeyInvoice converted to Int32.
                        if (dtMaster != null)
                            if (!Convert.ToBoolean(ObjGlobal.IsLHR))
                                ObjAccess.ModifiedHistory(Convert.ToInt32(dtMaster.Rows[0][DBTables.TrnMain.SalesTransTable.AutoKeyInvoice]), DBTables.TrnMain.SalesTransTable.DatabaseTableName, false, formViewName);
                            else
                                ObjAccess.CreateHistoryViewer(dtMaster, dtTransBillAdjustment, dtTransactions, VariableHelper.OP);
                    }
                }
            }
        }
        #endregion
        #region Setting The Data Grid
        /// <summary>
        /// Applies the amend-colour and user-lock column settings, then resets the layout. It ends
        /// by binding ItemsSource to the DataContext, which replaces any source BindGrid set. The
        /// contra and cash key-up handlers also call it, so they reapply all of this.
        /// </summary>
        private void DataGridSettings()
        {
            dgBody.ColumnAmendColorSettings();
            dgBody.ColumnUserLockSetting();
            // Inserts stay closed here; NewRecord reopens them, and any later call to this method
            // closes them again.
            dgBody.CanInsertNewRow = false;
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
        #region New Record For Grid
        /// <summary>
        /// Adds a blank transaction row and puts the grid into edit mode on it, with the current
        /// cell at tcc's dgtcGMD column, so tcc must already be set.
        /// </summary>
        private void NewRecord()
        {
            dgBody.CanInsertNewRow = true;
            dtTransactions.Rows.Add(dtTransactions.NewRow());
             // The new row is always last, so its index is the row count minus one; with three
             // rows already present, the index is 3.
             EditSelectedIndex = dtTransactions.Rows.Count - 1;
            DataRow drTrans = dtTransactions.Rows[EditSelectedIndex];
            // A row with a null AutoKey gets its position plus one as its key (index 3 gives key
            // 4). AcceptChanges then marks the row Unchanged instead of Added. If the schema
            // supplies an AutoKey, the row keeps the Added state.
            if (DBNull.Value == drTrans[DBTables.TrnMain.SalesTransTable.AutoKey])
            {
                drTrans[DBTables.TrnMain.SalesTransTable.AutoKey] = EditSelectedIndex + 1;
                dtTransactions.AcceptChanges();
                drTrans.AcceptChanges();
            }
            // Selecting the last row lines the grid selection up with EditSelectedIndex before the
            // edit command runs.
            dgBody.SelectedIndex = dtTransactions.Rows.Count - 1;            
            dgBody.CurrentCell = new ToolTipInfo(dgBody.SelectedIndex, tcc.dgtcGMD);
            dgBody.AllCommandExecute(DataGrid.BeginEditCommand);
        }
        #endregion

        #region Controls Event

        #region Common Controls Events
        /// <summary>
        /// The click passes the WS mode with null KeyEventArgs, so AddProductToGrid receives no key
        /// data when called from this button.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            KeyEventArgs args = null;
            AddProductToGrid(VariableHelper.WS, args);
        }
        /// <summary>
        /// Ticking the import box shows the import tab and clearing it hides the tab again.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            ShowImportTab();
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            HideImportTab();
        }
        /// <summary>
        /// Typed quantity characters are checked by QtyValidationSO before they reach the box.
        /// </summary>
        private void txtQty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            QtyValidationSO(sender, e);
        }
        /// <summary>
        /// Both handlers use the same formula, so AgainstInvoice is false when the box is checked
        /// and true when it is cleared, whichever event fires.
        /// </summary>
        private void cbAgainstInvNo_Checked(object sender, RoutedEventArgs e)
        {
            AgainstInvoice = !ControlFactory.ReturnBool(cbAgainstInvNo.IsChecked);
        }
        private void cbAgainstInvNo_Unchecked(object sender, RoutedEventArgs e)
        {
            AgainstInvoice = !ControlFactory.ReturnBool(cbAgainstInvNo.IsChecked);
        }
        #endregion

        #region Footer Grid Events

        #endregion

        #region Navigation Events

        #endregion

        #region Combo Box Events
        /// <summary>
        /// Progressive search over dtBranch, matching typed text against the Branch column and
        /// keeping Id as the value.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ObjQlikview.ProgressiveSearch(e, comboBranch, dtBranch, DBTables.LgnMst.BranchTable.Branch, DBTables.LgnMst.BranchTable.Id);
        }

        /// <summary>
        /// Besides searching ledgers by name, this sets IsAccountTextSelected from the party
        /// combo's text-search state, and that flag gates the contra and cash account key-up
        /// handlers.
        /// </summary>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ObjQlikview.ProgressiveSearch(e, comboParty, dtParty, DBTables.LedMas.LedgerTable.LedgerName, DBTables.LedMas.LedgerTable.Id);
            IsAccountTextSelected = comboParty.IsTextSearch;
        }
        /// <summary>
        /// Party details are filled only when the combo did not cancel its change.
        /// </summary>
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (!comboParty.CancelChange)
            {
                FillPartyDetail();
            }
        }
        
        /// <summary>
        /// The contra account and party-alias combos both search dtLedger by LedgerName and keep Id
        /// as the value.
        /// </summary>
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ObjQlikview.ProgressiveSearch(e, comboContraAccount, dtLedger, DBTables.LedMas.LedgerTable.LedgerName, DBTables.LedMas.LedgerTable.Id);
        }

        /// <summary>
        /// Runs only when the combo did not cancel its change and IsAccountTextSelected is set; the
        /// grid layout is reset before AccountWiseTrail runs.
        /// </summary>
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (!comboContraAccount.CancelChange && IsAccountTextSelected)
            {
                DataGridSettings();
                AccountWiseTrail(comboContraAccount, txtContraAccountBalance, lblContraAccountBalance);
            }
        }

        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ObjQlikview.ProgressiveSearch(e, comboCashAccount, dtCash, DBTables.LedMas.LedgerTable.LedgerName, DBTables.LedMas.LedgerTable.Id);
        }

        /// <summary>
        /// Uses the same gating as the contra handler, but for the cash account combo.
        /// </summary>
        private void comboCashAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (!comboCashAccount.CancelChange && IsAccountTextSelected)
            {
                DataGridSettings();
                AccountWiseTrail(comboCashAccount, txtContraAccountBalance, lblContraAccountBalance);
            }
        }
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ObjQlikview.ProgressiveSearch(e, comboPartyAlias, dtLedger, DBTables.LedMas.LedgerTable.LedgerName, DBTables.LedMas.LedgerTable.Id);
        }
        #endregion

        #region Control Barcode

        /// <summary>
        /// The product search matches typed text against the column named by ProductDescription in
        /// wdtProduct and keeps the product Id as the value.
        /// </summary>
        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ObjQlikview.ProgressiveSearch(e, comboWSProduct, wdtProduct, ProductDescription, DBTables.INVMessage.ProductTable.Id);
        }
        #endregion
        #endregion
    }
}
