/*
 * A WPF screen for entering a purchase voucher: a header panel, a body grid of product lines,
 * footer and summary areas and an optional product-details panel, all bound to one
 * PurchaseVouchersViewModel. The constructor that takes menu item data builds the helpers and the
 * view model, binds every panel to it, fills the combo boxes, applies screen configuration and
 * login options, and only then attaches the selection and focus handlers, so filling the lists
 * does not run them. The Loaded event then hands control to LoadingProcess. The constructor for
 * configuration builds only the visual tree and sets master type ids on the labels.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.Constants;
using PrivoLia.TransactionsModel;
using RalbeFen.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;
using DevExpress.Data.Filtering;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Windows.Documents;
using GarlaRex;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    public partial class PurchaseOrdersAdvanceUC : UserControl, ITransaction
    {
        #region VariableDeclaration

        /// <summary>
        /// Handed to the view model when PrepareConstructorObjects builds it, so its value at that
        /// moment decides which transaction the view model is created for.
        /// </summary>
        int _transId = 0;           // Set 0 for new Transcation....

        bool editMode = false;
        bool isPartyAlias = false;
        bool isPartyAliasCode = false;
        bool isParty = false;
        bool StopDisplayIndexChanging = false;  //Used to Stop the reading of the function.
        int currentDisplayIndex = -1;       // Used to Store the current Display Index of a column which is to be changed.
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
        /// Starts as an empty element named Data rather than null, so reading its children before
        /// any configuration is stored gives an empty result instead of an exception.
        /// </summary>
        XElement screenConfigXElement = new XElement("Data");
        bool atEditMode = false;

        #endregion VariableDeclaration

        #region ConstructorMethods

        #region Constructor

        /// <summary>
        /// Constructor Object to initialize the User Control
        /// </summary>
        public PurchaseOrdersAdvanceUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            // Must run before PrepareConstructorObjects, which sets bindings, items sources and
            // handlers on named controls such as wpHeader, dgBody and the combo boxes; those
            // controls do not exist until the markup is loaded.
            InitializeComponent();

            // Stored before PrepareConstructorObjects runs because that method reads MenuItemId,
            // LastVoucherSeries and LastVoucherNo from it.
            _fmData = fmData;

            PrepareConstructorObjects();

        }
        #endregion Constructor

        #region ConstructorForConfiguration

        /// <summary>
        /// Builds the visual tree and the label type ids only. No view model, helpers, bindings or
        /// event handlers are set up, and the Loaded handler is never attached, so LoadingProcess
        /// does not run for an instance made this way.
        /// </summary>
        public PurchaseOrdersAdvanceUC(bool forConfiguration)
        {
            InitializeComponent();

            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        #endregion ConstructorForConfiguration
        #endregion ConstructorMethods

        #region EventHandlerMethods

        #region Form_EventMethods

        #region WindowLoaded

        /// <summary>
        /// Attached only in PrepareConstructorObjects, so it fires only for controls built with
        /// menu item data.
        /// </summary>
        private void PurchaseVouchersUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }

        #endregion WindowLoaded

        #endregion Form_EventMethods

        #region UserDefinedMethods

        #region Methods

        #region PrepareConstructorObjects

        /// <summary>
        /// The order of steps matters: the menu item id must be read before the view model is
        /// built, the view model must exist before anything binds to it, and the combo lists are
        /// filled before their SelectionChanged handlers are attached.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            abh = new AccountBarcodeHelper();
            sh = new SequenceHelper();
            lh = new ListHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            // Read before the next line because the view model constructor takes this id.
            _menuItemId = _fmData.MenuItemId;
            // Every DataContext and ItemsSource set below points into this object, so replacing
            // _viewModel later would leave the panels bound to the old instance.
            _viewModel = new PurchaseVouchersViewModel(_menuItemId, _transId);
            userRequiredBodyDict = new Dictionary<string, string>();
            ih = new ImportHelper();
            msh = new GarlaRex.MSGHelper();
            sbConfigList = new List<SplitableBarcodeConfigurationData>();

            constructorOpen = true;
            // The header panel and the voucher number display share the same _headerData object,
            // so a value changed in one shows in the other.
            wpHeader.DataContext = _viewModel._headerData;
            // The grid's own DataContext is the whole view model while its rows come from
            // _bodyDataSource, so bindings on the grid itself resolve against view model members
            // rather than against a row.
            dgBody.DataContext = _viewModel;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            wpSummary.DataContext = _viewModel._footerData;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpProductsDetails.DataContext = _viewModel._productDetailsData;
            // Grid row and key handlers are attached once here; building the control a second time
            // on the same instance would attach them twice.
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;

            // Filled before the branch, party, executive, location and contra account handlers are
            // attached further down, so any selection change that filling the lists causes does
            // not run those handlers.
            AssignComboBoxesItemsSource();

            wpVoucherDisplay.DataContext = _viewModel._headerData;
            // Builds the last voucher number shown on screen from the series and number carried in
            // the menu item data.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            // Runs before EnableFillButton, which reads the visibility of several panels to decide
            // whether the fill button is shown.
            ApplyingScreenConfiguration();
            EnableFillButton();
            // Runs after screen configuration, so the ForConfiguration copies take the header
            // values as they stand at this point.
            SetDefaultValue();
            _viewModel.RateConversion();
            ch.EnablemasterAlias(spPartyAlias, dgtmpProductAlias, dgtcFtrProductAlias);
            // Selection handlers are attached only after the lists are filled and the defaults are
            // set.
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;

            comboParty.SelectionChanged += comboParty_SelectionChanged;

            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;

            comboLocation.SelectionChanged += comboLocation_SelectionChanged;

            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            Loaded += PurchaseVouchersUC_Loaded;

            // Each option below only ever turns a value on; when an option is off the header keeps
            // whatever value it already had.
            if (TalleTor.Constants.LoginUserOptions.InclusiveInPurchase)
            {
                _viewModel._headerData.Inclusive = true;
            }

            if (TalleTor.Constants.LoginUserOptions.DisableTransitBinFunctionality)
            {
                _viewModel._headerData.IsTBDisable = 1;
            }
            // Runs before EnableFieldsBasedOnOptions, which may hide the same IsUnique column when
            // RMA is disabled.
            if (TalleTor.Constants.LoginUserOptions.DoNotAllowDuplicateBarcode)
            {
                SetIsUniqueasReadonly();
            }
            EnableFieldsBasedOnOptions();

            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;
            // The party alias handler is attached only when master alias is enabled, but the alias
            // code handler below is attached in every case.
            if (TalleTor.Constants.LoginUserOptions.EnableMasterAlias)
            {
                comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            }
            comboPartyAliasCode.SelectionChanged += comboPartyAliasCode_SelectionChanged;

            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;
            txtCostingExRate.LostFocus += txtCostingExRate_LostFocus;

            // Shows the last-purchase-rate column in both the body grid and the footer grid
            // together.
            if (TalleTor.Constants.LoginUserOptions.ShowLastFivePurchaseRatesForProducts)
            {
                dgtmpLTI.Visibility = Visibility.Visible;
                dgtcFtrLTI.Visibility = Visibility.Visible;
            }

            // Runs last, after screen configuration and the option-based field changes, so its
            // header text is what stays on the VAT columns.
            DisableGSTName();
        }

        #endregion PrepareConstructorObjects

        #region AssignComboBoxesItemsSource

        /// <summary>
        /// Loads lists from the database for branch, party, contra account, aliases, round-off
        /// type, barcode policy and product, and binds them and the lists the view model already
        /// holds to the combo boxes. The party, alias and contra account lists are filtered by
        /// _headerData.Branch as it stands when this runs, so they reflect the initial branch only.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            // Only the first 50 branch masters are loaded here, not the full list.
            _viewModel.BranchList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.BranchName,MasterType.Transactions);
            comboBranch.ItemsSource = _viewModel.BranchList;

            // With ShowOnlySuppliersInPurchase the party list uses the supplier group; otherwise
            // it uses the wider parties group. Both groups include cash, bank and OD accounts.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Organisations, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Organisations, _viewModel._headerData.Branch);
            comboParty.ItemsSource = _viewModel.PartyList;

            // With integrated inventory the contra list comes from a purchase group that includes
            // inventory accounts; otherwise it holds accounts of the Purchases master type alone.
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, MasterType.Organisations, _viewModel._headerData.Branch);
            }
            else
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.Purchases, MasterType.Organisations, _viewModel._headerData.Branch);

            if (LoginUserOptions.EnableMasterAlias)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.MasterAlias, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.MasterAlias, _viewModel._headerData.Branch);
                comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            }


            // Built whether or not master alias is enabled, unlike PartyAliasList above, and from
            // the same group choice and MasterAlias master type.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                _viewModel.PartyAliasCodeList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.MasterAlias, _viewModel._headerData.Branch);
            else
                _viewModel.PartyAliasCodeList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.MasterAlias, _viewModel._headerData.Branch);


            comboPartyAliasCode.ItemsSource = _viewModel.PartyAliasCodeList;


            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;

            comboTaxClass.ItemsSource = _viewModel.TaxClassList;

            comboPriceList.ItemsSource = _viewModel.PriceListList;

            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;

            comboExecutive.ItemsSource = _viewModel.ExecutiveList;

            comboCurrency.ItemsSource = _viewModel.CurrencyList;

            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;

            // The round-off and barcode policy lists are loaded fresh here and stored on the view
            // model before binding, while the other combos bind to lists the view model already
            // holds.
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;

            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;

            comboAgent.ItemsSource = _viewModel.AgentList;

            comboTransporter.ItemsSource = _viewModel.TransporterList;

            comboCurrency.ItemsSource = _viewModel.CurrencyList;

            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;

            _viewModel.BarCodePolicyList = new MstHelper().GetBarcodePolicyList();
            comboBarcodePolicy.ItemsSource = _viewModel.BarCodePolicyList;

            comboCostCentre.ItemsSource = _viewModel.CostCentresList;

            // Stored on the view model without being bound to any combo in this method.
            _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);

            comboRack.ItemsSource = _viewModel.RacksLIst;

            // The product-details combos are bound only when garments or footwear is enabled;
            // otherwise their items sources stay unset. From size and to size share one SizeList.
            if (TalleTor.Constants.LoginUserOptions.EnableGarments || TalleTor.Constants.LoginUserOptions.EnableFootwear)
            {
                _viewModel.PDProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Product,MasterType.Masters);
                comboProduct.ItemsSource = _viewModel.PDProductList;
                comboBrand.ItemsSource = _viewModel.BrandList;
                comboCategory.ItemsSource = _viewModel.CategoryList;
                comboSubCategory.ItemsSource = _viewModel.SubCategoryList;
                comboType.ItemsSource = _viewModel.TypeList;
                comboSubType.ItemsSource = _viewModel.SubTypeList;
                comboStyle.ItemsSource = _viewModel.StyleList;
                comboVariant.ItemsSource = _viewModel.VariantList;
                comboColor.ItemsSource = _viewModel.ColorList;
                comboFromSize.ItemsSource = _viewModel.SizeList;
                comboToSize.ItemsSource = _viewModel.SizeList;
            }
        }
        #endregion AssignComboBoxesItemsSource

        #region SetMstTypeIdsToCustomComboBoxForMasterWindowOpen

        /// <summary>
        /// Gives each combo the master type id it carries. comboParty is always given
        /// SundryDebtors, even when ShowOnlySuppliersInPurchase makes its list suppliers only. The
        /// header and grid executive combos both get Gst_Transaction_Staff.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.BranchName);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.SundryDebtors);
            comboContraAccount.TypeId = Convert.ToInt32(MstTypeId.Purchases);
            dgComboExecutive.TypeId = Convert.ToInt32(MstTypeId.Gst_Transaction_Staff);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.Location);
            comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Gst_Transaction_Staff);
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            comboTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.MstCurrency);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.MstExchangeType);
            comboBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId.MstBarCodePolicy);
            comboCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
        }

        #endregion SetMstTypeIdsToCustomComboBoxForMasterWindowOpen

        #region EnableFillButton
        /// <summary>
        /// The fill button is shown when any of the consignment, ratio-with-VAT, ratio-without-VAT
        /// or rack panels is visible. The style number check can only turn it on, never off; for
        /// example, with those four panels collapsed and spStyleNumber visible, the button ends up
        /// visible.
        /// </summary>
        private void EnableFillButton()
        {
            if (spConsignmentNo.Visibility == Visibility.Visible || spRatioWithVAT.Visibility == Visibility.Visible || spRatioWithoutVAT.Visibility == Visibility.Visible || spRack.Visibility == Visibility.Visible)
            {
                btnConsignmentNoFill.Visibility = Visibility.Visible;
            }
            else
            {
                btnConsignmentNoFill.Visibility = Visibility.Collapsed;
            }
            if (spStyleNumber.Visibility == Visibility.Visible)
            {
                btnConsignmentNoFill.Visibility = Visibility.Visible;
            }
        }
        #endregion EnableFillButton

        #region SetDefaultValue
        /// <summary>
        /// Copies the current non-inventory, COTQ and tax class header values into their
        /// ForConfiguration counterparts on the same header object.
        /// </summary>
        private void SetDefaultValue()
        {
            _viewModel._headerData.NonInventoryForConfiguration = _viewModel._headerData.NonInventory;
            _viewModel._headerData.COTQForConfiguration = _viewModel._headerData.COTQ;
            _viewModel._headerData.TaxClassForConfiguration = _viewModel._headerData.TaxClass;
        }
        #endregion SetDefaultValue

        #region SetIsUniqueasReadonly
        /// <summary>
        /// Finds the column through dgckbIsUnique's display index, so it marks whatever column sits
        /// at that position in dgBody at the time of the call. If no column is found, nothing
        /// changes.
        /// </summary>
        private void SetIsUniqueasReadonly()
        {
            var index = dgckbIsUnique.DisplayIndex;
            var column = dgBody.ColumnFromDisplayIndex(index);
            if (column != null)
            {
                column.IsReadOnly = true;
            }
        }
        #endregion SetIsUniqueasReadonly

        #region EnableFieldsBasedOnOptions

        /// <summary>
        /// Enable Visibility of Fields Based on Option form
        /// </summary>
        void EnableFieldsBasedOnOptions()
        {
            // With RMA on, the sale discount columns are hidden only when neither garments nor
            // footwear is enabled. Garments is tested before footwear, so with SM off and both
            // enabled the garments layout is used; with SM on, neither panel layout is applied.
            if (LoginUserOptions.EnableRMA)
            {
                if (!LoginUserOptions.EnableGarments)
                {
                    if (!LoginUserOptions.EnableFootwear)
                    {
                        dgtcSaleDiscPercentage.Visibility = Visibility.Collapsed;
                        dgtcFtrSaleDiscPercentage.Visibility = Visibility.Collapsed;
                    }
                }

                // Garments layout: the product details panel is shown but the colour, size range,
                // total quantity and one IsMB panel are hidden. For example, EnableSM false,
                // EnableGarments true and EnableFootwear true takes this branch, not the footwear
                // one.
                if (!LoginUserOptions.EnableSM && LoginUserOptions.EnableGarments)
                {
                    gbProductsDetails.Visibility = Visibility.Visible;
                    spFWIsMB.Visibility = Visibility.Collapsed;
                    spColor.Visibility = Visibility.Collapsed;
                    spFromSize.Visibility = Visibility.Collapsed;
                    spToSize.Visibility = Visibility.Collapsed;
                    spTotalQty.Visibility = Visibility.Collapsed;
                }
                else if (!LoginUserOptions.EnableSM && LoginUserOptions.EnableFootwear)
                {
                    gbProductsDetails.Visibility = Visibility.Visible;
                    spProduct.Visibility = Visibility.Collapsed;
                    spIsMB.Visibility = Visibility.Collapsed;
                    spColor.Visibility = Visibility.Collapsed;
                    spBrand.Visibility = Visibility.Collapsed;
                    spCategory.Visibility = Visibility.Collapsed;
                    spSubCategory.Visibility = Visibility.Collapsed;
                    spType.Visibility = Visibility.Collapsed;
                    spSubType.Visibility = Visibility.Collapsed;
                    spVariant.Visibility = Visibility.Collapsed;
                    spStyle.Visibility = Visibility.Collapsed;
                    spStyleNo.Visibility = Visibility.Collapsed;
                    spPartNo2.Visibility = Visibility.Collapsed;
                }
                // Line info is read-only whenever RMA is enabled, whatever the garments, footwear
                // and SM settings are.
                dgtcLineInfo.IsReadOnly = true;
            }
            else
            {
                // Without RMA, the classification, consignment, barcode, RMA, rack and style
                // number columns are hidden, mostly in pairs of a body column and its footer grid
                // counterpart, and the sales rate in CC column becomes read-only.
                dgBrand.Visibility = Visibility.Collapsed;
                dgtcFtrTBrand.Visibility = Visibility.Collapsed;
                dgCategory.Visibility = Visibility.Collapsed;
                dgtcFtrTCategory.Visibility = Visibility.Collapsed;
                dgSubCategory.Visibility = Visibility.Collapsed;
                dgtcFtrTSubCategory.Visibility = Visibility.Collapsed;
                dgType.Visibility = Visibility.Collapsed;
                dgtcFtrTType.Visibility = Visibility.Collapsed;
                dgSubType.Visibility = Visibility.Collapsed;
                dgtcFtrTSubType.Visibility = Visibility.Collapsed;
                dgStyle.Visibility = Visibility.Collapsed;
                dgtcFtrTStyle.Visibility = Visibility.Collapsed;
                dgVariant.Visibility = Visibility.Collapsed;
                dgtcFtrTVariant.Visibility = Visibility.Collapsed;

                dgtcSalesRateInCC.IsReadOnly = true;
                dgtcSaleDiscPercentage.Visibility = Visibility.Collapsed;
                dgtcFtrSaleDiscPercentage.Visibility = Visibility.Collapsed;
                dgtcConsignmentNo.Visibility = Visibility.Collapsed;
                dgtcFtrConsignmentNo.Visibility = Visibility.Collapsed;
                dgtcPartNo2.Visibility = Visibility.Collapsed;
                dgtcFtrPartNo2.Visibility = Visibility.Collapsed;
                dgckbManualBarcode.Visibility = Visibility.Collapsed;
                dgckbIsUnique.Visibility = Visibility.Collapsed;
                dgtcFtrManualBarcode.Visibility = Visibility.Collapsed;
                dgtcFtrIsUnique.Visibility = Visibility.Collapsed;
                dgtmpRMA.Visibility = Visibility.Collapsed;
                dgtmpFtrRMA.Visibility = Visibility.Collapsed;
                dgRack.Visibility = Visibility.Collapsed;
                dgtcFtrRack.Visibility = Visibility.Collapsed;
                dgtcStyleNo.Visibility = Visibility.Collapsed;
                dgtcFtrStyleNo.Visibility = Visibility.Collapsed;
            }
        }

        #endregion EnableFieldsBasedOnOptions

       #region SettingMstTypeIdsToCustomLabelsForConfiguration

        /// <summary>
        /// Used only by the configuration constructor. Branch, party, transit bin, location and
        /// round-off labels get literal ids, while the rest take theirs from MstTypeId. The party
        /// label id depends on ShowOnlySuppliersInPurchase, unlike comboParty, which always gets
        /// SundryDebtors.
        /// </summary>
        void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
           lblBranch.TypeId = 7;

            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                lblParty.TypeId = 23;
            else
                lblParty.TypeId = 5;

            lblTransitBin.TypeId = 16;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.Purchases);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            lblBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId.MstBarCodePolicy);
            lblLocation.TypeId = 8;
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Gst_Transaction_Staff);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.MstCurrency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.MstExchangeType);
            lblRoundoffType.TypeId = 10;
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);

            // The product-details labels get ids only when garments or footwear is enabled,
            // matching the condition that binds their combos in AssignComboBoxesItemsSource.
            if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
            {
                lblProduct.TypeId = Convert.ToInt32(MstTypeId.Product);
                lblBrand.TypeId = Convert.ToInt32(MstTypeId.Brand);
                lblCategory.TypeId = Convert.ToInt32(MstTypeId.ProductCategory);
                lblSubCategory.TypeId = Convert.ToInt32(MstTypeId.ProductSubCategory);
                lblType.TypeId = Convert.ToInt32(MstTypeId.Type);
                lblSubType.TypeId = Convert.ToInt32(MstTypeId.SubType);
                lblStyle.TypeId = Convert.ToInt32(MstTypeId.Style);
                lblVariant.TypeId = Convert.ToInt32(MstTypeId.Variant);
            }
            lblTransitBin.TypeId = 16;
        }
        #endregion SettingMstTypeIdsToCustomLabelsForConfiguration

        #region DisableGSTName
        /// <summary>
        /// When DisableGSTName is set, the three tax column headers are replaced with VAT text;
        /// otherwise they are left unchanged.
        /// </summary>
        void DisableGSTName()
        {
            if (TalleTor.Constants.LoginUserOptions.DisableGSTName)
            {
                dgtcVATRate.Header = $"VAT Rate";
                dgtcVAT.Header = $"VAT";
                dgtcVATInCC.Header = $"VAT In CC";
            }
        }
        #endregion DisableGSTName

        #endregion Methods

        #endregion UserDefinedMethods

        #endregion EventHandlerMethods
    }
}
