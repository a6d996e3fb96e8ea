/*
 * Code-behind for a WPF purchase voucher entry screen (material receipt). The main constructor
 * runs InitializeComponent, which creates the named controls. It then creates the helper objects
 * and a PurchaseVouchersViewModel, binds the header, body grid, footer, serial-number and
 * product-details panels to that view model, and fills the combo boxes. Finally it shows or hides
 * fields according to the login user options and the role's saved screen configuration. The second
 * constructor only tags labels with master type ids for the configuration screen. The remaining
 * setup runs in LoadingProcess, when the control raises Loaded.
 */
using PrivoLia;
using PrivoLia.Helpers;
using PrivoLia.TransactionsModel;
using GarlaRex;
using TalleTor;
using TalleTor.Rules;
using FenlaTra;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ValdaVio;
using System.Xml.Linq;
using TalleTor.Helpers;
using static PrivoLia.CommonMethods;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using BrivaVio;
using System.Net.Http;
using Newtonsoft.Json;
using TalleTor.LandevelEnums;
using BarcodesValidationHelper = TalleTor.Helpers.BarcodesValidationHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for MaterialReceiptsUC.xaml
    /// </summary>
    public partial class MaterialReceiptsUC : UserControl, ITransaction
    {
		/// <summary>
		/// Passed to the view model constructor in PrepareConstructorObjects; no constructor shown
		/// changes it first, so the view model is always built with 0 here.
		/// </summary>
		private int _transId = 0;
        private bool editMode = false;
        private bool isPartyAlias = false;
        private bool isParty = false;
        private bool StopDisplayIndexChanging = false;
        /// <summary>
        /// Starts at -1, which is not a real column display index, so the value means no current
        /// column.
        /// </summary>
        private int currentDisplayIndex = -1;
        private bool ordersDataFilled = false;
        private string text = string.Empty;
        /// <summary>
        /// Set to true in PrepareConstructorObjects before any handler is attached or any combo is
        /// filled, and never set in the configuration constructor.
        /// </summary>
        private bool constructorOpen = false;
        private bool isBarcodeGenerate = false;
        /// <summary>
        /// Taken from the SendSMS attribute of the screen configuration XML; it stays false when
        /// there is no configuration or the attribute is absent.
        /// </summary>
        private bool sendSMS = false;
        /// <summary>
        /// Taken from the SendEmail attribute in the same way as sendSMS, and false by default.
        /// </summary>
        private bool sendEmail = false;
        private int barcodeInstNo = 0;
        /// <summary>
        /// Held as a long, unlike barcodeInstNo, which is an int.
        /// </summary>
        private long pluMaxInstNo = 0L;
        private bool editTransactionFromReport = false;
        /*Methods related Code here*/
        #region "Methods"
        public MaterialReceiptsUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }
		/// <summary>
		/// Configuration-only constructor: the bool argument is never read. No view model, helpers
		/// or handlers are created, so Loaded does not trigger LoadingProcess and only the label
		/// TypeIds are set.
		/// </summary>
		public MaterialReceiptsUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        /// <summary>
        /// Attached only by PrepareConstructorObjects, so it fires only for controls built with the
        /// menu-item constructor.
        /// </summary>
        private void MaterialReceiptsUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }
        /// <summary>
        /// Order matters here: the helpers and the view model must exist before the bindings, the
        /// combo lists and the screen configuration use them. The grid and combo handlers are
        /// attached before the lists are filled, and the configuration is applied last.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            lh = new ListHelper();
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            ih = new GarlaRex.Helpers.ImportHelper();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            msh = new MSGHelper();
            abh = new AccountBarcodeHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            bvh = new BarcodesValidationHelper();
            // The screen's own menu id is fixed to purchase entry, while the view model and the
            // screen configuration use _fmData.MenuItemId.
            _menuItemId = TalleTor.LandevelEnums.MenuItemId.PurchaseEntryId;
            sbConfigList = new List<SplitableBarcodeConfigurationData>();
            _viewModel = new PrivoLia.TransactionsModel.PurchaseVouchersViewModel(_fmData.MenuItemId, _transId);
            // Created here so ApplyingScreenConfiguration can pass it by ref to the body
            // configuration helper further down.
            userRequiredBodyDict = new Dictionary<string, string>();
            constructorOpen = true;
            // The header panel, the serial-number panel and the voucher display panel all use the
            // same _headerData object, so a value changed in one panel shows in the others.
            wpHeader.DataContext = _viewModel._headerData;
            dgBody.DataContext = _viewModel;
            // The grid's rows come from _bodyDataSource, while its DataContext is the whole view
            // model so column bindings can reach view-model lists.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            wpSummary.DataContext = _viewModel._footerData;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpSerialNo.DataContext = _viewModel._headerData;
            wpProductsDetails.DataContext = _viewModel._productDetailsData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.LoadingRow += dgBody_LoadingRow;
            // Attached to the whole control, not just the grid, so the grid handler sees key
            // presses from any child during the tunneling preview phase.
            this.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;
            comboCurrency.SelectionChanged += comboCurrency_SelectionChanged;
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;
            this.Loaded += MaterialReceiptsUC_Loaded;
            // Runs after the handlers above are attached, and reads _headerData.Branch to filter
            // the party and contra account lists.
            AssignComboBoxesItemsSource();
            // Set after comboCurrency.ItemsSource is assigned, so the company currency can match
            // an item in the bound list.
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            // Needs ch, _viewModel and userRequiredBodyDict, all created earlier in this method.
            ApplyingScreenConfiguration();
            ch.EnablemasterAlias(spPartyAlias, dgtmpProductAlias, dgtcFtrProductAlias);
            // Only switches Inclusive on; when the option is off, the view model's own default is
            // kept.
            if (TalleTor.Constants.LoginUserOptions.InclusiveInPurchase)
            {
                _viewModel._headerData.Inclusive = true;
            }
            EnableFieldsBasedOnOptions();
            // The alias handler is attached only when aliases are enabled, matching
            // AssignComboBoxesItemsSource, which fills comboPartyAlias only under the same option.
            if (TalleTor.Constants.LoginUserOptions.EnableMasterAlias)
            {
                comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            }

            // Runs after ApplyingScreenConfiguration, so the IsUnique column is locked after the
            // body configuration has been applied.
            if (TalleTor.Constants.LoginUserOptions.DoNotAllowDuplicateBarcode)
            {
                SetIsUniqueasReadonly();
            }
            // Builds the last voucher label from the series and number passed in with the menu
            // data.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
        }
        /// <summary>
        /// Some lists are loaded here from the database or helpers: branches, parties, party
        /// aliases, contra accounts, round-off types, barcode policies, product-detail products and
        /// products without serial numbers. The other combos bind to lists the view model already
        /// holds. Branches and product-detail products load only the top 50 masters.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.BranchMstTypeId, MasterType.Mst);
            comboBranch.ItemsSource = _viewModel.BranchList;
            // The supplier-only option picks a narrower account group. Both groups include cash,
            // bank and OD accounts, and both are filtered by the header's current branch.
            if (TalleTor.Constants.LoginUserOptions.ShowOnlySuppliersInPurchase)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
            if (TalleTor.Constants.LoginUserOptions.EnableMasterAlias)
            {
                if (TalleTor.Constants.LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.AccountAlias, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.AccountAlias, _viewModel._headerData.Branch);
                comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            }
            comboParty.ItemsSource = _viewModel.PartyList;
            // Contra accounts go through the same branch-filtered helper but use a single master
            // type id instead of a group.
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(TalleTor.LandevelEnums.MstTypeId.ContraAccountsMstTypeId, MasterType.Account, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            dgComboLocation.ItemsSource = _viewModel.LocationList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            _viewModel.BarCodePolicyList = new GarlaRex.Helpers.MstHelper().GetBarcodePolicyList();
            comboBarcodePolicy.ItemsSource = _viewModel.BarCodePolicyList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            // The product-details combos are filled only when garments or footwear is enabled,
            // which are the same cases in which EnableFieldsBasedOnOptions can show that group
            // box.
            if (TalleTor.Constants.LoginUserOptions.EnableGarments || TalleTor.Constants.LoginUserOptions.EnableFootwear)
            {
                _viewModel.PDProductList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.ProductsMstTypeId, MasterType.Account);
                comboProductDetails.ItemsSource = _viewModel.PDProductList;
                comboBrand.ItemsSource = _viewModel.BrandList;
                comboCategory.ItemsSource = _viewModel.CategoryList;
                comboSubCategory.ItemsSource = _viewModel.SubCategoryList;
                comboType.ItemsSource = _viewModel.TypeList;
                comboSubType.ItemsSource = _viewModel.SubTypeList;
                comboStyle.ItemsSource = _viewModel.StyleList;
                comboVariant.ItemsSource = _viewModel.VariantList;
                comboColor.ItemsSource = _viewModel.ColorList;
                // From-size and to-size share one SizeList, so both offer the same choices.
                comboFromSize.ItemsSource = _viewModel.SizeList;
                comboToSize.ItemsSource = _viewModel.SizeList;
            }
            _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            comboWSProduct.ItemsSource = _viewModel.WSProductList;
        }
        /// <summary>
        /// TypeId tells each custom combo box which master type it lists, for opening the matching
        /// master window. The combos that share a master type get the same id.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchMstTypeId);
            comboParty.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PartiesMstTypeId);
            comboContraAccount.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ContraAccountsMstTypeId);
            comboCurrency.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CurrencyMstTypeId);
            comboLocation.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.LocationMstTypeId);
            comboAcceptedBin.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BinMstTypeId);
            comboRejectedBin.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BinMstTypeId);
            comboLocation.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.LocationMstTypeId);
            dgComboExecutive.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExcetuiveMstTypeId);
            comboTaxClass.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TaxClassMstTypeId);
            comboPriceList.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PriceListMstTypeId);
            comboVoucherType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherTypeMstTypeId);
            comboExecutive.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExcetuiveMstTypeId);
            comboExchangeRateType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExchangeRateTypeMstTypeId);
            comboAgent.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.AgentMstTypeId);
            comboTransporter.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TransporterMstTypeId);
            comboBarcodePolicy.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BarCodePolicyMstTypeId);
            comboCostCentre.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CostCentreId);
            comboWSProduct.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProductsMstTypeId);
        }
        /// <summary>
        /// With RMA on, the rejected-quantity columns are hidden and the product-details panels are
        /// arranged for garments or footwear. With RMA off, the paired body and footer columns for
        /// brand, category, style, barcode, RMA and similar fields are hidden. In both cases the
        /// product-details group box is collapsed when none of its panels stays visible.
        /// </summary>
        private void EnableFieldsBasedOnOptions()
        {
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                dgtcRejectedQty.Visibility = Visibility.Collapsed;
                dgtcFtrRejectedQty.Visibility = Visibility.Collapsed;
                // Sale discount percentage stays visible with RMA only when garments or footwear
                // is also enabled.
                if (!(TalleTor.Constants.LoginUserOptions.EnableGarments || TalleTor.Constants.LoginUserOptions.EnableFootwear))
                {
                    dgtcSaleDiscPercentage.Visibility = Visibility.Collapsed;
                    dgtcFtrSaleDiscPercentage.Visibility = Visibility.Collapsed;
                }

                // Garments is checked before footwear, so when both are enabled the garments
                // layout wins.
                if (TalleTor.Constants.LoginUserOptions.EnableGarments)
                {
                    gbProductsDetails.Visibility = Visibility.Visible;
                    gbSerialNo.Visibility = Visibility.Visible;
                    spFWIsMB.Visibility = Visibility.Collapsed;
                    spColor.Visibility = Visibility.Collapsed;
                    spFromSize.Visibility = Visibility.Collapsed;
                    spToSize.Visibility = Visibility.Collapsed;
                    spTotalQty.Visibility = Visibility.Collapsed;
                }
                else if (TalleTor.Constants.LoginUserOptions.EnableFootwear)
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
                    gbSerialNo.Visibility = Visibility.Collapsed;
                }
                else
                {
                    gbSerialNo.Visibility = Visibility.Visible;
                }
                // With RMA on, the body's line info column cannot be edited.
                dgtcLineInfo.IsReadOnly = true;
            }
            else
            {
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
                dgtcMarginPercentage.Visibility = Visibility.Collapsed;
                dgtcFtrMarginPercentage.Visibility = Visibility.Collapsed;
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
            // Runs last so it counts visibility after every collapse above.
            CheckChildrensIngroupBox(gbProductsDetails, wpProductsDetails);
        }
        /// <summary>
        /// Counts the visible children of the wrap panel and collapses the group box when the count
        /// is 0. For example, with every StackPanel collapsed, vis stays 0 and gb is collapsed. It
        /// never makes the box visible again. Every child must be a StackPanel, because the foreach
        /// cast throws InvalidCastException on any other child type.
        /// </summary>
        public void CheckChildrensIngroupBox(GarlaRex.ControlFactory.CustomGroupBox gb, System.Windows.Controls.WrapPanel wp)
        {
            int vis = 0;
            foreach (StackPanel item in wp.Children)
            {
                if (item.Visibility == Visibility.Visible)
                {
                    vis++;
                }
            }
            if (vis == 0)
            {
                gb.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Looks up the grid column at the IsUnique column's display index and makes it read-only.
        /// dgckbIsUnique must belong to dgBody.Columns for its DisplayIndex to point at a real
        /// column.
        /// </summary>
        private void SetIsUniqueasReadonly()
        {
            // The display index is read from the IsUnique column itself, so the same column is
            // found even after the columns have been reordered.
            int index = dgckbIsUnique.DisplayIndex;
            DataGridColumn column = dgBody.ColumnFromDisplayIndex(index);
            if (column != null)
            {
                column.IsReadOnly = true;
            }
        }
        
        /// <summary>
        /// Each label's TypeId identifies the master type it configures. Some are set from enum
        /// values and some from numeric literals. The party label takes one of two literal ids
        /// depending on the supplier-only option, matching how the party list is chosen.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            if(TalleTor.Constants.LoginUserOptions.ShowOnlySuppliersInPurchase)
                lblParty.TypeId = 23;
            else
                lblParty.TypeId = 5;
            lblContraAccount.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ContraAccountsMstTypeId);
            lblTaxClass.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TaxClassMstTypeId);
            lblPriceList.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PriceListMstTypeId);
            lblLocation.TypeId = 8;
            lblAcceptedBin.TypeId = 9;
            lblRejectedBin.TypeId = 9;
            lblVoucherType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherTypeMstTypeId);
            lblExecutive.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExcetuiveMstTypeId);
            lblCurrency.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CurrencyMstTypeId);
            lblExchangeRateType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExchangeRateTypeMstTypeId);
            lblAgent.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.AgentMstTypeId);
            lblTransporter.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TransporterMstTypeId);
            lblRoundoffType.TypeId = 10;
            lblBarcodePolicy.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BarCodePolicyMstTypeId);
            lblCostCentre.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CostCentreId);
            lblWSProduct.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProductsMstTypeId);
        }

        /// <summary>
        /// Reads the role's XML configuration for this menu item. The SendSMS and SendEmail
        /// attributes are parsed as integers and then as booleans, so "0" gives false and any other
        /// integer, such as "1" or "2", gives true; text that is not a number throws
        /// FormatException. Header elements configure the header, summary, product-details and
        /// voucher display panels, and Body elements configure the grids.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement xe = ch.GetScreenConfigurationData(_fmData.MenuItemId, TalleTor.Constants.LoginUserSession._userRoleId);
            if (xe != null && xe.Attribute("SendSMS") != null)
            {
                sendSMS = Convert.ToBoolean(Convert.ToInt32(xe.Attribute("SendSMS").Value));
            }
            if (xe != null && xe.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(xe.Attribute("SendEmail").Value));
            }
            // When the XML has child elements but no Header element, the header panels get no
            // configuration call at all. The else branch below, by contrast, passes them empty
            // element lists.
            if (xe != null && xe.HasElements)
            {
                foreach (XElement x in xe.Elements())
                {
                    if (x.Name.ToString() == "Header")
                    {
                        // The same element list drives the header, footer and product-details
                        // panels; each call pairs a data object with the panel that shows it.
                        List<XElement> els = x.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(els, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(els, _viewModel._footerData, wpSummary);
                        if (TalleTor.Constants.LoginUserOptions.EnableGarments || TalleTor.Constants.LoginUserOptions.EnableFootwear)
                        {
                            ch.GetMasterNameAndConfigValuesAfterConfiguration(els, _viewModel._productDetailsData, wpProductsDetails);
                        }
                        ch.GetTopFieldsConfiguraion(els, wpVoucherDisplay);
                        // Counts the header StackPanels still visible after configuration and
                        // passes that count on for layout adjustment. This loop also throws if a
                        // header child is not a StackPanel.
                        int vis = 0;
                        foreach (StackPanel item in wpHeader.Children)
                        {
                            if (item.Visibility == Visibility.Visible)
                            {
                                vis++;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcess(vis);
                    }
                    else if (x.Name.ToString() == "Body")
                    {
                        // Passed by ref so the helper can fill or replace the dictionary of body
                        // fields the user marked as required.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, x, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                // With no configuration, or one with no child elements, each panel is still
                // processed with an empty element list and the grids with a null body element.
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._footerData, wpSummary);
                if (TalleTor.Constants.LoginUserOptions.EnableGarments || TalleTor.Constants.LoginUserOptions.EnableFootwear)
                {
                    ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._productDetailsData, wpProductsDetails);
                }
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }
        #endregion
    }
}
