/*
 * A screen for entering an opening-stock voucher, with header, serial-number and product-detail
 * panels, a body grid and a footer grid, all bound to one view model. The menu constructor builds
 * that view model and its helpers, binds the panels and grids to it, wires the grid, combo,
 * text-box and key events, and fills the combo lists. It then seeds the header currency and dates
 * from the financial-year start and applies screen configuration, body sequence settings and
 * option-driven visibility, in that order. Keyboard shortcuts rely on a shared Ctrl flag that a
 * key-down handler sets and the next matching key-up handler clears. The configuration constructor
 * only loads the markup and tags the labels with master type ids.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using FensaLia;
using TalleTor.Constants;
using TalleTor.Rules;
using TalleTor.Helpers;
using ValdaVio;
using ZendaVan;
using RalbeFen.Helpers;
using RalbeFen.Reports;
using PrivoLia.Constants;
using TalleTor.LandevelEnums;

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using Microsoft.Win32;
using Newtonsoft.Json;
using BarcodesValidationHelper = TalleTor.Helpers.BarcodesValidationHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;


namespace RalbeFen.Transactions
{
    public partial class OpeningStockAdvanceUC : UserControl, ITransaction
    {
        #region PRIVATE MEMBERS
        /// <summary>
        /// Of these fields, the code here reads or writes only constructorOpen and isCtrlKeyDown;
        /// the others start at their defaults for handlers elsewhere in the class.
        /// </summary>
        bool editMode = false,
            StopDisplayIndexChanging = false;

        /// <summary>
        /// Starts at -1, which is below any real DataGrid DisplayIndex, since those count from 0.
        /// </summary>
        int currentDisplayIndex = -1;
        string text = string.Empty;
        bool constructorOpen = false,
            isBarcodeGenerate = false;
        int barcodeInstNo = 0;
        long pluMaxInstNo = 0;
        /// <summary>
        /// Begins as an empty root element named "Data", so it is never null before any
        /// configuration is read into it.
        /// </summary>
        XElement screenConfigXElement = new XElement("Data");
        bool editTransactionFromReport = false;
        object obj = null;
        /// <summary>
        /// Set when Ctrl is pressed and cleared on the next key release seen by a shortcut handler.
        /// Ctrl+R or Ctrl+C/V works only if that next release is the letter key. Releasing Ctrl
        /// first clears the flag, because that release is not R, C or V.
        /// </summary>
        bool isCtrlKeyDown = false;
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Used when the screen is opened from a menu. _fmData must be assigned before
        /// PrepareConstructorObjects, because that method reads MenuItemId, the last voucher series
        /// and number from it, and passes it to the body sequence settings.
        /// </summary>
        public OpeningStockAdvanceUC(LandevelMenuItemData fmData)
        {
            // Must run first, because every named control used by PrepareConstructorObjects is
            // created by InitializeComponent.
            InitializeComponent();
            this._fmData = fmData;
            PrepareConstructorObjects();
        }

        /// <summary>
        /// Used for screen configuration. It creates no view model, binds nothing and subscribes no
        /// events, including Loaded, so LoadingProcess never runs for an instance built this way.
        /// The bool value is not read.
        /// </summary>
        public OpeningStockAdvanceUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        #endregion

        #region EVENTS
        private void OpeningStockAdvanceUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }

        /// <summary>
        /// Runs once from the menu constructor. The view model comes first because every
        /// DataContext and ItemsSource below points into it. Event wiring follows, then list
        /// loading, then header defaults, then the configuration and visibility steps, which read
        /// control state left by the steps before them.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            _viewModel = new OpeningStockAdvanceViewModel(_fmData.MenuItemId);
            userRequiredBodyDict = new Dictionary<string, string>();
            sbConfigList = new List<SplitableBarcodeConfigurationData>();
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            ih = new ImportHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            abh = new AccountBarcodeHelper();
            rh = new ReportHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            sh = new SequenceHelper();
            lh = new ListHelper();
            cmh = new CommonHelper();
            bvh = new BarcodesValidationHelper();
            constructorOpen = true;
            VoucherList = new List<string>();
            // Header, serial-number and voucher-display panels all bind to the same header object,
            // so a value set on it reaches all three panels.
            wpHeader.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            wpProductsDetails.DataContext = _viewModel._productDetailsData;
            // Body and footer grids take their rows from the view model's collections.
            // FocusOnBodyDataGrid and the Ctrl+C/V shortcuts act on these rows.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._summaryDataSource;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.LoadingRow += dgBody_LoadingRow;
            // These are Preview (tunnelling) handlers, so they run before the bubbling KeyUp on
            // the UserControl. Ctrl+C or Ctrl+V inside the grid clears the Ctrl flag before
            // OpeningStockAdvanceUC_KeyUp sees it.
            dgBody.PreviewKeyDown += new KeyEventHandler(dgBody_PreviewKeyDown);
            dgBody.PreviewKeyUp += new KeyEventHandler(dgBody_PreviewKeyUp);
            dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
            dgBody.ColumnReordering += new EventHandler<DataGridColumnReorderingEventArgs>(dgBody_ColumnReordering);
            dgBody.ColumnDisplayIndexChanged += new EventHandler<DataGridColumnEventArgs>(dgBody_ColumnDisplayIndexChanged);
            comboExecutive.SelectionChanged += new SelectionChangedEventHandler(comboExecutive_SelectionChanged);
            comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);
            comboLocation.SelectionChanged += new SelectionChangedEventHandler(comboLocation_SelectionChanged);
            txtExchangeRate.LostFocus += new RoutedEventHandler(txtExchangeRate_LostFocus);
            // Loaded is hooked only here, so LoadingProcess runs only for menu-opened instances.
            // It runs after this constructor work has finished.
            this.Loaded += OpeningStockAdvanceUC_Loaded;
            this.KeyDown += OpeningStockAdvanceUC_KeyDown;
            this.KeyUp += OpeningStockAdvanceUC_KeyUp;
            _viewModel.AccountList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.CashType, MasterType.Account_OR_Owner);
            _viewModel.ContraAccountList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.ContraAccountType, MasterType.Account_OR_Owner);
            // Fills the combo sources. Among other things, it rebuilds the account and
            // contra-account lists for the header branch.
            AssignComboBoxesItemsSource();
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            // The value is only a placeholder, because the out parameter of
            // GetCompanyCurrencyForOpeningStock always overwrites it before it is read.
            DateTime FYStartDate = DateTime.Today.Date;
            _viewModel._headerData.Currency = ch.GetCompanyCurrencyForOpeningStock(out FYStartDate);
            _viewModel._headerData.Date = FYStartDate;
            // The as-at date is the day before the financial-year start. For example, a year
            // starting on the first of a month gives an as-at date on the last day of the previous
            // month.
            _viewModel._headerData.AsAtDate = FYStartDate.AddDays(-1);
            // Configuration is applied before EnableFillButton, because that method decides the
            // fill button only from the panel visibility it finds when called.
            ApplyingScreenConfiguration();
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);
            EnableFillButton();
            EnableFieldsBasedOnOptions();
            // With duplicate barcodes disallowed, the IsUnique column is locked so the user cannot
            // change it per row.
            if (LoginUserOptions.DoNotAllowDuplicateBarcode)
            {
                SetIsUniqueasReadonly();
            }
            // Combines the menu's last voucher series and number into one display string for the
            // header.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
        }

        /// <summary>
        /// Ctrl+R sends the user to the body grid. The flag is cleared on any key release that
        /// follows Ctrl, so a second R without pressing Ctrl again does nothing.
        /// </summary>
        private void OpeningStockAdvanceUC_KeyUp(object sender, KeyEventArgs e)
        {
            if (isCtrlKeyDown)
            {
                if (e.Key == Key.R)
                {
                    FocusOnBodyDataGrid();
                }
                isCtrlKeyDown = false;
            }
        }

        /// <summary>
        /// Only records that Ctrl went down. The action itself is taken on key release by the KeyUp
        /// handlers.
        /// </summary>
        private void OpeningStockAdvanceUC_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.LeftCtrl) || (e.Key == Key.RightCtrl))
            {
                isCtrlKeyDown = true;
            }
        }

        /// <summary>
        /// Does nothing when the body collection is null or empty. Otherwise it selects row index
        /// 0. GetRow can return null, for example when that row has no container yet, and then
        /// nothing is selected.
        /// </summary>
        public void FocusOnBodyDataGrid()
        {
            if ((_viewModel._bodyDataSource != null) && (_viewModel._bodyDataSource.Count > 0))
            {
                DataGridRow secondRow = DataGridHelper.GetRow(dgBody, 0);//SETTING FIRST ROW SELECTED.
                if (secondRow != null)
                {
                    secondRow.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Ctrl+C copies a row and Ctrl+V adds a new row to the grid. Any other key released while
        /// the flag is set just clears it.
        /// </summary>
        private void dgBody_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (isCtrlKeyDown)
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

        private void AssignComboBoxesItemsSource()
        {
            // Branches are fetched fresh (top 50) and stored on the view model before binding. The
            // other combos bind to lists the view model already holds.
            _viewModel.BranchList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Master, MasterType.Branch);
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            // The grid's executive column shares the same list instance as the header executive
            // combo.
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;

            _viewModel.SupplierAccountList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.SupplierAccountType, MasterType.Account_OR_Owner);
            _viewModel.BarCodePolicyList = new MstHelper().GetBarcodePolicyList();
            comboBarcodePolicy.ItemsSource = _viewModel.BarCodePolicyList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            // Account and contra-account lists depend on the header branch as it stands at this
            // point. They are built from the cash-accounts group and the contra type respectively,
            // and then rebound to their combos.
            _viewModel.AccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CashAccountsGroup, MasterType.Account_OR_Owner,_viewModel._headerData.Branch);
            comboAccount.ItemsSource = _viewModel.AccountList;
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.ContraAccountType, MasterType.Account_OR_Owner, _viewModel._headerData.Branch);
            comboRack.ItemsSource = _viewModel.RacksLIst;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            // Product-attribute combos are bound only when garments or footwear is enabled.
            // Otherwise they keep whatever source the markup gives them.
            if ((LoginUserOptions.EnableGarments) || (LoginUserOptions.EnableFootwear))
            {
                _viewModel.PDProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.POSItemGroupType, MasterType.Account_OR_Owner);
                comboProduct.ItemsSource = _viewModel.PDProductList;
                comboBrand.ItemsSource = _viewModel.BrandList;
                comboCategory.ItemsSource = _viewModel.CategoryList;
                comboSubCategory.ItemsSource = _viewModel.SubCategoryList;
                comboType.ItemsSource = _viewModel.TypeList;
                comboSubType.ItemsSource = _viewModel.SubTypeList;
                comboStyle.ItemsSource = _viewModel.StyleList;
                comboVariant.ItemsSource = _viewModel.VariantList;
                comboColor.ItemsSource = _viewModel.ColorList;
                // From-size and to-size share one size list, so both offer the same choices.
                comboFromSize.ItemsSource = _viewModel.SizeList;
                comboToSize.ItemsSource = _viewModel.SizeList;
            }
            _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            comboWSProduct.ItemsSource = _viewModel.WSProductList;
        }


        /// <summary>
        /// Tags each custom combo with the master type of the data it lists, so each combo carries
        /// its own type id for opening master windows.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.Master);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.Tariff);
            comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            comboBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId.BarcodePolicy);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.LocationType);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            comboStorageBin.TypeId = Convert.ToInt32(MstTypeId.BinType);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            dgComboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCenter);
            comboWSProduct.TypeId = Convert.ToInt32(MstTypeId.POSItemGroupType);
            comboAccount.TypeId = Convert.ToInt32(MstTypeId.CashType);


        }

        /// <summary>
        /// The fill button is shown if any one of the consignment, ratio, rack or style-number
        /// panels is visible, and collapsed otherwise. It is not re-evaluated when those panels
        /// change later.
        /// </summary>
        private void EnableFillButton()
        {
            if ((spConsignmentNo.Visibility == System.Windows.Visibility.Visible) || (spRatioWithVAT.Visibility == System.Windows.Visibility.Visible) || (spRatioWithoutVAT.Visibility == System.Windows.Visibility.Visible) || (spRack.Visibility == System.Windows.Visibility.Visible) || (spStyleNumber.Visibility == System.Windows.Visibility.Visible))
            {
                btnConsignmentNoFill.Visibility = Visibility.Visible;
            }
            else
            {
                btnConsignmentNoFill.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// RMA mode keeps the attribute and RMA columns and adapts the product and serial panels to
        /// garments or footwear. Without RMA, those columns are hidden and the sales rate in the
        /// cost-centre currency is locked. Both paths end by hiding the product-details group if
        /// none of its panels is left visible.
        /// </summary>
        private void EnableFieldsBasedOnOptions()
        {
            if (LoginUserOptions.EnableRMA)
            {
                // The attribute columns and their footer counterparts are hidden only when
                // garments, footwear and transaction-level attributes are all off.
                if ((!LoginUserOptions.EnableGarments) && (!LoginUserOptions.EnableFootwear) && (!LoginUserOptions.EnableTransactionLevelProductAttributes))
                {
                    dgType.Visibility = System.Windows.Visibility.Collapsed;
                    dgtcFtrTType.Visibility = System.Windows.Visibility.Collapsed;

                    dgColor.Visibility = System.Windows.Visibility.Collapsed;
                    dgtcFtrColor.Visibility = System.Windows.Visibility.Collapsed;
                    dgSize.Visibility = System.Windows.Visibility.Collapsed;
                    dgtcFtrSize.Visibility = System.Windows.Visibility.Collapsed;
                    dgBrand.Visibility = System.Windows.Visibility.Collapsed;
                    dgtcFtrTBrand.Visibility = System.Windows.Visibility.Collapsed;
                    dgCategory.Visibility = System.Windows.Visibility.Collapsed;
                    dgtcFtrTCategory.Visibility = System.Windows.Visibility.Collapsed;
                    dgSubCategory.Visibility = System.Windows.Visibility.Collapsed;
                    dgtcFtrTSubCategory.Visibility = System.Windows.Visibility.Collapsed;
                    dgSubType.Visibility = System.Windows.Visibility.Collapsed;
                    dgtcFtrTSubType.Visibility = System.Windows.Visibility.Collapsed;
                    dgStyle.Visibility = System.Windows.Visibility.Collapsed;
                    dgtcFtrTStyle.Visibility = System.Windows.Visibility.Collapsed;
                    dgVariant.Visibility = System.Windows.Visibility.Collapsed;
                    dgtcFtrTVariant.Visibility = System.Windows.Visibility.Collapsed;
                    gbSerialNo.Visibility = System.Windows.Visibility.Collapsed;
                    
                }
                
                // Garments takes priority. When garments and footwear are both enabled, only the
                // garments layout applies, because footwear is an else branch.
                if (LoginUserOptions.EnableGarments)
                {
                    gbProductsDetails.Visibility = System.Windows.Visibility.Visible;
                    gbSerialNo.Visibility = System.Windows.Visibility.Visible;
                    spFWIsMB.Visibility = System.Windows.Visibility.Collapsed;
                    spColor.Visibility = System.Windows.Visibility.Collapsed;
                    spFromSize.Visibility = System.Windows.Visibility.Collapsed;
                    spToSize.Visibility = System.Windows.Visibility.Collapsed;
                    spTotalQty.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if (LoginUserOptions.EnableFootwear)
                {
                    gbProductsDetails.Visibility = System.Windows.Visibility.Visible;
                    spProduct.Visibility = System.Windows.Visibility.Collapsed;
                    spIsMB.Visibility = System.Windows.Visibility.Collapsed;
                    spColor.Visibility = System.Windows.Visibility.Collapsed;
                    spBrand.Visibility = System.Windows.Visibility.Collapsed;
                    spCategory.Visibility = System.Windows.Visibility.Collapsed;
                    spSubCategory.Visibility = System.Windows.Visibility.Collapsed;
                    spType.Visibility = System.Windows.Visibility.Collapsed;
                    spSubType.Visibility = System.Windows.Visibility.Collapsed;
                    spVariant.Visibility = System.Windows.Visibility.Collapsed;
                    spStyle.Visibility = System.Windows.Visibility.Collapsed;
                    spStyleNo.Visibility = System.Windows.Visibility.Collapsed;
                    spPartNo2.Visibility = System.Windows.Visibility.Collapsed;
                    gbSerialNo.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    gbSerialNo.Visibility = System.Windows.Visibility.Visible;
                }
                // In RMA mode the line-info column is always read-only.
                dgtcLineInfo.IsReadOnly = true;
                // The ratio-without-VAT and margin-percentage columns appear only when additional
                // margin per sales rate is on and ratio-wise calculation is off. If both options
                // are on, nothing here changes them.
                if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate)
                {
                    if (!LoginUserOptions.EnableRatioWiseCalculations)
                    {
                        dgtcRatioWithoutVAT.Visibility = System.Windows.Visibility.Visible;
                        dgtcFtrRatioWithoutVAT.Visibility = System.Windows.Visibility.Visible;
                        dgtcMarginPercentage.Visibility = System.Windows.Visibility.Visible;
                        dgtcFtrMarginPercentage.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
            else
            {
                // Without RMA, every body column is hidden together with its footer column, so the
                // two grids stay aligned.
                dgBrand.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrTBrand.Visibility = System.Windows.Visibility.Collapsed;
                dgCategory.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrTCategory.Visibility = System.Windows.Visibility.Collapsed;
                dgSubCategory.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrTSubCategory.Visibility = System.Windows.Visibility.Collapsed;
                dgType.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrTType.Visibility = System.Windows.Visibility.Collapsed;
                dgSubType.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrTSubType.Visibility = System.Windows.Visibility.Collapsed;
                dgStyle.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrTStyle.Visibility = System.Windows.Visibility.Collapsed;
                dgVariant.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrTVariant.Visibility = System.Windows.Visibility.Collapsed;

                dgtcSalesRateInCC.IsReadOnly = true;
                dgtcMarginPercentage.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrMarginPercentage.Visibility = System.Windows.Visibility.Collapsed;
                dgtcSaleDiscPercentage.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrSaleDiscPercentage.Visibility = System.Windows.Visibility.Collapsed;
                dgtcConsignmentNo.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrConsignmentNo.Visibility = System.Windows.Visibility.Collapsed;
                dgtcPartNo2.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrPartNo2.Visibility = System.Windows.Visibility.Collapsed;
                dgckbManualBarcode.Visibility = System.Windows.Visibility.Collapsed;
                dgckbIsUnique.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrManualBarcode.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrIsUnique.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpRMA.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpFtrRMA.Visibility = System.Windows.Visibility.Collapsed;
                dgRack.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrRack.Visibility = System.Windows.Visibility.Collapsed;
                dgtcStyleNo.Visibility = System.Windows.Visibility.Collapsed;
                dgtcFtrStyleNo.Visibility = System.Windows.Visibility.Collapsed;
            }
            // This runs after both branches, so a product-details group with all its panels
            // collapsed disappears in either mode.
            CheckChildrensIngroupBox(gbProductsDetails, wpProductsDetails);
        }

        /// <summary>
        /// Counts the visible children and collapses the group box when the count is zero. It never
        /// makes the group visible again. The foreach casts every child to StackPanel, so the wrap
        /// panel is expected to hold only StackPanels.
        /// </summary>
        public void CheckChildrensIngroupBox(CustomGroupBox gb, WrapPanel wp)
        {
            int count = 0;
            foreach (StackPanel childElement in wp.Children)
            {
                if (childElement.Visibility == Visibility.Visible)
                {
                    count += 1;
                }
            }
            if (count == 0)
            {
                gb.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// The display index is read from the IsUnique column itself, so the same column is found
        /// even after the columns have been reordered.
        /// </summary>
        private void SetIsUniqueasReadonly()
        {

            int currentTextBoxIndex = dgckbIsUnique.DisplayIndex;
            var column = dgBody.ColumnFromDisplayIndex(currentTextBoxIndex);
            if (column != null)
            {
                // The flag is set on the column itself, so it covers every row, including rows
                // added later.
                column.IsReadOnly = true;
            }

        }
        #region SCREEN CONFIGURATION RELATED
        /// <summary>
        /// Runs only from the configuration constructor. Branch, location and storage bin get fixed
        /// numeric ids; the other labels use MstTypeId values. Product-attribute labels are tagged
        /// only when garments or footwear is enabled.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblAccount.TypeId = Convert.ToInt32(MstTypeId.CashType);
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.ContraAccountType);
            lblBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId.BarcodePolicy);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.Tariff);
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCenter);
            if ((LoginUserOptions.EnableGarments) || (LoginUserOptions.EnableFootwear))
            {
                lblProduct.TypeId = Convert.ToInt32(MstTypeId.POSItemGroupType);
                lblBrand.TypeId = Convert.ToInt32(MstTypeId.POSBrandType);
                lblCategory.TypeId = Convert.ToInt32(MstTypeId.POSCategoryType);
                lblSubCategory.TypeId = Convert.ToInt32(MstTypeId.POSSubCategoryType);
                lblType.TypeId = Convert.ToInt32(MstTypeId.POSTypeType);
                lblSubType.TypeId = Convert.ToInt32(MstTypeId.POSSubTypeType);
                lblStyle.TypeId = Convert.ToInt32(MstTypeId.POSStyleType);
                lblVariant.TypeId = Convert.ToInt32(MstTypeId.POSVariantType);
            }
            // The without-serial product label is tagged with the same item-group type as the
            // product label, whatever the garments and footwear options are.
            lblWSProduct.TypeId = Convert.ToInt32(MstTypeId.POSItemGroupType);
        }
        #endregion
        #endregion

    }
}
