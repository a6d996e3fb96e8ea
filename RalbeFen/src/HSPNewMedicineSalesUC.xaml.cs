/*
 * Partial WPF user control behind a medicine sales transaction screen. The menu-item constructor
 * stores the menu data, hosts a patient search control and then runs PrepareConstructorObjects.
 * That method creates the view model and helpers, binds the view model's header, body and footer
 * data to the panels and grids, fills the combo boxes, applies screen configuration and login
 * options, and wires event handlers; the rest of the screen loads later from the Loaded event. The
 * configuration constructor only hosts the patient search control and sets type ids on the labels.
 * The shared state is _viewModel, _fmData and the helper fields.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPNewMedicineSalesUC.xaml
    /// </summary>
    public partial class HSPNewMedicineSalesUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        #region // Variables

        int _transId = 0;
        private bool editMode = false;
        private bool isPartyAlias = false;
        private bool isParty = false;
        private string _voucherSeries = string.Empty;
        private string editedVoucherSeries = string.Empty;
        bool StopDisplayIndexChanging = false;
        int currentDisplayIndex = -1;
        private bool ordersDataFilled = false;
        private bool deliveriesDataFilled = false;
        string text = string.Empty;
        /// <summary>
        /// Stays false in the configuration constructor; PrepareConstructorObjects sets it to true
        /// once the view model and helpers exist.
        /// </summary>
        bool constructorOpen = false;
        bool sendSMS = false;
        bool sendEmail = false;
        private bool isCtrlKeyDown = false;
        private decimal editedFooterBalance = 0;
        bool IsShortCtrlKeyDown = false;
        bool IsAltKeyDown = false;
        bool IsDuplicateSMWindow = false;
        int ImportInvoiceCount = 0;
        public bool isReposting = false;

        /// <summary>
        /// Set to true by CheckForAuthorization when the authorization query returns at least one
        /// configuration value for this menu item and user.
        /// </summary>
        bool isAuthorize = false;
        /// <summary>
        /// Bill value read from the authorization result; it stays 0 when CheckForAuthorization
        /// finds no values.
        /// </summary>
        Decimal AuthBillValue = 0;
        private bool editTransactionFromReport = false;
        private bool atEditMode = false;
        #endregion

        #region // Constructor

        /// <summary>
        /// Opens the screen for a transaction menu item; _fmData must be assigned before
        /// PrepareConstructorObjects, which reads its MenuItemId and last voucher series and
        /// number.
        /// </summary>
        public HSPNewMedicineSalesUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            // The patient search control receives this control as its host and is placed in the
            // medicines receipt panel before any data is bound.
            patientsSearchWin = new HSPPatientsCommonWindowUC(this, 0, 1, 0);
            gbMedicinesReceiptCW.Children.Add(patientsSearchWin);
            PrepareConstructorObjects();
        }


        /// <summary>
        /// Creates the control for screen configuration only: _viewModel, the helpers and the event
        /// handlers are never created on this path, so only the label type ids are set.
        /// </summary>
        public HSPNewMedicineSalesUC(bool forConfiguration)
        {
            InitializeComponent();
            patientsSearchWin = new HSPPatientsCommonWindowUC();
            gbMedicinesReceiptCW.Children.Add(patientsSearchWin);
            SettingMstTypeIdsToCustomLabelsForConfiguration();

        }

        /// <summary>
        /// Builds all shared state for a working transaction screen; the order of steps matters
        /// because later steps read values written by earlier ones.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            // The view model is keyed by the menu item id, and every binding below points into its
            // header, body and footer data.
            _viewModel = new HSPMedicinesSalesViewModel(_fmData.MenuItemId);
            _mProductpanellist = new List<MedicineSalesMproductPanelBodyData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            rh = new ReportHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            abh = new AccountBarcodeHelper();
            msh = new MSGHelper();
            sh = new SequenceHelper();
            HSP = new HspHelper();
            checkWithDBConfigList = new List<System.Xml.Linq.XElement>();
            sbConfigList = new List<SplitableBarcodeConfigurationData>();
            constructorOpen = true;
            userRequiredBodyDict = new Dictionary<string, string>();
            // The header data object is shared by three panels (header, voucher display, serial
            // no), so a change made through one panel shows up in the other two.
            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpSummary.DataContext = _viewModel._footerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            // Combines the menu item's last voucher series and last voucher number into one
            // display value for the header.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            // Combo lists are filled before the SelectionChanged handlers below are attached, so
            // this first loading does not run those handlers.
            AssignComboBoxesItemsSource();
            comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);
            comboParty.SelectionChanged += new SelectionChangedEventHandler(comboParty_SelectionChanged);
            comboLocation.SelectionChanged += new SelectionChangedEventHandler(comboLocation_SelectionChanged);
            comboPriceList.SelectionChanged += new SelectionChangedEventHandler(comboPriceList_SelectionChanged);
            dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            // The company currency is written into the header after the currency list has been
            // assigned to its combo box.
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            // Screen configuration and the sequence-wise header and body settings run before
            // ApplyDefaultValues, so the snapshot it takes includes any header values these steps
            // set.
            ApplyingScreenConfiguration();
            EnableNarrationColumn();
            sh.SequenceWiseHeaderSettingProcess(_fmData, wpHeader);
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);
            ApplyDefaultValues();
            sbConfigList = abh.GetSplitableBarcodeConfigurationDataList();
            dgBody.PreviewKeyDown += new KeyEventHandler(dgBody_PreviewKeyDown);
            dgBody.ColumnReordering += new EventHandler<DataGridColumnReorderingEventArgs>(dgBody_ColumnReordering);
            dgBody.ColumnDisplayIndexChanged += new EventHandler<DataGridColumnEventArgs>(dgBody_ColumnDisplayIndexChanged);
            dgBody.PreviewTextInput += new TextCompositionEventHandler(dgBody_PreviewTextInput);
            // LoadingProcess is deferred to the Loaded event, so it runs only after construction
            // has finished and the control has loaded.
            this.Loaded += HSPNewMedicineSalesUC_Loaded;

            // With the inclusive-in-sales option on, new bills start with the header's Inclusive
            // flag set.
            if (LoginUserOptions.InclusiveInSales)
            {
                _viewModel._headerData.Inclusive = true;
            }

            // EnableOrDisableControls reads spSerialNo's visibility as left by the configuration
            // steps above, so it has to run after them.
            EnableOrDisableControls();
            comboCurrency.SelectionChanged += new SelectionChangedEventHandler(comboCurrency_SelectionChanged);
            dpDate.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(dpDate_SelectedDateChanged);
            ih = new ImportHelper();
            // The alias handler is attached only when master aliases are enabled, which matches
            // AssignComboBoxesItemsSource filling the alias list only in that case.
            if (LoginUserOptions.EnableMasterAlias)
            {
                comboPartyAlias.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(comboPartyAlias_SelectionChanged);
            }
            
            this.KeyDown += new KeyEventHandler(SalesInvoicesUC_KeyDown);
            this.KeyUp += new KeyEventHandler(SalesInvoicesUC_KeyUp);
            txtExchangeRate.LostFocus += new RoutedEventHandler(txtExchangeRate_LostFocus);
            if (LoginUserOptions.AdjustSalesOrderValue)
            {
                DoSalesOrderBillsAdjustmentProcess();
            }
            _viewModel._headerData.UserName = LoginUserSession._userName;
            DisableGSTName();
            // The authorization lookup runs last and needs both dch and _fmData, which are set
            // earlier in this method.
            CheckForAuthorization();
        }

        private void HSPNewMedicineSalesUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }

        private void dgBody_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }

        /// <summary>
        /// Records on the current body row which of two editable text columns the cursor is in:
        /// Narration4 sets HitNarr4 and clears HitFormula, and FormulaValue does the reverse. Any
        /// other column, any other column type, or a current item that is not a body row leaves
        /// both flags as they were.
        /// </summary>
        private void Iskey(object sender)
        {
            DataGridCellInfo cell = dgBody.CurrentCell;

            DataGridColumn g = dgBody.CurrentCell.Column;
            if (g != null)
            {
                if (g is EntryDataGridMultiTextColumn)
                {
                    EntryDataGridMultiTextColumn tc = g as EntryDataGridMultiTextColumn;
                    if (tc != null)
                    {
                        // The column is identified by its binding path rather than by its header,
                        // so renaming the header does not affect this check.
                        string b = (tc.Binding as Binding).Path.Path.ToString();
                        if (b == "Narration4" || b == "FormulaValue")
                        {
                            HSPMedicinesSalesBodyData bodyData = dgBody.CurrentItem as HSPMedicinesSalesBodyData;
                            if (bodyData != null)
                            {
                                if (b == "Narration4")
                                {
                                    bodyData.HitNarr4 = true;
                                    bodyData.HitFormula = false;
                                }
                                else if (b == "FormulaValue")
                                {
                                    bodyData.HitFormula = true;
                                    bodyData.HitNarr4 = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region // Default Settings
        /// <summary>
        /// Loads every header and grid combo box. Party, party alias, cash account and card account
        /// lists are filtered by the header's Branch at the time of this call. Other combos take
        /// lists the view model already holds.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.GroupWiseMasters);
            comboBranch.ItemsSource = _viewModel.BranchList;
            // The customers-only option narrows the party list to customer accounts plus cash,
            // bank and OD accounts; otherwise all party groups are used. The same rule is applied
            // to the alias list.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.MasterWise, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.MasterWise, _viewModel._headerData.Branch);
            if (LoginUserOptions.EnableMasterAlias)
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Alias, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Alias, _viewModel._headerData.Branch);
                comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            }
            _viewModel.CashAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.CashAccounts, MasterType.MasterWise, _viewModel._headerData.Branch);
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            _viewModel.CardAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.MasterWise, _viewModel._headerData.Branch);
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboExSalesAccount.ItemsSource = _viewModel.ContraAccountList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            _viewModel.DoctorsList = lh.GetCommonMstDataList(MstTypeId.Doctor);
            comboDoctor.ItemsSource = _viewModel.DoctorsList;
            _viewModel.RefDoctorsList = lh.GetCommonMstDataList(MstTypeId.RefDoctor);
            comboRefDoctor.ItemsSource = _viewModel.RefDoctorsList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboDivision.ItemsSource = _viewModel.DivisionList;
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            dgComboColor.ItemsSource = _viewModel.ColorList;
            dgComboSize.ItemsSource = _viewModel.SizeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            // With customer-wise stores enabled, the agent list is emptied before it is bound, so
            // the agent combo starts with no entries.
            if (LoginUserOptions.EnableCustomerWiseStores)
            {
                _viewModel.AgentList.Clear();
            }
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            // Under RMA, the product list is taken from the price list when price-list-wise
            // products are enabled, otherwise from products without serial numbers. When RMA is
            // off, the combo is bound to whatever list the view model already holds.
            if (LoginUserOptions.EnableRMA)
            {
                _viewModel.WSProductList = new List<CommonMstData>();
                if (LoginUserOptions.EnablePriceListWiseProducts)
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(false, _viewModel._headerData.PriceList);
                else
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            }
            comboWSProduct.ItemsSource = _viewModel.WSProductList;
            if (LoginUserOptions.EnableRMA)
            {
                _viewModel.WSMProductList = new List<CommonMstData>();
                if (LoginUserOptions.EnablePriceListWiseProducts)
                    _viewModel.WSMProductList = lh.GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(false, _viewModel._headerData.PriceList);
                else
                    _viewModel.WSMProductList = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.MasterWise);
            }
            comboWSMProduct.ItemsSource = _viewModel.WSMProductList;
            comboDiscStructure.ItemsSource = _viewModel.DiscStructureList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            // The cash bill combo is limited to the first 50 masters of the cash, bank and OD
            // account group.
            _viewModel.CashBillAccountsList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashBankODAccountsGroup, MasterType.MasterWise);
            comboCashBillAccount.ItemsSource = _viewModel.CashBillAccountsList;
        }

        /// <summary>
        /// Gives each custom combo box, including three grid column combos, the master type id it
        /// uses when it opens its master window.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.Party);
            comboContraAccount.TypeId = Convert.ToInt32(MstTypeId.Account);
            // This combo is given a literal type id rather than an MstTypeId member.
            comboCashBillAccount.TypeId = 6;
            comboStorageBin.TypeId = Convert.ToInt32(MstTypeId.StorageBins);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.Location);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboDivision.TypeId = Convert.ToInt32(MstTypeId.Division);
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            comboTransporter.TypeId = Convert.ToInt32(MstTypeId.Carriers);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            dgComboColor.TypeId = Convert.ToInt32(MstTypeId.Color);
            dgComboSize.TypeId = Convert.ToInt32(MstTypeId.Size);
            dgComboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DiscStructure);
            comboCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
            comboWSProduct.TypeId = Convert.ToInt32(MstTypeId.Product);
            comboWSMProduct.TypeId = Convert.ToInt32(MstTypeId.Product);
            comboCardAccount.TypeId = Convert.ToInt32(MstTypeId.CardAccounts);
            comboCashAccount.TypeId = Convert.ToInt32(MstTypeId.CashAccounts);
            comboExSalesAccount.TypeId = Convert.ToInt32(MstTypeId.Account);
            comboDoctor.TypeId = Convert.ToInt32(MstTypeId.Doctor);
            comboRefDoctor.TypeId = Convert.ToInt32(MstTypeId.RefDoctor);
        }


        /// <summary>
        /// Copies the current header values into their ForConfiguration counterparts. In the
        /// constructor it runs after configuration and sequence settings, so the copies hold the
        /// values those steps left in the header.
        /// </summary>
        private void ApplyDefaultValues()
        {
            _viewModel._headerData.CurrencyForConfiguration = _viewModel._headerData.Currency;
            _viewModel._headerData.PartyForConfiguration = _viewModel._headerData.Party;
            _viewModel._headerData.BranchForConfiguration = _viewModel._headerData.Branch;
            _viewModel._headerData.LocationForConfiguration = _viewModel._headerData.Location;
            _viewModel._headerData.StorageBinForConfiguration = _viewModel._headerData.StorageBin;
            _viewModel._headerData.NonInventoryForConfiguration = _viewModel._headerData.NonInventory;
            _viewModel._headerData.COTQForConfiguration = _viewModel._headerData.COTQ;
            _viewModel._headerData.FPHForConfiguration = _viewModel._headerData.FPH;
            _viewModel._headerData.IsCashBillForConfiguration = _viewModel._headerData.IsCashBill;
            _viewModel._headerData.CashBillAccForConfig = _viewModel._headerData.CashBillAccount;
            _viewModel._headerData.TaxClassForConfiguration = _viewModel._headerData.TaxClass;
            _viewModel._headerData.AgentForConfiguration = _viewModel._headerData.Agent;
        }

        /// <summary>
        /// Under RMA with neither row-wise barcode option on, the serial-number group box is shown
        /// only if spSerialNo is visible, and the product column becomes read-only. The line info
        /// column is read-only under RMA whatever the barcode options are.
        /// </summary>
        private void EnableOrDisableControls()
        {
            if (LoginUserOptions.EnableRMA)
            {
                if ((!LoginUserOptions.EnableRowWiseMultipleBarcodes) && (!LoginUserOptions.EnableRowWiseSingleBarcode))
                {
                    if (spSerialNo.Visibility == Visibility.Visible)
                        gbSerialNo.Visibility = Visibility.Visible;

                    dgtmpProduct.IsReadOnly = true;
                }

                dgtcLineInfo.IsReadOnly = true;
            }
        }
        /// <summary>
        /// When the DisableGSTName option is on, three tax column headers are relabelled with VAT
        /// wording; otherwise the headers keep the text they already have.
        /// </summary>
        private void DisableGSTName()
        {
            if(LoginUserOptions.DisableGSTName)
            {
                dgtcVATRate.Header = "VAT Rate";
                dgtcVAT.Header = "VAT";
                dgtcVATInCC.Header = "VAT In CC";
            }
        }

        /// <summary>
        /// Asks the database for authorization settings for this menu item and the logged-in user.
        /// The request is a MenuItem element containing one MenuItemData element with MenuItemId
        /// and UserId attributes.
        /// </summary>
        private void CheckForAuthorization()
        {
            XElement xEleMenuItemData = new XElement("MenuItem",
                                  new XElement("MenuItemData",
                                      new XAttribute("MenuItemId", _fmData.MenuItemId),
                                      new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)));
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.sp_CR_MenuItemAuthorization_GetNew.ToString(), xEleMenuItemData, TalleTor.LandevelEnums.TransType.Select_MenuItemAuthorization.ToString());
            // An empty or null result leaves isAuthorize false and AuthBillValue 0.
            if (!string.IsNullOrEmpty(result))
            {
                XElement xeleRpt = XElement.Parse(result).Element("ConfiguarationValues");
                if (xeleRpt != null)
                {
                    // Each child of ConfiguarationValues overwrites AuthBillValue, so the last
                    // child wins: children with BillValue 500 and then 1000 leave AuthBillValue at
                    // 1000 and isAuthorize true.
                    foreach (XElement xele in xeleRpt.Elements())
                    {
                        AuthBillValue = Convert.ToDecimal(xele.Attribute("BillValue").Value);
                        isAuthorize = true;
                    }
                }
            }
        }
        #endregion
       
        #region // Configure The Screen

        /// <summary>
        /// Used only by the configuration constructor: it gives each custom label the master type
        /// id that its matching field uses.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            // The party label's type id follows the same customers-only option that chooses the
            // party list in AssignComboBoxesItemsSource.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                lblParty.TypeId = 22;
            else
                lblParty.TypeId = 5;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.Account);
            lblExSalesAccount.TypeId = Convert.ToInt32(MstTypeId.Account);
            lblCashBillAccount.TypeId = 6;
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            // Location, storage bin, branch, cash bill account and roundoff type labels take
            // literal ids rather than MstTypeId members.
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblCashAccount.TypeId = Convert.ToInt32(MstTypeId.CashAccounts);
            lblCardAccount.TypeId = Convert.ToInt32(MstTypeId.CardAccounts);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.Carriers);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblDivision.TypeId = Convert.ToInt32(MstTypeId.Division);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            lblDoctor.TypeId = Convert.ToInt32(MstTypeId.Doctor);
            lblRefDoctor.TypeId = Convert.ToInt32(MstTypeId.RefDoctor);
            lblRoundoffType.TypeId = 10;
            lblDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DiscStructure);
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
            lblWSProduct.TypeId = Convert.ToInt32(MstTypeId.Product);
        }

        #endregion
    }
}
