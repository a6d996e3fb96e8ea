/*
 * Builds and wires a sales-invoice entry screen whose header, body grid, footer grid and summary
 * panels all bind to one AccountingSalesViewModel. The menu-data constructor runs
 * PrepareConstructorObjects, which creates the view model and helpers, binds the panels, fills the
 * combo-box lists, attaches event handlers and applies user options and screen configuration. The
 * Loaded event then calls LoadingProcess. The bool constructor only initialises the XAML and label
 * type ids for configuration, with no view model or bindings. Flags such as isAuthorize and
 * AuthBillValue are instance state set during construction for later handlers to read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.Constants;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesInvoicesUC.xaml
    /// </summary>
    public partial class SalesInvoicesUC : UserControl, ITransaction
        , ITransEInv
    {
        #region Declarations
        /// <summary>
        /// Passed to the view model constructor in PrepareConstructorObjects; in the code here it
        /// is still 0 at that point.
        /// </summary>
        private int _transId = 0;

        bool editMode = false;
        bool isPartyAlias = false;
        bool isParty = false;
        string _voucherSeries = string.Empty;
        string editedVoucherSeries = string.Empty;
        bool StopDisplayIndexChanging = false;
        int currentDisplayIndex = -1;
        bool ordersDataFilled = false;
        bool deliveriesDataFilled = false;
        string text = string.Empty;
        bool constructorOpen = false;
        bool sendSMS = false;
        bool sendEmail = false;
        bool isCtrlKeyDown = false;
        decimal editedFooterBalance = 0;
        bool IsShortCtrlKeyDown = false;
        bool IsAltKeyDown = false;
        bool IsDuplicateSMWindow = false;
        int ImportInvoiceCount = 0;
        public bool isReposting = false;
        /// <summary>
        /// Set true by CheckForAuthorization only when the level-one authorization query returns at
        /// least one element.
        /// </summary>
        bool isAuthorize = false;
        /// <summary>
        /// Holds the L1ValueOrQty value read in CheckForAuthorization; stays 0 when no
        /// authorization rows come back.
        /// </summary>
        decimal AuthBillValue = 0;
        bool editTransactionFromReport = false;
        /// <summary>
        /// Starts as an empty element with the root name "Data".
        /// </summary>
        XElement screenConfigXElement = new XElement("Data");
        bool atEditMode = false;
        #endregion

        #region Constructors
        /// <summary>
        /// _fmData must be stored before PrepareConstructorObjects, because that method reads
        /// BaseMenuItemId, MenuItemId and the last voucher series and number from it.
        /// </summary>
        public SalesInvoicesUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        /// <summary>
        /// The argument's value is not read. This path creates no view model, helpers or bindings,
        /// and it does not attach the Loaded handler.
        /// </summary>
        public SalesInvoicesUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        #endregion
        #region Loaded events
        /// <summary>
        /// Attached in PrepareConstructorObjects, so it runs only for instances built through the
        /// menu-data constructor.
        /// </summary>
        private void SalesInvoicesUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }
        #endregion

        #region Common Preconditions For Load and Save
        private void PrepareConstructorObjects()
        {
            // Assigning Default values
            _viewModel = new AccountingSalesViewModel(_fmData.BaseMenuItemId, _fmData.MenuItemId, _transId);
            // Helpers are created before any binding or list loading, because the calls below use
            // them.
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            rh = new ReportHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            tch = new TransCommonHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            abh = new AccountBarcodeHelper();
            msh = default(MSGHelper);
            sh = new SequenceHelper();

            // Both lists start empty so they are never null; sbConfigList is replaced further down
            // by the barcode helper's result.
            checkWithDBConfigList = new List<XElement>();
            sbConfigList = new List<SplitableBarcodeConfigurationData>();

            constructorOpen = true;
            userRequiredBodyDict = new Dictionary<string, string>();
            // The header, voucher-display and serial-number panels share the same _headerData
            // object, so an edit in one panel is seen by the other two.
            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpSummary.DataContext = _viewModel._footerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            // Combines the menu item's last voucher series and number into the single display
            // value shown as the last voucher number.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            // The lists are filtered by _headerData.Branch, so this call sees whatever branch the
            // view model set when it was constructed.
            AssignComboBoxesItemsSource();

            // These handlers are attached after the item sources are assigned, so selection
            // changes caused by setting those sources do not reach them.
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboPriceList.SelectionChanged += comboPriceList_SelectionChanged;

            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;

            //Assigning default values
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            // Order matters here: the type ids go on first, then screen configuration, then
            // sequence-wise layout. ApplyDefaultValues runs last so its snapshot holds the values
            // those steps produced.
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            ApplyingScreenConfiguration();
            EnableNarrationColumn();
            sh.SequenceWiseHeaderSettingProcess(_fmData, wpHeader);
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);
            ApplyDefaultValues();
            ch.EnablemasterAlias(spPartyAlias, dgtmpProductAlias, dgtcFtrProductAlias);

            // Replaces the empty list created above with the stored splittable-barcode
            // configurations.
            sbConfigList = abh.GetSplitableBarcodeConfigurationDataList();
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            dgBody.PreviewTextInput += dgBody_PreviewTextInput;
            this.Loaded += SalesInvoicesUC_Loaded;
            txtLCardNo.LostFocus += txtLCardNo_LostFocus;
            txtMobileNo.LostFocus += txtMobileNo_LostFocus;
            txtMobileNo.KeyDown += txtMobileNo_KeyDown;

            // Runs after ApplyDefaultValues, so the configuration snapshot does not include this
            // Inclusive setting.
            if (LoginUserOptions.InclusiveInSales)
            {
                _viewModel._headerData.Inclusive = true;
            }

            if (LoginUserOptions.EnableLoyalityPoints)
            {
                // This replaces the branch-filtered LoyalityAccountList set in
                // AssignComboBoxesItemsSource with the top-50 accounts-group list. The combo-box
                // dictionary built there still refers to the earlier list object.
                _viewModel.LoyalityAccountList = lh.GetTop50MastersFromDataBase((new MstTypeGroup()).AccountsGroup, LandevelEnums.MasterType.OfBlank);
                GetCustomerLoyalityPointsDef();
            }

            EnableOrDisableControls();
            comboCurrency.SelectionChanged += comboCurrency_SelectionChanged;
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;

            ih = new ImportHelper();
            if (LoginUserOptions.EnableMasterAlias)
            {
                comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            }
            this.KeyDown += SalesInvoicesUC_KeyDown;
            this.KeyUp += SalesInvoicesUC_KeyUp;
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;

            // When ratio-wise calculation is off, the change-sale-rate column is hidden in both
            // the body grid and the footer grid.
            if (!LoginUserOptions.EnableRatioWiseCalculations)
            {
                dgChangeSaleRate.Visibility = Visibility.Collapsed;
                dgtcFtrChangeSaleRate.Visibility = Visibility.Collapsed;
            }
            if (LoginUserOptions.AdjustSalesOrderValue)
            {
                DoSalesOrderBillsAdjustmentProcess();
            }
            // Stamps the logged-in user's name on the header after all other defaults are in
            // place.
            _viewModel._headerData.UserName = LoginUserSession._userName;

            DisableGSTName();

            // Must run after _fmData is set, because the query is keyed by MenuItemId and the
            // session's user id.
            CheckForAuthorization();

            GetTCSData();

            // When IsZRA is 1 and the current payment mode has Id 0, the first entry of the
            // payment-mode combo is selected. A null PaymentMode skips this step.
            if (_viewModel._headerData.IsZRA.Equals(1) && _viewModel._headerData.PaymentMode != null && _viewModel._headerData.PaymentMode.Id == 0)
            {
                comboPaymentMode.SelectedIndex = 0;
            }
            txtRefBillNo.PreviewTextInput += txtRefBillNo_PreviewTextInput;
        }
        #endregion

        #region Loading Data

        /// <summary>
        /// Only does work when the view model has formula elements; otherwise typing in the grid
        /// leaves the row flags alone.
        /// </summary>
        private void dgBody_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel.FormulaEle != null && _viewModel.FormulaEle.Count > 0)
            {
                Iskey(sender);
            }
        }

        /// <summary>
        /// Records which of two special columns the user is typing into on the current row. Typing
        /// in Narration4 sets HitNarr4 and clears HitFormula; typing in FormulaValue does the
        /// reverse. Any other column, a column that is not a multi-text column, or no current row
        /// leaves both flags as they are.
        /// </summary>
        private void Iskey(object sender)
        {
            var c = dgBody.CurrentCell.Column;
            if (c != null)
            {
                if (c is EntryDataGridMultiTextColumn)
                {
                    var mulTxtCol = c as EntryDataGridMultiTextColumn;
                    if (mulTxtCol != null)
                    {
                        // The column's Binding is cast directly to Binding, so the column must use
                        // a plain Binding with a Path. Any other binding type makes this cast
                        // throw.
                        var e = ((Binding)mulTxtCol.Binding).Path.Path.ToString();
                        if (e == "Narration4" || e == "FormulaValue")//check for narr
                        {
                            var dr = dgBody.CurrentItem as AccountingSalesBodyData;
                            if (dr != null)
                            {
                                if (e == "Narration4")
                                {
                                    dr.HitNarr4 = true;
                                    dr.HitFormula = false;
                                }
                                else if (e == "FormulaValue")
                                {
                                    dr.HitFormula = true;
                                    dr.HitNarr4 = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills every header and grid lookup list on the view model, then hands the combo-to-list
        /// pairs to the shared helper that assigns the item sources. Party, alias, TCS and loyalty
        /// lists are filtered by the header branch current at the time of the call.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Branch, LandevelEnums.MasterType.OfBranch);

            // With ShowOnlyCustomersInSales on, the party list uses the customer accounts group
            // (plus cash, bank and OD accounts) instead of all parties. The alias list below
            // follows the same choice.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch((new MstTypeGroup()).CustomerAccountsWithCashBankODAccounts, LandevelEnums.MasterType.OfBlank, _viewModel._headerData.Branch);
            }
            else
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch((new MstTypeGroup()).PartiesGroupWithCashBankODAccounts, LandevelEnums.MasterType.OfBlank, _viewModel._headerData.Branch);
            }
            if (LoginUserOptions.EnableMasterAlias)
            {
                if(LoginUserOptions.ShowOnlyCustomersInSales)
                _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch((new MstTypeGroup()).CustomerAccountsWithCashBankODAccounts, LandevelEnums.MasterType.OfMasterAlias, _viewModel._headerData.Branch);
                else
                _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch((new MstTypeGroup()).PartiesGroupWithCashBankODAccounts, LandevelEnums.MasterType.OfMasterAlias, _viewModel._headerData.Branch);
            }
            _viewModel.TCSAccList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch((new MstTypeGroup()).TaxAccountsGroup, LandevelEnums.MasterType.OfBlank, _viewModel._headerData.Branch);
            _viewModel.roundoffTypeList = (new VoucherHelper()).GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            _viewModel.InvoiceModeList = (new VoucherHelper()).GetInvoiceModeList();
            comboInvoiceMode.ItemsSource = _viewModel.InvoiceModeList;
            _viewModel.PaymentModeList = (new VoucherHelper()).GetPaymentModeList();
            comboPaymentMode.ItemsSource = _viewModel.PaymentModeList;
            dgComboColor.ItemsSource = _viewModel.ColorList;
            dgComboSize.ItemsSource = _viewModel.SizeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;

                // With customer-wise stores enabled, the agent list starts empty.
                if (LoginUserOptions.EnableCustomerWiseStores)
                {
                    _viewModel.AgentList.Clear();
                }
            // For RMA, the product list holds only products without serial numbers, limited to the
            // header price list when price-list-wise products is enabled.
            if (LoginUserOptions.EnableRMA)
            {
                _viewModel.WSProductList = new List<CommonMstData>();
                if (LoginUserOptions.EnablePriceListWiseProducts)
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(false, _viewModel._headerData.PriceList);
                else
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            }
            _viewModel.CashBillAccountsList = lh.GetTop50MastersFromDataBase((new MstTypeGroup()).CashBankODAccountsGroup, LandevelEnums.MasterType.OfBlank);
            _viewModel.LoyalityAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch((new MstTypeGroup()).AccountsGroup, LandevelEnums.MasterType.OfBlank, _viewModel._headerData.Branch);
            // The dictionary is built after every list above is assigned, so it captures the
            // latest list objects.
            comboBoxeslist = GetComboBoxAndRelativeLists();
            (new TransCommonHelper()).AssignItemsSourceToComboBoxes(comboBoxeslist);
        }

        /// <summary>
        /// Pairs 19 combo boxes with their view-model lists. Location and storage-bin combos are
        /// not included. Dictionary.Add throws on a repeated key, so each combo may appear only
        /// once.
        /// </summary>
        private Dictionary<ComboBox, IEnumerable<object>> GetComboBoxAndRelativeLists()
        {
            Dictionary<ComboBox, IEnumerable<object>> dict = new Dictionary<ComboBox, IEnumerable<object>>();
            dict.Add(comboBranch, _viewModel.BranchList);
            dict.Add(comboParty, _viewModel.PartyList);
            dict.Add(comboPartyAlias, _viewModel.PartyAliasList);
            dict.Add(comboContraAccount, _viewModel.ContraAccountList);
            dict.Add(comboTaxClass, _viewModel.TaxClassList);
            dict.Add(comboPriceList, _viewModel.PriceListList);
            dict.Add(comboVoucherType, _viewModel.VoucherTypeList);
            dict.Add(comboExecutive, _viewModel.ExecutiveList);
            dict.Add(comboCurrency, _viewModel.CurrencyList);
            dict.Add(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
            dict.Add(comboDivision, _viewModel.DivisionList);
            dict.Add(comboAgent, _viewModel.AgentList);
            dict.Add(comboTransporter, _viewModel.TransporterList);
            dict.Add(comboWSProduct, _viewModel.WSProductList);
            dict.Add(comboDiscStructure, _viewModel.DiscStructureList);
            dict.Add(comboCostCentre, _viewModel.CostCentresList);
            dict.Add(comboCashBillAccount, _viewModel.CashBillAccountsList);
            dict.Add(comboLoyalityAccount, _viewModel.LoyalityAccountList);
            dict.Add(comboTCSAccount, _viewModel.TCSAccList);
            return dict;
        }

        /// <summary>
        /// Reads each list back from its combo box through the helper and stores it on the view
        /// model. CurrencyList is the one list from the dictionary that is not read back here.
        /// </summary>
        public void ReassignComboBoxItemsSource()
        {
            _viewModel.BranchList = tch.GetItemsSourceByGivenComboCommonMst(comboBranch, _viewModel.BranchList);
            _viewModel.PartyList = tch.GetItemsSourceByGivenComboCommonMst(comboParty, _viewModel.PartyList);
            _viewModel.PartyAliasList = tch.GetItemsSourceByGivenComboCommonMst(comboPartyAlias, _viewModel.PartyAliasList);
            _viewModel.ContraAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboContraAccount, _viewModel.ContraAccountList);
            _viewModel.TaxClassList = tch.GetItemsSourceByGivenComboCommonMst(comboTaxClass, _viewModel.TaxClassList);
            _viewModel.PriceListList = tch.GetItemsSourceByGivenComboCommonMst(comboPriceList, _viewModel.PriceListList);
            _viewModel.VoucherTypeList = tch.GetItemsSourceByGivenComboCommonMst(comboVoucherType, _viewModel.VoucherTypeList);
            _viewModel.ExecutiveList = tch.GetItemsSourceByGivenComboCommonMst(comboExecutive, _viewModel.ExecutiveList);
            _viewModel.ExchangeRateTypeList = tch.GetItemsSourceByGivenComboCommonMst(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
            _viewModel.DivisionList = tch.GetItemsSourceByGivenComboCommonMst(comboDivision, _viewModel.DivisionList);
            _viewModel.AgentList = tch.GetItemsSourceByGivenComboCommonMst(comboAgent, _viewModel.AgentList);
            _viewModel.TransporterList = tch.GetItemsSourceByGivenComboCommonMst(comboTransporter, _viewModel.TransporterList);
            _viewModel.WSProductList = tch.GetItemsSourceByGivenComboCommonMst(comboWSProduct, _viewModel.WSProductList);
            _viewModel.DiscStructureList = tch.GetItemsSourceByGivenComboCommonMst(comboDiscStructure, _viewModel.DiscStructureList);
            _viewModel.CostCentresList = tch.GetItemsSourceByGivenComboCommonMst(comboCostCentre, _viewModel.CostCentresList);
            _viewModel.CashBillAccountsList = tch.GetItemsSourceByGivenComboCommonMst(comboCashBillAccount, _viewModel.CashBillAccountsList);
            _viewModel.LoyalityAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboLoyalityAccount, _viewModel.LoyalityAccountList);
            _viewModel.TCSAccList = tch.GetItemsSourceByGivenComboCommonMst(comboTCSAccount, _viewModel.TCSAccList);
        }

        /// <summary>
        /// Tags each header combo and grid combo column with the master type id it represents.
        /// Location and storage bin get ids here even though they are not in the item-source
        /// dictionary.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Branch);
            comboParty.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Party);
            comboContraAccount.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.ContraAccount);
            comboCashBillAccount.TypeId = 6;
            comboStorageBin.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Godown);
            comboTaxClass.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.TaxClass);
            comboPriceList.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.PriceList);
            comboLocation.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Location);
            comboVoucherType.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.VoucherType);
            comboExecutive.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Executive);
            comboDivision.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Division);
            comboAgent.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Agent);
            comboTransporter.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Transporter);
            comboCurrency.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Currency);
            comboExchangeRateType.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.ExchangeRateType);
            dgComboColor.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.ColorMst);
            dgComboSize.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.SizeMst);
            dgComboExecutive.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Executive);
            comboDiscStructure.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.StructureMst);
            comboCostCentre.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.CostCentre);
            comboWSProduct.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Product);
        }

        /// <summary>
        /// Copies the current header selections into their *ForConfiguration counterparts, keeping
        /// a snapshot of the defaults in effect after configuration and sequence settings were
        /// applied.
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
        /// Adjusts the grid for the RMA option. With RMA on and neither row-wise barcode option,
        /// product cells become read-only and the IsUnique and RMA columns are hidden. The
        /// serial-number group is shown when its panel is visible. With row-wise single barcode on,
        /// only IsUnique is hidden. With RMA off, IsUnique and RMA are hidden in both grids, and
        /// the LTI columns are shown when party-wise last sales rates are enabled.
        /// </summary>
        private void EnableOrDisableControls()
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (!LoginUserOptions.EnableRowWiseMultipleBarcodes && !LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    if (spSerialNo.Visibility == Visibility.Visible)
                        gbSerialNo.Visibility = Visibility.Visible;
                    dgtmpProduct.IsReadOnly = true;
                    dgtmpProductAlias.IsReadOnly = true;
                    dgckbIsUnique.Visibility = Visibility.Collapsed;
                    dgtcFtrIsUnique.Visibility = Visibility.Collapsed;
                    dgtmpRMA.Visibility = Visibility.Collapsed;
                    dgtmpFtrRMA.Visibility = Visibility.Collapsed;
                }
                if (LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    dgckbIsUnique.Visibility = Visibility.Collapsed;
                    dgtcFtrIsUnique.Visibility = Visibility.Collapsed;
                }
                // Line info stays read-only whenever RMA is on, whatever the barcode options.
                dgtcLineInfo.IsReadOnly = true;
                if (LoginUserOptions.EnableSM)
                {
                    dgtcMRP.IsReadOnly = true;
                }
            }
            else
            {
                dgckbIsUnique.Visibility = Visibility.Collapsed;
                dgtcFtrIsUnique.Visibility = Visibility.Collapsed;
                dgtmpRMA.Visibility = Visibility.Collapsed;
                dgtmpFtrRMA.Visibility = Visibility.Collapsed;

                if (LoginUserOptions.ShowLastFiveSalesRatesPartyWiseForProducts)
                {
                    dgtmpLTI.Visibility = Visibility.Visible;
                    dgtcFtrLTI.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Renames three tax column headers to VAT wording when the option is set; otherwise they
        /// keep their XAML headers.
        /// </summary>
        private void DisableGSTName()
        {
            if (LoginUserOptions.DisableGSTName)
            {
                dgtcVATRate.Header = "VAT Rate";
                dgtcVAT.Header = "VAT";
                dgtcVATInCC.Header = "VAT In CC";
            }
        }

        /// <summary>
        /// Fills the view model's existing TCS header and body objects in place for the Sales
        /// transaction type, and only when TCS is enabled.
        /// </summary>
        private void GetTCSData()
        {
            if (LoginUserOptions.EnableTCS)
            {
                TCSHelper tCSHelper = new TCSHelper();
                tCSHelper.GetTCSHeaderandBodyData(_viewModel._tcsHeaderData, _viewModel._tcsBodyDataSource, LandevelEnums.TransType.Sales.ToString());
            }
        }

        /// <summary>
        /// Sends the menu item id and user id as XML to the level-one authorization procedure. An
        /// empty result leaves isAuthorize false and AuthBillValue at 0.
        /// </summary>
        private void CheckForAuthorization()
        {
            XElement InputXMLELe = new XElement("MenuItem",
               new XElement("MenuItemData",
                   new XAttribute("MenuItemId", _fmData.MenuItemId),
                   new XAttribute("UserId", LoginUserSession._userId)));
            string XMLResult = dch.GetResultFromDataBase(LandevelEnums.SPName.GetLevelOneAuthorization.ToString(), InputXMLELe, LandevelEnums.TransType.SalesInvoice.ToString());
            if (!string.IsNullOrEmpty(XMLResult))
            {
                XElement OutPutElement = XElement.Parse(XMLResult);
                if (OutPutElement != null)
                    foreach (XElement subEle in OutPutElement.Elements())
                    {
                        // Convert.ToDecimal parses the attribute text using the current culture's
                        // number format.
                        AuthBillValue = System.Convert.ToDecimal(subEle.Attribute("L1ValueOrQty").Value);
                        isAuthorize = true;
                    }
            }
        }
        #endregion
    }
}
