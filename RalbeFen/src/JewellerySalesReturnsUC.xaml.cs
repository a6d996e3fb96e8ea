/*
 * Runs a jewellery sales-returns voucher screen as a WPF user control that implements
 * ITransaction. The menu-data constructor creates the helper objects and a
 * JewellerySalesInvoicesViewModel, then binds the header, body, footer and summary panels to it.
 * It fills the combo boxes, applies the role's screen configuration and wires the event handlers.
 * When the control loads, it sets focus and may open a transaction for edit, view, reprint or
 * delete, either from session flags or from a report request. The ITransaction members hand off to
 * process methods, and GetXElementForSave builds the "Trans" XML tree for saving from the view
 * model's header, body and footer data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using TalleTor.Constants;
using DevExpress.Xpf.Grid;
using GarlaRex;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.Constants;
using GarlaRex.Helpers;
using PrivoLia.JewelleryModel;
using TalleTor.Helpers;
using TalleTor.DataModel;
using RalbeFen.Jewellery;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using Newtonsoft.Json;
using TalleTor;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesReturnsUC.xaml
    /// </summary>
    public partial class JewellerySalesReturnsUC : UserControl, ITransaction
    {
        private int _transId = 0;
        /// <summary>
        /// When true, GetXElementForSave leaves out the voucher-number element and keeps the stored
        /// TransactedUser instead of writing the current login name.
        /// </summary>
        bool editMode = false;
        private bool isPartyAlias = false, isParty = false;
        /// <summary>
        /// _voucherSeries is recomputed on every GetXElementForSave, and its previous value is
        /// passed back in as the last argument of that computation.
        /// </summary>
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool StopDisplayIndexChanging = false;
        int currentDisplayIndex = -1;

        String text = String.Empty;
        bool constructorOpen = false;
        /// <summary>
        /// sendSMS and sendEmail are set only from the SendSMS and SendEmail attributes of the
        /// screen configuration, and stay false when those attributes are absent.
        /// </summary>
        bool sendSMS = false;
        bool sendEmail = false;
        bool isBarcodeGenerate = false;
        public bool isReposting = false;
        /// <summary>
        /// Written as the MaxInstNo attribute of the MaxInstNoData element when RMA barcodes are
        /// saved without the row-wise barcode options.
        /// </summary>
        int barcodeInstNo = 0;
        /// <summary>
        /// Keeps LoadingProcess from running the session-driven edit more than once for this
        /// control. WPF can raise Loaded each time the control is added to the visual tree.
        /// </summary>
        bool editTransactionFromReport = false;
        List<StoneDeatilsData> stoneDatalist = new List<StoneDeatilsData>();

        bool reprintClicked = false;
        bool atEditMode = false;

        /// <summary>
        /// Stores the menu data first, because PrepareConstructorObjects reads _fmData to build the
        /// view model, the voucher display and the configuration.
        /// </summary>
        public JewellerySalesReturnsUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }
        /// <summary>
        /// Builds the control for label configuration only: it creates no helpers or view model and
        /// attaches no Loaded handler, so LoadingProcess never runs in this mode.
        /// </summary>
        public JewellerySalesReturnsUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        void JewellerySalesReturnsUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }
        /// <summary>
        /// The order of steps matters. The helpers must exist before the view model is bound,
        /// AssignComboBoxesItemsSource reads _headerData.Branch, and ApplyDefaultValues runs after
        /// ApplyingScreenConfiguration so it copies the configured values.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            ih = new ImportHelper();
            rh = new ReportHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            abh = new AccountBarcodeHelper();
            sh = new SequenceHelper();
            msh = new MSGHelper();
            checkWithDBConfigList = new List<XElement>();
            sBConfigList = new List<SplitableBarcodeConfigurationData>();
            constructorOpen = true;
            userRequiredBodyDict = new Dictionary<string, string>();

            // The view model starts with _transId, which is 0 at this point, so the screen opens
            // as a new transaction.
            _viewModel = new JewellerySalesInvoicesViewModel(_fmData, _transId);
            wpHeader.DataContext = _viewModel._headerData;
            dgBody.DataContext = _viewModel;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpSummary.DataContext = _viewModel._footerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            
            
            wpVoucherDisplay.DataContext = _viewModel._headerData;
       
            // Combines the menu's last voucher series and number into one display value;
            // LoadingProcess shows it later through VoucherSeriesDisplay.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            sBConfigList = abh.GetSplitableBarcodeConfigurationDataList();
            AssignComboBoxesItemsSource();
            // Grid handlers are attached before configuration and sequence settings are applied to
            // dgBody.
            dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
           
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();


            ApplyingScreenConfiguration();
            // Runs after ApplyingScreenConfiguration, so it works on the body and footer grids in
            // their configured state.
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);
            ApplyDefaultValues();
            ch.EnablemasterAlias(spPartyAlias, dgtmpProductAlias, dgtcFtrProductAlias);


            // These selection handlers are attached only after the defaults and configuration are
            // set, so values assigned during setup don't raise them.
            comboLocation.SelectionChanged += new SelectionChangedEventHandler(comboLocation_SelectionChanged);
            comboParty.SelectionChanged += new SelectionChangedEventHandler(comboParty_SelectionChanged);
            dgBody.ColumnReordering += new EventHandler<DataGridColumnReorderingEventArgs>(dgBody_ColumnReordering);
            dgBody.ColumnDisplayIndexChanged += new EventHandler<DataGridColumnEventArgs>(dgBody_ColumnDisplayIndexChanged);

            dgBody.PreviewKeyDown += new KeyEventHandler(dgBody_PreviewKeyDown);

          

            // With the InclusiveInSales option set, new returns start with Inclusive true;
            // otherwise the view model's own default is kept.
            if (LoginUserOptions.InclusiveInSales)
            {
                _viewModel._headerData.Inclusive = true;
            }
            // Under RMA without either row-wise barcode option, the serial-number group is shown
            // only if its panel survived configuration as visible, and the product and
            // product-alias columns become read-only. Line info is read-only in every RMA case.
            if (LoginUserOptions.EnableRMA)
            {
                if (!LoginUserOptions.EnableRowWiseMultipleBarcodes && !LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    if (spSerialNo.Visibility == Visibility.Visible)
                        gbSerialNo.Visibility = Visibility.Visible;
                    dgtmpProduct.IsReadOnly = true;
                    dgtmpProductAlias.IsReadOnly = true;
                }

                dgtcLineInfo.IsReadOnly = true;
            }
            this.Loaded += new RoutedEventHandler(JewellerySalesReturnsUC_Loaded);
            comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);

            // Matches AssignComboBoxesItemsSource, which gives comboPartyAlias a list only when
            // master aliases are enabled.
            if (LoginUserOptions.EnableMasterAlias)
            {
                comboPartyAlias.SelectionChanged += new SelectionChangedEventHandler(comboPartyAlias_SelectionChanged);
            }

            txtExchangeRate.LostFocus += new RoutedEventHandler(txtExchangeRate_LostFocus);
            
            DisableGSTName();
        }
        /// <summary>
        /// Branch takes the top 50 masters from the database. Party, contra and party-alias lists
        /// are filtered by the header's current branch, and the other combos bind straight to lists
        /// already held by the view model.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.BRANCH, MasterType.BRANCH);
            comboBranch.ItemsSource = _viewModel.BranchList;
            // The customers-only group or the wider parties group is chosen here, and both include
            // cash, bank and OD accounts. The alias list below uses the same choice.
            if (LoginUserOptions.ShowOnlyCustomersInSales ==true)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.ACCOUNTS_GROUP, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.ACCOUNTS_GROUP, _viewModel._headerData.Branch);
            comboParty.ItemsSource = _viewModel.PartyList;

            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.CONTRA_ACCOUNT_GROUP, MasterType.ACCOUNTS_GROUP, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource =_viewModel.ContraAccountList;

            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;

            comboTaxClass.ItemsSource = _viewModel.TaxClassList;

            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboDivision.ItemsSource = _viewModel.DivisionList;
            dgComboColor.ItemsSource = _viewModel.ColorList;
            dgComboSize.ItemsSource = _viewModel.SizeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            // Outside RMA, WSProductList is not reloaded here, and comboWSProduct binds to
            // whatever the view model already holds.
            if (LoginUserOptions.EnableRMA)
            {
                _viewModel.WSProductList = new List<CommonMstData>();
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            }
            if (LoginUserOptions.EnableMasterAlias)
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales == true)
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.CUSTOMER_PARTY_ALIAS, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.CUSTOMER_PARTY_ALIAS, _viewModel._headerData.Branch);

                comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            }

            comboWSProduct.ItemsSource = _viewModel.WSProductList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            comboDiscStructure.ItemsSource = _viewModel.DiscStructureList;

            _viewModel.BarCodePolicyList = new MstHelper().GetBarcodePolicyList();
            comboBarcodePolicy.ItemsSource = _viewModel.BarCodePolicyList;
        }

        /// <summary>
        /// Gives each master-backed combo its master type as an int so it can open the matching
        /// master window.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.BRANCH);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.ACCOUNTS);
            comboStorageBin.TypeId = Convert.ToInt32(MstTypeId.STORAGE_BIN);
            comboContraAccount.TypeId = Convert.ToInt32(MstTypeId.CONTRA_ACCOUNT_GROUP);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TAX_CLASS);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PRICELIST);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.LOCATION);
            comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.VOUCHER_TYPE);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.EXECUTIVE);
            comboDivision.TypeId = Convert.ToInt32(MstTypeId.DIVISION);
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.AGENT);
            comboTransporter.TypeId = Convert.ToInt32(MstTypeId.TRANSPORTER);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.CURRENCY);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.EXCHANGERATETYPE);
            dgComboExecutive.TypeId = Convert.ToInt32(MstTypeId.EXECUTIVE);
            comboWSProduct.TypeId = Convert.ToInt32(MstTypeId.WITHOUT_SERIALNO);
            comboCostCentre.TypeId = Convert.ToInt32(MstTypeId.COST_CENTRES);
            comboDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DISCSTRUCTURE);
        }
        /// <summary>
        /// Copies the configured FillBalance and TaxClass into their ForConfiguration counterparts.
        /// It is called after ApplyingScreenConfiguration, so the values copied are the configured
        /// ones.
        /// </summary>
        private void ApplyDefaultValues()
        {
            _viewModel._headerData.FillBalanceForConfiguration = _viewModel._headerData.FillBalance;
            _viewModel._headerData.TaxClassForConfiguration = _viewModel._headerData.TaxClass;
        }

        /// <summary>
        /// Renames three tax column headers only when DisableGSTName is set; otherwise the headers
        /// from the markup stay.
        /// </summary>
        private void DisableGSTName()
        {
            if (LoginUserOptions.DisableGSTName)
            {
                dgtcVATRate.Header = "VAT Rate";
                dgtcVAT.Header = "VAT";
                dgtcVATInCC.Header = "VST In CC";
            }
        }

        /// <summary>
        /// Sets each label's master type for configuration mode. Some are literal numbers and the
        /// rest come from MstTypeId. The party label follows ShowOnlyCustomersInSales, the same
        /// flag that picks the party list.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            if (LoginUserOptions.ShowOnlyCustomersInSales == true)
                lblParty.TypeId = 22;
            else
                lblParty.TypeId = 5;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.CONTRA_ACCOUNT_GROUP);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TAX_CLASS);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PRICELIST);
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VOUCHER_TYPE);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.EXECUTIVE);
            lblDivision.TypeId = Convert.ToInt32(MstTypeId.DIVISION);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.AGENT);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.TRANSPORTER);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.CURRENCY);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.EXCHANGERATETYPE);
            lblRoundoffType.TypeId = 10;
            lblWSProduct.TypeId = Convert.ToInt32(MstTypeId.WITHOUT_SERIALNO);
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.COST_CENTRES);
            lblDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DISCSTRUCTURE);
            lblBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId.BARCODEPOLICY);
        }

        private void ApplyingScreenConfiguration()
        {
            // Configuration is looked up per menu item and per logged-in user role, so two roles
            // can see the same screen laid out differently.
            XElement xelement =ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (xelement != null && xelement.Attribute("SendSMS") != null)
            {
                // The attribute is parsed as an integer and then turned into a bool: "1" gives
                // true and "0" gives false, and any non-numeric text makes Convert.ToInt32 throw a
                // FormatException.
                sendSMS = Convert.ToBoolean(Convert.ToInt32(xelement.Attribute("SendSMS").Value));
            }
            if (xelement != null && xelement.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(xelement.Attribute("SendEmail").Value));
            }
            if (xelement != null && xelement.HasElements)
            {
                // A "Header" child configures the header, serial-number, summary and top
                // voucher-display panels, then sizes the header. A "Body" child configures the
                // grids and fills userRequiredBodyDict through the ref argument. Other child names
                // are ignored.
                foreach (XElement xElmnt in xelement.Elements())
                {
                    if (xElmnt.Name.ToString() == "Header")
                    {
                        List<XElement> xlst = xElmnt.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xlst, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xlst, _viewModel._headerData, wpSerialNo);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xlst, _viewModel._footerData, wpSummary);
                        ch.GetTopFieldsConfiguraion(xlst, wpVoucherDisplay);
                         
                       
                        int headerSPVisibilityCount = 0;
                        // Every child of wpHeader must be a StackPanel, because the foreach casts
                        // each child and any other type would throw an InvalidCastException.
                        foreach (StackPanel sp in wpHeader.Children)
                        {
                            if (sp.Visibility == Visibility.Visible)
                            {
                                headerSPVisibilityCount = headerSPVisibilityCount + 1;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcess(headerSPVisibilityCount);
                    }
                    else if (xElmnt.Name.ToString() == "Body")
                    {
                        
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, xElmnt,ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                
                // With no configuration or no child elements, the same helpers still run with
                // empty header lists and a null body element, so the panels and grids get their
                // unconfigured setup.
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpSerialNo);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._footerData, wpSummary);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }
        /// <summary>
        /// Caps wpHeader's height from the number of visible header panels, but only while the
        /// summary shows few panels. The ranges are &gt;18, 16–18, 13–15 and 10–12, with summary
        /// limits below 7, 7, 6 and 5, so at most one cap applies. For example, 17 header panels
        /// and 6 summary panels give 220, while 14 and 6 change nothing. Nine or fewer header
        /// panels never change MaxHeight.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            int hs_SPCount = SummeryHSCount();
            if (visibleColumnCount > 18 && hs_SPCount < 7)
            {
                wpHeader.MaxHeight = 260;
            }
            if (visibleColumnCount > 15 && visibleColumnCount < 19 && hs_SPCount < 7)
            {
                wpHeader.MaxHeight = 220;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 16 && hs_SPCount < 6)
            {
                wpHeader.MaxHeight = 190;
            }
            if (visibleColumnCount > 9 && visibleColumnCount < 13 && hs_SPCount < 5)
            {
                wpHeader.MaxHeight = 150;
            }
        }

        /// <summary>
        /// Counts the visible panels in wpSummary. As with the header loop, every child must be a
        /// StackPanel or the cast throws.
        /// </summary>
        private int SummeryHSCount()
        {
            int summaryHSVisibility = 0;
            foreach (StackPanel sp in wpSummary.Children)
            {
                if (sp.Visibility == Visibility.Visible)
                {
                    summaryHSVisibility = summaryHSVisibility + 1;
                }
            }
            return summaryHSVisibility;
        }
        private void LoadingProcess()
        {
            // Shows the last voucher value built in PrepareConstructorObjects, with 0 passed as
            // the second argument.
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

            ch.ControlFocusApplying(wpHeader);

            ch.TransactionsUCComboBoxFocusAfterMasterCreation();

            // When the body already has rows, focus goes to the product combo of the last row,
            // index rows - 1. With 3 rows that is row 2, and with an empty grid this step is
            // skipped.
            int rows = _viewModel._bodyDataSource.Count;
            if (rows > 0)
                ch.TransactionsUCProductComboBoxFocusAfterMasterCreation(dgBody, (rows - 1));

            // Edits the voucher named in the session only once per control, guarded by the field
            // of the same name, then sets header focus again after the edit fills the screen.
            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                DoEditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);
                ch.ControlFocusApplying(wpHeader);
                editTransactionFromReport = true;
            }
            ScreenLoadingFromReport();
        }
        private void ScreenLoadingFromReport()
        {
            // The result is read as [0] voucher series, [1] voucher number as an integer and [2]
            // the action. Fewer than three entries, or an action other than Edit, View, Print or
            // Delete, does nothing. For example, {"A","12","View"} calls ViewMechanism("A", 12)
            // and then hides save and edit.
            List<String> result = rh.ScreenLoadingFromReport(_fmData);
            if (result != null && result.Count > 2)
            {
                if (result[2] == "Edit")
                {
                    EditMechanism(result[0], Convert.ToInt32(result[1]));
                }
                else if (result[2] == "View")
                {
                    ViewMechanism(result[0], Convert.ToInt32(result[1]));
                    new ReportHelper().HideSaveAndEditTransactionOnView(this);
                }
                else if (result[2] == "Print")
                {
                    ReprintMechanism(result[0], Convert.ToInt32(result[1]));
                }
                else if (result[2] == "Delete")
                {
                    DeleteMechanism(result[0], Convert.ToInt32(result[1]));
                }
            }
        }

        #region ITransaction Members

        /// <summary>
        /// TransID and TransName are plain auto-properties and are not tied to _transId.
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
        /// <summary>
        /// Refresh and clear both reopen the menu through the configuration helper instead of
        /// resetting this control's fields.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }
        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }
        /// <summary>
        /// Cancel, delete, import and statement generation return 1 whatever the called method
        /// does.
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
                ch.GenerateStatementOfRequiredTransaction(MenuItemId.CUSTOMER_STATEMENT_DETAIL,_fmData);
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
        /// Returns the header date and passes the menu's lock days out, so the caller can check the
        /// date against the lock window.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
        #endregion

        /// <summary>
        /// Builds the save payload as one "Trans" element whose children come from the view model,
        /// and the children keep the order in which they are added.
        /// </summary>
        XElement GetXElementForSave()
        {
            XElement xElmts = new XElement("Trans");

            // Only new transactions record the current user, so editing keeps the user who first
            // saved the voucher.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // The series is derived from the menu item, the date, the VoucherSeriesText of the
            // branch, party, executive, voucher type and contra account, and the manual-voucher
            // flag. All five of those header objects must be non-null, or reading
            // VoucherSeriesText throws a NullReferenceException.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // Built on every save, but added to the tree only when editMode is false.
            XElement vouchXe = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);

            #region Input Data Xelements
            XElement headerXelement = _viewModel.GetHeaderDataXElement();
            // Body
            XElement productsXelment = _viewModel.GetProductsDataXElementRowWise();
            XElement stoneDetailsXelement = _viewModel.GetStoneDetailsBodyDataXElement();
            XElement pendingBalanceXelement = _viewModel.GetPendingBalanceDataXElement();
            XElement pendingSetoffXelement = _viewModel.GetPendingSetoffDataXElement();
            XElement LedgerXelement = _viewModel.GetLedgerDataXElementRowWiseForSalesReturnsForAT();
            // Stock ledger and valuation start as empty elements and are filled only when DNPS is
            // 0, so any other DNPS still sends the empty StockLedger and StockValuation children.
            XElement stockLedgerXelement = new XElement("StockLedger");
            XElement stockValuationXelement = new XElement("StockValuation");
            if (_viewModel._headerData.DNPS == 0)
            {
                stockLedgerXelement = _viewModel.GetStockLedgerDataXElementRowWiseForInput();
                stockValuationXelement = _viewModel.GetStockValuationDataXElementRowWiseForInput();
            }
            // Footer
            XElement chargesDeductionXelement = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement SummaryXelement = _viewModel.GetSummaryDataXElement();
            XElement paymentsXelement = _viewModel.GetPaymentsDataXElement();
            XElement collectionXelement = _viewModel.GetCollectionDataXElement();
            XElement billsAdjustmentXelement = _viewModel.GetBillsAdjustmentDataXElement();
            XElement bodyTaxAccountsXelement = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement attachmentXelement = _viewModel.GetDocumentAttachmentsDataXElementRowWise();
            #endregion

            // Both branches add the same fifteen data elements in the same order, and a new
            // transaction also gets the voucher element first, sixteen children in all.
            if (editMode)
            {
                xElmts.Add(headerXelement, productsXelment, stoneDetailsXelement, pendingBalanceXelement,
                pendingSetoffXelement, LedgerXelement, stockLedgerXelement, stockValuationXelement,
                chargesDeductionXelement, SummaryXelement, paymentsXelement, billsAdjustmentXelement,
                bodyTaxAccountsXelement, attachmentXelement, collectionXelement);
            }
            else
            {
                xElmts.Add(vouchXe, headerXelement, productsXelment, stoneDetailsXelement, pendingBalanceXelement,
                    pendingSetoffXelement, LedgerXelement, stockLedgerXelement, stockValuationXelement,
                    chargesDeductionXelement, SummaryXelement, paymentsXelement, billsAdjustmentXelement,
                    bodyTaxAccountsXelement, attachmentXelement, collectionXelement);
            }

            // Barcode data is added only under RMA with DNPS 0. The row-wise options produce one
            // multi-barcode element. Otherwise the tree gets barcode rows, barcode attributes and
            // MaxInstNoData; for example, barcodeInstNo 5 gives <MaxInstNoData MaxInstNo="5" />.
            if (LoginUserOptions.EnableRMA)
            {
                if (_viewModel._headerData.DNPS == 0)
                {
                    if (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode)
                    {
                        XElement productsbarcodexelement = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes();
                        xElmts.Add(productsbarcodexelement);
                    }
                    else
                    {
                        XElement productsBarcodeXelement = _viewModel.GetProductsBarcodeDataXElementRowWiseForSalesReturnAgainstInvoice();
                        XElement productsBarcodeAttributesXelement = _viewModel.GetProductsBarcodeAttributesDataXElement();
                        XElement MaxinstNoXelement = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
                        xElmts.Add(productsBarcodeXelement, productsBarcodeAttributesXelement, MaxinstNoXelement);
                    }
                }

            }
            return xElmts;
        }
    }
}
