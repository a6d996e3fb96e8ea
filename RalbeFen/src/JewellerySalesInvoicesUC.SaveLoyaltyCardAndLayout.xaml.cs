using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.JewelleryModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using static RalbeFen.Jewellery.CodeLayout;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The jewellery sales invoice's fields, transaction commands, save and update, loyalty card
    /// look-ups and layout: the data lives in JewellerySalesInvoicesViewModel, and an invoice is
    /// saved through uspSaveTrans and updated through uspUpdateTrans, as the sales invoice screen
    /// saves one.
    /// </summary>
    public partial class JewellerySalesInvoicesUC : UserControl, ITransaction
    {
        FusilMenuItemData _fmData;
        public JewellerySalesInvoicesViewModel _viewModel;
        long _transId;
        int voucherNo, editedVoucherNo;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ReportHelper rh;
        VoucherSeriesNoDisplayHelper vsd;
        ListHelper lh;
        TrailVersionHelper tvh;
        AccountBarcodeHelper abh;
        MSGHelper msh;
        SequenceHelper sh;
        ImportHelper ih;
        List<XElement> checkWithDBConfigList;
        List<SplitableBarcodeConfigurationData> sbConfigList;
        Dictionary<string, string> userRequiredBodyDict;

        #region ITransaction
        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            if (editMode)
            {
                int updated = TransUpdateProcess(false);
                if (updated > 0)
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                }
                return updated;
            }
            return TransSaveProcess();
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

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.CUSTOMER_STATEMENT_DETAIL, _fmData);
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

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }
        #endregion

        #region Save and update
        /// <summary>Saves a new invoice; after a save the screen is cleared for the next one.</summary>
        private int TransSaveProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            bool saveResult = false;
            if (ValidTransaction())
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                string result = dch.GetResultFromDataBase(SPName.uspSaveTrans.ToString(), GetXElementForSave(), TransType.SalesInvoices.ToString());
                saveResult = int.TryParse(result, out voucherNo) && voucherNo > 0;
                if (saveResult)
                {
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    if (sendSMS)
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    ClearingTheTransactionValues();
                    _viewModel._transId = 0;
                }
                else
                    msh.MessageBox(MessageType.Warning, "Please check the entered values.");
            }
            return Convert.ToInt32(saveResult);
        }

        /// <summary>An empty answer of the update means success; with printMode the edited number becomes current.</summary>
        private int TransUpdateProcess(bool printMode)
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            bool updated = false;
            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.uspVoucherImportExport.ToString());
                string result = dch.GetResultFromDataBase(SPName.uspUpdateTrans.ToString(), GetXElementForSave(), TransType.SalesInvoicesRefresh.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    updated = true;
                    _viewModel._transId = 0;
                    if (!isReposting)
                        msh.MessageBox(MessageType.Information, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo) + "' updated successfully.");
                    if (!printMode && !isReposting)
                        RefreshTransaction();
                    isReposting = false;
                }
            }
            return Convert.ToInt32(updated);
        }

        /// <summary>
        /// The invoice's save XML: the voucher (left out on update), header, rows and stones,
        /// pendings, the ledger of its payments and old gold and of the sale, the stock going out,
        /// charges, summary, payments, bills adjustment, tax accounts and the customer's details.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement trans = new XElement("Trans");
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            if (!editMode)
                trans.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            trans.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetProductsDataXElementRowWise(), _viewModel.GetStoneDetailsBodyDataXElement(),
                _viewModel.GetPendingBalanceDataXElement(), _viewModel.GetPendingSetoffDataXElement(), _viewModel.GetLedgerDataXElementRowWiseForSales(),
                _viewModel.GetStockLedgerDataXElementRowWiseForOutput(), _viewModel.GetStockValuationDataXElementRowWiseForOutput(_viewModel._bodyDataSource.ToList()),
                new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList()),
                _viewModel.GetSummaryDataXElementForSI(), _viewModel.GetPaymentsDataXElement(), _viewModel.GetBillsAdjustmentDataXElement(),
                _viewModel.GetBodyTaxAccountsDataXElement(), _viewModel.GetCollectionDataXElement());
            if (LoginUserOptions.EnableRMA)
                trans.Add(_viewModel.GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes());
            return trans;
        }

        /// <summary>Shows the last saved voucher of the menu, which may differ from the one edited.</summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }
        #endregion

        #region Loyalty card and exchange
        /// <summary>The customer of the card number in the header; the party is locked once a card is found.</summary>
        private void GetCustomerLoyalityPointsAndCustomerInfoNew()
        {
            ClearValuesOfLoyalityPoints(true);
            if (string.IsNullOrEmpty(_viewModel._headerData.CardNo))
                return;
            XElement lpElement = new XElement("LoyalityPoints", new XElement("LoyalityPointsData", new XAttribute("LCardNo", _viewModel._headerData.CardNo)));
            string result = dch.GetResultFromDataBase(SPName.uspFn_Get_TransDetailsBasedOnMobileOrCardNo.ToString(), lpElement, PrivoLia.TransType.CardNoBasedLoyalityPointsInfo.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement xele in XElement.Parse(result).Elements())
                    LoyaltyPoints(xele, false);
                comboParty.IsEnabled = false;
            }
            else if (msh.MessageBox(MessageType.Error, "Ther is no data for given card.\n You want to create a new card ?", "OK", "Cancel"))
                LoyalityCardIssueProcess(true);
        }

        /// <summary>Keeps the identifier the look-up came from (the card or the mobile number) and clears the customer.</summary>
        private void ClearValuesOfLoyalityPoints(bool fromCard)
        {
            comboParty.IsEnabled = true;
            if (!fromCard)
                _viewModel._headerData.CardNo = string.Empty;
            else
                _viewModel._headerData.MobileNo = string.Empty;
            _viewModel._headerData.Customer = string.Empty;
            _viewModel._headerData.RefBillNo = string.Empty;
        }

        /// <summary>The customer of a loyalty look-up: its party, name, mobile number and (with mode) card number.</summary>
        public void LoyaltyPoints(XElement xele, bool mode)
        {
            if (xele.Attribute("MstId") != null)
                _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("MstId").Value), _viewModel.PartyList);
            if (xele.Attribute("CustomerName") != null)
                _viewModel._headerData.Customer = xele.Attribute("CustomerName").Value;
            if (mode && xele.Attribute("CardNo") != null)
                _viewModel._headerData.CardNo = xele.Attribute("CardNo").Value;
            if (xele.Attribute("MobileNo") != null)
                _viewModel._headerData.MobileNo = xele.Attribute("MobileNo").Value;
            if (xele.Attribute("RefBillNo") != null)
                _viewModel._headerData.RefBillNo = xele.Attribute("RefBillNo").Value;
        }

        public void GetCustomerDataBasedOnMobileNumber()
        {
            if (string.IsNullOrEmpty(_viewModel._headerData.MobileNo))
                return;
            XElement lpElement = new XElement("Customer", new XElement("CustomerData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("MobileNo", _viewModel._headerData.MobileNo)));
            string result = dch.GetResultFromDataBase(SPName.uspFn_Get_PartyMstDetailsByMobileId.ToString(), lpElement, PrivoLia.TransType.PartyMstDetailsNoBasedOnMobileNo.ToString());
            if (!string.IsNullOrEmpty(result))
                foreach (XElement xEle in XElement.Parse(result).Elements().Where(x => x.Attribute("Customer") != null))
                    _viewModel._headerData.Customer = xEle.Attribute("Customer").Value;
        }

        private void btnLCI_Click(object sender, RoutedEventArgs e)
        {
            LoyalityCardIssueProcess(false);
        }

        /// <summary>The loyalty card issue window for the header's party (with the header's card and customer when asked).</summary>
        private void LoyalityCardIssueProcess(bool isDefaultValues)
        {
            if (_viewModel._headerData.Branch == null || _viewModel._headerData.Branch.Id == 0)
            {
                msh.MessageBox(MessageType.Message, "Please select the branch.");
                return;
            }
            List<PartyMstData> pmdList = new ListHelper().GetTop50PartyMstDataList(LoginUserOptions.ShowOnlyCustomersInSales ? new TalleTor.MstTypeGroup().CustomerAccountsWithCashBankODAccounts : new TalleTor.MstTypeGroup().PartiesGroupWithCashBankODAccounts);
            LoyalityCardIssuesNewUC lcip = new LoyalityCardIssuesNewUC(pmdList, _fmData.MenuItemId, _viewModel._headerData.Branch.Id, _viewModel._headerData.Party);
            if (isDefaultValues)
            {
                lcip._headerData.CardNo = _viewModel._headerData.CardNo;
                lcip._headerData.MobileNo = _viewModel._headerData.MobileNo;
                lcip._headerData.CustomerName = _viewModel._headerData.Customer;
                lcip._headerData.RefBillNo = _viewModel._headerData.RefBillNo;
            }
            lcip.lciwin.ShowDialog();
        }

        /// <summary>The old ornaments taken in exchange, entered in the exchange window; their value goes to the summary.</summary>
        private void btnExchange_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.StorageBin == null || _viewModel._headerData.StorageBin.Id == 0)
            {
                msh.MessageBox(MessageType.Warning, "Please select the storage bin.");
                return;
            }
            JewelleryExchangeUC uc = new JewelleryExchangeUC(_viewModel._exchangebodyDataSource, _viewModel._headerData.Date, _viewModel._headerData.StorageBin.Id, false, editMode);
            CustomWindow cwin = new CustomWindow(uc, "OK", "Cancel", "Exchange");
            cwin.ShowDialog();
            if (cwin.OKClicked)
            {
                _viewModel._exchangebodyDataSource = uc._bodyDataSource;
                _viewModel.UpdateSummaryValues();
            }
        }
        #endregion

        #region Layout
        /// <summary>
        /// Builds the screen's layout in code: creates the elements that the layout piece
        /// declares, nests them (header, summary and serial number panels, body and footer grids),
        /// binds each field to the header, summary or body property of its name where there is one,
        /// and then wires their events.
        /// </summary>
        private void InitializeComponent()
        {
            mainGridPanel = new CustomGrid();
            hrd = new RowDefinition(); mainGridPanel.RowDefinitions.Add(hrd);
            brd = new RowDefinition(); mainGridPanel.RowDefinitions.Add(brd);
            wpVoucherDisplay = Put(mainGridPanel, new WrapPanel());
            lblEmpty = Put(wpVoucherDisplay, new Label());
            btnChargesDeductions = Put(wpVoucherDisplay, new CustomButton() { Content = "ChargesDeductions" });
            btnPay = Put(wpVoucherDisplay, new CustomButton() { Content = "Pay" });
            btnBillsAdjustment = Put(wpVoucherDisplay, new CustomButton() { Content = "BillsAdjustment" });
            btnOldGold = Put(wpVoucherDisplay, new CustomButton() { Content = "OldGold" });
            btnLCI = Put(wpVoucherDisplay, new CustomButton() { Content = "LCI" });
            btnExchange = Put(wpVoucherDisplay, new CustomButton() { Content = "Exchange" });
            btnSearchPanel = Put(wpVoucherDisplay, new CustomButton() { Content = "SearchPanel" });
            btnCreditVouchers = Put(wpVoucherDisplay, new CustomButton() { Content = "CreditVouchers" });
            chbxInclusive = Put(wpVoucherDisplay, new CheckBox() { Content = "Inclusive" }); Bind(chbxInclusive, "Inclusive");
            chbxImport = Put(wpVoucherDisplay, new CheckBox() { Content = "Import" });
            btnGSF = Put(wpVoucherDisplay, new CustomButton() { Content = "GSF" });
            btnBrowse = Put(wpVoucherDisplay, new CustomButton() { Content = "Browse" });
            headerGrid = Put(mainGridPanel, new CustomGrid());
            gbSales = Put(headerGrid, new CustomGroupBox());
            svheaderSalesTransaction = Put(gbSales, new CustomScrollViewer());
            wpHeader = Put(svheaderSalesTransaction, new VerticalWrapPanel());
            spDate = Put(wpHeader, new HorizontalStackPanel());
            lblDate = Put(spDate, new CustomLabel() { Content = "Date" });
            dpDate = Put(spDate, new HeaderDatePicker()); Bind(dpDate, "Date");
            spBranch = Put(wpHeader, new HorizontalStackPanel());
            lblBranch = Put(spBranch, new CustomLabel() { Content = "Branch" });
            comboBranch = Put(spBranch, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboBranch, "Branch");
            spCurrency = Put(wpHeader, new HorizontalStackPanel());
            lblCurrency = Put(spCurrency, new CustomLabel() { Content = "Currency" });
            comboCurrency = Put(spCurrency, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboCurrency, "Currency");
            spExchangeRateType = Put(wpHeader, new HorizontalStackPanel());
            lblExchangeRateType = Put(spExchangeRateType, new CustomLabel() { Content = "ExchangeRateType" });
            comboExchangeRateType = Put(spExchangeRateType, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboExchangeRateType, "ExchangeRateType");
            spExchangeRate = Put(wpHeader, new HorizontalStackPanel());
            lblExchangeRate = Put(spExchangeRate, new CustomLabel() { Content = "ExchangeRate" });
            txtExchangeRate = Put(spExchangeRate, new DecimalTextBox()); Bind(txtExchangeRate, "ExchangeRate");
            spLocation = Put(wpHeader, new HorizontalStackPanel());
            lblLocation = Put(spLocation, new CustomLabel() { Content = "Location" });
            comboLocation = Put(spLocation, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboLocation, "Location");
            spStorageBin = Put(wpHeader, new HorizontalStackPanel());
            lblStorageBin = Put(spStorageBin, new CustomLabel() { Content = "StorageBin" });
            comboStorageBin = Put(spStorageBin, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboStorageBin, "StorageBin");
            spPartyAlias = Put(wpHeader, new HorizontalStackPanel());
            lblPartyAlias = Put(spPartyAlias, new CustomLabel() { Content = "PartyAlias" });
            comboPartyAlias = Put(spPartyAlias, new CustomPartyComboBox() { DisplayMemberPath = "Name" }); Bind(comboPartyAlias, "PartyAlias");
            spLCardNo = Put(wpHeader, new HorizontalStackPanel());
            lblLCardNo = Put(spLCardNo, new CustomLabel() { Content = "LCardNo" });
            txtLCardNo = Put(spLCardNo, new CustomTextBox()); Bind(txtLCardNo, "CardNo");
            spParty = Put(wpHeader, new HorizontalStackPanel());
            lblParty = Put(spParty, new CustomLabel() { Content = "Party" });
            comboParty = Put(spParty, new CustomPartyComboBox() { DisplayMemberPath = "Name" }); Bind(comboParty, "Party");
            spGetProducts = Put(wpHeader, new HorizontalStackPanel());
            lblGetProducts = Put(spGetProducts, new CustomLabel() { Content = "GetProducts" });
            btnGetProducts = Put(spGetProducts, new CustomButton() { Content = "GetProducts" });
            spGroup = Put(wpHeader, new HorizontalStackPanel());
            lblGroup = Put(spGroup, new CustomLabel() { Content = "Group" });
            txtGroup = Put(spGroup, new CustomTextBox()); Bind(txtGroup, "PartyGroup");
            spDescription = Put(wpHeader, new HorizontalStackPanel());
            lblDescription = Put(spDescription, new CustomLabel() { Content = "Description" });
            txtDescription = Put(spDescription, new CustomTextBox()); Bind(txtDescription, "Description");
            spCreditLimit = Put(wpHeader, new HorizontalStackPanel());
            lblCreditLimit = Put(spCreditLimit, new CustomLabel() { Content = "CreditLimit" });
            txtCreditLimit = Put(spCreditLimit, new CustomTextBox()); Bind(txtCreditLimit, "PartyCreditLimit");
            spCreditDays = Put(wpHeader, new HorizontalStackPanel());
            lblCreditDays = Put(spCreditDays, new CustomLabel() { Content = "CreditDays" });
            txtCreditDays = Put(spCreditDays, new CustomTextBox()); Bind(txtCreditDays, "PartyCreditDays");
            spLeadDays = Put(wpHeader, new HorizontalStackPanel());
            lblLeadDays = Put(spLeadDays, new CustomLabel() { Content = "LeadDays" });
            txtLeadDays = Put(spLeadDays, new CustomTextBox()); Bind(txtLeadDays, "PartyLeadDays");
            spPartyBalance = Put(wpHeader, new HorizontalStackPanel());
            lblPartyBalance = Put(spPartyBalance, new CustomLabel() { Content = "PartyBalance" });
            txtPartyBalance = Put(spPartyBalance, new CustomTextBox()); Bind(txtPartyBalance, "PartyBalance");
            spDueDate = Put(wpHeader, new HorizontalStackPanel());
            lblDueDate = Put(spDueDate, new CustomLabel() { Content = "DueDate" });
            dpDueDate = Put(spDueDate, new TransDatePicker()); Bind(dpDueDate, "DueDate");
            spPendingOrders = Put(wpHeader, new HorizontalStackPanel());
            lblPendingOrders = Put(spPendingOrders, new CustomLabel() { Content = "PendingOrders" });
            btnPendingOrders = Put(spPendingOrders, new CustomButton() { Content = "PendingOrders" });
            spPendingByLCardNo = Put(wpHeader, new HorizontalStackPanel());
            lblPendingByLCardNo = Put(spPendingByLCardNo, new CustomLabel() { Content = "PendingByLCardNo" });
            btnPendingByLCardNo = Put(spPendingByLCardNo, new CustomButton() { Content = "PendingByLCardNo" });
            spContraAccount = Put(wpHeader, new HorizontalStackPanel());
            lblContraAccount = Put(spContraAccount, new CustomLabel() { Content = "ContraAccount" });
            comboContraAccount = Put(spContraAccount, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboContraAccount, "ContraAccount");
            spContraAccountBalance = Put(wpHeader, new HorizontalStackPanel());
            lblContraAccountBalance = Put(spContraAccountBalance, new CustomLabel() { Content = "ContraAccountBalance" });
            txtContraAccountBalance = Put(spContraAccountBalance, new CustomTextBox()); Bind(txtContraAccountBalance, "ContraAccountBalance");
            spCashBillAccount = Put(wpHeader, new HorizontalStackPanel());
            lblCashBillAccount = Put(spCashBillAccount, new CustomLabel() { Content = "CashBillAccount" });
            comboCashBillAccount = Put(spCashBillAccount, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboCashBillAccount, "CashBillAccount");
            spsiDescription = Put(wpHeader, new HorizontalStackPanel());
            lblsiDescription = Put(spsiDescription, new CustomLabel() { Content = "lblsiDescription" });
            txtsiDescription = Put(spsiDescription, new CustomTextBox());
            spLoyalityAccount = Put(wpHeader, new HorizontalStackPanel());
            lblLoyalityAccount = Put(spLoyalityAccount, new CustomLabel() { Content = "LoyalityAccount" });
            comboLoyalityAccount = Put(spLoyalityAccount, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboLoyalityAccount, "LoyalityAccount");
            spOldGoldAccount = Put(wpHeader, new HorizontalStackPanel());
            lblOldGoldAccount = Put(spOldGoldAccount, new CustomLabel() { Content = "OldGoldAccount" });
            comboOldGoldAccount = Put(spOldGoldAccount, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboOldGoldAccount, "OldGoldAccount");
            spTaxClass = Put(wpHeader, new HorizontalStackPanel());
            lblTaxClass = Put(spTaxClass, new CustomLabel() { Content = "TaxClass" });
            comboTaxClass = Put(spTaxClass, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboTaxClass, "TaxClass");
            spPriceList = Put(wpHeader, new HorizontalStackPanel());
            lblPriceList = Put(spPriceList, new CustomLabel() { Content = "PriceList" });
            comboPriceList = Put(spPriceList, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboPriceList, "PriceList");
            spDiscStructure = Put(wpHeader, new HorizontalStackPanel());
            lblDiscStructure = Put(spDiscStructure, new CustomLabel() { Content = "DiscStructure" });
            comboDiscStructure = Put(spDiscStructure, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboDiscStructure, "DiscStructure");
            spVoucherType = Put(wpHeader, new HorizontalStackPanel());
            lblVoucherType = Put(spVoucherType, new CustomLabel() { Content = "VoucherType" });
            comboVoucherType = Put(spVoucherType, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboVoucherType, "VoucherType");
            spAgent = Put(wpHeader, new HorizontalStackPanel());
            lblAgent = Put(spAgent, new CustomLabel() { Content = "Agent" });
            comboAgent = Put(spAgent, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboAgent, "Agent");
            spTransporter = Put(wpHeader, new HorizontalStackPanel());
            lblTransporter = Put(spTransporter, new CustomLabel() { Content = "Transporter" });
            comboTransporter = Put(spTransporter, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboTransporter, "Transporter");
            spExecutive = Put(wpHeader, new HorizontalStackPanel());
            lblExecutive = Put(spExecutive, new CustomLabel() { Content = "Executive" });
            comboExecutive = Put(spExecutive, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboExecutive, "Executive");
            spCostCentre = Put(wpHeader, new HorizontalStackPanel());
            lblCostCentre = Put(spCostCentre, new CustomLabel() { Content = "CostCentre" });
            comboCostCentre = Put(spCostCentre, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboCostCentre, "CostCentre");
            spDivision = Put(wpHeader, new HorizontalStackPanel());
            lblDivision = Put(spDivision, new CustomLabel() { Content = "Division" });
            comboDivision = Put(spDivision, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboDivision, "Division");
            spMobileNo = Put(wpHeader, new HorizontalStackPanel());
            lblMobileNo = Put(spMobileNo, new CustomLabel() { Content = "MobileNo" });
            txtMobileNo = Put(spMobileNo, new CustomTextBox()); Bind(txtMobileNo, "MobileNo");
            spCustomer = Put(wpHeader, new HorizontalStackPanel());
            lblCustomer = Put(spCustomer, new CustomLabel() { Content = "Customer" });
            txtCustomer = Put(spCustomer, new CustomTextBox()); Bind(txtCustomer, "Customer");
            spAddress1 = Put(wpHeader, new HorizontalStackPanel());
            lblAddress1 = Put(spAddress1, new CustomLabel() { Content = "Address1" });
            txtAddress1 = Put(spAddress1, new CustomTextBox()); Bind(txtAddress1, "Address1");
            spAddress2 = Put(wpHeader, new HorizontalStackPanel());
            lblAddress2 = Put(spAddress2, new CustomLabel() { Content = "Address2" });
            txtAddress2 = Put(spAddress2, new CustomTextBox()); Bind(txtAddress2, "Address2");
            spAddress3 = Put(wpHeader, new HorizontalStackPanel());
            lblAddress3 = Put(spAddress3, new CustomLabel() { Content = "Address3" });
            txtAddress3 = Put(spAddress3, new CustomTextBox()); Bind(txtAddress3, "Address3");
            spEmail = Put(wpHeader, new HorizontalStackPanel());
            lblEmail = Put(spEmail, new CustomLabel() { Content = "Email" });
            txtEmail = Put(spEmail, new CustomTextBox()); Bind(txtEmail, "Email");
            spCopyVNo = Put(wpHeader, new HorizontalStackPanel());
            lblCopyVNo = Put(spCopyVNo, new CustomLabel() { Content = "CopyVNo" });
            txtCopyVNo = Put(spCopyVNo, new TextBoxInStakePanel()); Bind(txtCopyVNo, "CopyVNo");
            btnCopyFill = Put(spCopyVNo, new CustomButton() { Content = "CopyFill" });
            spRefBillNo = Put(wpHeader, new HorizontalStackPanel());
            lblRefBillNo = Put(spRefBillNo, new CustomLabel() { Content = "RefBillNo" });
            txtRefBillNo = Put(spRefBillNo, new CustomTextBox()); Bind(txtRefBillNo, "RefBillNo");
            spRefBillDate = Put(wpHeader, new HorizontalStackPanel());
            lblRefBillDate = Put(spRefBillDate, new CustomLabel() { Content = "RefBillDate" });
            dpRefBillDate = Put(spRefBillDate, new TransDatePicker()); Bind(dpRefBillDate, "RefBillDate");
            spLRNo = Put(wpHeader, new HorizontalStackPanel());
            lblLRNo = Put(spLRNo, new CustomLabel() { Content = "LRNo" });
            txtLRNo = Put(spLRNo, new CustomTextBox()); Bind(txtLRNo, "LRNo");
            spLRDate = Put(wpHeader, new HorizontalStackPanel());
            lblLRDate = Put(spLRDate, new CustomLabel() { Content = "LRDate" });
            dpLRDate = Put(spLRDate, new TransDatePicker()); Bind(dpLRDate, "LRDate");
            spRemarks = Put(wpHeader, new HorizontalStackPanel());
            lblRemarks = Put(spRemarks, new CustomLabel() { Content = "Remarks" });
            txtRemarks = Put(spRemarks, new CustomTextBox()); Bind(txtRemarks, "Remarks");
            remarksNotePad = new CustomMenuItem() { Header = "remarksNotePad" }; txtRemarks.ContextMenu = new ContextMenu(); txtRemarks.ContextMenu.Items.Add(remarksNotePad);
            spChargesDeductions = Put(wpHeader, new HorizontalStackPanel());
            lblChargesDeductions = Put(spChargesDeductions, new CustomLabel() { Content = "ChargesDeductions" });
            spPay = Put(wpHeader, new HorizontalStackPanel());
            lblPay = Put(spPay, new CustomLabel() { Content = "Pay" });
            spBillsAdjustment = Put(wpHeader, new HorizontalStackPanel());
            lblBillsAdjustment = Put(spBillsAdjustment, new CustomLabel() { Content = "BillsAdjustment" });
            spOldGold = Put(wpHeader, new HorizontalStackPanel());
            lblOldGold = Put(spOldGold, new CustomLabel() { Content = "OldGold" });
            spLCI = Put(wpHeader, new HorizontalStackPanel());
            lblLCI = Put(spLCI, new CustomLabel() { Content = "LCI" });
            spInclusive = Put(wpHeader, new HorizontalStackPanel());
            lblInclusive = Put(spInclusive, new CustomLabel() { Content = "Inclusive" });
            spExchange = Put(wpHeader, new HorizontalStackPanel());
            lblExchange = Put(spExchange, new CustomLabel() { Content = "Exchange" });
            spImport = Put(wpHeader, new HorizontalStackPanel());
            lblImport = Put(spImport, new CustomLabel() { Content = "Import" });
            spCreditVouchers = Put(wpHeader, new HorizontalStackPanel());
            lblCreditVouchers = Put(spCreditVouchers, new CustomLabel() { Content = "CreditVouchers" });
            gbSummary = Put(headerGrid, new CustomGroupBox());
            svSummarySalesTransaction = Put(gbSummary, new CustomScrollViewer());
            wpSummary = Put(svSummarySalesTransaction, new VerticalWrapPanel());
            spCharges = Put(wpSummary, new HorizontalStackPanel());
            lblCharges = Put(spCharges, new CustomLabel() { Content = "Charges" });
            txtCharges = Put(spCharges, new DecimalTextBox()); Bind(txtCharges, "Charges");
            spChargesVAT = Put(wpSummary, new HorizontalStackPanel());
            lblChargesVAT = Put(spChargesVAT, new CustomLabel() { Content = "ChargesVAT" });
            txtChargesVAT = Put(spChargesVAT, new DecimalTextBox()); Bind(txtChargesVAT, "ChargesVAT");
            spChargesCST = Put(wpSummary, new HorizontalStackPanel());
            lblChargesCST = Put(spChargesCST, new CustomLabel() { Content = "ChargesCST" });
            txtChargesCST = Put(spChargesCST, new DecimalTextBox()); Bind(txtChargesCST, "ChargesCST");
            spTotalCharges = Put(wpSummary, new HorizontalStackPanel());
            lblTotalCharges = Put(spTotalCharges, new CustomLabel() { Content = "TotalCharges" });
            txtTotalCharges = Put(spTotalCharges, new DecimalTextBox()); Bind(txtTotalCharges, "TotalCharges");
            spDeductions = Put(wpSummary, new HorizontalStackPanel());
            lblDeductions = Put(spDeductions, new CustomLabel() { Content = "Deductions" });
            txtDeductions = Put(spDeductions, new DecimalTextBox()); Bind(txtDeductions, "Deductions");
            spCreditVoucher = Put(wpSummary, new HorizontalStackPanel());
            lblCreditVoucher = Put(spCreditVoucher, new CustomLabel() { Content = "CreditVoucher" });
            txtCreditVoucher = Put(spCreditVoucher, new DecimalTextBox()); Bind(txtCreditVoucher, "CreditVoucherAmount");
            spCreditVoucherAmount = Put(wpSummary, new HorizontalStackPanel());
            lblCreditVoucherAmount = Put(spCreditVoucherAmount, new CustomLabel() { Content = "CreditVoucherAmount" });
            txtCreditVoucherAmount = Put(spCreditVoucherAmount, new DecimalTextBox()); Bind(txtCreditVoucherAmount, "CreditVoucherAmount");
            spBillDiscRate = Put(wpSummary, new HorizontalStackPanel());
            lblBillDiscRate = Put(spBillDiscRate, new CustomLabel() { Content = "BillDiscRate" });
            txtBillDiscRate = Put(spBillDiscRate, new DecimalTextBox()); Bind(txtBillDiscRate, "BillDiscRate");
            spBillDisc = Put(wpSummary, new HorizontalStackPanel());
            lblBillDisc = Put(spBillDisc, new CustomLabel() { Content = "BillDisc" });
            txtBillDisc = Put(spBillDisc, new DecimalTextBox()); Bind(txtBillDisc, "BillDisc");
            spTotalBillDisc = Put(wpSummary, new HorizontalStackPanel());
            lblTotalBillDisc = Put(spTotalBillDisc, new CustomLabel() { Content = "TotalBillDisc" });
            txtTotalBillDisc = Put(spTotalBillDisc, new DecimalTextBox()); Bind(txtTotalBillDisc, "TotalBillDisc");
            spRoundoffType = Put(wpSummary, new HorizontalStackPanel());
            lblRoundoffType = Put(spRoundoffType, new CustomLabel() { Content = "RoundoffType" });
            comboRoundoffType = Put(spRoundoffType, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboRoundoffType, "RoundoffType");
            spRoundoff = Put(wpSummary, new HorizontalStackPanel());
            lblRoundoff = Put(spRoundoff, new CustomLabel() { Content = "Roundoff" });
            txtRoundoff = Put(spRoundoff, new DecimalTextBox()); Bind(txtRoundoff, "Roundoff");
            spBillValue = Put(wpSummary, new HorizontalStackPanel());
            lblBillValue = Put(spBillValue, new CustomLabel() { Content = "BillValue" });
            txtBillValue = Put(spBillValue, new DecimalTextBox()); Bind(txtBillValue, "BillValue");
            spOldGoldSOValue = Put(wpSummary, new HorizontalStackPanel());
            lblOldGoldSOValue = Put(spOldGoldSOValue, new CustomLabel() { Content = "OldGoldSOValue" });
            txtOldGoldSOValue = Put(spOldGoldSOValue, new DecimalTextBox()); Bind(txtOldGoldSOValue, "OldGoldSOValue");
            spOldGoldValue = Put(wpSummary, new HorizontalStackPanel());
            lblOldGoldValue = Put(spOldGoldValue, new CustomLabel() { Content = "OldGoldValue" });
            txtOldGoldValue = Put(spOldGoldValue, new DecimalTextBox()); Bind(txtOldGoldValue, "OldGoldValue");
            spAdjusted = Put(wpSummary, new HorizontalStackPanel());
            lblAdjusted = Put(spAdjusted, new CustomLabel() { Content = "Adjusted" });
            txtAdjusted = Put(spAdjusted, new DecimalTextBox()); Bind(txtAdjusted, "Adjusted");
            spExchangeAmount = Put(wpSummary, new HorizontalStackPanel());
            lblExchangeAmount = Put(spExchangeAmount, new CustomLabel() { Content = "ExchangeAmount" });
            txtExchangeAmount = Put(spExchangeAmount, new DecimalTextBox()); Bind(txtExchangeAmount, "ExchangeAmount");
            spPayments = Put(wpSummary, new HorizontalStackPanel());
            lblPayments = Put(spPayments, new CustomLabel() { Content = "Payments" });
            txtPayments = Put(spPayments, new DecimalTextBox()); Bind(txtPayments, "Payments");
            spBalance = Put(wpSummary, new HorizontalStackPanel());
            lblBalance = Put(spBalance, new CustomLabel() { Content = "Balance" });
            txtBalance = Put(spBalance, new DecimalTextBox()); Bind(txtBalance, "Balance");
            gbSerialNo = Put(headerGrid, new CustomGroupBox());
            svheaderSerialNo = Put(gbSerialNo, new CustomScrollViewer());
            wpSerialNo = Put(svheaderSerialNo, new VerticalWrapPanel());
            spSerialNo = Put(wpSerialNo, new HorizontalStackPanel());
            lblSerialNo = Put(spSerialNo, new CustomLabel() { Content = "SerialNo" });
            txtSerialNo = Put(spSerialNo, new CustomTextBox()); Bind(txtSerialNo, "SerialNo");
            spOR = Put(wpSerialNo, new HorizontalStackPanel());
            lblor = Put(spOR, new CustomLabel() { Content = "lblor" });
            spWSProduct = Put(wpSerialNo, new HorizontalStackPanel());
            lblWSProduct = Put(spWSProduct, new CustomLabel() { Content = "WSProduct" });
            comboWSProduct = Put(spWSProduct, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboWSProduct, "Product");
            spAdd = Put(wpSerialNo, new HorizontalStackPanel());
            lblAdd = Put(spAdd, new CustomLabel() { Content = "Add" });
            btnAdd = Put(spAdd, new CustomButton() { Content = "Add" });
            svDataGrid = Put(mainGridPanel, new CustomScrollViewer());
            bodyGrid = Put(svDataGrid, new CustomGrid());
            dgBody = Put(bodyGrid, new EntryDataGrid());
            dgtmpProduct = Put(dgBody, new EntryDataGridTemplateColumn() { Header = "Product" });
            dgtcImage = Put(dgBody, new EntryDataGridTemplateColumn() { Header = "Image" });
            dgtcCode = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "Code" }); Bind(dgtcCode, "Code");
            dgtcDescription = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "Description" }); Bind(dgtcDescription, "Description");
            dgtcHSN = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "HSN" });
            dgtcBalance = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "Balance" }); Bind(dgtcBalance, "Balance");
            dgtcGroup = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "Group" });
            dgComboColor = Put(spAdd, new EntryDataGridComboBoxColumn());
            dgComboSize = Put(spAdd, new EntryDataGridComboBoxColumn());
            dgComboRack = Put(spAdd, new EntryDataGridComboBoxColumn());
            dgSalesAcc = Put(spAdd, new EntryDataGridTemplateColumn());
            dgtcPendingOrderVNo = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "PendingOrderVNo" }); Bind(dgtcPendingOrderVNo, "PendingOrderVNo");
            dgtcPendingOrderDate = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "PendingOrderDate" }); Bind(dgtcPendingOrderDate, "PendingOrderDate");
            dgtcPendingOrderRefBillNo = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "PendingOrderRefBillNo" }); Bind(dgtcPendingOrderRefBillNo, "PendingOrderRefBillNo");
            dgtcPendingOrderRefBillDate = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "PendingOrderRefBillDate" }); Bind(dgtcPendingOrderRefBillDate, "PendingOrderRefBillDate");
            dgtcPendingQty = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "PendingQty" }); Bind(dgtcPendingQty, "PendingQty");
            dgtcPendingBalanceQty = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "PendingBalanceQty" }); Bind(dgtcPendingBalanceQty, "PendingBalanceQty");
            dgUnit = Put(spAdd, new EntryDataGridTemplateColumn());
            dgtcCF = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "CF" }); Bind(dgtcCF, "CF");
            dgtcQty = Put(dgBody, new EntryDataGridQtyColumn() { Header = "Qty" }); Bind(dgtcQty, "Qty");
            dgtcQtyInBase = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "QtyInBase" }); Bind(dgtcQtyInBase, "QtyInBase");
            dgtcWeight = Put(dgBody, new EntryDataGridQtyColumn() { Header = "Weight" });
            dgtcGrossWeight = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "GrossWeight" }); Bind(dgtcGrossWeight, "GrossWeight");
            dgtcGold = Put(dgBody, new EntryDataGridAmountColumn() { Header = "Gold" }); Bind(dgtcGold, "Gold");
            dgtcGoldAmount = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "GoldAmount" }); Bind(dgtcGoldAmount, "GoldAmount");
            dgtcWastagePercentage = Put(dgBody, new EntryDataGridDependencyPercentageColumn() { Header = "WastagePercentage" }); Bind(dgtcWastagePercentage, "WastagePercentage");
            dgtcWastageGrams = Put(dgBody, new EntryDataGridQtyColumn() { Header = "WastageGrams" }); Bind(dgtcWastageGrams, "WastageGrams");
            dgtcWastageAmount = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "WastageAmount" }); Bind(dgtcWastageAmount, "WastageAmount");
            dgtcTotalWastageAmount = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "TotalWastageAmount" });
            dgtcMakingCharges = Put(dgBody, new EntryDataGridAmountColumn() { Header = "MakingCharges" }); Bind(dgtcMakingCharges, "MakingCharges");
            dgtcStoneDetails = Put(dgBody, new EntryDataGridTemplateColumn() { Header = "StoneDetails" });
            dgtcStoneCarat = Put(dgBody, new EntryDataGridQtyColumn() { Header = "StoneCarat" }); Bind(dgtcStoneCarat, "StoneCarat");
            dgtcStoneCF = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "StoneCF" }); Bind(dgtcStoneCF, "StoneCF");
            dgtcStoneWeight = Put(dgBody, new EntryDataGridQtyColumn() { Header = "StoneWeight" });
            dgtcStoneCharges = Put(dgBody, new EntryDataGridAmountColumn() { Header = "StoneCharges" });
            dgtcTotalProductWeight = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "TotalProductWeight" });
            dgtcTotalWeight = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "TotalWeight" }); Bind(dgtcTotalWeight, "TotalWeight");
            dgtcTotalAmount = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "TotalAmount" }); Bind(dgtcTotalAmount, "TotalAmount");
            dgtcDiscRate = Put(dgBody, new EntryDataGridDependencyPercentageColumn() { Header = "DiscRate" }); Bind(dgtcDiscRate, "DiscRate");
            dgtcDisc = Put(dgBody, new EntryDataGridAmountColumn() { Header = "Disc" }); Bind(dgtcDisc, "Disc");
            dgtcDiscInCC = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "DiscInCC" });
            dgtcGrossMinusDisc = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "GrossMinusDisc" }); Bind(dgtcGrossMinusDisc, "GrossMinusDisc");
            dgtcSTRate = Put(dgBody, new EntryDataGridReadOnlyRateColumn() { Header = "STRate" }); Bind(dgtcSTRate, "STRate");
            dgtcST = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "ST" }); Bind(dgtcST, "ST");
            dgtcVATRate = Put(dgBody, new EntryDataGridReadOnlyRateColumn() { Header = "VATRate" }); Bind(dgtcVATRate, "VATRate");
            dgtcVAT = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "VAT" }); Bind(dgtcVAT, "VAT");
            dgtcVATInCC = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "VATInCC" });
            dgtcCSTRate = Put(dgBody, new EntryDataGridReadOnlyRateColumn() { Header = "CSTRate" }); Bind(dgtcCSTRate, "CSTRate");
            dgtcCST = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "CST" }); Bind(dgtcCST, "CST");
            dgtcEdCessRate = Put(dgBody, new EntryDataGridReadOnlyRateColumn() { Header = "EdCessRate" }); Bind(dgtcEdCessRate, "EdCessRate");
            dgtcEdCess = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "EdCess" }); Bind(dgtcEdCess, "EdCess");
            dgtcNet = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "Net" }); Bind(dgtcNet, "Net");
            dgtcNetInCC = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "NetInCC" });
            dgComboExecutive = Put(spAdd, new EntryDataGridComboBoxColumn());
            dgtcLineInfo = Put(dgBody, new EntryDataGridTextColumn() { Header = "LineInfo" }); Bind(dgtcLineInfo, "LineInfo");
            dgtcNarration1 = Put(dgBody, new EntryDataGridTextColumn() { Header = "Narration1" }); Bind(dgtcNarration1, "Narration1");
            dgtcNarration5 = Put(dgBody, new EntryDataGridTextColumn() { Header = "Narration5" }); Bind(dgtcNarration5, "Narration5");
            dgtmpDA = Put(dgBody, new EntryDataGridTemplateColumn() { Header = "DA" });
            dgFooter = Put(bodyGrid, new EntryFooterDataGrid());
            dgtcFtrProduct = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Product" });
            dgtcFtrImage = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Image" });
            dgtcFtrCode = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Code" });
            dgtcFtrDescription = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Description" });
            dgtcFtrHSN = Put(dgFooter, new EntryDataGridTextColumn() { Header = "HSN" });
            dgtcFtrBalance = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Balance" }); Bind(dgtcFtrBalance, "Balance");
            dgtcFtrGroup = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Group" });
            dgtcFtrColor = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Color" });
            dgtcFtrSize = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Size" });
            dgtcFtrRack = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Rack" });
            dgtcFtrSalesAcc = Put(dgFooter, new EntryDataGridTextColumn() { Header = "SalesAcc" });
            dgtcFtrPendingOrderVNo = Put(dgFooter, new EntryDataGridTextColumn() { Header = "PendingOrderVNo" });
            dgtcFtrPendingOrderDate = Put(dgFooter, new EntryDataGridTextColumn() { Header = "PendingOrderDate" });
            dgtcFtrPendingOrderRefBillNo = Put(dgFooter, new EntryDataGridTextColumn() { Header = "PendingOrderRefBillNo" });
            dgtcFtrPendingOrderRefBillDate = Put(dgFooter, new EntryDataGridTextColumn() { Header = "PendingOrderRefBillDate" });
            dgtcFtrPendingQty = Put(dgFooter, new EntryDataGridTextColumn() { Header = "PendingQty" });
            dgtcFtrPendingBalanceQty = Put(dgFooter, new EntryDataGridTextColumn() { Header = "PendingBalanceQty" });
            dgtcFtrUnit = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Unit" });
            dgtcFtrCF = Put(dgFooter, new EntryDataGridTextColumn() { Header = "CF" });
            dgtcFtrQty = Put(dgFooter, new EntryDataGridQtyColumn() { Header = "Qty" }); Bind(dgtcFtrQty, "Qty");
            dgtcFtrQtyInBase = Put(dgFooter, new EntryDataGridQtyColumn() { Header = "QtyInBase" }); Bind(dgtcFtrQtyInBase, "QtyInBase");
            dgtcFtrWeight = Put(dgFooter, new EntryDataGridQtyColumn() { Header = "Weight" }); Bind(dgtcFtrWeight, "Weight");
            dgtcFtrGrossWeight = Put(dgFooter, new EntryDataGridQtyColumn() { Header = "GrossWeight" }); Bind(dgtcFtrGrossWeight, "GrossWeight");
            dgtcFtrGold = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "Gold" }); Bind(dgtcFtrGold, "Gold");
            dgtcFtrGoldAmount = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "GoldAmount" }); Bind(dgtcFtrGoldAmount, "GoldAmount");
            dgtcFtrWastagePercentage = Put(dgFooter, new EntryDataGridRateColumn() { Header = "WastagePercentage" }); Bind(dgtcFtrWastagePercentage, "WastagePercentage");
            dgtcFtrWastageGrams = Put(dgFooter, new EntryDataGridQtyColumn() { Header = "WastageGrams" }); Bind(dgtcFtrWastageGrams, "WastageGrams");
            dgtcFtrWastageAmount = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "WastageAmount" }); Bind(dgtcFtrWastageAmount, "WastageAmount");
            dgtcFtrTotalWastageAmount = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "TotalWastageAmount" });
            dgtcFtrMakingCharges = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "MakingCharges" }); Bind(dgtcFtrMakingCharges, "MakingCharges");
            dgtcFtrStoneDetails = Put(dgFooter, new EntryDataGridTextColumn() { Header = "StoneDetails" });
            dgtcFtrStoneCarat = Put(dgFooter, new EntryDataGridQtyColumn() { Header = "StoneCarat" }); Bind(dgtcFtrStoneCarat, "StoneCarat");
            dgtcFtrStoneCF = Put(dgFooter, new EntryDataGridQtyColumn() { Header = "StoneCF" });
            dgtcFtrStoneWeight = Put(dgFooter, new EntryDataGridQtyColumn() { Header = "StoneWeight" });
            dgtcFtrStoneCharge = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "StoneCharge" });
            dgtcFtrTotalProductWeight = Put(dgFooter, new EntryDataGridQtyColumn() { Header = "TotalProductWeight" });
            dgtcFtrTotalWeight = Put(dgFooter, new EntryDataGridQtyColumn() { Header = "TotalWeight" }); Bind(dgtcFtrTotalWeight, "TotalWeight");
            dgtcFtrTotalAmount = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "TotalAmount" }); Bind(dgtcFtrTotalAmount, "TotalAmount");
            dgtcFtrDiscRate = Put(dgFooter, new EntryDataGridRateColumn() { Header = "DiscRate" });
            dgtcFtrDisc = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "Disc" }); Bind(dgtcFtrDisc, "Disc");
            dgtcFtrDiscInCC = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "DiscInCC" });
            dgtcFtrGMD = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "GMD" });
            dgtcFtrSTRate = Put(dgFooter, new EntryDataGridRateColumn() { Header = "STRate" });
            dgtcFtrST = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "ST" }); Bind(dgtcFtrST, "ST");
            dgtcFtrVATRate = Put(dgFooter, new EntryDataGridRateColumn() { Header = "VATRate" });
            dgtcFtrVAT = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "VAT" }); Bind(dgtcFtrVAT, "VAT");
            dgtcFtrVATInCC = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "VATInCC" }); Bind(dgtcFtrVATInCC, "VATInCC");
            dgtcFtrCSTRate = Put(dgFooter, new EntryDataGridRateColumn() { Header = "CSTRate" });
            dgtcFtrCST = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "CST" }); Bind(dgtcFtrCST, "CST");
            dgtcFtrEdCessRate = Put(dgFooter, new EntryDataGridRateColumn() { Header = "EdCessRate" });
            dgtcFtrEdCess = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "EdCess" }); Bind(dgtcFtrEdCess, "EdCess");
            dgtcFtrNet = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "Net" }); Bind(dgtcFtrNet, "Net");
            dgtcFtrNetInCC = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "NetInCC" }); Bind(dgtcFtrNetInCC, "NetInCC");
            dgtcFtrExecutive = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Executive" });
            dgtcFtrLineInfo = Put(dgFooter, new EntryDataGridTextColumn() { Header = "LineInfo" });
            dgtcFtrNarration1 = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Narration1" });
            dgtcFtrNarration5 = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Narration5" });
            dgtcFtrDA = Put(dgFooter, new EntryDataGridTextColumn() { Header = "DA" });
            wpCustomRunBinding = Put(mainGridPanel, new WrapPanel());
            starStoneCF = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starStoneWeight = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starstarStoneCharges = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starVATRate = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starVAT = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starNet = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starColor = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starSize = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starLocation = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starLineInfo = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starStorageBin = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starNarration1 = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starNarration5 = Put(wpCustomRunBinding, new Label() { Content = "*" });
            Grid.SetRow(svDataGrid, 1);
            Grid.SetColumn(gbSummary, 1);
            Grid.SetColumn(gbSerialNo, 2);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition());
            bodyGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            Grid.SetRow(dgFooter, 1);
            Content = mainGridPanel;
            ConnectLayoutEvents();
        }
        #endregion
    }
}
