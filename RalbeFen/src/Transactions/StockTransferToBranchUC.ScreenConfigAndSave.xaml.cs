/*
 * Builds and configures a stock-transfer-to-branch entry screen and saves its transactions.
 * PrepareConstructorObjects creates the helpers and view model, binds the header, body and footer
 * controls, fills the combo boxes, applies the role's screen configuration and then attaches event
 * handlers. The ITransaction members mostly forward to private processes, so the host window
 * drives save, edit, print and view through them. Saving either posts one voucher as a single XML
 * document built by GetXElementForSave, or, when branch stock distribution is on, posts one row
 * per distributed branch quantity. A successful save clears the screen and resets the edit state
 * for the next entry.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System.Xml.Linq;
using TalleTor.Rules;
using TalleTor.Constants;
using GarlaRex;
using TalleTor;
using System.Data.SqlClient;
using RalbeFen.Helpers;
using DevExpress.Xpf.Printing;
using TalleTor.DataModel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;
#endregion

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for StockTransferToBranchUC.xaml
    /// </summary>
    public partial class StockTransferToBranchUC : UserControl, ITransaction
    {
        #region Constructor Objects
        /// <summary>
        /// Needs _fmData to be set already, because the view model, base menu id, last voucher
        /// number and screen configuration are all read from it.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            lh = new ListHelper();
            tvH = new TrailVersionHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            rh = new ReportHelper();
            ih = new ImportHelper();
            msh = new MSGHelper();
            userRequiredBodyDict = new Dictionary<string, string>();
            _viewModel = new InterBranchViewModel(_fmData.MenuItemId);

            // A BaseMenuItemId of zero means no separate base menu, so the screen's own MenuItemId
            // is used instead.
            if (_fmData.BaseMenuItemId == 0)
                _baseMenuItemId = _fmData.MenuItemId;
            else
                _baseMenuItemId = _fmData.BaseMenuItemId;

            constructorOpen = true;
            // The header, voucher display and serial-number panels share the same header object,
            // so a value set in one shows in the others.
            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            abh = new AccountBarcodeHelper();
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            // Restores the last saved voucher number, with its series characters, so it is shown
            // when the screen opens.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            // IsTBDisable is set to 1 when the option is on and left unchanged otherwise.
            if (LoginUserOptions.DisableTransitBinFunctionality)
            {
                _viewModel._headerData.IsTBDisable = 1;
            }

            // With RMA on, the serial-number group box is shown only if its panel is already
            // visible, and the product and line-info columns become read-only.
            if (LoginUserOptions.EnableRMA)
            {
                if (spSerialNo.Visibility == Visibility.Visible)
                    gbSerialNo.Visibility = Visibility.Visible;
                dgtmpProduct.IsReadOnly = true;
                dgtcLineInfo.IsReadOnly = true;
            }

            // The body grid handlers are attached before the combo lists and configuration are
            // applied.
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;

            // The company currency is put on the header before the combo sources and screen
            // configuration are applied.
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            ApplyComboBoxesItemsSouce();
            ApplyingScreenConfiguration();

            // DNIP is read after the screen configuration has been applied to the header data. The
            // list chosen here replaces any product list that ApplyComboBoxesItemsSouce set under
            // the RMA option.
            if (LoginUserOptions.EnableSM)
            {
                if (_viewModel._headerData.DNIP == 1)
                    _viewModel.WSProductList = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.DNIPProducts);
                else
                    _viewModel.WSProductList = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Active);
            }
            else
            {
                if (_viewModel._headerData.DNIP == 1)
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(true);
                else
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            }
            // The combo is bound again here because WSProductList may now refer to a different
            // list than the one bound in ApplyComboBoxesItemsSouce.
            comboWSProduct.ItemsSource = _viewModel.WSProductList;

            EnableTransactionLevelProductAttributes();
            EnableAndDisableFiledsForBSD();

            // The selection-change handlers are attached only after the item sources and
            // configuration are set, so selection changes raised during setup do not reach them.
            comboCurrency.SelectionChanged += comboCurrency_SelectionChanged;
            this.Loaded += StockTransferToBranchUC_Loaded;
            comboExchangeRateType.SelectionChanged += comboExchangeRateType_SelectionChanged;
            dpDate.LostFocus += dpDate_LostFocus;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboToBranch.SelectionChanged += comboToBranch_SelectionChanged;
            comboStorageBin.SelectionChanged += comboStorageBin_SelectionChanged;
            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;
            comboProductGroupPS.SelectionChanged += comboProductGroupPS_SelectionChanged;

            sbConfigList = new List<SplitableBarcodeConfigurationData>();
            // Loads the splittable barcode configuration list from the barcode helper once, when
            // the screen is built.
            sbConfigList = abh.GetSplitableBarcodeConfigurationDataList();

            // The KeyDown and KeyUp pair implements the Ctrl+F shortcut through the isCtrlKeyDown
            // flag.
            this.KeyDown += StockTransferToBranchUC_KeyDown;
            this.KeyUp += StockTransferToBranchUC_KeyUp;
        }

        /// <summary>
        /// Each combo is bound to a view-model list. Branch shows the user's branches, while To
        /// Branch lists all branches. The contra account and party lists are filtered by the branch
        /// the header holds when this runs.
        /// </summary>
        private void ApplyComboBoxesItemsSouce()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.UserBranches);
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCurrency.ItemsSource = _viewModel.TransactionCurrencyList;
            comboPriceList.ItemsSource = _viewModel.PriceList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            _viewModel.ToBranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.AllBranches);
            comboToBranch.ItemsSource = _viewModel.ToBranchList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.Account, (TalleTor.LandevelEnums.MasterType)MasterType.Active, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;

            // Under RMA the product list is rebuilt as products without serial numbers, filtered
            // by the DNIP flag.
            if (LoginUserOptions.EnableRMA)
            {
                _viewModel.WSProductList = new List<CommonMstData>();
                if (_viewModel._headerData.DNIP == 1)
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(true);
                else
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            }
            comboWSProduct.ItemsSource = _viewModel.WSProductList;

            _viewModel.ProductGroupList = lh.GetTop50GroupList(MstTypeId.Product);
            comboProductGroupPS.ItemsSource = _viewModel.ProductGroupList;

            // When this option is on, the party combo offers customer accounts plus cash, bank and
            // OD accounts. Otherwise it offers the wider parties group with the same account
            // types.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, (TalleTor.LandevelEnums.MasterType)MasterType.Active, _viewModel._headerData.Branch);
            }
            else
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, (TalleTor.LandevelEnums.MasterType)MasterType.Active, _viewModel._headerData.Branch);
            }
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        /// <summary>
        /// The brand, category and sub-category columns are shown or hidden in the body and footer
        /// grids together, so the two grids stay column-aligned.
        /// </summary>
        private void EnableTransactionLevelProductAttributes()
        {
            if (LoginUserOptions.EnableTransactionLevelProductAttributes)
            {
                dgtcTBrand.Visibility = Visibility.Visible;
                dgtcFtrTBrand.Visibility = Visibility.Visible;
                dgtcTCategory.Visibility = Visibility.Visible;
                dgtcFtrTCategory.Visibility = Visibility.Visible;
                dgtcTSubCategory.Visibility = Visibility.Visible;
                dgtcFtrTSubCategory.Visibility = Visibility.Visible;
            }
            else
            {
                dgtcTBrand.Visibility = Visibility.Collapsed;
                dgtcFtrTBrand.Visibility = Visibility.Collapsed;
                dgtcTCategory.Visibility = Visibility.Collapsed;
                dgtcFtrTCategory.Visibility = Visibility.Collapsed;
                dgtcTSubCategory.Visibility = Visibility.Collapsed;
                dgtcFtrTSubCategory.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gives each header label the master type id it is identified by for configuration. Some
        /// ids come from the MstTypeId enum and others are set as literal numbers.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            lblToBranch.TypeId = 19;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.Account);
            lblLocation.TypeId = 8;
            lblToLocation.TypeId = 20;
            lblStorageBin.TypeId = 9;
            lblTransitBin.TypeId = 16;
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblProductGroupPS.TypeId = 60;
        }

        /// <summary>
        /// Only a Ctrl press sets the flag. Other keys leave it as it is.
        /// </summary>
        private void StockTransferToBranchUC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                isCtrlKeyDown = true;
            }
        }

        /// <summary>
        /// Any key released while the flag is set clears the flag afterwards. So Ctrl must still be
        /// held when F is released for the search panel to open, and only if its button is visible.
        /// </summary>
        private void StockTransferToBranchUC_KeyUp(object sender, KeyEventArgs e)
        {
            if (isCtrlKeyDown)
            {
                if (e.Key == Key.F)
                {
                    if (btnSearchPanel.Visibility == Visibility.Visible)
                    {
                        SearchPanel();
                    }
                }
                isCtrlKeyDown = false;
            }
        }

        /// <summary>
        /// With IsBSD set to 1, the To Branch panel is hidden and the distribution columns are
        /// shown. Otherwise only the distribution columns are hidden, and the To Branch panel's
        /// visibility is left unchanged.
        /// </summary>
        private void EnableAndDisableFiledsForBSD()
        {
            if (_viewModel._headerData.IsBSD == 1)
            {
                spToBranch.Visibility = Visibility.Collapsed;
                dgtmpBSD.Visibility = Visibility.Visible;
                dgtmpFtrBSD.Visibility = Visibility.Visible;
            }
            else
            {
                dgtmpBSD.Visibility = Visibility.Collapsed;
                dgtmpFtrBSD.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region Screen Configuration
        private void ApplyingScreenConfiguration()
        {
            // The configuration is looked up per menu item and per the logged-in user's role.
            XElement configXElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);

            if (configXElement != null && configXElement.Attribute("SendSMS") != null)
            {
                // The attribute is read as an integer and then turned into a bool, so "0" disables
                // SMS and any other integer enables it.
                sendSMS = Convert.ToBoolean(Convert.ToInt32(configXElement.Attribute("SendSMS").Value));
            }

            if (configXElement != null && configXElement.HasElements)
            {
                foreach (XElement element in configXElement.Elements())
                {
                    // Header settings are applied to the header and serial-number panels, and the
                    // top-field settings to the voucher display panel.
                    if (element.Name.ToString() == "Header")
                    {
                        List<XElement> headerElements = element.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(headerElements, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(headerElements, _viewModel._headerData, wpSerialNo);
                        ch.GetTopFieldsConfiguraion(headerElements, wpVoucherDisplay);

                        // Counts the visible StackPanel children of the header after
                        // configuration, to size the header area.
                        int visibleCount = 0;
                        foreach (StackPanel panel in wpHeader.Children)
                        {
                            if (panel.Visibility == Visibility.Visible)
                            {
                                visibleCount++;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcess(visibleCount);

                        if (headerElements != null && headerElements.Count() > 0)
                        {
                            if (headerElements[0].Attribute("ColumnName") != null)
                            {
                                // The By Location element's DefaultValue, when present and not
                                // empty, sets byLocation as an integer.
                                List<XElement> byLocationElements = headerElements.Where(x => x.Attribute("ColumnName").Value.Equals("By Location")).ToList();
                                if (byLocationElements != null && byLocationElements.Count() > 0)
                                {
                                    if (byLocationElements[0].Attribute("DefaultValue") != null)
                                    {
                                        if (!string.IsNullOrEmpty(byLocationElements[0].Attribute("DefaultValue").Value))
                                            byLocation = Convert.ToInt32(byLocationElements[0].Attribute("DefaultValue").Value);
                                    }
                                }
                            }
                        }
                    }
                    else if (element.Name.ToString() == "Body")
                    {
                        // The body configuration is applied to the body and footer grids and the
                        // custom binding panel, and userRequiredBodyDict is filled by reference.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, element, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                // With no configuration, empty element lists and a null body element are passed,
                // so the helpers apply their own defaults.
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpSerialNo);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }

        /// <summary>
        /// Maps the visible-field count to a header height: under 13 gives 120, 13 to 16 gives 150,
        /// 17 to 20 gives 180, and 21 to 24 gives 210. For example, 20 fails the first test (not
        /// over 20) and matches the second, giving 180. A count of 25 or more matches no branch and
        /// leaves MaxHeight unchanged.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 20 && visibleColumnCount < 25)
            {
                wpHeader.MaxHeight = 210;
            }
            if (visibleColumnCount > 16 && visibleColumnCount < 21)
            {
                wpHeader.MaxHeight = 180;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 17)
            {
                wpHeader.MaxHeight = 150;
            }
            if (visibleColumnCount < 13)
            {
                wpHeader.MaxHeight = 120;
            }
        }

        /// <summary>
        /// Runs when the screen loads. It shows the last voucher number, sets the focus and, when
        /// the body has rows, focuses the product combo of the last row (index Count - 1). An empty
        /// body skips that step, which avoids an index of -1.
        /// </summary>
        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();
            int bodyCount = _viewModel._bodyDataSource.Count;
            if (bodyCount > 0)
                ch.TransactionsUCProductComboBoxFocusAfterMasterCreation(dgBody, bodyCount - 1);
            ScreenLoadingFromReport();
        }

        private void ScreenLoadingFromReport()
        {
            // The report data must have at least three entries. Entry 0 is passed on as a string,
            // entry 1 is converted to an integer, and entry 2 names the action: Edit, View, Print
            // or Delete.
            List<string> reportValues = rh.ScreenLoadingFromReport(_fmData);
            if (reportValues != null && reportValues.Count > 2)
            {
                if (reportValues[2] == "Edit")
                {
                    EditMechanism(reportValues[0], Convert.ToInt32(reportValues[1]));
                }
                else if (reportValues[2] == "View")
                {
                    ViewMechanism(reportValues[0], Convert.ToInt32(reportValues[1]));
                    // After a view opened from a report, the save and edit actions are hidden so
                    // the loaded voucher is shown read-only.
                    rh.HideSaveAndEditTransactionOnView(this);
                }
                else if (reportValues[2] == "Print")
                {
                    ReprintMechanism(reportValues[0], Convert.ToInt32(reportValues[1]));
                }
                else if (reportValues[2] == "Delete")
                {
                    DeleteMechanism(reportValues[0], Convert.ToInt32(reportValues[1]));
                }
            }
        }
        #endregion

        #region ITransaction
        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>
        /// Saving a transaction
        /// </summary>
        /// <returns></returns>
        public int SaveTransaction()
        {
            return SaveTransactionProcess();
        }

        /// <summary>
        /// Editing a transaction
        /// </summary>
        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        /// <summary>
        /// Print Design of a transaction
        /// </summary>
        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }

        /// <summary>
        /// printing a transaction
        /// </summary>
        /// <returns></returns>
        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }

        /// <summary>
        /// Reprint a transaction
        /// </summary>
        /// <returns></returns>
        public bool ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }

        /// <summary>
        /// Configure a transaction
        /// </summary>
        /// <returns></returns>
        public bool ConfigureTransaction()
        {
            return ConfigureTransactionProcess();
        }

        /// <summary>
        /// To Validate a transaction before save or print
        /// </summary>
        /// <returns></returns>
        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }

        /// <summary>
        /// Refreshing a Transction
        /// </summary>
        public void RefreshTransaction()
        {
            // Refresh and clear both reopen the menu through the configuration helper, passing the
            // form data.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// Clearing a Transation
        /// </summary>
        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// Cancelling of a transaction
        /// </summary>
        /// <returns></returns>
        public int CancelTransaction()
        {
            // Returns 1 whatever CancelMechanism does.
            CancelMechanism();
            return 1;
        }

        /// <summary>
        /// Deleting a transaction
        /// </summary>
        /// <returns></returns>
        public int DeleteTransaction()
        {
            // Returns 1 whatever DeleteMechanism does.
            DeleteMechanism();
            return 1;
        }

        /// <summary>
        /// To import a transaction
        /// </summary>
        /// <returns></returns>
        public int ImportTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Generates a Statement of a Transaction
        /// </summary>
        /// <returns></returns>
        public int GenerateStatementOfTransaction()
        {
            // Opens the statement menu for this transaction type with the current form data.
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.StockTransferToBranchStatement, _fmData);
            return 1;
        }

        /// <summary>
        /// When some one clicks on the view button in mainwindow
        /// </summary>
        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        /// <summary>
        /// Manual Voucher Dialog
        /// </summary>
        /// <returns></returns>
        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        /// <summary>
        /// Getting the transaction date from the child form
        /// </summary>
        /// <param name="lockDays"></param>
        /// <returns></returns>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            // Hands the host the form's lock-day count together with the header date, so the date
            // can be checked against the lock period.
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
        #endregion

        #region GetXElement For Save And Update
        /// <summary>
        /// Builds the Trans element that the save and update procedures receive. It holds the
        /// header, products, pending, stock ledger, stock valuation and pending setoff data, plus
        /// barcode sales data under RMA.
        /// </summary>
        private XElement GetXElementForSave()
        {
            //Trans
            XElement transXElement = new XElement("Trans");

            // The transacted user is stamped only on a new voucher, so an edit keeps the user who
            // first saved it.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            //Header
            XElement headerXElement = _viewModel.GetHeaderDataXElementForStockTransferToBranch();

            //Product
            XElement productXElement = _viewModel.GetProductsDataXElementRowWiseForStockTransfers();

            //PendingSetoff
            XElement pendingSetoffXElement = _viewModel.GetPendingSetoffDataXElementForStockTransferRequest();

            // Sets _voucherSeries from the menu, date, branch and executive series text and the
            // manual voucher value. SaveMechanism later uses this field to format the new voucher
            // number.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            //AdvancedVoucher
            XElement advancedVoucherXElement = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);

            //StockLedger
            XElement stockLedgerXElement = new XElement("StockLedger");

            //StockValuation
            XElement stockValuationXElement = new XElement("StockValuation");
            
            //AccDistribution
            XElement accDisXElement = new XElement("authPendingDataXElement");

            //Pending
            XElement pendingXElement = new XElement("Pending");

            // The pending, stock ledger and stock valuation elements added to Trans are the ones
            // the view model returns here.
            pendingXElement = _viewModel.GetPendingDataXElementForSTB((TalleTor.LandevelEnums.PendingType)PendingType.PendingForStockTransfer);

            stockLedgerXElement = _viewModel.GetStockLedgerDataXElementRowWiseForOutput();

            stockValuationXElement = _viewModel.GetStockValuationDataXElementRowWiseForOutput();

            // An edit leaves out the advanced voucher element, and its child order puts pending
            // before the empty authPendingDataXElement. A new save puts the advanced voucher
            // element first.
            if (editMode)
            {
                transXElement.Add(headerXElement, productXElement, pendingXElement, accDisXElement, stockLedgerXElement, stockValuationXElement, pendingSetoffXElement);
            }
            else
            {
                transXElement.Add(advancedVoucherXElement, headerXElement, productXElement, accDisXElement, pendingXElement, stockLedgerXElement, stockValuationXElement, pendingSetoffXElement);
            }

            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                XElement barcodeSalesXElement = _viewModel.GetProductsBarcodeSalesDataXElementRowWise();
                transXElement.Add(barcodeSalesXElement);
            }

            return transXElement;
        }
        #endregion

        #region Save
        /// <summary>
        /// The pending id is fetched for the current branch before either path runs. A new voucher
        /// goes through TransSaveProcess and an edit through TransUpdateProcess. Any result above
        /// zero counts as success.
        /// </summary>
        private int SaveTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int result = 0;
            if (!editMode)
            {
                result = TransSaveProcess();
            }
            else
            {
                result = TransUpdateProcess(false);
            }

            if (result > 0)
            {
                if (isBarcodeGenerate)
                {
                    // Barcodes are generated only for rows with a chosen product (Id above 0) and
                    // a positive quantity. If none qualify, nothing is printed.
                    List<InterBranchBodyData> barcodeRows = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList();
                    if (barcodeRows != null && barcodeRows.Count > 0)
                        new PrintHelper().BarcodeFileGenerationAndPrintProcessForRMAReports(_viewModel._headerData, barcodeRows, false);
                }
                // After success, the screen is cleared and the branch, location and storage bin
                // combos are enabled again. The footer is recalculated, and the trans id, pending
                // id and edit mode are reset so the next entry starts as a new voucher.
                ClearingTheTransactionValues();
                comboBranch.IsEnabled = true;
                comboLocation.IsEnabled = true;
                comboStorageBin.IsEnabled = true;
                _viewModel.UpdateFooterData();
                _viewModel._transId = 0;
                _viewModel._pendingId = 0;
                editMode = false;
            }
            return result;
        }

        private int TransSaveProcess()
        {
            // Runs the row-edit-ending logic on the body grid before saving, so the row being
            // edited is processed before validation and XML building.
            dgBodyRowEditEndingProcess(dgBody, null);
            return Convert.ToInt32(SaveMechanism());
        }

        /// <summary>
        /// Returns true only after both ValidTransaction and the barcode validation pass and the
        /// database save succeeds. Either validation failing returns false without saving.
        /// </summary>
        private bool SaveMechanism()
        {
            bool isSaved = false;
            if (ValidTransaction())
            {
                if (OnSaveBarcodeValidation())
                {
                    if (_viewModel._headerData.IsBSD == 0)
                    {
                        // The new trans id is the branch and user's current id plus one. For
                        // example, a stored 41 gives 42. It is assigned before GetXElementForSave
                        // because the voucher element reads it.
                        _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                        XElement saveXElement = GetXElementForSave();
                        // The save procedure's text result is read as the new voucher number.
                        string dbResult = dch.GetResultFromDataBase(SPName.StockTransferToBranchSave.ToString(), saveXElement, TransType.Insert.ToString());
                        isSaved = int.TryParse(dbResult, out voucherNo) && voucherNo > 0;
                        // A parsed value of zero or less also counts as not saved and gets the
                        // warning below.
                        if (isSaved && voucherNo > 0)
                        {
                            // Formats the new number with the series that GetXElementForSave set,
                            // shows it, and records it in _fmData as the last voucher for the next
                            // screen open.
                            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                            msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                            TransAuthHelper authHelper = new TransAuthHelper();
                            // Authorization status is recorded with the footer quantity passed as
                            // both quantity arguments.
                            authHelper.SetAuthorizationStatus(_fmData.MenuItemId, _viewModel._transId, _viewModel._footerData.Qty, _viewModel._footerData.Qty);
                            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                            _fmData.LastVoucherSeries = _voucherSeries;
                            _fmData.LastVoucherNo = voucherNo;
                            NewExchangeRateUpdationProcess();
                            if (sendSMS)
                            {
                                new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                            }
                        }
                        else if (!isSaved)
                        {
                            msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                        }
                    }
                    else
                    {
                        // In distribution mode the rows are saved per branch, and only a summary
                        // message is shown instead of a single voucher number.
                        isSaved = SaveProcessForBranchStockDistribution();
                        if (isSaved)
                        {
                            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                            msh.MessageBox(MessageType.Information, "Transactions saved successfully.");
                        }
                    }
                }
            }
            return isSaved;
        }

        /// <summary>
        /// Flattens the body into one row per distribution entry with a branch Id above 0 and a
        /// quantity above 0. The last row of the body collection is never read: with three rows,
        /// rowIndex reaches 1 and 2 below Count, but 3 fails the test.
        /// </summary>
        private bool SaveProcessForBranchStockDistribution()
        {
            bool isSaved = false;
            List<InterBranchBodyData> distributionRows = new List<InterBranchBodyData>();
            int rowIndex = 0;
            foreach (InterBranchBodyData bodyData in _viewModel._bodyDataSource)
            {
                rowIndex++;
                if (rowIndex < _viewModel._bodyDataSource.Count)
                {
                    if (bodyData.BSDDataSource != null && bodyData.BSDDataSource.Count > 0)
                    {
                        foreach (BranchStockDistributionData bsdData in bodyData.BSDDataSource)
                        {
                            if (bsdData.Branch.Id > 0 && bsdData.Qty > 0)
                            {
                                distributionRows.Add(_viewModel.FillingBodyDataValuesForSTB(bodyData, bsdData));
                            }
                        }
                    }
                }
            }
            // All collected rows are passed in one call. An empty list is still passed when no
            // entry qualifies.
            isSaved = SaveMechanismForBranchStockDistribution(distributionRows);
            return isSaved;
        }
        #endregion
    }
}
