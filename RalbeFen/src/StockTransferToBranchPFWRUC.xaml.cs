/*
 * Hosts a WPF screen for a stock transfer voucher to another branch: a header panel, a body grid
 * of product rows and a footer grid, all bound to one ProductionFENTAZAInterBranchViewModel. The
 * main constructor builds the helpers and the view model, binds the three areas, fills the combo
 * boxes and only then attaches the change handlers. Header choices cascade: a branch change
 * reloads locations, possibly contra accounts, then storage bins, transit bins and unit cost; a
 * location change does the last three. Currency, rate type and date changes recompute the exchange
 * rate and refresh each filled row's Rate. Once loaded, the screen sets focus and may open an
 * existing voucher for edit, view, reprint or delete.
 */
using DevExpress.Xpf.Grid;
using GarlaRex;
using PrivoLia;
using PrivoLia.ProductionFENTAZAModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for StockTransferToBranchPFWRUC.xaml
    /// </summary>
    public partial class StockTransferToBranchPFWRUC : UserControl, ITransaction
    {
        #region Public methods

        /// <summary>
        /// Configuration-only constructor: no view model, helpers or event handlers are created, so
        /// only the XAML and the labels' master type ids are set up.
        /// </summary>
        public StockTransferToBranchPFWRUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        public StockTransferToBranchPFWRUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
            tvH = new TrailVersionHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            rh = new ReportHelper();
            msh = new MSGHelper();
            userRequiredBodyDict = new Dictionary<string, string>();

            // The view model is built from the menu item id and must exist before the bindings
            // below, which read its header, body and footer collections.
            _viewModel = new ProductionFENTAZAInterBranchViewModel(_fmData.MenuItemId);
            constructorOpen = true;
            _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            abh = new AccountBarcodeHelper();
            dgFooter.ItemsSource = _viewModel._footerDataSource;

            // Must run after the view model exists, since it reads _headerData.Branch to load the
            // contra account list.
            ApplyComboBoxesItemsSouce();

            //transaction bottom info.
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            // The last voucher text is the series and number joined by a space, e.g. series "A"
            // and number 12 give "A 12"; the Loaded handler passes it to the series display.
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            if (LoginUserOptions.DisableTransitBinFunctionality)
            {
                _viewModel._headerData.IsTBDisable = 1;
            }
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;

            // The company currency is assigned before comboCurrency_SelectionChanged is attached,
            // so this assignment does not go through that handler to GetExchangeRateProcess.
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            ApplyingScreenConfiguration();
            comboCurrency.SelectionChanged += comboCurrency_SelectionChanged;
            this.Loaded += StockTransferToBranchPFWRUC_Loaded;
            comboExchangeRateType.SelectionChanged += comboExchangeRateType_SelectionChanged;
            dpDate.LostFocus += dpDate_LostFocus;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboStorageBin.SelectionChanged += comboStorageBin_SelectionChanged;
            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;

            #region SplitableBarcode
            sbConfigList = new List<PrivoLia.SplitableBarcodeConfigurationData>();
            // The empty list made on the line above is at once replaced by the helper's
            // configuration list.
            sbConfigList = abh.GetSplitableBarcodeConfigurationDataList();
            #endregion

            this.KeyDown += StockTransferToBranchPFWRUC_KeyDown;
            this.KeyUp += StockTransferToBranchPFWRUC_KeyUp;
        }

        void StockTransferToBranchPFWRUC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
            }
        }
        void StockTransferToBranchPFWRUC_KeyUp(object sender, KeyEventArgs e)
        {
        }

        void StockTransferToBranchPFWRUC_Loaded(object sender, RoutedEventArgs e)
        {
            // On load the last voucher is shown first, then focus goes to the header and the first
            // combo box.
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();
            int count = _viewModel._bodyDataSource.Count;

            // Focus moves to the product combo of the last body row, e.g. with 3 rows the row
            // index is 2; an empty body skips this.
            if (count > 0) ch.TransactionsUCProductComboBoxFocusAfterMasterCreation(dgBody, count - 1);

            ScreenLoadingFromReport();
        }
        #endregion

        #region Screen Loading From Report
        /// <summary>
        /// Reads a list from the report helper where entry 0 is the voucher series, entry 1 the
        /// voucher number and entry 2 the mode; a null list, fewer than three entries or a mode
        /// other than the four exact, case-sensitive words leaves the screen as a new voucher.
        /// Convert.ToInt32 throws if entry 1 is not numeric text.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            List<string> data = rh.ScreenLoadingFromReport(_fmData);
            if (data != null)
            {
                if (data.Count > 2)
                {
                    if (data[2] == "Edit")
                    {
                        EditMechanism(data[0], Convert.ToInt32(data[1]));
                    }
                    else if (data[2] == "View")
                    {
                        ViewMechanism(data[0], Convert.ToInt32(data[1]));
                        // View mode also hides the save and edit actions after the voucher is
                        // shown.
                        rh.HideSaveAndEditTransactionOnView(this);
                    }
                    else if (data[2] == "Print")
                    {
                        ReprintMechanism(data[0], Convert.ToInt32(data[1]));
                    }
                    else if (data[2] == "Delete")
                    {
                        DeleteMechanism(data[0], Convert.ToInt32(data[1]));
                    }
                }
            }
        }
        #endregion

        #region comboExecutive_SelectionChanged
        /// <summary>
        /// A storage bin change affects only the unit cost, not any list.
        /// </summary>
        void comboStorageBin_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetUnitCostOfTheProduct();
        }

        /// <summary>
        /// A chosen executive with a positive Id is copied onto every body row; otherwise the
        /// grid's executive column is rebound to the full executive list.
        /// </summary>
        void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (ProductionFENTAZAInterBranchBodyDataNew pfwrIBBDN in _viewModel._bodyDataSource)
                {
                    pfwrIBBDN.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                // Setting the source to null first makes the grid combo rebind even though the
                // same list instance is assigned again.
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }
        }

        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
            TransitBinsList();
            GetUnitCostOfTheProduct();
        }

        /// <summary>
        /// Bins are loaded only when both branch and location are set with positive Ids, though
        /// only the location Id is passed; otherwise an empty list clears the storage bin combo.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }


        /// <summary>
        /// The order matters: locations are reloaded before storage bins, transit bins and unit
        /// cost are recomputed.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            // Only with branch-wise financial accounts enabled is the contra account list reloaded
            // for the new branch; otherwise it keeps the list loaded at construction.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.MST_TYPE_ID_CASH, TalleTor.LandevelEnums.MasterType.CASH_ACCOUNT, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
            comboLocation.ItemsSource = _viewModel.LocationList;
            GetStorageBinsList();
            TransitBinsList();
            GetUnitCostOfTheProduct();
        }

        private void dpDate_LostFocus(object sender, RoutedEventArgs e)
        {
            GetExchangeRateProcess();
        }
        private void comboExchangeRateType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetExchangeRateProcess();
        }


        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetExchangeRateProcess();
        }

        /// <summary>
        /// The exchange rate comes from the helper only when both rate type and currency have
        /// positive Ids, using the header date; otherwise it is 1, e.g. a currency chosen with no
        /// rate type gives 1. In every case each row with a product Id above 0 and a quantity above
        /// 0 raises a Rate change so bound values refresh.
        /// </summary>
        private void GetExchangeRateProcess()
        {
            if (_viewModel._headerData.ExchangeRateType != null && _viewModel._headerData.ExchangeRateType.Id > 0)
            {
                if (_viewModel._headerData.Currency != null && _viewModel._headerData.Currency.Id > 0)
                {
                    _viewModel._headerData.ExchangeRate = ch.GetExchangeRate(_viewModel._headerData.Currency.Id, _viewModel._headerData.ExchangeRateType.Id, _viewModel._headerData.Date);
                    if (_viewModel._bodyDataSource != null)
                    {
                        foreach (ProductionFENTAZAInterBranchBodyDataNew ssIBBDN in _viewModel._bodyDataSource)
                        {
                            // Rows with no chosen product or with a zero quantity get no Rate
                            // change.
                            if (ssIBBDN.Product.Id > 0)
                            {
                                if (ssIBBDN.Qty > 0)
                                {
                                    ssIBBDN.FirePropertyChanged("Rate");
                                }
                            }
                        }
                    }

                }
                else
                {
                    _viewModel._headerData.ExchangeRate = 1;
                    if (_viewModel._bodyDataSource != null)
                    {
                        foreach (ProductionFENTAZAInterBranchBodyDataNew ssIBBDN in _viewModel._bodyDataSource)
                        {
                            if (ssIBBDN.Product.Id > 0)
                            {
                                if (ssIBBDN.Qty > 0)
                                {
                                    ssIBBDN.FirePropertyChanged("Rate");
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                _viewModel._headerData.ExchangeRate = 1;
                if (_viewModel._bodyDataSource != null)
                {
                    foreach (ProductionFENTAZAInterBranchBodyDataNew ssIBBDN in _viewModel._bodyDataSource)
                    {
                        if (ssIBBDN.Product.Id > 0)
                        {
                            if (ssIBBDN.Qty > 0)
                            {
                                ssIBBDN.FirePropertyChanged("Rate");
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Holds the header, body and footer data that the panels and grids are bound to.
        /// </summary>
        private PrivoLia.ProductionFENTAZAModel.ProductionFENTAZAInterBranchViewModel _viewModel;
        private TalleTor.Constants.LandevelMenuItemData _fmData;
        private TrailVersionHelper tvH;
        private ListHelper lh;
        private DataConnHelper dch;
        private VoucherSeriesNoDisplayHelper vsd;
        private ReportHelper rh;
        private ConfigurationHelper ch;
        private MSGHelper msh;
        private MasterPropertiesHelper _mph;

        private bool editMode = false;
        private string _voucherSeries;
        private int editedVoucherNo = 0;
        private string editedVoucherSeries;
        private int voucherNo = 0;
        private string text = string.Empty;
        private Dictionary<string, string> userRequiredBodyDict;
        private AccountBarcodeHelper abh;

        private List<SplitableBarcodeConfigurationData> sbConfigList;

        private ProductionFENTAZABarcodesWindowUC barcodeUC;
        private ProductionFENTAZAInterBranchBodyDataNew barcodeRowData;
        /// <summary>
        /// Set to true by the main constructor once the view model exists.
        /// </summary>
        private bool constructorOpen = false;
        private ProductsSizeWiseQtyWindow uc;
        private bool isProductLoaded = false;

        private bool barcodeValidation = false;
        #endregion

        /// <summary>
        /// Tags each header label with its master type id; the casts and Convert.ToInt32 give the
        /// same integer.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = (int)MstTypeId.MST_TYPE_ID_BRANCH;
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.MST_TYPE_ID_EXECUTIVE);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.MST_TYPE_ID_TRANSACTION_CURRENCY);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.MST_TYPE_ID_EXCHANGE_RATE_TYPE);
            // The to-branch label uses the same master type id as the branch combo lists.
            lblToBranch.TypeId = Convert.ToInt32(MstTypeId.MST_TYPE_ID_INTER_BRANCH_FROM_MST);
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.MST_TYPE_ID_CASH);
            lblLocation.TypeId = (int)MstTypeId.MST_TYPE_ID_LOCATION;
            lblStorageBin.TypeId = (int)MstTypeId.MST_TYPE_ID_STORAGE_BIN;
            lblTransitBin.TypeId = (int)MstTypeId.MST_TYPE_ID_TRANSIT_BIN;
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.MST_TYPE_ID_PRICE_LIST);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.MST_TYPE_ID_TAX_CLASS);

        }



        /// <summary>
        /// Both branch lists take the top 50 masters of the same master type id, split by
        /// MasterType: BRANCH for the source branch and FROM_BRANCH for the destination.
        /// </summary>
        private void ApplyComboBoxesItemsSouce()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.MST_TYPE_ID_INTER_BRANCH_FROM_MST, MasterType.BRANCH);
            comboBranch.ItemsSource = _viewModel.BranchList;

            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCurrency.ItemsSource = _viewModel.TransactionCurrencyList;
            comboPriceList.ItemsSource = _viewModel.PriceList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;

            _viewModel.ToBranchList = lh.GetTop50MastersFromDataBase(MstTypeId.MST_TYPE_ID_INTER_BRANCH_FROM_MST, MasterType.FROM_BRANCH);
            comboToBranch.ItemsSource = _viewModel.ToBranchList;

            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            // Uses whatever branch the view model's header holds at construction; a later branch
            // change reloads it only when branch-wise accounts are enabled.
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.MST_TYPE_ID_CASH, TalleTor.LandevelEnums.MasterType.CASH_ACCOUNT, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;

            // With RMA enabled, the product list loaded in the constructor is replaced by the
            // result of the same call.
            if (LoginUserOptions.EnableRMA)
            {
                _viewModel.WSProductList = new List<CommonMstData>();
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            }
        }

    }
}
