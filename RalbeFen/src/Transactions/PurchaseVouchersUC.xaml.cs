/*
 * Code-behind for a WPF purchase voucher entry screen. The main constructor creates helpers and a
 * view model, then binds the view model's header, body, footer and product-detail data to the
 * panels and grids. It then fills the combo boxes with master lists filtered by the logged-in
 * user's options, applies screen and sequence settings and defaults, and only then hooks up the
 * change handlers. Keyboard shortcuts depend on a shared Ctrl flag: KeyDown sets it and the next
 * KeyUp handler to run clears it. A second constructor only prepares the control for
 * configuration.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;
using Win = DevExpress.Xpf.Core;
using BarcodesValidationHelper = TalleTor.Helpers.BarcodesValidationHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseVouchersUC.xaml
    /// </summary>
    /// 
    public partial class PurchaseVouchersUC : UserControl, ITransaction
    {
        /// <summary>
        /// Passed to the view model at construction; nothing assigns it before that point, so the
        /// view model always receives 0 there.
        /// </summary>
        private int _transId = 0;
        int stbEditedVoucherNo = 0;
        bool editMode = false;
        bool isPartyAlias = false;
        bool isPartyAliasCode = false;
        bool isParty = false;
        bool StopDisplayIndexChanging = false;
        int currentDisplayIndex = -1;
        bool ordersDataFilled = false;
        bool materialReceiptsDataFilled = false;
        bool isBarcodeGenerate = false;
        string text = string.Empty;
        bool constructorOpen = false;
        bool sendSMS = false;
        bool sendEmail = false;
        bool editTransactionFromReport = false;
        int barcodeInstNo = 0;
        long pluMaxInstNo = 0;
        bool isAgainstTransaction = false;
        decimal editedFooterBalance = 0;
        /// <summary>
        /// Starts as an empty element named "Data"; any screen configuration is added to it later.
        /// </summary>
        XElement screenConfigXElement = new XElement("Data");
        List<PurchaseVouchersBodyData> bsdFinalList = new List<PurchaseVouchersBodyData>();
        public bool isReposting = false;
        int headerVisibleFieldsCount = 0;
        object obj = null;
        /// <summary>
        /// Set when either Ctrl key goes down and cleared by the first KeyUp handler that sees it,
        /// whichever key was released. The shortcut handlers rely on this flag instead of reading
        /// the live modifier state.
        /// </summary>
        bool isCtrlKeyDown = false;
        int colorValue = 0;
        bool atEditMode = false;

        /// <summary>
        /// InitializeComponent must run first so the named controls exist, and _fmData must be set
        /// before PrepareConstructorObjects because that method reads its MenuItemId and last
        /// voucher series and number.
        /// </summary>
        public PurchaseVouchersUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _hsData = new HSNSummaryData();
            PrepareConstructorObjects();
        }

        /// <summary>
        /// The flag is never read. This constructor builds the visual tree and tags labels with
        /// master type ids. It does not create the view model, the helpers, the data contexts or
        /// the handlers that the other constructor sets up.
        /// </summary>
        public PurchaseVouchersUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        /// <summary>
        /// Attached in PrepareConstructorObjects, so the loading step runs once the control is in
        /// the visual tree, after all constructor wiring is finished.
        /// </summary>
        private void PurchaseVouchersUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }

        /// <summary>
        /// The order matters. Helpers are created first because later steps call ch, lh, tch, sh
        /// and vsnd. Data contexts are set before the combo lists are filled. The SelectionChanged
        /// handlers are attached only after SetDefaultValue, so default selections made earlier
        /// never reach those handlers.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            abh = new AccountBarcodeHelper();
            sh = new SequenceHelper();
            lh = new ListHelper();
            cmh = new CommonHelper();
            tch = new TransCommonHelper();
            _mph = new MasterPropertiesHelper();
            bvh = new BarcodesValidationHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();

            // The view model is built from this menu id, so _fmData must not be null when this
            // runs.
            _menuItemId = _fmData.MenuItemId;
            
            _viewModel = new PurchaseVouchersViewModel(_menuItemId,_transId);

            userRequiredBodyDict = new Dictionary<string, string>();

            ih = new ImportHelper();
            msh = new MSGHelper();

            sbConfigList = new List<SplitableBarcodeConfigurationData>();

            constructorOpen = true;

            // The header data object is shared by wpHeader, wpSerialNo and wpVoucherDisplay, so an
            // edit in one panel shows in the others.
            wpHeader.DataContext = _viewModel._headerData;
            dgBody.DataContext = _viewModel;
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            wpSummary.DataContext = _viewModel._footerData;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpSerialNo.DataContext = _viewModel._headerData;
            wpProductsDetails.DataContext = _viewModel._productDetailsData;

            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.PreviewKeyUp += dgBody_PreviewKeyUp;

            AssignComboBoxesItemsSource();

            wpVoucherDisplay.DataContext = _viewModel._headerData;
            // Combines the last voucher series and number from the menu data into one display
            // string through the series helper.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();

            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            // Screen configuration is applied before EnableFillButton, which reads the Visibility
            // of the header panels that this step can change.
            ApplyingScreenConfiguration();

            EnableFillButton();

            // Sequence settings are applied to both the body and footer grids before default
            // values and rate conversion run.
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);

            SetDefaultValue();
            _viewModel.RateConversion();

            ch.EnablemasterAlias(spPartyAlias, dgtmpProductAlias, dgtcFtrProductAlias);

            // These handlers are attached after defaults and rate conversion, so the values set
            // above do not trigger them.
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            Loaded += PurchaseVouchersUC_Loaded;
            this.KeyDown += PurchaseVouchersUC_KeyDown;
            this.KeyUp += PurchaseVouchersUC_KeyUp;

            // Login options override defaults. Inclusive pricing is forced on, and IsTBDisable is
            // set to 1 rather than a bool.
            if (LoginUserOptions.InclusiveInPurchase)
            {
                _viewModel._headerData.Inclusive = true;
            }

            if (LoginUserOptions.DisableTransitBinFunctionality)
            {
                _viewModel._headerData.IsTBDisable = 1;
            }

            // With duplicate barcodes disallowed, the unique flag is made read-only.
            if (LoginUserOptions.DoNotAllowDuplicateBarcode) 
            {
                SetIsUniqueasReadonly();
            }

            EnableFieldsBasedOnOptions();
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;

            // The party alias handler is attached only when master alias is enabled, matching the
            // list that AssignComboBoxesItemsSource binds only in that case. The alias code
            // handler below is always attached.
            if (LoginUserOptions.EnableMasterAlias)
            {
                comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            }

            comboPartyAliasCode.SelectionChanged += comboPartyAliasCode_SelectionChanged;

            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;
            txtCostingExRate.LostFocus += txtCostingExRate_LostFocus;

            // Shows the last-purchase-rate column in both the body and footer grids only when the
            // option is exactly true.
            if (LoginUserOptions.ShowLastFivePurchaseRatesForProducts == true)
            {
                dgtmpLTI.Visibility = Visibility.Visible;
                dgtcFtrLTI.Visibility = Visibility.Visible;
            }

            DisableGSTName();

            EnableAndDisableFiledsForBSD();
        }

        /// <summary>
        /// Ctrl+R selects the first body row. The flag is cleared on the first key released after
        /// Ctrl. For example, press Ctrl, press R, release R: the flag is still true, so the row is
        /// selected. If Ctrl is released before R, Ctrl's own KeyUp clears the flag and the later R
        /// release does nothing.
        /// </summary>
        private void PurchaseVouchersUC_KeyUp(object sender, KeyEventArgs e)
        {
            if (isCtrlKeyDown == true)
            {
                if (e.Key == Key.R)
                {
                    FocusOnBodyDataGrid();
                }
                isCtrlKeyDown = false;
            }
        }

        /// <summary>
        /// Ctrl+C copies a row and Ctrl+V adds a new row. PreviewKeyUp tunnels, so when focus is
        /// inside the grid this handler runs before the control-level KeyUp and clears the flag
        /// first. The control-level handler then sees false for that key release.
        /// </summary>
        private void dgBody_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (isCtrlKeyDown == true)
            {
                if (e.Key == Key.C)
                {
                    CopyRowFromDataGrid();
                }
                else if (e.Key == Key.V)
                {
                    AddNewRowToTheDataGrid();
                }
                isCtrlKeyDown = false;
            }
        }

        /// <summary>
        /// Only records that Ctrl is down. Other keys pressed at the same time are handled by the
        /// KeyUp handlers above.
        /// </summary>
        private void PurchaseVouchersUC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                isCtrlKeyDown = true;
            }
        }

        /// <summary>
        /// Does nothing when the body source is null or empty, or when the helper returns no row
        /// container for index 0, for example if that row has not been generated. It marks the row
        /// selected and does not move keyboard focus.
        /// </summary>
        public void FocusOnBodyDataGrid()
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    var row = DataGridHelper.GetRow(dgBody, 0);
                    if (row != null)
                    {
                        row.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Loads every master list into the view model before GetComboBoxAndRelativeLists captures
        /// them, because the dictionary stores the list references that exist at that moment.
        /// Branch-based lists use whatever Branch the header holds now, which is before
        /// SetDefaultValue runs.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Information);

            // The supplier-only option narrows the party list to supplier accounts plus cash, bank
            // and OD accounts; otherwise all party groups with those accounts are loaded.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);

            // With integrated inventory the contra list takes purchase accounts together with the
            // inventory group; otherwise it takes only the Purchases type.
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.Purchases,MasterType.Account, _viewModel._headerData.Branch);

            // Alias lists are loaded with MasterType.Party instead of Account. The alias combo is
            // bound directly here and is left out of the dictionary below.
            if (LoginUserOptions.EnableMasterAlias)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);

                comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            }
           
            // The alias code list is loaded whether or not master alias is enabled, using the same
            // supplier-only choice as the party list.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                _viewModel.PartyAliasCodeList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
            else
                _viewModel.PartyAliasCodeList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
          
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;

            _viewModel.BarCodePolicyList = new MstHelper().GetBarcodePolicyList();

            _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);

            _viewModel.TCSAccList= ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().TaxAccountsGroup, MasterType.Account, _viewModel._headerData.Branch);

            // The grid's executive combo is bound to ExecutiveList before that list is refreshed
            // in this method; comboExecutive gets it again through the dictionary.
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;

            comboBoxeslist = GetComboBoxAndRelativeLists();
            new TransCommonHelper().AssignItemsSourceToComboBoxes(comboBoxeslist);

            // Product-detail combos are filled only for garment or footwear setups. The product
            // list uses the same top-50 database fetch as branches.
            if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
            {
                _viewModel.PDProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.GridProduct, MasterType.Account);
                var combolist = GetPDComboBoxesAndLists();
                new TransCommonHelper().AssignItemsSourceToComboBoxes(combolist);
            }
        }

        /// <summary>
        /// Pairs each header combo with its view-model list for bulk assignment. Dictionary.Add
        /// throws on a repeated key, so each combo may appear only once. Location, storage bin and
        /// party alias are not in this map.
        /// </summary>
        private Dictionary<ComboBox, IEnumerable<object>> GetComboBoxAndRelativeLists()
        {
            Dictionary<ComboBox, IEnumerable<object>> list = new Dictionary<ComboBox, IEnumerable<object>>();
            list.Add(comboBranch, _viewModel.BranchList);
            list.Add(comboParty, _viewModel.PartyList);
            list.Add(comboPartyAliasCode, _viewModel.PartyAliasCodeList);
            list.Add(comboContraAccount, _viewModel.ContraAccountList);
            list.Add(comboTaxClass, _viewModel.TaxClassList);
            list.Add(comboPriceList, _viewModel.PriceListList);
            list.Add(comboRRPPriceList, _viewModel.RRPPriceListList);
            list.Add(comboVoucherType, _viewModel.VoucherTypeList);
            list.Add(comboExecutive, _viewModel.ExecutiveList);
            list.Add(comboCurrency, _viewModel.CurrencyList);
            list.Add(comboAgent, _viewModel.AgentList);
            list.Add(comboTransporter, _viewModel.TransporterList);
            list.Add(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
            list.Add(comboBarcodePolicy, _viewModel.BarCodePolicyList);
            list.Add(comboCostCentre, _viewModel.CostCentresList);
            list.Add(comboWSProduct, _viewModel.WSProductList);
            list.Add(comboRack, _viewModel.RacksLIst);
            list.Add(comboTCSAccount, _viewModel.TCSAccList);
            return list;
        }

        /// <summary>
        /// For each combo, the helper returns a list built from that combo and the current
        /// view-model list, and the result is written back to the view model. Because both size
        /// combos read and write SizeList, the value left at the end is the one returned for
        /// comboToSize.
        /// </summary>
        public void ReassignComboBoxItemsSource()
        {
            _viewModel.BranchList = tch.GetItemsSourceByGivenComboCommonMst(comboBranch, _viewModel.BranchList);
            _viewModel.PartyList = tch.GetItemsSourceByGivenComboCommonMst(comboParty, _viewModel.PartyList);
            _viewModel.PartyAliasCodeList = tch.GetItemsSourceByGivenComboCommonMst(comboPartyAliasCode, _viewModel.PartyAliasCodeList);
            _viewModel.ContraAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboContraAccount, _viewModel.ContraAccountList);
            _viewModel.TaxClassList = tch.GetItemsSourceByGivenComboCommonMst(comboTaxClass, _viewModel.TaxClassList);
            _viewModel.PriceListList = tch.GetItemsSourceByGivenComboCommonMst(comboPriceList, _viewModel.PriceListList);
            _viewModel.RRPPriceListList = tch.GetItemsSourceByGivenComboCommonMst(comboRRPPriceList, _viewModel.RRPPriceListList);
            _viewModel.VoucherTypeList = tch.GetItemsSourceByGivenComboCommonMst(comboVoucherType, _viewModel.VoucherTypeList);
            _viewModel.ExecutiveList = tch.GetItemsSourceByGivenComboCommonMst(comboExecutive, _viewModel.ExecutiveList);
            _viewModel.CurrencyList = tch.GetItemsSourceByGivenComboCommonMst(comboCurrency, _viewModel.CurrencyList);
            _viewModel.AgentList = tch.GetItemsSourceByGivenComboCommonMst(comboAgent, _viewModel.AgentList);
            _viewModel.TransporterList = tch.GetItemsSourceByGivenComboCommonMst(comboTransporter, _viewModel.TransporterList);
            _viewModel.ExchangeRateTypeList = tch.GetItemsSourceByGivenComboCommonMst(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
            _viewModel.CostCentresList = tch.GetItemsSourceByGivenComboCommonMst(comboCostCentre, _viewModel.CostCentresList);
            _viewModel.WSProductList = tch.GetItemsSourceByGivenComboCommonMst(comboWSProduct, _viewModel.WSProductList);
            _viewModel.RacksLIst = tch.GetItemsSourceByGivenComboCommonMst(comboRack, _viewModel.RacksLIst);
            _viewModel.TCSAccList = tch.GetItemsSourceByGivenComboCommonMst(comboTCSAccount, _viewModel.TCSAccList);

            if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
            {
                _viewModel.PDProductList = tch.GetItemsSourceByGivenComboCommonMst(comboProduct, _viewModel.PDProductList);
                _viewModel.BrandList = tch.GetItemsSourceByGivenComboCommonMst(comboBrand, _viewModel.BrandList);
                _viewModel.CategoryList = tch.GetItemsSourceByGivenComboCommonMst(comboCategory, _viewModel.CategoryList);
                _viewModel.SubCategoryList = tch.GetItemsSourceByGivenComboCommonMst(comboSubCategory, _viewModel.SubCategoryList);
                _viewModel.TypeList = tch.GetItemsSourceByGivenComboCommonMst(comboType, _viewModel.TypeList);
                _viewModel.SubTypeList = tch.GetItemsSourceByGivenComboCommonMst(comboSubType, _viewModel.SubTypeList);
                _viewModel.StyleList = tch.GetItemsSourceByGivenComboCommonMst(comboStyle, _viewModel.StyleList);
                _viewModel.VariantList = tch.GetItemsSourceByGivenComboCommonMst(comboVariant, _viewModel.VariantList);
                _viewModel.ColorList = tch.GetItemsSourceByGivenComboCommonMst(comboColor, _viewModel.ColorList);
                _viewModel.SizeList = tch.GetItemsSourceByGivenComboCommonMst(comboFromSize, _viewModel.SizeList);
                _viewModel.SizeList = tch.GetItemsSourceByGivenComboCommonMst(comboToSize, _viewModel.SizeList);
            }
        }

        /// <summary>
        /// The From and To size combos are both given the same SizeList instance.
        /// </summary>
        private Dictionary<ComboBox, IEnumerable<object>> GetPDComboBoxesAndLists()
        {
            Dictionary<ComboBox, IEnumerable<object>> list = new Dictionary<ComboBox, IEnumerable<object>>();
            list.Add(comboProduct, _viewModel.PDProductList);
            list.Add(comboBrand, _viewModel.BrandList);
            list.Add(comboCategory, _viewModel.CategoryList);
            list.Add(comboSubCategory, _viewModel.SubCategoryList);
            list.Add(comboType, _viewModel.TypeList);
            list.Add(comboSubType, _viewModel.SubTypeList);
            list.Add(comboStyle, _viewModel.StyleList);
            list.Add(comboVariant, _viewModel.VariantList);
            list.Add(comboColor, _viewModel.ColorList);
            list.Add(comboFromSize, _viewModel.SizeList);
            list.Add(comboToSize, _viewModel.SizeList);
            return list;
        }

        /// <summary>
        /// Shows the fill button if any one of the eight optional header panels is visible.
        /// Otherwise the button is collapsed, so it takes no layout space, rather than being
        /// hidden.
        /// </summary>
        private void EnableFillButton()
        {
            if (spConsignmentNo.Visibility == Visibility.Visible || spRatioWithVAT.Visibility == Visibility.Visible || spRatioWithoutVAT.Visibility == Visibility.Visible || spRack.Visibility == Visibility.Visible || spStyleNumber.Visibility == Visibility.Visible || spDiscAmount.Visibility == Visibility.Visible || spMarginPercentage.Visibility == Visibility.Visible || spSalesDiscPercentage.Visibility == Visibility.Visible)
            {
                btnConsignmentNoFill.Visibility = Visibility.Visible;
            }
            else
                btnConsignmentNoFill.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Gives each custom combo the integer master type id of the list it shows. Both price list
        /// combos use SalesRate, and both the header and grid executive combos use Executive. The
        /// contra combo is tagged Purchases even when its list comes from the integrated inventory
        /// group.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.Parties);
            comboContraAccount.TypeId = Convert.ToInt32(MstTypeId.Purchases);
            comboStorageBin.TypeId = Convert.ToInt32(MstTypeId.StorageBin);
            dgComboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxationClass);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.SalesRate);
            comboRRPPriceList.TypeId = Convert.ToInt32(MstTypeId.SalesRate);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.Location);
            comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            comboTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.CurrencyName);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);

            comboBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId.BarcodePolicy);

            comboCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentres);

            comboWSProduct.TypeId = Convert.ToInt32(MstTypeId.GridProduct);

            // The product-detail combos get their grid master type ids only under the same
            // garments or footwear condition that fills their lists, and both size combos share
            // GridSize.
            if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
            {
                comboProduct.TypeId = Convert.ToInt32(MstTypeId.GridProduct);
                comboBrand.TypeId = Convert.ToInt32(MstTypeId.GridBrand);
                comboCategory.TypeId = Convert.ToInt32(MstTypeId.GridCategory);
                comboSubCategory.TypeId = Convert.ToInt32(MstTypeId.GridSubCategory);
                comboType.TypeId = Convert.ToInt32(MstTypeId.GridType);
                comboSubType.TypeId = Convert.ToInt32(MstTypeId.GridSubtype);
                comboStyle.TypeId = Convert.ToInt32(MstTypeId.GridStyle);
                comboVariant.TypeId = Convert.ToInt32(MstTypeId.GridVariant);
                comboFromSize.TypeId = Convert.ToInt32(MstTypeId.GridSize);
                comboToSize.TypeId = Convert.ToInt32(MstTypeId.GridSize);
                comboColor.TypeId = Convert.ToInt32(MstTypeId.GridColor);
            }
        }
    }
}
