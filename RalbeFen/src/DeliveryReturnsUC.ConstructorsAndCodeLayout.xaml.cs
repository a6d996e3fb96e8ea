using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The delivery returns screen's fields, constructors, loading, save and transaction commands
    /// that no piece holds, as the deliveries screen does them (the same view model), and the
    /// arrangement of the controls DeliveryReturnsUC.LayoutControlsAndEvents.cs creates: each header, serial-number and
    /// summary field in its panel, the body and footer columns bound to the row and summary
    /// members of the same name. A new voucher is saved as the import saves each of its vouchers
    /// (spXMLVoucherSaveRawVersion), with the header of the screen.
    /// </summary>
    public partial class DeliveryReturnsUC
    {
        private LandevelMenuItemData _fmData;
        public SalesInvoicesViewModel _viewModel;
        int _transId = 0, voucherNo = 0, editedVoucherNo = 0, currentDisplayIndex = -1;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode = false, isParty = false, isPartyAlias = false, constructorOpen = false, StopDisplayIndexChanging = false;
        bool sendSMS = false, sendEmail = false, deliveriesDataFilled = false, ordersDataFilled = false, editTransactionFromReport = false;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        ConfigurationHelper ch;
        DataConnHelper dch;
        ListHelper lh;
        ImportHelper ih;
        TrailVersionHelper tvh;
        MSGHelper msh;
        VoucherSeriesNoDisplayHelper vsd;

        List<CommonMstData> ProductList
        {
            get { return _viewModel.ProductList; }
        }

        public DeliveryReturnsUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        /// <summary>The configuration screen's constructor: only the labels get their master types.</summary>
        public DeliveryReturnsUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        private void PrepareConstructorObjects()
        {
            _viewModel = new SalesInvoicesViewModel(_fmData.MenuItemId, _transId);
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            ih = new ImportHelper();
            tvh = new TrailVersionHelper();
            msh = new MSGHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            constructorOpen = true;

            wpHeader.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            AssignComboBoxesItemsSource();
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            ApplyingScreenConfiguration();

            ConnectLayoutEvents();
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            if (LoginUserOptions.InclusiveInSales)
                _viewModel._headerData.Inclusive = true;
            Loaded += (s, e) => LoadingProcess();
            constructorOpen = false;
        }

        /// <summary>The header lists, as the deliveries screen fills them.</summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.EnterpriseGSTBranch, MasterType.LocationWithBranch);
            List<int> partyTypes = LoginUserOptions.ShowOnlyCustomersInSales ? new MstTypeGroup().CustomerAccountsWithCashBankODAccounts : new MstTypeGroup().PartiesGroupWithCashBankODAccounts;
            _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(partyTypes, MasterType.Party, _viewModel._headerData.Branch);
            if (LoginUserOptions.EnableMasterAlias)
                _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(partyTypes, MasterType.PartyAlias, _viewModel._headerData.Branch);
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.AccountGroup, MasterType.Party, _viewModel._headerData.Branch);
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            if (LoginUserOptions.EnableRMA)
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);

            comboBranch.ItemsSource = _viewModel.BranchList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            comboWSProduct.ItemsSource = _viewModel.WSProductList;
            dgComboColor.ItemsSource = _viewModel.ColorList;
            dgComboSize.ItemsSource = _viewModel.SizeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
        }

        /// <summary>The master type each label opens in the configuration, as the deliveries screen sets them.</summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblParty.TypeId = LoginUserOptions.ShowOnlyCustomersInSales ? 22 : 5;
            lblStorageBin.TypeId = 9;
            lblLocation.TypeId = 8;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.AccountGroup);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.TransactionType);
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            lblRoundoffType.TypeId = 10;
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
            lblWSProduct.TypeId = Convert.ToInt32(MstTypeId.WithOutSerialNoProduct);
        }

        /// <summary>The screen configuration made by the admin, applied as the deliveries screen applies it.</summary>
        private void ApplyingScreenConfiguration()
        {
            XElement screenconfigData = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (screenconfigData != null && screenconfigData.Attribute("SendSMS") != null)
                sendSMS = Convert.ToBoolean(Convert.ToInt32(screenconfigData.Attribute("SendSMS").Value));
            if (screenconfigData != null && screenconfigData.Attribute("SendEmail") != null)
                sendEmail = Convert.ToBoolean(Convert.ToInt32(screenconfigData.Attribute("SendEmail").Value));
            List<XElement> headerList = new List<XElement>();
            XElement bodyXElement = null;
            if (screenconfigData != null)
            {
                XElement header = screenconfigData.Element("Header");
                if (header != null)
                    headerList = header.Elements().ToList();
                bodyXElement = screenconfigData.Element("Body");
            }
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(headerList, _viewModel._headerData, wpHeader);
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(headerList, _viewModel._headerData, wpSerialNo);
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(headerList, _viewModel._footerData, wpSummary);
            ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, bodyXElement, ref userRequiredBodyDict);
            SalesScreenConfigurationAdjustmentProcess(wpHeader.Children.OfType<StackPanel>().Count(x => x.Visibility == Visibility.Visible));
        }

        /// <summary>The header panel's height steps with the number of visible header fields.</summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 18) wpHeader.MaxHeight = 260;
            else if (visibleColumnCount > 15) wpHeader.MaxHeight = 220;
            else if (visibleColumnCount > 12) wpHeader.MaxHeight = 190;
            else if (visibleColumnCount > 9) wpHeader.MaxHeight = 150;
        }

        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);
            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                DoEditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);
                editTransactionFromReport = true;
            }
        }

        /// <summary>Saves a new voucher (import: one voucher per group of rows). Returns 1 when it was saved.</summary>
        private int TransSaveProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (_viewModel._headerData.Import == 1)
                return Convert.ToInt32(ImportSaveProcess(false));
            if (!ValidTransaction())
                return 0;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            string result = dch.GetResultFromDataBase(SPName.spXMLVoucherSaveRawVersion.ToString(), GetXElementForSave(), TransType.BTr.ToString());
            if (!int.TryParse(result, out voucherNo) || voucherNo <= 0)
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
                return 0;
            }
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            _fmData.LastVoucherSeries = _voucherSeries;
            _fmData.LastVoucherNo = voucherNo;
            if (_viewModel._documentAttachmentsData != null)
                new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
            if (sendSMS)
                new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
            return 1;
        }

        /// <summary>The voucher of the screen: the header's series and fields, and every filled row.</summary>
        private XElement GetXElementForSave()
        {
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement rootTrans = new XElement("Trans");
            if (!editMode)
                rootTrans.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            rootTrans.Add(_viewModel.GetHeaderDataXElementForDeliveryReturns(),
                _viewModel.GetProductsDataXElementRowWise(),
                _viewModel.GetPendingSetoffDataXElement(),
                new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList()),
                _viewModel.GetSummaryDataXElement(),
                _viewModel.GetStockLedgerDataXElementRowWiseForInput());
            if (LoginUserOptions.EnableRMA)
                rootTrans.Add(_viewModel.GetProductsBarcodeDataXElementRowWiseForDeliveryReturn());
            return rootTrans;
        }

        #region ITransaction Members

        public int TransID { get; set; }

        public string TransName { get; set; }

        public int SaveTransaction()
        {
            int result = editMode ? TransUpdateProcess(false) : TransSaveProcess();
            if (result > 0 && !editMode)
            {
                msh.MessageBox(MessageType.OkOption, "Transaction '" + _viewModel._headerData.LastVNo + "' saved successfully.");
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                RefreshTransaction();
            }
            return result;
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

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction((MenuItemId)_fmData.MenuItemId, _fmData);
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

        #endregion

        #region Layout

        /// <summary>Places the controls DeliveryReturnsUC.LayoutControlsAndEvents.cs creates: voucher line, header, serial number, summary, body and footer.</summary>
        public void InitializeComponent()
        {
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);
            hrd.Height = GridLength.Auto;
            StackPanel top = new StackPanel();
            svheaderSalesTransaction.Content = wpHeader;
            gbSales.Content = svheaderSalesTransaction;
            svheaderSerialNo.Content = wpSerialNo;
            gbSerialNo.Content = svheaderSerialNo;
            svSummarySalesTransaction.Content = wpSummary;
            gbSummary.Content = svSummarySalesTransaction;
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grid.SetColumn(gbSummary, 1);
            headerGrid.Children.Add(gbSales);
            headerGrid.Children.Add(gbSummary);
            AddChildren(top, wpVoucherDisplay, headerGrid, gbSerialNo);
            mainGridPanel.Children.Add(top);
            bodyGrid.RowDefinitions.Add(new RowDefinition());
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(dgFooter, 1);
            Grid.SetRow(wpCustomRunBinding, 2);
            AddChildren(bodyGrid, dgBody, dgFooter, wpCustomRunBinding);
            svDataGrid.Content = bodyGrid;
            Grid.SetRow(svDataGrid, 1);
            mainGridPanel.Children.Add(svDataGrid);
            Content = mainGridPanel;
            dgBody.AutoGenerateColumns = false;
            dgFooter.AutoGenerateColumns = false;
            chbxInclusive.Content = "Inclusive";
            chbxImport.Content = "Import";
            chbxFillBalance.Content = "Fill Balance";
            btnChargesDeductions.Content = "Charges";
            btnDocumentAttchment.Content = "Documents";
            btnGSF.Content = "Sample File";
            btnBrowse.Content = "Browse";
            btnPendingDeliveries.Content = "Pending Deliveries";
            btnCopyFill.Content = "Fill";
            btnAdd.Content = "Add";
            chbxImport.SetBinding(CheckBox.IsCheckedProperty, new Binding("Import"));
            AddChildren(wpVoucherDisplay, lblEmpty, btnChargesDeductions, chbxInclusive, btnDocumentAttchment, chbxImport, btnGSF, btnBrowse, chbxFillBalance);
            wpHeader.Children.Add(AddChildren(spDate, lblDate, dpDate));
            wpHeader.Children.Add(AddChildren(spBranch, lblBranch, comboBranch));
            wpHeader.Children.Add(AddChildren(spCurrency, lblCurrency, comboCurrency));
            wpHeader.Children.Add(AddChildren(spExchangeRateType, lblExchangeRateType, comboExchangeRateType));
            wpHeader.Children.Add(AddChildren(spExchangeRate, lblExchangeRate, txtExchangeRate));
            wpHeader.Children.Add(AddChildren(spLocation, lblLocation, comboLocation));
            wpHeader.Children.Add(AddChildren(spStorageBin, lblStorageBin, comboStorageBin));
            wpHeader.Children.Add(AddChildren(spPartyAlias, lblPartyAlias, comboPartyAlias));
            wpHeader.Children.Add(AddChildren(spParty, lblParty, comboParty));
            wpHeader.Children.Add(AddChildren(spGroup, lblGroup, txtGroup));
            wpHeader.Children.Add(AddChildren(spDescription, lblDescription, txtDescription));
            wpHeader.Children.Add(AddChildren(spCreditLimit, lblCreditLimit, txtCreditLimit));
            wpHeader.Children.Add(AddChildren(spCreditDays, lblCreditDays, txtCreditDays));
            wpHeader.Children.Add(AddChildren(spLeadDays, lblLeadDays, txtLeadDays));
            wpHeader.Children.Add(AddChildren(spPartyBalance, lblPartyBalance, txtPartyBalance));
            wpHeader.Children.Add(AddChildren(spDueDate, lblDueDate, dpDueDate));
            wpHeader.Children.Add(AddChildren(spPendingDeliveries, lblPendingDeliveries, btnPendingDeliveries));
            wpHeader.Children.Add(AddChildren(spContraAccount, lblContraAccount, comboContraAccount));
            wpHeader.Children.Add(AddChildren(spContraAccountBalance, lblContraAccountBalance, txtContraAccountBalance));
            wpHeader.Children.Add(AddChildren(spTaxClass, lblTaxClass, comboTaxClass));
            wpHeader.Children.Add(AddChildren(spPriceList, lblPriceList, comboPriceList));
            wpHeader.Children.Add(AddChildren(spVoucherType, lblVoucherType, comboVoucherType));
            wpHeader.Children.Add(AddChildren(spAgent, lblAgent, comboAgent));
            wpHeader.Children.Add(AddChildren(spTransporter, lblTransporter, comboTransporter));
            wpHeader.Children.Add(AddChildren(spExecutive, lblExecutive, comboExecutive));
            wpHeader.Children.Add(AddChildren(spCostCentre, lblCostCentre, comboCostCentre));
            wpHeader.Children.Add(AddChildren(spCopyVNo, lblCopyVNo, txtCopyVNo, btnCopyFill));
            wpHeader.Children.Add(AddChildren(spRefBillNo, lblRefBillNo, txtRefBillNo));
            wpHeader.Children.Add(AddChildren(spRefBillDate, lblRefBillDate, dpRefBillDate));
            wpHeader.Children.Add(AddChildren(spLRNo, lblLRNo, txtLRNo));
            wpHeader.Children.Add(AddChildren(spLRDate, lblLRDate, dpLRDate));
            wpHeader.Children.Add(AddChildren(spBroker, lblBroker, txtBroker));
            wpHeader.Children.Add(AddChildren(spWaybill, lblWaybill, txtWaybill));
            wpHeader.Children.Add(AddChildren(spVehicle, lblVehicle, txtVehicle));
            wpHeader.Children.Add(AddChildren(spDriver, lblDriver, txtDriver));
            wpHeader.Children.Add(AddChildren(spRemarks, lblRemarks, txtRemarks));
            wpHeader.Children.Add(AddChildren(spChargesDeductions, lblChargesDeductions));
            wpHeader.Children.Add(AddChildren(spInclusive, lblInclusive));
            wpHeader.Children.Add(AddChildren(spDocumentAttchment, lblDocumentAttchment));
            wpHeader.Children.Add(AddChildren(spImport, lblImport));
            wpHeader.Children.Add(AddChildren(spFillBalance, lblFillBalance));
            wpSummary.Children.Add(AddChildren(spCharges, lblCharges, txtCharges));
            wpSummary.Children.Add(AddChildren(spDeductions, lblDeductions, txtDeductions));
            wpSummary.Children.Add(AddChildren(spRoundoffType, lblRoundoffType, comboRoundoffType));
            wpSummary.Children.Add(AddChildren(spRoundoff, lblRoundoff, txtRoundoff));
            wpSummary.Children.Add(AddChildren(spBillValue, lblBillValue, txtBillValue));
            wpSerialNo.Children.Add(AddChildren(spSerialNo, lblSerialNo, txtSerialNo));
            wpSerialNo.Children.Add(AddChildren(spOR, lblor));
            wpSerialNo.Children.Add(AddChildren(spWSProduct, lblWSProduct, comboWSProduct));
            wpSerialNo.Children.Add(AddChildren(spAdd, lblAdd, btnAdd));
            lblDate.Content = "Date";
            lblBranch.Content = "Branch";
            lblCurrency.Content = "Currency";
            lblExchangeRateType.Content = "Exchange Rate Type";
            lblExchangeRate.Content = "Exchange Rate";
            lblLocation.Content = "Location";
            lblStorageBin.Content = "Storage Bin";
            lblPartyAlias.Content = "Party Alias";
            lblParty.Content = "Party";
            lblGroup.Content = "Group";
            lblDescription.Content = "Description";
            lblCreditLimit.Content = "Credit Limit";
            lblCreditDays.Content = "Credit Days";
            lblLeadDays.Content = "Lead Days";
            lblPartyBalance.Content = "Party Balance";
            lblDueDate.Content = "Due Date";
            lblPendingDeliveries.Content = "Pending Deliveries";
            lblContraAccount.Content = "Contra Account";
            lblContraAccountBalance.Content = "Contra Account Balance";
            lblTaxClass.Content = "Tax Class";
            lblPriceList.Content = "Price List";
            lblVoucherType.Content = "Voucher Type";
            lblAgent.Content = "Agent";
            lblTransporter.Content = "Transporter";
            lblExecutive.Content = "Executive";
            lblCostCentre.Content = "Cost Centre";
            lblCopyVNo.Content = "Copy VNo";
            lblRefBillNo.Content = "Ref Bill No";
            lblRefBillDate.Content = "Ref Bill Date";
            lblLRNo.Content = "LRNo";
            lblLRDate.Content = "LRDate";
            lblBroker.Content = "Broker";
            lblWaybill.Content = "Waybill";
            lblVehicle.Content = "Vehicle";
            lblDriver.Content = "Driver";
            lblRemarks.Content = "Remarks";
            lblChargesDeductions.Content = "Charges Deductions";
            lblInclusive.Content = "Inclusive";
            lblDocumentAttchment.Content = "Document Attchment";
            lblImport.Content = "Import";
            lblFillBalance.Content = "Fill Balance";
            lblCharges.Content = "Charges";
            lblDeductions.Content = "Deductions";
            lblRoundoffType.Content = "Roundoff Type";
            lblRoundoff.Content = "Roundoff";
            lblBillValue.Content = "Bill Value";
            lblSerialNo.Content = "Serial No";
            lblor.Content = "or";
            lblWSProduct.Content = "WSProduct";
            lblAdd.Content = "Add";
            dpDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("Date"));
            comboBranch.SetBinding(ComboBox.SelectedItemProperty, new Binding("Branch"));
            comboBranch.DisplayMemberPath = "Name";
            comboCurrency.SetBinding(ComboBox.SelectedItemProperty, new Binding("Currency"));
            comboCurrency.DisplayMemberPath = "Name";
            comboExchangeRateType.SetBinding(ComboBox.SelectedItemProperty, new Binding("ExchangeRateType"));
            comboExchangeRateType.DisplayMemberPath = "Name";
            txtExchangeRate.SetBinding(TextBox.TextProperty, new Binding("ExchangeRate"));
            comboLocation.SetBinding(ComboBox.SelectedItemProperty, new Binding("Location"));
            comboLocation.DisplayMemberPath = "Name";
            comboStorageBin.SetBinding(ComboBox.SelectedItemProperty, new Binding("StorageBin"));
            comboStorageBin.DisplayMemberPath = "Name";
            comboPartyAlias.SetBinding(ComboBox.SelectedItemProperty, new Binding("PartyAlias"));
            comboPartyAlias.DisplayMemberPath = "Name";
            comboParty.SetBinding(ComboBox.SelectedItemProperty, new Binding("Party"));
            comboParty.DisplayMemberPath = "Name";
            txtDescription.SetBinding(TextBox.TextProperty, new Binding("Description"));
            txtPartyBalance.SetBinding(TextBox.TextProperty, new Binding("PartyBalance"));
            dpDueDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("DueDate"));
            comboContraAccount.SetBinding(ComboBox.SelectedItemProperty, new Binding("ContraAccount"));
            comboContraAccount.DisplayMemberPath = "Name";
            txtContraAccountBalance.SetBinding(TextBox.TextProperty, new Binding("ContraAccountBalance"));
            comboTaxClass.SetBinding(ComboBox.SelectedItemProperty, new Binding("TaxClass"));
            comboTaxClass.DisplayMemberPath = "Name";
            comboPriceList.SetBinding(ComboBox.SelectedItemProperty, new Binding("PriceList"));
            comboPriceList.DisplayMemberPath = "Name";
            comboVoucherType.SetBinding(ComboBox.SelectedItemProperty, new Binding("VoucherType"));
            comboVoucherType.DisplayMemberPath = "Name";
            comboAgent.SetBinding(ComboBox.SelectedItemProperty, new Binding("Agent"));
            comboAgent.DisplayMemberPath = "Name";
            comboTransporter.SetBinding(ComboBox.SelectedItemProperty, new Binding("Transporter"));
            comboTransporter.DisplayMemberPath = "Name";
            comboExecutive.SetBinding(ComboBox.SelectedItemProperty, new Binding("Executive"));
            comboExecutive.DisplayMemberPath = "Name";
            comboCostCentre.SetBinding(ComboBox.SelectedItemProperty, new Binding("CostCentre"));
            comboCostCentre.DisplayMemberPath = "Name";
            txtCopyVNo.SetBinding(TextBox.TextProperty, new Binding("CopyVNo"));
            txtRefBillNo.SetBinding(TextBox.TextProperty, new Binding("RefBillNo"));
            dpRefBillDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("RefBillDate"));
            txtLRNo.SetBinding(TextBox.TextProperty, new Binding("LRNo"));
            dpLRDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("LRDate"));
            txtBroker.SetBinding(TextBox.TextProperty, new Binding("Broker"));
            txtWaybill.SetBinding(TextBox.TextProperty, new Binding("Waybill"));
            txtVehicle.SetBinding(TextBox.TextProperty, new Binding("Vehicle"));
            txtDriver.SetBinding(TextBox.TextProperty, new Binding("Driver"));
            txtRemarks.SetBinding(TextBox.TextProperty, new Binding("Remarks"));
            txtCharges.SetBinding(TextBox.TextProperty, new Binding("Charges"));
            txtDeductions.SetBinding(TextBox.TextProperty, new Binding("Deductions"));
            comboRoundoffType.SetBinding(ComboBox.SelectedItemProperty, new Binding("RoundoffType"));
            comboRoundoffType.DisplayMemberPath = "Name";
            txtRoundoff.SetBinding(TextBox.TextProperty, new Binding("Roundoff"));
            txtBillValue.SetBinding(TextBox.TextProperty, new Binding("BillValue"));
            txtSerialNo.SetBinding(TextBox.TextProperty, new Binding("SerialNo"));
            comboWSProduct.DisplayMemberPath = "Name";
            dgtmpProductAlias.Header = "Product Alias";
            dgtmpProductAlias.CellTemplate = ComboTemplate("ProductAlias", new KeyValuePair<RoutedEvent, Delegate>(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboProductAlias_Loaded)), new KeyValuePair<RoutedEvent, Delegate>(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(comboProductAlias_PreviewTextInput)), new KeyValuePair<RoutedEvent, Delegate>(UIElement.PreviewKeyDownEvent, new KeyEventHandler(comboProductAlias_PreviewKeyDown)));
            dgBody.Columns.Add(dgtmpProductAlias);
            dgtmpProduct.Header = "Product";
            dgtmpProduct.CellTemplate = ComboTemplate("Product", new KeyValuePair<RoutedEvent, Delegate>(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboProduct_Loaded)), new KeyValuePair<RoutedEvent, Delegate>(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(comboProduct_PreviewTextInput)), new KeyValuePair<RoutedEvent, Delegate>(UIElement.KeyDownEvent, new KeyEventHandler(comboProduct_KeyDown)), new KeyValuePair<RoutedEvent, Delegate>(UIElement.PreviewKeyDownEvent, new KeyEventHandler(comboProduct_PreviewKeyDown)), new KeyValuePair<RoutedEvent, Delegate>(UIElement.PreviewKeyUpEvent, new KeyEventHandler(comboProduct_PreviewKeyUp)));
            dgBody.Columns.Add(dgtmpProduct);
            dgtcImage.Header = "Image";
            dgBody.Columns.Add(dgtcImage);
            dgtcCode.Header = "Code";
            dgBody.Columns.Add(dgtcCode);
            dgtcDescription.Header = "Description";
            dgtcDescription.Binding = new Binding("Description");
            dgBody.Columns.Add(dgtcDescription);
            dgtcHSN.Header = "HSN";
            dgtcHSN.Binding = new Binding("HSN");
            dgBody.Columns.Add(dgtcHSN);
            dgtcBalance.Header = "Balance";
            dgtcBalance.Binding = new Binding("Balance");
            dgBody.Columns.Add(dgtcBalance);
            dgtcGroup.Header = "Group";
            dgBody.Columns.Add(dgtcGroup);
            dgtcWeight.Header = "Weight";
            dgBody.Columns.Add(dgtcWeight);
            dgtcConsignmentNo.Header = "Consignment No";
            dgtcConsignmentNo.Binding = new Binding("ConsignmentNo");
            dgBody.Columns.Add(dgtcConsignmentNo);
            dgtcTBrand.Header = "TBrand";
            dgBody.Columns.Add(dgtcTBrand);
            dgtcTCategory.Header = "TCategory";
            dgBody.Columns.Add(dgtcTCategory);
            dgtcTSubCategory.Header = "TSub Category";
            dgBody.Columns.Add(dgtcTSubCategory);
            dgtcBrand.Header = "Brand";
            dgtcBrand.Binding = new Binding("Brand");
            dgBody.Columns.Add(dgtcBrand);
            dgtcCategory.Header = "Category";
            dgtcCategory.Binding = new Binding("Category");
            dgBody.Columns.Add(dgtcCategory);
            dgtcSubCategory.Header = "Sub Category";
            dgtcSubCategory.Binding = new Binding("SubCategory");
            dgBody.Columns.Add(dgtcSubCategory);
            dgtcPartNo2.Header = "Part No2";
            dgtcPartNo2.Binding = new Binding("PartNo2");
            dgBody.Columns.Add(dgtcPartNo2);
            dgComboColor.Header = "Color";
            dgComboColor.DisplayMemberPath = "Name"; dgComboColor.SelectedItemBinding = new Binding("Color");
            dgBody.Columns.Add(dgComboColor);
            dgComboSize.Header = "Size";
            dgComboSize.DisplayMemberPath = "Name"; dgComboSize.SelectedItemBinding = new Binding("Size");
            dgBody.Columns.Add(dgComboSize);
            dgtcRack.Header = "Rack";
            dgtcRack.Binding = new Binding("Rack");
            dgBody.Columns.Add(dgtcRack);
            dgtcStyleNo.Header = "Style No";
            dgtcStyleNo.Binding = new Binding("StyleNo");
            dgBody.Columns.Add(dgtcStyleNo);
            dgSalesAcc.Header = "Sales Acc";
            dgSalesAcc.CellTemplate = ComboTemplate("ContraAccount", new KeyValuePair<RoutedEvent, Delegate>(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboSalesAcc_Loaded)), new KeyValuePair<RoutedEvent, Delegate>(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(dgComboSalesAcc_PreviewTextInput)), new KeyValuePair<RoutedEvent, Delegate>(UIElement.PreviewKeyDownEvent, new KeyEventHandler(dgComboSalesAcc_PreviewKeyDown)));
            dgBody.Columns.Add(dgSalesAcc);
            dgtcPendingVNo.Header = "Pending VNo";
            dgtcPendingVNo.Binding = new Binding("PendingVNo");
            dgBody.Columns.Add(dgtcPendingVNo);
            dgtcPendingDate.Header = "Pending Date";
            dgtcPendingDate.Binding = new Binding("PendingDate");
            dgBody.Columns.Add(dgtcPendingDate);
            dgtcPendingRefBillNo.Header = "Pending Ref Bill No";
            dgtcPendingRefBillNo.Binding = new Binding("PendingRefBillNo");
            dgBody.Columns.Add(dgtcPendingRefBillNo);
            dgtcPendingRefBillDate.Header = "Pending Ref Bill Date";
            dgtcPendingRefBillDate.Binding = new Binding("PendingRefBillDate");
            dgBody.Columns.Add(dgtcPendingRefBillDate);
            dgtcPendingQty.Header = "Pending Qty";
            dgtcPendingQty.Binding = new Binding("PendingQty");
            dgBody.Columns.Add(dgtcPendingQty);
            dgtcPendingBalanceQty.Header = "Pending Balance Qty";
            dgtcPendingBalanceQty.Binding = new Binding("PendingBalanceQty");
            dgBody.Columns.Add(dgtcPendingBalanceQty);
            dgUnit.Header = "Unit";
            dgUnit.CellTemplate = ComboTemplate("Unit", new KeyValuePair<RoutedEvent, Delegate>(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboUnit_Loaded)));
            dgBody.Columns.Add(dgUnit);
            dgtcCF.Header = "CF";
            dgtcCF.Binding = new Binding("CF");
            dgBody.Columns.Add(dgtcCF);
            dgtcQty.Header = "Qty";
            dgtcQty.Binding = new Binding("Qty");
            dgBody.Columns.Add(dgtcQty);
            dgtcQtyInBase.Header = "Qty In Base";
            dgtcQtyInBase.Binding = new Binding("QtyInBase");
            dgBody.Columns.Add(dgtcQtyInBase);
            dgtcNarration4.Header = "Narration4";
            dgtcNarration4.Binding = new Binding("Narration4");
            dgBody.Columns.Add(dgtcNarration4);
            dgtcTotalWeight.Header = "Total Weight";
            dgtcTotalWeight.Binding = new Binding("TotalWeight");
            dgBody.Columns.Add(dgtcTotalWeight);
            dgtcRate.Header = "Rate";
            dgtcRate.Binding = new Binding("Rate");
            dgBody.Columns.Add(dgtcRate);
            dgtcMRP.Header = "MRP";
            dgtcMRP.Binding = new Binding("MRP");
            dgBody.Columns.Add(dgtcMRP);
            dgtcGross.Header = "Gross";
            dgtcGross.Binding = new Binding("Gross");
            dgBody.Columns.Add(dgtcGross);
            dgtcGrossInCC.Header = "Gross In CC";
            dgtcGrossInCC.Binding = new Binding("GrossInCC");
            dgBody.Columns.Add(dgtcGrossInCC);
            dgtcDiscRate.Header = "Disc Rate";
            dgtcDiscRate.Binding = new Binding("DiscRate");
            dgBody.Columns.Add(dgtcDiscRate);
            dgtcDisc.Header = "Disc";
            dgtcDisc.Binding = new Binding("Disc");
            dgBody.Columns.Add(dgtcDisc);
            dgtcDiscInCC.Header = "Disc In CC";
            dgtcDiscInCC.Binding = new Binding("DiscInCC");
            dgBody.Columns.Add(dgtcDiscInCC);
            dgtcGrossMinusDisc.Header = "Gross Minus Disc";
            dgtcGrossMinusDisc.Binding = new Binding("GrossMinusDisc");
            dgBody.Columns.Add(dgtcGrossMinusDisc);
            dgtcAssVal.Header = "Ass Val";
            dgtcAssVal.Binding = new Binding("AssVal");
            dgBody.Columns.Add(dgtcAssVal);
            dgtcSTRate.Header = "STRate";
            dgtcSTRate.Binding = new Binding("STRate");
            dgBody.Columns.Add(dgtcSTRate);
            dgtcST.Header = "ST";
            dgtcST.Binding = new Binding("ST");
            dgBody.Columns.Add(dgtcST);
            dgtcEdCessRate.Header = "Ed Cess Rate";
            dgtcEdCessRate.Binding = new Binding("EdCessRate");
            dgBody.Columns.Add(dgtcEdCessRate);
            dgtcEdCess.Header = "Ed Cess";
            dgtcEdCess.Binding = new Binding("EdCess");
            dgBody.Columns.Add(dgtcEdCess);
            dgtcSHEdCessRate.Header = "SHEd Cess Rate";
            dgtcSHEdCessRate.Binding = new Binding("SHEdCessRate");
            dgBody.Columns.Add(dgtcSHEdCessRate);
            dgtcSHEdCess.Header = "SHEd Cess";
            dgtcSHEdCess.Binding = new Binding("SHEdCess");
            dgBody.Columns.Add(dgtcSHEdCess);
            dgtcVATRate.Header = "VATRate";
            dgtcVATRate.Binding = new Binding("VATRate");
            dgBody.Columns.Add(dgtcVATRate);
            dgtcVAT.Header = "VAT";
            dgtcVAT.Binding = new Binding("VAT");
            dgBody.Columns.Add(dgtcVAT);
            dgtcVATInCC.Header = "VATIn CC";
            dgtcVATInCC.Binding = new Binding("VATInCC");
            dgBody.Columns.Add(dgtcVATInCC);
            dgtcCSTRate.Header = "CSTRate";
            dgtcCSTRate.Binding = new Binding("CSTRate");
            dgBody.Columns.Add(dgtcCSTRate);
            dgtcCST.Header = "CST";
            dgtcCST.Binding = new Binding("CST");
            dgBody.Columns.Add(dgtcCST);
            dgtcCessRate.Header = "Cess Rate";
            dgtcCessRate.Binding = new Binding("CessRate");
            dgBody.Columns.Add(dgtcCessRate);
            dgtcCess.Header = "Cess";
            dgtcCess.Binding = new Binding("Cess");
            dgBody.Columns.Add(dgtcCess);
            dgtcNet.Header = "Net";
            dgtcNet.Binding = new Binding("Net");
            dgBody.Columns.Add(dgtcNet);
            dgtcNetInCC.Header = "Net In CC";
            dgtcNetInCC.Binding = new Binding("NetInCC");
            dgBody.Columns.Add(dgtcNetInCC);
            dgComboExecutive.Header = "Executive";
            dgComboExecutive.DisplayMemberPath = "Name"; dgComboExecutive.SelectedItemBinding = new Binding("Executive");
            dgBody.Columns.Add(dgComboExecutive);
            dgtcLineInfo.Header = "Line Info";
            dgtcLineInfo.Binding = new Binding("LineInfo");
            dgBody.Columns.Add(dgtcLineInfo);
            dgtcNarration1.Header = "Narration1";
            dgtcNarration1.Binding = new Binding("Narration1");
            dgBody.Columns.Add(dgtcNarration1);
            dgtcNarration5.Header = "Narration5";
            dgtcNarration5.Binding = new Binding("Narration5");
            dgBody.Columns.Add(dgtcNarration5);
            dgFooter.Columns.Add(dgtcFtrProductAlias);
            dgFooter.Columns.Add(dgtcFtrProduct);
            dgFooter.Columns.Add(dgtcFtrImage);
            dgFooter.Columns.Add(dgtcFtrCode);
            dgFooter.Columns.Add(dgtcFtrDescription);
            dgFooter.Columns.Add(dgtcFtrHSN);
            dgtcFtrBalance.Binding = new Binding("Balance");
            dgFooter.Columns.Add(dgtcFtrBalance);
            dgFooter.Columns.Add(dgtcFtrGroup);
            dgFooter.Columns.Add(dgtcFtrWeight);
            dgFooter.Columns.Add(dgtcFtrConsignmentNo);
            dgFooter.Columns.Add(dgtcFtrTBrand);
            dgFooter.Columns.Add(dgtcFtrTCategory);
            dgFooter.Columns.Add(dgtcFtrTSubCategory);
            dgFooter.Columns.Add(dgtcFtrBrand);
            dgFooter.Columns.Add(dgtcFtrCategory);
            dgFooter.Columns.Add(dgtcFtrSubCategory);
            dgFooter.Columns.Add(dgtcFtrPartNo2);
            dgFooter.Columns.Add(dgtcFtrColor);
            dgFooter.Columns.Add(dgtcFtrSize);
            dgFooter.Columns.Add(dgtcFtrtyRack);
            dgFooter.Columns.Add(dgtcFtrStyleNo);
            dgFooter.Columns.Add(dgtcFtrSalesAcc);
            dgFooter.Columns.Add(dgtcFtrPendingVNo);
            dgFooter.Columns.Add(dgtcFtrPendingDate);
            dgFooter.Columns.Add(dgtcFtrPendingRefBillNo);
            dgFooter.Columns.Add(dgtcFtrPendingRefBillDate);
            dgFooter.Columns.Add(dgtcFtrPendingQty);
            dgFooter.Columns.Add(dgtcFtrPendingBalanceQty);
            dgFooter.Columns.Add(dgtcFtrUnit);
            dgFooter.Columns.Add(dgtcFtrCF);
            dgtcFtrQty.Binding = new Binding("Qty");
            dgFooter.Columns.Add(dgtcFtrQty);
            dgtcFtrQtyInBase.Binding = new Binding("QtyInBase");
            dgFooter.Columns.Add(dgtcFtrQtyInBase);
            dgFooter.Columns.Add(dgtcFtrNarration4);
            dgtcFtrTotalWeight.Binding = new Binding("TotalWeight");
            dgFooter.Columns.Add(dgtcFtrTotalWeight);
            dgFooter.Columns.Add(dgtcFtrRate);
            dgFooter.Columns.Add(dgtcFtrMRP);
            dgtcFtrGross.Binding = new Binding("Gross");
            dgFooter.Columns.Add(dgtcFtrGross);
            dgtcFtrGrossInCC.Binding = new Binding("GrossInCC");
            dgFooter.Columns.Add(dgtcFtrGrossInCC);
            dgFooter.Columns.Add(dgtcFtrDiscRate);
            dgtcFtrDisc.Binding = new Binding("Disc");
            dgFooter.Columns.Add(dgtcFtrDisc);
            dgtcFtrDiscInCC.Binding = new Binding("DiscInCC");
            dgFooter.Columns.Add(dgtcFtrDiscInCC);
            dgFooter.Columns.Add(dgtcFtrGMD);
            dgtcFtrAssVal.Binding = new Binding("AssVal");
            dgFooter.Columns.Add(dgtcFtrAssVal);
            dgFooter.Columns.Add(dgtcFtrSTRate);
            dgtcFtrST.Binding = new Binding("ST");
            dgFooter.Columns.Add(dgtcFtrST);
            dgFooter.Columns.Add(dgtcFtrEdCessRate);
            dgtcFtrEdCess.Binding = new Binding("EdCess");
            dgFooter.Columns.Add(dgtcFtrEdCess);
            dgFooter.Columns.Add(dgtcFtrSHEdCessRate);
            dgtcFtrSHEdCess.Binding = new Binding("SHEdCess");
            dgFooter.Columns.Add(dgtcFtrSHEdCess);
            dgFooter.Columns.Add(dgtcFtrVATRate);
            dgtcFtrVAT.Binding = new Binding("VAT");
            dgFooter.Columns.Add(dgtcFtrVAT);
            dgtcFtrVATInCC.Binding = new Binding("VATInCC");
            dgFooter.Columns.Add(dgtcFtrVATInCC);
            dgFooter.Columns.Add(dgtcFtrCSTRate);
            dgtcFtrCST.Binding = new Binding("CST");
            dgFooter.Columns.Add(dgtcFtrCST);
            dgFooter.Columns.Add(dgtcFtrCessRate);
            dgtcFtrCess.Binding = new Binding("Cess");
            dgFooter.Columns.Add(dgtcFtrCess);
            dgtcFtrNet.Binding = new Binding("Net");
            dgFooter.Columns.Add(dgtcFtrNet);
            dgtcFtrNetInCC.Binding = new Binding("NetInCC");
            dgFooter.Columns.Add(dgtcFtrNetInCC);
            dgFooter.Columns.Add(dgtcFtrExecutive);
            dgFooter.Columns.Add(dgtcFtrLineInfo);
            dgFooter.Columns.Add(dgtcFtrNarration1);
            dgFooter.Columns.Add(dgtcFtrNarration5);
            AddChildren(wpCustomRunBinding, starProductAlias, starColor, starSize, starNarration4, starMRP, starRate, starGross, starDiscRate, starDisc, starGMD, starAssVal, starVATRate, starVAT, starCSTRate, starCST, starNet, starExecutive, starLineInfo, starNarration1, starSalesAcc, starNarration5);
        }

        private static TPanel AddChildren<TPanel>(TPanel panel, params UIElement[] children) where TPanel : Panel
        {
            foreach (UIElement child in children)
                panel.Children.Add(child);
            return panel;
        }

        /// <summary>A cell of a master column: a combo bound to the row's member, with the screen's handlers.</summary>
        private static DataTemplate ComboTemplate(string memberName, params KeyValuePair<RoutedEvent, Delegate>[] handlers)
        {
            FrameworkElementFactory combo = new FrameworkElementFactory(typeof(ComboBox));
            combo.SetValue(ComboBox.IsEditableProperty, true);
            combo.SetValue(ItemsControl.DisplayMemberPathProperty, "Name");
            combo.SetBinding(ComboBox.SelectedItemProperty, new Binding(memberName));
            foreach (var handler in handlers)
                combo.AddHandler(handler.Key, handler.Value);
            return new DataTemplate { VisualTree = combo };
        }

        #endregion
    }
}
