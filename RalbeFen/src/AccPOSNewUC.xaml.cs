/*
 * Runs a point-of-sale sales screen as a WPF user control. The constructor builds helper objects
 * and a view model, binds the header, article, footer, summary and grid panels to that view model,
 * fills the combo boxes and hooks the event handlers. When the control loads, it shows the last
 * voucher number, moves focus to the article panel and, if a report asked for it, opens a voucher
 * in Edit, View, Print or Delete mode. Keyboard handling works on the selected row of the body
 * grid: F3 changes quantity, F4 removes the row and F8 changes rate. After each of these the view
 * model's summary is recalculated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using ValdaVio;
using System.Data.SqlClient;
using PrivoLia;
using ZendaVan;
using GarlaRex.ControlFactory.CustomControls;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System.Data;
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using FensaLia;
using TalleTor;
using Microsoft.CSharp;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccPOSNewUC.xaml
    /// </summary>
    public partial class AccPOSNewUC : UserControl, ITransaction
    {
        #region  Private Variable Declarations

        private string _voucherSeries = string.Empty;
        private string editedVoucherSeries = string.Empty;
        private bool editMode = false;
        private bool sendSMS = false;
        private bool sendEmail = false;
        /// <summary>
        /// Starts as an empty list, so code can add to it without a null check.
        /// </summary>
        List<XElement> colorsColumnXEle = new List<XElement>();
        private bool IsShortCtrlKeyDown = false;
        private decimal previousCash = 0;
        private decimal previousCard = 0;
        private bool IsDuplicateSMWindow = false;
        public bool isReposting = false;
        public bool isAdhocSales = false;
        #endregion

        #region Conctructor
        /// <summary>
        /// _fmData is stored before PrepareConstructorObjects runs, because that method reads its
        /// last voucher series and number and passes it to the sequence helper.
        /// </summary>
        public AccPOSNewUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }
        /// <summary>
        /// The steps here run in a set order. The helpers and the view model are created first,
        /// since every later step reads them. The combo lists are then filled from the header's
        /// branch. Screen configuration and sequence settings come after all bindings exist, and
        /// ApplyDefaultValues is called near the end so it copies the values left by the earlier
        /// steps.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            myStyle = new ResourceDictionary();
            myStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/DataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            // Rows of the body grid take the selection style from the shared resource library.
            dgBody.RowStyle = (Style)myStyle["DataGridRowIsSelectedStyle"];

            ch = new ConfigurationHelper();
            lh = new ListHelper();
            abh = new AccountBarcodeHelper();
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            ih = new ImportHelper();
            sh = new SequenceHelper();
            msh = new MSGHelper();

            // Builds the view model for the POS screen's menu item id; the panels bound below are
            // data objects owned by this view model.
            _viewModel = new AccPOSNewViewModel((int)MenuItemId.AccountPOSScreen);
            userRequiredBodyDict = new Dictionary<string, string>();
            wpArticle.DataContext = _viewModel._articlesData;
            wpHeader.DataContext = _viewModel._headerData;
            wpFooter.DataContext = _viewModel._sendSMSWhatsappData;


            wpVoucherDisplay.DataContext = _viewModel._summaryData;
            // Combines the last series and number into one display string, which LoadingProcess
            // later hands to the voucher display helper.
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            // Item sources are assigned before the branch and location SelectionChanged handlers
            // are attached a few lines below.
            ComboBoxesItemSources();
            wpCollection.DataContext = _viewModel._summaryData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            // The grid gets two LoadingRow subscriptions, this one and dgBody_LoadingRow further
            // down, so both handlers run for every generated row.
            dgBody.LoadingRow += dgArticles_LoadingRow;
            dgBody.PreviewKeyDown += dgArticles_PreviewKeyDown;

            dgFooter.ItemsSource = _viewModel._summaryDataSource;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();

            ApplyingScreenConfiguration();
            // Runs after ApplyingScreenConfiguration, so the sequence settings for the body and
            // footer grids apply on top of the configured layout.
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);
            txtBarcode.GotFocus += txtBarcode_GotFocus;
            txtQty.GotFocus += txtQty_GotFocus;
            this.Loaded += AccPOSNewUC_Loaded;
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            comboSalesAccount.SelectionChanged += comboSalesAccount_SelectionChanged;

            comboPriceList.SelectionChanged += comboPriceList_SelectionChanged;
            // The inclusive flag starts as true only when the login options turn it on for sales;
            // otherwise the view model's own default stays.
            if (LoginUserOptions.InclusiveInSales)
            {
                _viewModel._summaryData.Inclusive = true;

            }
            GotFocusForTestFields();

            // A KeyDown anywhere inside the control bubbles up to here and reaches the
            // function-key logic, unless a child control has already marked the key handled.
            this.KeyDown += AccPOSNewUC_KeyDown;

            txtCard.GotFocus += txtCard_GotFocus; 
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;
            txtCard.LostFocus += txtCard_LostFocus;
            dgBody.LoadingRow += dgBody_LoadingRow;

           
            dgtcRate.FontWeight = FontWeights.Bold;
            // The rate column gets a bold cell font and the header style built by
            // GetHeaderElementStyle.
            dgtcRate.HeaderStyle = GetHeaderElementStyle();
            // Keeps a cache of 30 footer rows on each side of the visible area and scrolls by item
            // rather than by pixel.
            dgFooter.SetValue(VirtualizingPanel.CacheLengthProperty, 30.0);
            dgFooter.SetValue(VirtualizingPanel.CacheLengthUnitProperty, VirtualizationCacheLengthUnit.Item);
            dgFooter.SetValue(ScrollViewer.CanContentScrollProperty, true);

            _viewModel._headerData.UserName =LoginUserSession._userName;
            // Runs after the session user name and the other header values are set, so the
            // configuration copies capture them.
            ApplyDefaultValues();

            _viewModel._summaryData.FuelPrice = LoginUserOptions.CurrentFuelPrice;

        }

        private void AccPOSNewUC_KeyDown(object sender, KeyEventArgs e)
        {
            POSScreenKeyUpEvent(e);
        }
        /// <summary>
        /// Called from the KeyDown handler. Each key works on the row found by the loop below, and
        /// each path ends by recalculating the summary.
        /// </summary>
        private void POSScreenKeyUpEvent(KeyEventArgs e)
        {
            // F3, F4 and F8 each find the selected row by scanning the visible grid rows. The loop
            // index is bumped by one before the break and rowFound is set, so a found row gives a
            // 1-based row number and rowFound false means no row is selected. Each handler then
            // reads the list at position minus one.
            if (e.Key == Key.F3 && !TalleTor.Constants.LoginUserOptions.DisableQtyModificationForF3Button)
            {
                int _currentRowIndex1 = 0;
                bool rowFound = false;
                for (_currentRowIndex1 = 0; _currentRowIndex1 < _viewModel._bodyDataSource.Count(); _currentRowIndex1++)
                {
                    DataGridRow rowItem = DataGridHelper.GetRow(dgBody, _currentRowIndex1);
                    if (rowItem != null)
                    {
                        if (rowItem.IsSelected)
                        {
                            _currentRowIndex1 += 1;
                            rowFound = true;
                            break;
                        }
                    }
                }
                // Example: if the third visible row is selected, the loop breaks at index 2, which
                // is bumped to 3, and OpenQtyUpdationWindow(3) edits list item 2.
                if (rowFound && _currentRowIndex1 > 0)
                {
                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count >= _currentRowIndex1)
                    {
                        OpenQtyUpdationWindow(_currentRowIndex1);
                    }
                    _viewModel.UpdateSummaryData();
                    txtBarcode.Focus();
                }
            }
            else if (e.Key == Key.F4)
            {
                int _currentRowIndex1 = 0;
                bool rowFound = false;
                for (_currentRowIndex1 = 0; _currentRowIndex1 < _viewModel._bodyDataSource.Count(); _currentRowIndex1++)
                {
                    DataGridRow rowItem = DataGridHelper.GetRow(dgBody, _currentRowIndex1);
                    if (rowItem != null)
                    {
                        if (rowItem.IsSelected)
                        {
                            _currentRowIndex1 += 1;
                            rowFound = true;
                            break;
                        }
                    }
                }
                if (rowFound && _currentRowIndex1 > 0)
                {
                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count >= _currentRowIndex1)
                    {
                        // Example for the focus step below: with 5 rows and row 2 removed, the
                        // count is 4 and 2 < 4, so index 1 is selected, the row that moved up into
                        // the gap. Removing row 5 leaves 5 not less than 4, so the last row, index
                        // 3, is selected. When the list becomes empty, GetBorderRowFocus does
                        // nothing.
                        DeleteRightsVerification(_currentRowIndex1);
                    }
                    _viewModel.UpdateSummaryData();
                    if (_currentRowIndex1 < _viewModel._bodyDataSource.Count() && _currentRowIndex1 != 0)
                    {
                        GetBorderRowFocus(_currentRowIndex1 - 1);
                        ShowingFocusOnRecentlyAddedProduct(_currentRowIndex1 - 1);
                    }
                    else
                    {
                        GetBorderRowFocus(_viewModel._bodyDataSource.Count() - 1);
                        ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.Count() - 1);
                    }

                }
            }
            else if (e.Key == Key.F8 && !TalleTor.Constants.LoginUserOptions.DisableRateModificationForF8Button)
            {
                int _currentRowIndex1 = 0;
                bool rowFound = false;
                for (_currentRowIndex1 = 0; _currentRowIndex1 < _viewModel._bodyDataSource.Count(); _currentRowIndex1++)
                {
                    DataGridRow rowItem = DataGridHelper.GetRow(dgBody, _currentRowIndex1);
                    if (rowItem != null)
                    {
                        if (rowItem.IsSelected)
                        {
                            _currentRowIndex1 += 1;
                            rowFound = true;
                            break;
                        }
                    }
                }
                if (rowFound && _currentRowIndex1 > 0)
                {
                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count >= _currentRowIndex1)
                    {
                        // When the option requires authentication, the new rate comes from the
                        // verification window's header BillDiscRate. It is applied only if OK was
                        // clicked and the check passed; the rate window is not opened in that
                        // case.
                        if (LoginUserOptions.RequiredAuthenticationWhileRateChanging)
                        {
                            UserDeleteRightsVerificationWindow _winUserDelete = new UserDeleteRightsVerificationWindow(true, "Updatable Rate");
                            if (_winUserDelete._cwin.OKClicked && _winUserDelete.isDeleteValid)
                            {
                                _viewModel._bodyDataSource[_currentRowIndex1 - 1].Rate = _winUserDelete._headerData.BillDiscRate;
                            }
                        }
                        else
                        {
                            OpenRateUpdationWindow(_currentRowIndex1);
                        }
                    }
                    _viewModel.UpdateSummaryData();
                }
            }
        }
        /// <summary>
        /// x is the 1-based row number. The window opens with 0 and the current rate in mode 2, and
        /// the typed value is read from its txtQty box. A value of zero or less shows a warning and
        /// opens the window again by recursion, which repeats until a positive value is given or
        /// the dialog is not confirmed with OK.
        /// </summary>
        private void OpenRateUpdationWindow(int x)
        {
            CustomUpdationWindow _win = new CustomUpdationWindow(0, _viewModel._bodyDataSource[x - 1].Rate, 2);
            if (_win._cwin.OKClicked)
            {
                if (Convert.ToDecimal(_win.txtQty.Text) > 0)
                {
                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count >= x)
                    {
                        _viewModel._bodyDataSource[x - 1].Rate = Convert.ToDecimal(_win.txtQty.Text);
                        AccPOSNewBodyData _bodyData = _viewModel._bodyDataSource[x - 1];
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Rate should be greater than zero.");
                    OpenRateUpdationWindow(x);
                }
            }
        }
        private void OpenQtyUpdationWindow(int x)
        {
            // Opens in mode 1 with the row's available Balance and current Qty.
            CustomUpdationWindow _win = new CustomUpdationWindow(_viewModel._bodyDataSource[x - 1].Balance, _viewModel._bodyDataSource[x - 1].Qty, 1);


            if (_win._cwin.OKClicked)
            {
                // A quantity is accepted when it is positive and either within Balance or the
                // negative-stock option is off. Example: with Balance 5 and the option on, 7 is
                // refused and the window reopens; with the option off, 7 is accepted. A value of 0
                // is always refused.
                if (Convert.ToDecimal(_win.txtQty.Text) > 0
                    && (
                      Convert.ToDecimal(_win.txtQty.Text) <= _viewModel._bodyDataSource[x - 1].Balance
                      ||
                      !TalleTor.Constants.LoginUserOptions.DoNotAllowNegativeStock
                    )
                    )
                {
                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count >= x)
                    {
                        _viewModel._bodyDataSource[x - 1].Qty = Convert.ToDecimal(_win.txtQty.Text);
                        AccPOSNewBodyData _bodyData = _viewModel._bodyDataSource[x - 1];
                    }

                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Qty should be greater than zero and should be less than or equal to Avail Qty.");
                    OpenQtyUpdationWindow(x);
                }
            }
        }
        /// <summary>
        /// Removes the row at 1-based position x, then has the helper renumber the grid's row
        /// headers for the new count. No confirmation is asked here.
        /// </summary>
        private void DeleteRightsVerification(int x)
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count >= x)
            {
                _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[x - 1]);
                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
            }
        }
        /// <summary>
        /// Selects the row at index and clears selection on every other row, so only one row stays
        /// selected. Rows for which the helper returns no container are skipped, and a negative
        /// index selects nothing but still clears the others.
        /// </summary>
        private void GetBorderRowFocus(int index)
        {
            var someInnerProperty = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                int selectRowIndex = index;
                if (selectRowIndex >= 0 && dgBody.ItemsSource != null)
                {
                    DataGridRow rowItem = DataGridHelper.GetRow(dgBody, selectRowIndex);
                    if (rowItem != null)
                    {
                        rowItem.IsSelected = true;
                    }
                }
                // IndexOf gives each item's position, so a row is deselected unless its position
                // equals selectRowIndex.
                foreach (AccPOSNewBodyData x in _viewModel._bodyDataSource)
                {
                    if (_viewModel._bodyDataSource.IndexOf(x) != selectRowIndex)
                    {
                        DataGridRow rowItem = DataGridHelper.GetRow(dgBody, _viewModel._bodyDataSource.IndexOf(x));
                        if (rowItem != null)
                        {
                            rowItem.IsSelected = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Focuses the cell at index in the first column that is visible and not read-only, scrolls
        /// it into view, and then always returns focus to the barcode box so scanning can continue.
        /// Any exception is shown as an error message instead of propagating.
        /// </summary>
        private void ShowingFocusOnRecentlyAddedProduct(int index)
        {
            try
            {
                if (dgBody != null)
                {
                    UserControl columnControl = new UserControl();
                    int i = 0;
                    DataGridColumn column = dgBody.Columns[0];
                    // The loop stops at the first visible, editable column, and i then holds that
                    // column's position for GetCell.
                    for (i = 0; i < dgBody.Columns.Count; i++)
                    {
                        column = dgBody.Columns[i];
                        if (column != null)
                        {
                            if (column.Visibility == Visibility.Visible && !column.IsReadOnly)
                            {
                                break;
                            }
                        }
                    }
                    int rowIndex = index;
                    DataGridCell cell = DataGridHelper.GetCell(dgBody, rowIndex, i);
                    if (cell != null)
                    {
                        cell.Focus();
                        if (dgBody.CurrentItem != null && dgBody.CurrentColumn != null)
                        {
                            // Sets the outer scroll viewer to offset 1 before asking the grid to
                            // bring the current item and column into view.
                            this.svDataGrid.ScrollToVerticalOffset(1);
                            dgBody.ScrollIntoView(dgBody.CurrentItem, dgBody.CurrentColumn);
                        }
                    }
                    txtBarcode.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        private void AccPOSNewUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }


        private void comboArticle_Loaded(object sender, RoutedEventArgs e)
        {
            LoadedForProductComboBox();
        }

        /// <summary>
        /// Gives keyboard focus to the narration box as soon as it loads; the as-cast skips the
        /// call if the sender is not a TextBox.
        /// </summary>
        private void txtNarration1_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox t = sender as TextBox;
            if (t != null)
            {
                t.Focus();
            }
        }

        private void chbxNA_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as CheckBox).Focus();
        }

        /// <summary>
        /// Order matters: the last voucher number is shown and focus is placed in the article panel
        /// before any report-driven load can switch the screen into edit, view, print or delete
        /// mode.
        /// </summary>
        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
            ch.ControlFocusApplying(wpArticle);
            ScreenLoadingFromReport();
        }
        /// <summary>
        /// Looks up the session menu entries for this screen and passes the first to the report
        /// helper. The helper returns a list: the third item names the action, the first is passed
        /// on as a string and the second is converted to an int. Lists with fewer than three items,
        /// and any other action text, leave the screen as a new entry.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            List<LandevelMenuItemData> list = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals((int)MenuItemId.AccountPOSScreen)).ToList();
            if (list != null && list.Count > 0)
            {

                ReportHelper rh = new ReportHelper();
                List<string> data = rh.ScreenLoadingFromReport(list[0]);
                if (data != null)
                {
                    if (data != null && data.Count > 2)
                    {
                        if (data[2] == "Edit")
                        {
                            EditMechanism(data[0], Convert.ToInt32(data[1]));
                        }
                        else if (data[2] == "View")
                        {
                            ViewMechanism(data[0], Convert.ToInt32(data[1]));
                            // In View mode the save and edit actions of this control are hidden
                            // after the voucher loads.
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
        }
        /// <summary>
        /// The party, sales, cash and card account lists are queried once for the header's branch
        /// at construction time. The other combos take lists already held by the view model. The
        /// executive list backs both executive combos, and the sales account list backs both sales
        /// account combos.
        /// </summary>
        private void ComboBoxesItemSources()
        {
            // Loads up to the first 50 branch masters as options.
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Option);
            comboBranch.ItemsSource = _viewModel.BranchList;
            _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
            comboParty.ItemsSource = _viewModel.PartyList;
            _viewModel.SalesAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.DefaultSalesAccount, MasterType.Account, _viewModel._headerData.Branch);
            comboSalesAccount.ItemsSource = _viewModel.SalesAccountList;
            _viewModel.CashAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.DefaultCashAccount, MasterType.Account, _viewModel._headerData.Branch);
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            _viewModel.CardAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.Account, _viewModel._headerData.Branch);
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboHeaderExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboDivision.ItemsSource = _viewModel.DivisionList;
            comboSize.ItemsSource = _viewModel.SizeList;
            comboColor.ItemsSource = _viewModel.ColorList;
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            // The party selection handler is attached only after the party combo has its item
            // source.
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            _viewModel.WSProductList = new List<CommonMstData>();
            _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            comboArticle.ItemsSource = _viewModel.WSProductList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboExSalesAccount.ItemsSource = _viewModel.SalesAccountList;
            // The unit combo starts bound to an empty list.
            _viewModel.UnitList = new List<CommonMstData>();
            comboUnit.ItemsSource = _viewModel.UnitList;
        }

        /// <summary>
        /// TypeId tells each custom combo which master type it belongs to when a master window is
        /// opened from it. The roundoff type uses the literal 10 rather than an enum member.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = (int)MstTypeId.Branch;
            comboArticle.TypeId = (int)MstTypeId.Article;
            comboParty.TypeId = (int)MstTypeId.PartyCustomerAccount;
            comboTaxClass.TypeId = (int)MstTypeId.Taxclass;
            comboCashAccount.TypeId = (int)MstTypeId.DefaultCashAccount;
            comboCardAccount.TypeId = (int)MstTypeId.DefaultBankAccount;
            comboPriceList.TypeId = (int)MstTypeId.PriceList;
            comboLocation.TypeId = (int)MstTypeId.Location;
            comboExecutive.TypeId = (int)MstTypeId.Executive;
            comboRoundoffType.TypeId = 10;
            comboCurrency.TypeId = (int)MstTypeId.Currency;
            comboExchangeRateType.TypeId = (int)MstTypeId.ExchangeRateType;
            comboHeaderExecutive.TypeId = (int)MstTypeId.Executive;
        }
        /// <summary>
        /// Attaches focus handlers to the customer, email and address boxes. It is public, and each
        /// call adds another subscription, so calling it twice makes each handler run twice.
        /// </summary>
        public void GotFocusForTestFields()
        {
            txtCustomer.GotFocus += txtCustomer_GotFocus;
            txtEmail.GotFocus += txtEmail_GotFocus;
            txtAddress1.GotFocus += txtAddress1_GotFocus;
            txtAddress2.GotFocus += txtAddress2_GotFocus;
            txtAddress3.GotFocus += txtAddress3_GotFocus;



        }

        /// <summary>
        /// Copies the current FPH, refund flag, party and customer into their ForConfiguration
        /// counterparts, keeping the values the screen started with next to the live ones.
        /// </summary>
        private void ApplyDefaultValues()
        {
            _viewModel._summaryData.FPHForConfiguration = _viewModel._summaryData.FPH;
            _viewModel._summaryData.IsRefunfdForConfiguration = _viewModel._summaryData.IsRefund;
            _viewModel._headerData.PartyForConfiguration = _viewModel._headerData.Party;
            _viewModel._headerData.CustomerForConfiguration = _viewModel._headerData.Customer;
        }

        /// <summary>
        /// Loads a fresh copy of the shared resource dictionary on each call and adds bold weight,
        /// font size 13 and black foreground setters to its column header style, so the changes
        /// apply only to the style returned here.
        /// </summary>
        private Style GetHeaderElementStyle()
        {
            ResourceDictionary _myStyle2 = new ResourceDictionary();
            _myStyle2.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            Style _headerCustomstyle = (Style)_myStyle2["DataGridColumnHeaderStyle"];


            Setter _headercustomColumnFFStyle = new Setter();
            _headercustomColumnFFStyle.Property = Control.FontWeightProperty;
            _headercustomColumnFFStyle.Value = FontWeights.Bold;

            Setter _headercustomColumnForeGroundStyle = new Setter();
            _headercustomColumnForeGroundStyle.Property = Control.ForegroundProperty;
            _headercustomColumnForeGroundStyle.Value = System.Windows.Media.Brushes.Black;

            Setter _headercustomColumnHeightStyle = new Setter();
            _headercustomColumnHeightStyle.Property = Control.FontSizeProperty;
            _headercustomColumnHeightStyle.Value = Convert.ToDouble(13);




            _headerCustomstyle.Setters.Add(_headercustomColumnFFStyle);
            _headerCustomstyle.Setters.Add(_headercustomColumnHeightStyle);
            _headerCustomstyle.Setters.Add(_headercustomColumnForeGroundStyle);


            return _headerCustomstyle;
        }
        /// <summary>
        /// Gives each configurable label the master type id of the field it names. Branch,
        /// location, storage bin, party and roundoff type use literal numbers, and the rest use
        /// MstTypeId members.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblArticle.TypeId = (int)MstTypeId.Article;
            lblExecutive.TypeId = (int)MstTypeId.Executive;
            lblHeaderExecutive.TypeId = (int)MstTypeId.Executive;
            lblColor.TypeId = (int)MstTypeId.Color;
            lblSize.TypeId = (int)MstTypeId.Size;
            lblParty.TypeId = 22;
            lblSalesAccount.TypeId = (int)MstTypeId.DefaultSalesAccount;
            lblCashAccount.TypeId = (int)MstTypeId.DefaultCashAccount;
            lblCardAccount.TypeId = (int)MstTypeId.DefaultBankAccount;
            lblTaxClass.TypeId = (int)MstTypeId.Taxclass;
            lblPriceList.TypeId = (int)MstTypeId.PriceList;
            lblRoundoffType.TypeId = 10;
            lblCurrency.TypeId = (int)MstTypeId.Currency;
            lblExchangeRateType.TypeId = (int)MstTypeId.ExchangeRateType;
            lblExSalesAccount.TypeId = (int)MstTypeId.DefaultSalesAccount;
            lblVoucherType.TypeId = (int)MstTypeId.SaleVoucherType;
            lblAgent.TypeId = (int)MstTypeId.Agent;
            lblTransporter.TypeId = (int)MstTypeId.Transporter;
            lblDivision.TypeId = (int)MstTypeId.Division;

        }


        #endregion

        #region User Control Events

        /// <summary>
        /// Typed text in the branch combo is handled by the configuration helper, which searches
        /// the branch list as Option masters.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Option);
        }

        /// <summary>
        /// Key presses in the branch combo are passed to the shared master key handler with the
        /// same branch list and master type.
        /// </summary>
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Option, 0);
        }

        /// <summary>
        /// Reacts to a new branch selection by running the branch-dependent logic in
        /// SelectionChangedForBranchCB.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectionChangedForBranchCB();

        }
        #endregion


        #region Popups Events and Methods



        #endregion



    }
}
