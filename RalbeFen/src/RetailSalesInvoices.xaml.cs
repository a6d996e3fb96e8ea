/*
 * Runs a retail sales invoice screen. It binds the view model's header, article and summary
 * objects to panels and grids, fills the combo boxes, applies the role-based screen configuration,
 * and answers the ITransaction commands by handing off to process methods. Saving builds one
 * "Trans" XML document from the header, body, barcode, ledger, stock, charges, collection,
 * exchange, tax and loyalty sections and sends it to a stored procedure through DataConnHelper. A
 * positive numeric reply counts as the new voucher number. An edit first calls
 * VoucherEditInsertionProcess with the delete procedure name and then re-sends the data under the
 * edited series and number. When the control loads, ScreenLoadingFromReport sends a screen opened
 * from a report to edit, view, print or delete.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using Constants = TalleTor.Constants;
using CheckBarcodeExistsData = TalleTor.DataModel.CheckBarcodeExistsData;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    public partial class RetailSalesInvoices : UserControl, ITransaction
    {
        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>
        /// InitializeComponent has to come first: the labels that get type ids are created by the
        /// XAML and are null until it runs.
        /// </summary>
        public RetailSalesInvoices(bool forConfiguration)
        {
            InitializeComponent();

            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        /// <summary>
        /// Runs LoadingProcess on every Loaded event. PrepareConstructorObjects is the method that
        /// subscribes it, so by then the helpers and view model exist. WPF can raise Loaded more
        /// than once if the control is re-attached to the visual tree.
        /// </summary>
        private void RetailSalesInvoices_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }
        /// <summary>
        /// Order matters here. The helpers and _viewModel are created first, because the
        /// DataContext assignments, ComboBoxesItemSources, ApplyingScreenConfiguration and the
        /// loyalty lookup all read them.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            // Set before the view model is built, because its integer value is passed to the
            // RetailSalesInvoicesViewModel constructor.
            _menuItemId = LandevelEnums.MenuItemId.Retail_Sales;

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            msh = new MSGHelper();

            // The view model gets the base menu item id, this screen's menu item id, the current
            // voucher series and the logged-in user id.
            _viewModel = new RetailSalesInvoicesViewModel(_fmData.BaseMenuItemId, Convert.ToInt32(_menuItemId), _voucherSeries, Constants.LoginUserSession._userId);
            userRequiredBodyDict = new Dictionary<string, string>();

            // Each panel is bound to its own view model section: articles for the entry row,
            // header for the party and branch fields, summary for the voucher display.
            wpArticle.DataContext = _viewModel._articlesData;
            wpHeader.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._summaryData;

            // Joins the last saved series and number from the form data into the display string.
            // SaveMechanism writes both back into _fmData after a successful save.
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            ComboBoxesItemSources();

            // wpCollection shares _summaryData with wpVoucherDisplay, so the collection fields and
            // the voucher display read and write one object.
            wpCollection.DataContext = _viewModel._summaryData;

            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgBody.LoadingRow += dgArticles_LoadingRow;
            dgBody.PreviewKeyDown += dgArticles_PreviewKeyDown;

            // The footer grid shows the summary rows, while dgBody shows the article lines that
            // the save XML is built from.
            dgFooter.ItemsSource = _viewModel._summaryDataSource;

            comboArticle.SelectionChanged += comboArticle_SelectionChanged;
            comboArticle.PreviewKeyDown += comboArticle_PreviewKeyDown;

            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;

            // Runs after the DataContexts are set, so the defaults it writes into the header,
            // article and summary objects appear in the bound controls.
            ApplyingScreenConfiguration();
            txtBarcode.GotFocus += txtBarcode_GotFocus;
            txtQty.GotFocus += txtQty_GotFocus;

            // Assigned after the configuration pass, so this value replaces any header Currency
            // default that pass may have set.
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();

            comboSalesAccount.SelectionChanged += comboSalesAccount_SelectionChanged;

            if (Constants.LoginUserOptions.EnableLoyalityPoints)
            {
                _viewModel.LoyalityAccountList.AddRange(lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, LandevelEnums.MasterType.Account));
                // Needs the view model's header date, because the point definition is fetched for
                // that date.
                GetCustomerLoyalityPointsDef();
            }
            // When the user option is on, sales start in tax-inclusive mode. Otherwise the summary
            // keeps its default.
            if (Constants.LoginUserOptions.InclusiveInSales)
            {
                _viewModel._summaryData.Inclusive = true;
            }
            lblCrLoyalityAccount.Text = string.Empty;

            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;
            comboBillwiseScheme.SelectionChanged += comboBillwiseScheme_SelectionChanged;

            // Decides which scheme and discount-structure controls become visible, based on the
            // two user options.
            EnableSchemeFunctionality();

            this.Loaded += RetailSalesInvoices_Loaded;
        }
        /// <summary>
        /// Fills the branch and party lists from the database: the party list holds the top 50 of
        /// the parties group, including cash, bank and OD accounts. All other combos are pointed at
        /// lists the view model owns, so filling those lists later is enough to populate the
        /// controls.
        /// </summary>
        private void ComboBoxesItemSources()
        {
            _viewModel.BranchList = new ConfigurationHelper().GetBranchesListBranchWise();
            comboBranch.ItemsSource = _viewModel.BranchList;

            _viewModel.PartyList = new List<PartyMstData>();
            _viewModel.PartyList.AddRange(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
            comboParty.ItemsSource = _viewModel.PartyList;

            comboSalesAccount.ItemsSource = _viewModel.SalesAccountList;
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboArticle.ItemsSource = _viewModel.ProductList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboSize.ItemsSource = _viewModel.SizeList;
            comboColor.ItemsSource = _viewModel.ColorList;
            // This assignment replaces the LoyalityAccountList instance, so the combo is bound to
            // the new list object.
            _viewModel.LoyalityAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, LandevelEnums.MasterType.Account);
            comboLoyalityAccount.ItemsSource = _viewModel.LoyalityAccountList;
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;

            // The billwise scheme combo gets an ItemsSource only when schemes are enabled.
            // Otherwise it stays empty.
            if (Constants.LoginUserOptions.EnableSchemes)
            {
                _viewModel.SchemesList = GetApplicableBillwiseSchemes();
                comboBillwiseScheme.ItemsSource = _viewModel.SchemesList;
            }

            if (Constants.LoginUserOptions.EnableDiscStructures)
            {
                comboDiscStructure.ItemsSource = _viewModel.DiscStructureList;
            }
        }

        /// <summary>
        /// Sends a Data element whose Date attribute holds the header date in yyyyMMdd form, then
        /// parses the reply. Each child element overwrites the same four fields, so the last
        /// element wins: if two definitions come back, the second one's ForSaleValue, Points,
        /// MinPoints and PointValue remain. An empty reply leaves the earlier values. A missing
        /// attribute makes .Value throw a NullReferenceException.
        /// </summary>
        private void GetCustomerLoyalityPointsDef()
        {
            XElement xePointsDef = new XElement("Data", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd));
            string resData = dch.GetResultFromDataBase(LandevelEnums.SPName.GetLoyalityDef.ToString(), xePointsDef, LandevelEnums.TransType.Sales_Return_Retail.ToString());
            if (!string.IsNullOrEmpty(resData))
            {
                XElement xePoints = XElement.Parse(resData);
                foreach (XElement xePoint in xePoints.Elements())
                {
                    _viewModel._loyalityPointsDefData.AmountValue = Convert.ToDecimal(xePoint.Attribute("ForSaleValue").Value);
                    _viewModel._loyalityPointsDefData.Points = Convert.ToDecimal(xePoint.Attribute("Points").Value);
                    _viewModel._loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(xePoint.Attribute("MinPoints").Value);
                    _viewModel._loyalityPointsDefData.PointsValue = Convert.ToDecimal(xePoint.Attribute("PointValue").Value);
                }
            }
        }

        /// <summary>
        /// Three cases. With both options on, only the discount-structure panel is shown and the
        /// scheme columns keep their XAML visibility. With only schemes on, the scheme panel and
        /// every scheme column in the body and footer grids are shown. With only disc structures
        /// on, just the discount-structure panel is shown.
        /// </summary>
        private void EnableSchemeFunctionality()
        {
            if (Constants.LoginUserOptions.EnableDiscStructures && Constants.LoginUserOptions.EnableSchemes)
            {
                spDiscStructure.Visibility = Visibility.Visible;
            }
            else if (Constants.LoginUserOptions.EnableSchemes)
            {
                spBillwiseScheme.Visibility = Visibility.Visible;
                dgtmpScheme.Visibility = Visibility.Visible;
                dgScheme.Visibility = Visibility.Visible;
                dgtcNA.Visibility = Visibility.Visible;
                dgtcftrScheme.Visibility = Visibility.Visible;
                dgtcftrApplicableScheme.Visibility = Visibility.Visible;
                dgtcftrNA.Visibility = Visibility.Visible;
            }
            else if (Constants.LoginUserOptions.EnableDiscStructures)
            {
                spDiscStructure.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Gives each configurable label the master type id that the configuration screen uses to
        /// match it. Some ids are literal integers and others come from LandevelEnums.MstTypeId.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblExecutive.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Executive);
            lblColor.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Color);
            lblSize.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Size);
            lblDiscStructure.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.DiscountStructure);
            lblParty.TypeId = 5;
            lblSalesAccount.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.SalesAccount);
            lblCashAccount.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.CashAccount);
            lblCardAccount.TypeId = 24;
            lblTaxClass.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.TaxClass);
            lblLoyalityAccount.TypeId = 1;
            lblPriceList.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.PriceList);
            lblArticle.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Product);
            lblRoundoffType.TypeId = 10;
        }
        /// <summary>
        /// Fetches the configuration XML for this menu item and the user's role. "Header" children
        /// are applied to every panel together with the data object it shows, and "Body" children
        /// are applied to the body and footer grids. LoadPartyConfigValues runs even when no
        /// configuration comes back.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            var xeResult = ch.GetScreenConfigurationData(_fmData.MenuItemId, Constants.LoginUserSession._userRoleId);
            if (xeResult != null && xeResult.HasElements)
            {
                foreach (var xeType in xeResult.Elements())
                {
                    if (xeType.Name.ToString() == "Header")
                    {
                        List<XElement> xeHeaders = xeType.Elements().ToList();

                        // The same header element list is applied to each panel in turn. Six of
                        // these calls pass the article data, because the article entry fields are
                        // spread over several panels.
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xeHeaders, _viewModel._articlesData, wpColorSizeQty);

                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xeHeaders, _viewModel._articlesData, wpProductDesc);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xeHeaders, _viewModel._articlesData, wpBarcode);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xeHeaders, _viewModel._articlesData, wpImage);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xeHeaders, _viewModel._articlesData, wpArticleHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xeHeaders, _viewModel._articlesData, wpDescriptionExecutive);

                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xeHeaders, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xeHeaders, _viewModel._summaryData, wpCollection);

                        ch.GetTopFieldsConfiguraion(xeHeaders, wpVoucherDisplay);

                        #region User Defined Header Required Blocking
                        // Header fields marked IsRequired="1" have their ColumnName added to the
                        // article required list. An element without an IsRequired attribute makes
                        // .Value throw.
                        var xeUserReq = xeHeaders.Where(x => x.Attribute("IsRequired").Value.Equals("1")).ToList();
                        if (xeUserReq != null && xeUserReq.Count > 0)
                        {
                            _viewModel._articleUserDefinedRequiredList.AddRange(xeUserReq.Select(x => x.Attribute("ColumnName").Value));
                        }
                        #endregion
                        // Keeps the product that the header configuration left in the article
                        // data, so the configured product default is available later.
                        productConfigDefValue = _viewModel._articlesData.Product;
                    }
                    else if (xeType.Name.ToString() == "Body")
                    {
                        // Passed by ref so the helper can fill userRequiredBodyDict with the body
                        // columns the configuration marks as required.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, xeType, ref userRequiredBodyDict);
                    }
                }
            }
            LoadPartyConfigValues();
        }
        /// <summary>
        /// Takes a snapshot, after configuration, of the header party and whether the party combo
        /// is enabled, so the configured party state can be read later.
        /// </summary>
        private void LoadPartyConfigValues()
        {
            _viewModel._configurationParty = _viewModel._headerData.Party;
            _viewModel.isPartyEnabled = comboParty.IsEnabled;
        }
        /// <summary>
        /// Shows the last voucher number first and then checks whether a report opened this screen
        /// for a specific voucher.
        /// </summary>
        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
            ScreenLoadingFromReport();
        }
        /// <summary>
        /// The report helper returns a list. Only lists with at least three entries are acted on:
        /// the third entry picks the action, and the first two are passed as a string and an int.
        /// For example, ["X","15","Edit"] calls EditMechanism("X", 15). An unknown action word does
        /// nothing. A non-numeric second entry makes Convert.ToInt32 throw a FormatException.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            List<string> transStatus = new ReportHelper().ScreenLoadingFromReport(_fmData);
            if (transStatus != null && transStatus.Count > 2)
            {
                if (transStatus[2] == "Edit")
                {
                    EditMechanism(transStatus[0], Convert.ToInt32(transStatus[1]));
                }
                else if (transStatus[2] == "View")
                {
                    ViewMechanism(transStatus[0], Convert.ToInt32(transStatus[1]));
                    // After a view, the report helper hides the save and edit commands for this
                    // screen.
                    new ReportHelper().HideSaveAndEditTransactionOnView(this);
                }
                else if (transStatus[2] == "Print")
                {
                    ReprintMechanism(transStatus[0], Convert.ToInt32(transStatus[1]));
                }
                else if (transStatus[2] == "Delete")
                {
                    DeleteMechanism(transStatus[0], Convert.ToInt32(transStatus[1]));
                }
            }
        }
        /// <summary>
        /// Returns 1 on success and 0 on failure, because SaveTransactionProcess converts a bool.
        /// It does not return the voucher number.
        /// </summary>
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
            ch.ConfigurationInTransactions(_fmData, this);
            return true;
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
            ClearTransactionProcess();
        }
        /// <summary>
        /// Returns 1 and does nothing else.
        /// </summary>
        public int CancelTransaction()
        {
            return 1;
        }
        /// <summary>
        /// Always reports 1, whatever DeleteMechanism does.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }
        public int ImportTransaction()
        {
            return 1;
        }
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(LandevelEnums.MenuItemId.Retail_Sales_Statement, _fmData);
            return 1;
        }
        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }
        public int ManualVoucherTransaction()
        {
            return 1;
        }
        /// <summary>
        /// Lock days come from the form data through the out parameter. The date is the header date
        /// being entered or edited.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
        /// <summary>
        /// Recomputes the voucher series from the menu item, header date, branch and party series
        /// texts, passing the current series as the last argument. It then collects every section
        /// from the view model in a fixed order, which sets the child order inside "Trans". A null
        /// Branch or Party in the header throws here.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement xeTrans = new XElement("Trans");

            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                 _viewModel._headerData.Branch.VoucherSeriesText,
                 _viewModel._headerData.Party.VoucherSeriesText,
                 string.Empty,
                 string.Empty,
                 string.Empty,
                 string.Empty, 0, _voucherSeries);

            // Built in both modes, but only a new voucher adds it. An edit sends just the data
            // sections.
            var xePara = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, 0);
            var xeHeader = _viewModel.GetHeaderDataXElement();
            var xeProductInfo = _viewModel.GetProductsDataXElementRowWise();
            var xeBarcodes = _viewModel.GetProductBarcodeSalesDataXElement();
            var xePendingBalance = _viewModel.GetPendingBalanceDataXElement();
            var xePendingSetoff = _viewModel.GetPendingSetoffDataXElement();
            var xeLedgerEffect = _viewModel.GetLedgerDataXElementRowWise();
            var xeStockEffect = _viewModel.GetStockLedgerDataXElementRowWise();
            var xeStockAttributes = _viewModel.GetStockLedgerAttributesDataXElementRowWise();
            var xeAdditionDeduction = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            var xeSummaryInfo = _viewModel.GetSummaryDataXElement();
            var xeCollection = _viewModel.GetCollectionDataXElement();
            var xeExchange = _viewModel.GetExchangeXElementData();
            var xeSplitTaxes = _viewModel.GetBodyTaxAccountsDataXElement();
            var xeGetLoyalityPoints = _viewModel.GetLoyalityPointsXElement();
            var xeRedemptionLoyality = _viewModel.GetRedemptionLoyalityPointsXElement();
            var xeCardIssue = _viewModel.GetNewLoyalityCardXElement(newCard);

            if (editMode)
            {
                xeTrans.Add(xeHeader, xeBarcodes, xeProductInfo,
                    xePendingBalance, xePendingSetoff, xeLedgerEffect, xeStockEffect, xeStockAttributes,
                    xeAdditionDeduction, xeSummaryInfo, xeCollection, xeExchange, xeSplitTaxes, xeGetLoyalityPoints, xeRedemptionLoyality, xeCardIssue);
            }
            else
            {
                xeTrans.Add(xePara, xeHeader, xeBarcodes, xeProductInfo,
                    xePendingBalance, xePendingSetoff, xeLedgerEffect, xeStockEffect, xeStockAttributes,
                    xeAdditionDeduction, xeSummaryInfo, xeCollection, xeExchange, xeSplitTaxes, xeGetLoyalityPoints, xeRedemptionLoyality, xeCardIssue);
            }
            return xeTrans;
        }
        /// <summary>
        /// Refreshes the pending id for the header branch, then saves or updates. Both paths return
        /// a bool, converted to 1 or 0. On success the form is cleared, the party, color and size
        /// combos are re-enabled, the summary is recalculated, and focus goes back to the entry
        /// field.
        /// </summary>
        private int SaveTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id);
            int vNo = 0;
            if (!editMode)
            {
                vNo = Convert.ToInt32(SaveMechanism());
            }
            else
            {
                vNo = Convert.ToInt32(UpdateMechanism(false));

                // After a successful update the screen leaves edit mode before clearing, and the
                // last-voucher colour is refreshed. The shared success block below also runs, so
                // ClearTransaction is called again.
                if (vNo > 0)
                {
                    editMode = false;
                    ClearTransaction();
                    comboParty.IsEnabled = true;
                    comboColor.IsEnabled = true;
                    comboSize.IsEnabled = true;
                    SetColorToTheLastVoucherNo();
                }
            }

            if (vNo > 0)
            {
                ClearTransaction();
                comboParty.IsEnabled = true;
                comboColor.IsEnabled = true;
                comboSize.IsEnabled = true;
                _viewModel.UpdateSummaryData();

                // Focus returns to the barcode box only when it is enabled and its panel is
                // visible. Otherwise it goes to the article combo.
                if (txtBarcode.IsEnabled && spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                else
                {
                    comboArticle.Focus();
                }
            }
            return vNo;
        }
        /// <summary>
        /// Stops at once if validation fails. The new trans id is one more than the last id for the
        /// branch and user. The reply from the Sales_Retail save call must parse as a positive
        /// integer to count as success.
        /// </summary>
        public bool SaveMechanism()
        {
            bool isPassed = false;
            if (ValidTransaction())
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;

                XElement xeParaData = GetXElementForSave();
                string resData = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveAdvancedVoucher.ToString(), xeParaData, LandevelEnums.TransType.Sales_Retail.ToString());
                // A reply of "125" sets voucherNo to 125 and passes. A reply of "" or "abc" fails,
                // and TryParse sets voucherNo to 0. A failed save shows no message.
                isPassed = int.TryParse(resData, out voucherNo) && voucherNo > 0;
                if (isPassed && voucherNo > 0)
                {
                    // Serial barcode statuses are updated only after the voucher is stored, so a
                    // failed save leaves them untouched.
                    UpdatingBarcodesData();
                    _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(LandevelEnums.MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._summaryData.LastVno);

                    vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);

                    // Stored back into the form data so the next build of this screen shows this
                    // voucher as the last one (see the LastVno assignment in
                    // PrepareConstructorObjects).
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;

                    // Asks about SMS only when the POS SMS option is on. Declining skips
                    // SMSHelper.
                    if (Constants.LoginUserOptions.EnableSMSSendingInPOS)
                    {
                        if (msh.MessageBox(LandevelEnums.MessageType.Success, "Do you want to Send SMS For This Transaction?", "Yes", "No"))
                        {
                            new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._summaryData);
                        }
                    }
                }
            }
            return isPassed;
        }
        /// <returns>return true if given barcode is valid or not</returns>
        private bool OnSaveBarcodeValidation()
        {
            // Only rows that have a barcode and whose product is a Serial or Power barcode type
            // are checked. If there are none, the method returns true without calling the
            // database.
            List<CheckBarcodeExistsData> invalidData = new List<CheckBarcodeExistsData>();
            XElement xeData = new XElement("Barcode");
            foreach (var prdData in _viewModel._bodyDataSource)
            {
                if (!string.IsNullOrEmpty(prdData.Barcode) && (prdData.Product.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Serial))
                    || prdData.Product.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Power))))
                {
                    XElement xe = new XElement("BarcodeData", new XAttribute("Barcode", prdData.Barcode));
                    xeData.Add(xe);
                }
            }
            if (xeData.HasElements)
            {
                // Sends the collected barcodes with the GetAvailBarcode type. The reply lists each
                // available barcode with its Qty.
                string resData = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveAdvancedVoucher.ToString(), xeData, LandevelEnums.TransType.GetAvailBarcode.ToString());
                if (!string.IsNullOrEmpty(resData))
                {
                    // A reply that parses but has no child elements skips the row loop.
                    // invalidData then stays empty and the method returns true.
                    XElement xeResult = XElement.Parse(resData);
                    if (xeResult != null && xeResult.HasElements)
                    {
                        foreach (RetailSalesInvoicesBodyData data in _viewModel._bodyDataSource)
                        {
                            if (!string.IsNullOrEmpty(data.Barcode) && (data.Product.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Serial))
                                  || data.Product.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Power))))
                            {
                                // Barcodes are matched without regard to case, and only the first
                                // matching element is used.
                                List<XElement> xeAvailableBarcodes = xeResult.Elements().Where(x => x.Attribute("Barcode").Value.ToLower().Equals(data.Barcode.ToLower())).ToList();
                                if (xeAvailableBarcodes != null && xeAvailableBarcodes.Count > 0)
                                {
                                    // A row passes when the available quantity is at least the row
                                    // quantity. With Qty 1 available and a row quantity of 2, the
                                    // row is recorded with AvailQty 1.
                                    if (Convert.ToDecimal(xeAvailableBarcodes[0].Attribute("Qty").Value) >= data.Qty)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        CheckBarcodeExistsData cbed = new CheckBarcodeExistsData();
                                        cbed.Barcode = data.Barcode;
                                        cbed.Qty = data.Qty;
                                        cbed.AvailQty = Convert.ToDecimal(xeAvailableBarcodes[0].Attribute("Qty").Value);
                                        invalidData.Add(cbed);
                                        continue;
                                    }
                                }
                                else
                                {
                                    // A barcode missing from the reply is recorded with no
                                    // AvailQty set, so it keeps the default value of
                                    // CheckBarcodeExistsData.
                                    CheckBarcodeExistsData cbed = new CheckBarcodeExistsData();
                                    cbed.Barcode = data.Barcode;
                                    cbed.Qty = data.Qty;
                                    invalidData.Add(cbed);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An empty reply means none of the sent barcodes are available, so validation
                    // fails at once.
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Given all barcodes are sold or qty exceeded.");
                    return false;
                }
            }
            else
            {
                return true;
            }

            // Every failing row is shown together in the barcode validation window before
            // returning false.
            if (invalidData.Count > 0)
            {
                ch.BarcodeValidationWindow(invalidData);
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Sends each body row's unique-barcode XML through the delete procedure with the shrink
        /// type. Exchange rows are sent only when their quantity is above zero. No reply is
        /// inspected, so one failing row does not stop the others.
        /// </summary>
        private void UpdatingBarcodesData()
        {
            #region Saving Article Body Barcode Sold Status When SerialStatus is Available
            foreach (var prdData in _viewModel._bodyDataSource)
            {
                var xeSerials = _viewModel.GetUniqueProductBarcodeXElementForSave(prdData);
                string resSerials = dch.GetResultFromDataBase(LandevelEnums.SPName.DeleteAdvancedVoucher.ToString(), xeSerials, LandevelEnums.TransType.Delete_ShrinkUniqueProductsBarcodes.ToString());
            }

            foreach (var exchData in _viewModel._exchangebodyDataSource)
            {
                if (exchData.Qty > 0)
                {
                    var xeSerials = _viewModel.GetUniqueProductBarcodeXElementForExchange(exchData);
                    string resSerials = dch.GetResultFromDataBase(LandevelEnums.SPName.DeleteAdvancedUniqueProductBarcode.ToString(), xeSerials, LandevelEnums.TransType.Delete_ShrinkUniqueProductsBarcodes.ToString());
                }
            }

            #endregion
        }
        /// <summary>
        /// Validates, then calls VoucherEditInsertionProcess for the edited series and number with
        /// the delete procedure name, and re-sends the full save XML with the Delete_Voucher type.
        /// An empty reply counts as success.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool isPassed = false;

            if (ValidTransaction())
            {
                VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, LandevelEnums.SPName.DeleteAdvancedVoucher.ToString());

                XElement xeParaData = GetXElementForSave();
                string resData = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveAdvancedVoucher.ToString(), xeParaData, LandevelEnums.TransType.Delete_Voucher.ToString());

                if (string.IsNullOrEmpty(resData))
                {
                    UpdateBarcodesDataForEdit();

                    // GetXElementForSave reassigns _voucherSeries, so the edited series and number
                    // are restored here. This keeps the success message and later steps on the
                    // original voucher identity.
                    _voucherSeries = editedVoucherSeries;
                    voucherNo = editedVoucherNo;
                    isPassed = true;

                    // Reset so the next new voucher gets its trans id from SaveMechanism instead
                    // of reusing the edited one.
                    _viewModel._transId = 0;

                    string voucherNoAndSeries = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, editedVoucherNo);
                    msh.MessageBox(LandevelEnums.MessageType.Success, "Transaction '" + voucherNoAndSeries + "' updated successfully.");
                }
            }
            return isPassed;
        }
    }
}
