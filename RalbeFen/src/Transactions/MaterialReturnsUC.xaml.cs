/*
 * Sets up and runs a WPF material-returns transaction screen whose header, body grid, summary and
 * footer grid are bound to one PurchaseVouchersViewModel. Construction-time setup creates helpers
 * and the view model, fills combo lists, applies per-menu, per-role screen configuration XML and
 * shows or hides columns by login options, and only then attaches change handlers. The
 * ITransaction members pass each host command on to a process method, and saving gathers the view
 * model's header, body, pending, stock, charges, summary and attachment data into one "Trans"
 * element. After a successful save the screen is cleared and edit state is reset, so the next save
 * inserts a new voucher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using System.Net.Sockets;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.Rules;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.TransactionsModel;
using DevExpress.Xpf.Grid;
using System.Windows.Media.Effects;
using ZendaVan;
using RalbeFen.Helpers;
using ValdaVio;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for MaterialReturnsUC.xaml
    /// </summary>
    public partial class MaterialReturnsUC : UserControl, ITransaction
    {
        /// <summary>
        /// Creates every helper and the view model, so it must run before any other method here
        /// that reads them. The view model is built from _fmData.MenuItemId and _transId, so both
        /// must be set first. Handlers are attached with += in this method, so running it twice
        /// would attach each handler twice.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            ih = new ImportHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            abh = new AccountBarcodeHelper();
            checkWithDBConfigList = new List<XElement>();
            _viewModel = new PurchaseVouchersViewModel(_fmData.MenuItemId,_transId);
            _viewModel._basemenuItemId = _fmData.BaseMenuItemId;
            // A zero base menu id falls back to the menu's own id. For example, BaseMenuItemId 0
            // with MenuItemId 42 gives _basemenuItemId 42, while BaseMenuItemId 17 stays 17.
            if (_viewModel._basemenuItemId == 0) _viewModel._basemenuItemId = _fmData.MenuItemId;
            userRequiredBodyDict = new Dictionary<string, string>();
            sBConfigList = new List<SplitableBarcodeConfigurationData>();
            constructorOpen = true;

            // Header data backs both wpHeader and wpSerialNo. The body grid takes the view model
            // as DataContext but _bodyDataSource as its rows, so column bindings resolve against
            // rows while other grid bindings can reach the view model.
            this.wpHeader.DataContext = _viewModel._headerData;
            this.dgBody.DataContext = _viewModel;
            this.dgBody.ItemsSource = _viewModel._bodyDataSource;
            this.wpSummary.DataContext = _viewModel._footerData;
            this.wpSerialNo.DataContext = _viewModel._headerData;
            this.dgFooter.ItemsSource = _viewModel._footerDataSource;

            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;

            // Lists are filled before the SelectionChanged handlers below are attached, so
            // populating ItemsSource cannot trigger them during setup. Party and contra lists are
            // filtered by the Branch the header holds at this moment.
            AssignComboBoxesItemsSource();

            wpVoucherDisplay.DataContext = _viewModel._headerData;
            // The last voucher's series and number are combined into one display string for the
            // top voucher panel.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            sBConfigList = abh.GetSplitableBarcodeConfigurationDataList();

            _viewModel._headerData.Currency = ch.GetCompanyCurrency();

            // TypeIds are set on the custom combos before the screen configuration is applied.
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            ApplyingScreenConfiguration();

            ch.EnablemasterAlias(spPartyAlias,dgtmpProductAlias,dgtcFtrProductAlias);

            // Attached only after lists, currency and configuration are in place, so those initial
            // assignments do not run the change handlers.
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;

            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;

            this.Loaded += MaterialReturnsUC_Loaded;

            // The inclusive flag is set after the handlers above are attached, so a later change
            // to this option still starts from true when the option is on.
            if (LoginUserOptions.InclusiveInPurchase)
            {
                _viewModel._headerData.Inclusive = true;
            }
            comboCurrency.SelectionChanged += comboCurrency_SelectionChanged;
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;
            // The alias combo is wired only when master aliases are enabled;
            // AssignComboBoxesItemsSource fills its list under the same condition.
            if (LoginUserOptions.EnableMasterAlias)
            {
                comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            }
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;

            // With RMA on there are three barcode modes. With neither row-wise option, product
            // columns become read-only, unique and RMA columns are hidden and the serial-number
            // group appears if its panel is visible. With the single-barcode option, only the
            // unique columns are hidden. With the multiple-barcode option, all of them stay.
            // Without RMA, the unique and RMA columns are always hidden.
            if (LoginUserOptions.EnableRMA)
            {
                dgtcLineInfo.IsReadOnly = true;
                if (!LoginUserOptions.EnableRowWiseMultipleBarcodes && !LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    if (spSerialNo.Visibility == Visibility.Visible) gbSerialNo.Visibility = Visibility.Visible;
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
                // MRP is made read-only only when both RMA and SM are enabled.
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
            }

            // Runs last, so its column visibility for the attribute columns overrides anything set
            // earlier in this method.
            EnableTransactionLevelProductAttributes();
        }

        /// <summary>
        /// Binds every combo and grid combo to view-model lists. Only branch, party, alias, contra
        /// and, under RMA, the product list without serial numbers are loaded here; the other
        /// combos take whatever lists the view model already holds.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.BranchMaster, MasterType.Cost);
            comboBranch.ItemsSource = _viewModel.BranchList;
            // ShowOnlySuppliersInPurchase picks the supplier group instead of the wider parties
            // group. Either group includes cash, bank and OD accounts, and the same choice is
            // repeated for the alias list.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
            if (LoginUserOptions.EnableMasterAlias)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Alias, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Alias, _viewModel._headerData.Branch);
                comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            }
            comboParty.ItemsSource = _viewModel.PartyList;
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.ContraMaster, MasterType.Account, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            dgComboColor.ItemsSource = _viewModel.ColorList;
            dgComboSize.ItemsSource = _viewModel.SizeList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            // Without RMA, comboWSProduct is bound to the view model's existing WSProductList
            // unchanged.
            if (LoginUserOptions.EnableRMA)
            {
                _viewModel.WSProductList = new List<CommonMstData>();
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            }
            comboWSProduct.ItemsSource = _viewModel.WSProductList;
        }

        /// <summary>
        /// Gives each custom combo the integer value of its MstTypeId enum member. Grid combos such
        /// as dgComboExecutive get one as well.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.BranchMaster);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.PartyForPurchaseMaster);
            comboContraAccount.TypeId = Convert.ToInt32(MstTypeId.ContraMaster);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            comboStorageBin.TypeId = Convert.ToInt32(MstTypeId.StorageBin);
            dgComboExecutive.TypeId = Convert.ToInt32(MstTypeId.ExecutiveMaster);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceListMaster);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.LocationMaster);
            comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherTypeMaster);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.ExecutiveMaster);
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            comboTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            comboCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
        }

        /// <summary>
        /// Each body column and its Ftr footer counterpart always get the same visibility, so the
        /// footer grid shows exactly the attribute columns the body grid shows.
        /// </summary>
        private void EnableTransactionLevelProductAttributes()
        {
            if (LoginUserOptions.EnableTransactionLevelProductAttributes)
            {
                dgtcConsignmentNo.Visibility = Visibility.Visible;
                dgtcFtrConsignmentNo.Visibility = Visibility.Visible;
                dgtcPartNo2.Visibility = Visibility.Visible;
                dgtcFtrPartNo2.Visibility = Visibility.Visible;
                dgtcTBrand.Visibility = Visibility.Visible;
                dgtcFtrTBrand.Visibility = Visibility.Visible;
                dgtcTCategory.Visibility = Visibility.Visible;
                dgtcFtrTCategory.Visibility = Visibility.Visible;
                dgtcTSubCategory.Visibility = Visibility.Visible;
                dgtcFtrTSubCategory.Visibility = Visibility.Visible;
            }
            else
            {
                dgtcConsignmentNo.Visibility = Visibility.Collapsed;
                dgtcFtrConsignmentNo.Visibility = Visibility.Collapsed;
                dgtcPartNo2.Visibility = Visibility.Collapsed;
                dgtcFtrPartNo2.Visibility = Visibility.Collapsed;
                dgtcTBrand.Visibility = Visibility.Collapsed;
                dgtcFtrTBrand.Visibility = Visibility.Collapsed;
                dgtcTCategory.Visibility = Visibility.Collapsed;
                dgtcFtrTCategory.Visibility = Visibility.Collapsed;
                dgtcTSubCategory.Visibility = Visibility.Collapsed;
                dgtcFtrTSubCategory.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Label TypeIds mix integer literals with enum conversions. lblParty's value depends on
        /// ShowOnlySuppliersInPurchase, the same option that picks the party list.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            if (LoginUserOptions.ShowOnlySuppliersInPurchase) lblParty.TypeId = 23; else lblParty.TypeId = 5;
            lblStorageBin.TypeId = 9;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.ContraMaster);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceListMaster);
            lblLocation.TypeId = 8;
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherTypeMaster);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.ExecutiveMaster);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
        }

        /// <summary>
        /// Reads the configuration element for this menu item and the user's role id. Attributes
        /// adjust the messaging flags, and child elements named Header or Body reshape the screen.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement settingData = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);

            if (settingData != null && settingData.Attribute("SendSMS") != null)
            {
                // The attribute text is parsed as an integer and then converted to bool. "1" or
                // any nonzero number gives true, "0" gives false, and non-numeric text throws
                // FormatException.
                sendSMS = Convert.ToBoolean(Convert.ToInt32(settingData.Attribute("SendSMS").Value));
            }

            if (settingData != null && settingData.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(settingData.Attribute("SendEmail").Value));
            }

            // Without settings or child elements, header, summary and body are configured from an
            // empty list and a null body element. If elements exist but none is named Header,
            // header configuration and height adjustment are skipped.
            if (settingData != null && settingData.HasElements)
            {
                foreach (XElement element in settingData.Elements())
                {
                    if (element.Name.ToString() == "Header")
                    {
                        List<XElement> XElementList = element.Elements().ToList();
                        // The same Header child list configures both the header panel and the
                        // summary panel, each against its own data object.
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(XElementList, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(XElementList, _viewModel._footerData, wpSummary);
                        ch.GetTopFieldsConfiguraion(XElementList, wpVoucherDisplay);
                        int visibleColumnCount = 0;
                        // The foreach casts every child of wpHeader to StackPanel, so any other
                        // child type would throw InvalidCastException. Only visible panels are
                        // counted.
                        foreach (StackPanel item in wpHeader.Children)
                        {
                            if (item.Visibility == Visibility.Visible)
                            {
                                visibleColumnCount++;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                    }
                    else if (element.Name.ToString() == "Body")
                    {
                        // userRequiredBodyDict is passed by ref, so the dictionary created in
                        // PrepareConstructorObjects may be filled or replaced by this call.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, element, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._footerData, wpSummary);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }

        /// <summary>
        /// Maps the visible header field count to a header MaxHeight. The ranges are: under 13
        /// gives 120, 13–16 gives 150, 17–20 gives 180, 21–24 gives 210, 25–28 gives 250, 29–32
        /// gives 280, 33–36 gives 320, and 37–40 gives 340. For example, 30 visible panels match
        /// only the 28–33 test, giving 280. The ranges do not overlap, so at most one assignment
        /// runs, and 41 or more leaves MaxHeight unchanged.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 36 && visibleColumnCount < 41)
            {
                wpHeader.MaxHeight = 340;
            }
            if (visibleColumnCount > 32 && visibleColumnCount < 37)
            {
                wpHeader.MaxHeight = 320;
            }
            if (visibleColumnCount > 28 && visibleColumnCount < 33)
            {
                wpHeader.MaxHeight = 280;
            }
            if (visibleColumnCount > 24 && visibleColumnCount < 29)
            {
                wpHeader.MaxHeight = 250;
            }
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
        /// Refreshes the voucher series display and focus. When rows exist, the product combo on
        /// the last row is focused; with 3 rows that is index 2.
        /// </summary>
        private void LoadingProcess()
        {
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();
            int count = _viewModel._bodyDataSource.Count;
            if (count > 0) ch.TransactionsUCProductComboBoxFocusAfterMasterCreation(dgBody, (count - 1));

            // The session flag requests an edit opened from a report. The control's own
            // editTransactionFromReport is set afterwards, so this edit runs at most once per
            // control even if loading repeats.
            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                DoEditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);
                ch.ControlFocusApplying(wpHeader);
                editTransactionFromReport = true;
            }
            ScreenLoadingFromReport();
        }

        /// <summary>
        /// The returned list holds series at [0], number at [1] and action at [2]. Fewer than three
        /// entries, or an action other than Edit, View, Print or Delete, does nothing. A
        /// non-numeric [1] throws FormatException from Convert.ToInt32.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            ReportHelper rph = new ReportHelper();
            List<string> voucher = rph.ScreenLoadingFromReport(_fmData);
            if (voucher != null && voucher.Count > 2)
            {
                if (voucher[2] == "Edit")
                {
                    EditMechanism(voucher[0], Convert.ToInt32(voucher[1]));
                }
                else if (voucher[2] == "View")
                {
                    ViewMechanism(voucher[0], Convert.ToInt32(voucher[1]));
                    // View also hides the save and edit commands on this control so the voucher
                    // stays read-only.
                    rph.HideSaveAndEditTransactionOnView(this);
                }
                else if (voucher[2] == "Print")
                {
                    ReprintMechanism(voucher[0], Convert.ToInt32(voucher[1]));
                }
                else if (voucher[2] == "Delete")
                {
                    DeleteMechanism(voucher[0], Convert.ToInt32(voucher[1]));
                }
            }
        }
    }

    #region ITransaction Members

    public partial class MaterialReturnsUC
    {
        /// <summary>
        /// Each ITransaction member passes the host's command on to a process method or helper call
        /// and returns that result unchanged.
        /// </summary>
        public int TransID { get; set; }

        public string TransName { get; set; }

        public int SaveTransaction()
        {
            return SaveTransactionProcess();
        }

        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }

        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }

        public bool ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }

        public bool ConfigureTransaction()
        {
            return ConfigureTransactionProcess();
        }

        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// These return a constant 1 after the call, so the value says nothing about whether the
        /// operation succeeded.
        /// </summary>
        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }

        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.MaterialReturns, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        /// <summary>
        /// Gives the host the voucher date and, through the out parameter, the lock days from
        /// _fmData, so it can compare them.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
    }

    #endregion

    #region SavingMechanism

    public partial class MaterialReturnsUC
    {

        /// <summary>
        /// Builds the "Trans" element that the save and update processes send. Branch, Party,
        /// Executive, VoucherType and ContraAccount in the header must all be non-null, because
        /// their VoucherSeriesText is read here.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement Trans = new XElement("Trans");
            // Only a new voucher records the current user; an edit keeps the transacted user
            // already on the header.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // The series is recomputed from the date and the series texts of the selected masters,
            // and the current _voucherSeries is passed in as well, then stored back into the
            // field.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                                                                          _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText,
                                                                          _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, String.Empty,
                                                                          _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement advDataXE = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerDataXE = _viewModel.GetHeaderDataXElement();
            XElement bodyDataXE = _viewModel.GetProductsDataXElementRowWise();
            XElement pendingDataXE = _viewModel.GetPendingDataXElementForMaterialReturns(PendingType.MaterialReturns);
            XElement pendingSetoffDataXE = _viewModel.GetPendingSetoffDataXElement();
            XElement stockLedgerDataXE = _viewModel.GetStockLedgerDataXElementRowWiseForOutput();
            XElement stockValuationDataXE = _viewModel.GetStockValuationDataXElementRowWiseForOutput();
            XElement chargesDeductionsDataXE = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement summaryDataXE = _viewModel.GetSummaryDataXElement();
            XElement documentAttachmentsDataXE = _viewModel.GetDocumentAttachmentsDataXElement();

            // Attachments are written out during XML assembly, so they are saved before and apart
            // from the transaction save itself.
            if (_viewModel._documentAttachmentsData != null) new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);

            // Edit mode leaves out the advanced voucher element, which carries numbering data for
            // new vouchers. In both branches the pending data element comes last.
            if (editMode)
            {
                Trans.Add(headerDataXE, bodyDataXE, pendingSetoffDataXE, stockLedgerDataXE, stockValuationDataXE, chargesDeductionsDataXE, summaryDataXE, documentAttachmentsDataXE, pendingDataXE);
            }
            else
            {
                Trans.Add(advDataXE, headerDataXE, bodyDataXE, pendingSetoffDataXE, stockLedgerDataXE, stockValuationDataXE, chargesDeductionsDataXE, summaryDataXE, documentAttachmentsDataXE, pendingDataXE);
            }

            // Under RMA a barcode element is appended last. The row-wise barcode options pick the
            // multi-barcode builder; otherwise the plain row-wise builder is used.
            if (LoginUserOptions.EnableRMA)
            {
                if (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    XElement productBarcodeDataXE = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes();
                    Trans.Add(productBarcodeDataXE);
                }
                else
                {
                    XElement productBarcodeDataXE = _viewModel.GetProductsBarcodeSalesDataXElementRowWise();
                    Trans.Add(productBarcodeDataXE);
                }
            }

            return Trans;
        }

        /// <summary>
        /// The pending id is taken from the header branch before either path runs. The method
        /// inserts when not in edit mode and updates otherwise.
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

            // Only a positive result clears the screen, recalculates the footer, and resets
            // _transId to 0 and editMode to false, so the next save inserts. A zero or negative
            // result keeps all values for a retry.
            if (result > 0)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel._transId = 0;
                editMode = false;
            }

            return result;
        }

    }

    #endregion
}
