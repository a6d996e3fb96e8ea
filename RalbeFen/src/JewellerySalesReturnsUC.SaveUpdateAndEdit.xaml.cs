using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.Constants;
using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia;
using GarlaRex.Helpers;
using PrivoLia.JewelleryModel;
using TalleTor.Helpers;
using TalleTor.DataModel;
using RalbeFen.Jewellery;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using TalleTor;
using RalbeFen.Helpers;
using static RalbeFen.Jewellery.CodeLayout;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The jewellery sales return's fields, its save, update and edit, and its layout: the data
    /// lives in JewellerySalesInvoicesViewModel, a return is saved as the sales return screen saves
    /// one (atSRetSave) and updated through spXMLVoucherUpdateRawVersion.
    /// </summary>
    public partial class JewellerySalesReturnsUC : UserControl, ITransaction
    {
        FusilMenuItemData _fmData;
        public JewellerySalesInvoicesViewModel _viewModel;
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
        List<SplitableBarcodeConfigurationData> sBConfigList;
        Dictionary<string, string> userRequiredBodyDict;

        #region Save and update
        /// <summary>Saves a new return or updates the edited one; after a save the screen is cleared.</summary>
        private int SaveTransactionProcess()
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
            int result = TransSaveProcess();
            if (result > 0)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
                _viewModel._transId = 0;
            }
            return result;
        }

        private int TransSaveProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            bool saveResult = false;
            if (ValidTransaction())
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                string result = dch.GetResultFromDataBase(SPName.atSRetSave.ToString(), GetXElementForSave(), TransType.SalRet.ToString());
                saveResult = int.TryParse(result, out voucherNo) && voucherNo > 0;
                if (saveResult)
                {
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    if (sendSMS)
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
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
            bool returnValue = false;
            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spVoucherEditInsertion.ToString());
                string result = dch.GetResultFromDataBase(SPName.spXMLVoucherUpdateRawVersion.ToString(), GetXElementForSave(), TransType.BTr.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    returnValue = true;
                    _viewModel._transId = 0;
                    if (!isReposting)
                        msh.MessageBox(MessageType.Information, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo) + "' updated successfully.");
                    if (!printMode && !isReposting)
                        RefreshTransaction();
                    isReposting = false;
                }
            }
            return Convert.ToInt32(returnValue);
        }

        /// <summary>Shows the last saved voucher of the menu, which may differ from the one edited.</summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }
        #endregion

        #region Edit
        void EditTransactionProcess()
        {
            NewEditTransactionWindow nEdit = new NewEditTransactionWindow(_fmData);
            nEdit.txtVoucherNo.Focus();
            nEdit.cwin.ShowDialog();
            if (nEdit.cwin.OKClicked)
                EditMechanism(nEdit.VoucherSeries, nEdit.VoucherNo);
        }

        /// <summary>
        /// The voucher is loaded only when it is valid, not linked against an invoice, not
        /// cancelled, its stock is not used, it has no executed pendings and the edit OTP is given.
        /// </summary>
        void EditMechanism(string vs, int vn)
        {
            if (vn > 0 && !string.IsNullOrEmpty(vs))
            {
                string vsnoWithChar = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
                if (!ch.GivenIdIsValid(vs, vn, _fmData.MenuItemId))
                    msh.MessageBox(MessageType.Information, "Transaction '" + vsnoWithChar + "' can not be edited");
                else if (!ch.GivenIdIsValidAgainstInvoice(vs, vn, _fmData.MenuItemId))
                    new GetLinkedTransactionWindowUC(vsnoWithChar, true, _fmData.MenuItemId);
                else if (!ch.CheckForVoucherCancellation(vs, vn, _fmData.MenuItemId))
                    msh.MessageBox(MessageType.Warning, "Transaction '" + vsnoWithChar + "' is Cancelled");
                else if (ValidationForAccountingInputQtyEditAndDelete(vs, vn, "edit"))
                {
                    if (ch.CheckPendingsExecuted(vs, vn, _fmData.MenuItemId) != 0)
                    {
                        new GetLinkedTransactionWindowUC(vsnoWithChar, true, _fmData.MenuItemId);
                        _viewModel.ClearBody();
                    }
                    else if (ch.GenerateOTPForDeletionOrEditionProcess(vs, vn, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                        DoEditMechanism(vs, vn);
                }
            }
            else
                EditTransaction();
        }

        /// <summary>An empty answer means the voucher was not found: the voucher prompt opens again.</summary>
        void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                if (string.IsNullOrEmpty(EditProcess(voucherSeries_Edit, voucherNo_Edit)))
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Warning, ex.Message);
            }
        }

        /// <summary>"1" from the stock check means barcodes or products of the voucher were sold or used; an empty answer also blocks.</summary>
        private bool ValidationForAccountingInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            string vsnoWithChar = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement inputXEle = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VoucherNo", vsnoWithChar)));
            string result = LoginUserOptions.EnableRMA
                ? dch.GetResultFromDataBase(SPName.atSavedTransactionForRMAValidationOnEditAndDelete.ToString(), inputXEle, TransType.SaleTransactionWSNValidation.ToString())
                : dch.GetResultFromDataBase(SPName.atSavedTransactionForAccountingValidationOnEditAndDelete.ToString(), inputXEle, TransType.SavedTransactionForAccountingValidationOnEditAndDelete.ToString());
            if (string.IsNullOrEmpty(result))
                return false;
            if (result == "1")
            {
                msh.MessageBox(MessageType.Warning, "You can't " + delOredit + " this transaction " + vsnoWithChar + " because some of the " + (LoginUserOptions.EnableRMA ? "barcodes" : "products") + " were sold or used.");
                return false;
            }
            return true;
        }
        #endregion

        #region Barcodes and discount
        /// <summary>
        /// True when the barcode may be added: a unique barcode only once in the grid, a quantity
        /// barcode while the scanned quantity stays within what was sold from the bin.
        /// </summary>
        private bool CheckSameBarcodeExist(string barCode, CommonMstData bin, ObservableCollection<JewellerySalesInvoicesBodyData> bodyDataSource)
        {
            foreach (JewellerySalesInvoicesBodyData data in bodyDataSource.Where(x => barCode.Equals(x.LineInfo)))
            {
                MstBaseUnitData bd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                if (bd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Unique)))
                    return false;
                if (bd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.QtyWise)))
                {
                    decimal scannedQty = bodyDataSource.Where(x => barCode.Equals(x.LineInfo)).Sum(x => x.Qty);
                    XElement xele = new XElement("RMA", new XElement("RMAData",
                        new XAttribute("BarcodeString", barCode), new XAttribute("BinId", bin.Id),
                        new XAttribute("ScannedQty", scannedQty), new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesMenu)),
                        new XAttribute("ReturnMenuItemId", Convert.ToInt32(MenuItemId.SalesReturnMenu))));
                    return Convert.ToInt32(dch.GetResultFromDataBase(SPName.ValidateRMABarcodeQtyAgainstWHBalance.ToString(), xele, PrivoLia.TransType.CheckStock.ToString())) != 1;
                }
            }
            return true;
        }

        /// <summary>The barcode as sold from this bin (sales invoice to sales return), else an empty string.</summary>
        private string GettingValuesOfTheEnteredBarcodeForSalesReturn(string barcodeString, CommonMstData bin, TextBox txtSerialNo, List<SplitableBarcodeConfigurationData> spBConfigDataList)
        {
            XElement xele = new XElement("RMA", new XElement("RMAData",
                new XAttribute("BarcodeString", barcodeString),
                new XAttribute("BinId", bin.Id),
                new XElement("MenuItemIdData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice))),
                new XElement("MenuItemIdData", new XAttribute("ReturnMenuItemId", _fmData.MenuItemId))));
            string barcodeDetails = dch.GetResultFromDataBase(SPName.GetBarcodeBalance.ToString(), xele, TransType.GetBarcodeForSalesReturn.ToString());
            if (!string.IsNullOrEmpty(barcodeDetails))
                return barcodeDetails;
            msh.MessageBox(MessageType.Warning, "Barcode invalid or sold.");
            txtSerialNo.Focus();
            txtSerialNo.SelectAll();
            return string.Empty;
        }

        /// <summary>The header's discount rate goes to every row.</summary>
        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            decimal discRate;
            decimal.TryParse(txtDiscRate.Text, out discRate);
            foreach (JewellerySalesInvoicesBodyData row in _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0))
                row.DiscRate = discRate;
            _viewModel.UpdateFooterData();
            _viewModel.UpdateSummaryValues();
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
            chbxInclusive = Put(wpVoucherDisplay, new CheckBox() { Content = "Inclusive" }); Bind(chbxInclusive, "Inclusive");
            chbxImport = Put(wpVoucherDisplay, new CheckBox() { Content = "Import" });
            btnGSF = Put(wpVoucherDisplay, new CustomButton() { Content = "GSF" });
            btnBrowse = Put(wpVoucherDisplay, new CustomButton() { Content = "Browse" });
            btnBarcode = Put(wpVoucherDisplay, new CustomButton() { Content = "Barcode" });
            chbxFillBalance = Put(wpVoucherDisplay, new CheckBox() { Content = "FillBalance" });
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
            spAgainstInvNo = Put(wpHeader, new HorizontalStackPanel());
            lblAgainstInvNo = Put(spAgainstInvNo, new CustomLabel() { Content = "AgainstInvNo" });
            cbAgainstInvNo = Put(spAgainstInvNo, new CustomCheckBox() { Content = "AgainstInvNo" }); Bind(cbAgainstInvNo, "AgainstInvNo");
            spInvNo = Put(wpHeader, new HorizontalStackPanel());
            lblInvNo = Put(spInvNo, new CustomLabel() { Content = "InvNo" });
            txtInvNo = Put(spInvNo, new TextBoxInStakePanel()); Bind(txtInvNo, "InvNo");
            btnInvFill = Put(spInvNo, new CustomButton() { Content = "InvFill" });
            spInvDate = Put(wpHeader, new HorizontalStackPanel());
            lblInvDate = Put(spInvDate, new CustomLabel() { Content = "InvDate" });
            txtInvDate = Put(spInvDate, new CustomTextBox()); Bind(txtInvDate, "InvDate");
            spPartyAlias = Put(wpHeader, new HorizontalStackPanel());
            lblPartyAlias = Put(spPartyAlias, new CustomLabel() { Content = "PartyAlias" });
            comboPartyAlias = Put(spPartyAlias, new CustomPartyComboBox() { DisplayMemberPath = "Name" }); Bind(comboPartyAlias, "PartyAlias");
            spParty = Put(wpHeader, new HorizontalStackPanel());
            lblParty = Put(spParty, new CustomLabel() { Content = "Party" });
            comboParty = Put(spParty, new CustomPartyComboBox() { DisplayMemberPath = "Name" }); Bind(comboParty, "Party");
            spInvRefBillNo = Put(wpHeader, new HorizontalStackPanel());
            lblInvRefBillNo = Put(spInvRefBillNo, new CustomLabel() { Content = "InvRefBillNo" });
            txtInvRefBillNo = Put(spInvRefBillNo, new CustomTextBox()); Bind(txtInvRefBillNo, "InvRefBillNo");
            spInvRefBillDate = Put(wpHeader, new HorizontalStackPanel());
            lblInvRefBillDate = Put(spInvRefBillDate, new CustomLabel() { Content = "InvRefBillDate" });
            txtInvRefBillDate = Put(spInvRefBillDate, new CustomTextBox()); Bind(txtInvRefBillDate, "InvRefBillDate");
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
            spContraAccount = Put(wpHeader, new HorizontalStackPanel());
            lblContraAccount = Put(spContraAccount, new CustomLabel() { Content = "ContraAccount" });
            comboContraAccount = Put(spContraAccount, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboContraAccount, "ContraAccount");
            spContraAccountBalance = Put(wpHeader, new HorizontalStackPanel());
            lblContraAccountBalance = Put(spContraAccountBalance, new CustomLabel() { Content = "ContraAccountBalance" });
            txtContraAccountBalance = Put(spContraAccountBalance, new CustomTextBox()); Bind(txtContraAccountBalance, "ContraAccountBalance");
            spTaxClass = Put(wpHeader, new HorizontalStackPanel());
            lblTaxClass = Put(spTaxClass, new CustomLabel() { Content = "TaxClass" });
            comboTaxClass = Put(spTaxClass, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboTaxClass, "TaxClass");
            spPriceList = Put(wpHeader, new HorizontalStackPanel());
            lblPriceList = Put(spPriceList, new CustomLabel() { Content = "PriceList" });
            comboPriceList = Put(spPriceList, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboPriceList, "PriceList");
            spBarcodePolicy = Put(wpHeader, new HorizontalStackPanel());
            lblBarcodePolicy = Put(spBarcodePolicy, new CustomLabel() { Content = "BarcodePolicy" });
            comboBarcodePolicy = Put(spBarcodePolicy, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboBarcodePolicy, "BarcodePolicyData");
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
            spCustomer = Put(wpHeader, new HorizontalStackPanel());
            lblCustomer = Put(spCustomer, new CustomLabel() { Content = "Customer" });
            txtCustomer = Put(spCustomer, new CustomTextBox()); Bind(txtCustomer, "Customer");
            spMobileNo = Put(wpHeader, new HorizontalStackPanel());
            lblMobileNo = Put(spMobileNo, new CustomLabel() { Content = "MobileNo" });
            txtMobileNo = Put(spMobileNo, new CustomTextBox()); Bind(txtMobileNo, "MobileNo");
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
            spBroker = Put(wpHeader, new HorizontalStackPanel());
            lblBroker = Put(spBroker, new CustomLabel() { Content = "Broker" });
            txtBroker = Put(spBroker, new CustomTextBox()); Bind(txtBroker, "Broker");
            spWaybill = Put(wpHeader, new HorizontalStackPanel());
            lblWaybill = Put(spWaybill, new CustomLabel() { Content = "Waybill" });
            txtWaybill = Put(spWaybill, new CustomTextBox()); Bind(txtWaybill, "Waybill");
            spVehicle = Put(wpHeader, new HorizontalStackPanel());
            lblVehicle = Put(spVehicle, new CustomLabel() { Content = "Vehicle" });
            txtVehicle = Put(spVehicle, new CustomTextBox()); Bind(txtVehicle, "Vehicle");
            spDriver = Put(wpHeader, new HorizontalStackPanel());
            lblDriver = Put(spDriver, new CustomLabel() { Content = "Driver" });
            txtDriver = Put(spDriver, new CustomTextBox()); Bind(txtDriver, "Driver");
            spDiscRate = Put(wpHeader, new HorizontalStackPanel());
            lblDiscRate = Put(spDiscRate, new CustomLabel() { Content = "DiscRate" });
            txtDiscRate = Put(spDiscRate, new DecimalTextBox()); Bind(txtDiscRate, "DiscRate");
            btnDiscUpdate = Put(spDiscRate, new CustomButton() { Content = "DiscUpdate" });
            spRemarks = Put(wpHeader, new HorizontalStackPanel());
            lblRemarks = Put(spRemarks, new CustomLabel() { Content = "Remarks" });
            txtRemarks = Put(spRemarks, new CustomTextBox()); Bind(txtRemarks, "Remarks");
            spChargesDeductions = Put(wpHeader, new HorizontalStackPanel());
            lblChargesDeductions = Put(spChargesDeductions, new CustomLabel() { Content = "ChargesDeductions" });
            spPay = Put(wpHeader, new HorizontalStackPanel());
            lblPay = Put(spPay, new CustomLabel() { Content = "Pay" });
            spBillsAdjustment = Put(wpHeader, new HorizontalStackPanel());
            lblBillsAdjustment = Put(spBillsAdjustment, new CustomLabel() { Content = "BillsAdjustment" });
            spInclusive = Put(wpHeader, new HorizontalStackPanel());
            lblInclusive = Put(spInclusive, new CustomLabel() { Content = "Inclusive" });
            spImport = Put(wpHeader, new HorizontalStackPanel());
            lblImport = Put(spImport, new CustomLabel() { Content = "Import" });
            spBarcode1 = Put(wpHeader, new HorizontalStackPanel());
            lblBarcode1 = Put(spBarcode1, new CustomLabel() { Content = "Barcode1" });
            spFillBalance = Put(wpHeader, new HorizontalStackPanel());
            lblFillBalance = Put(spFillBalance, new CustomLabel() { Content = "FillBalance" });
            gbSummary = Put(headerGrid, new CustomGroupBox());
            svSummarySalesTransaction = Put(gbSummary, new CustomScrollViewer());
            wpSummary = Put(svSummarySalesTransaction, new VerticalWrapPanel());
            spCharges = Put(wpSummary, new HorizontalStackPanel());
            lblCharges = Put(spCharges, new CustomLabel() { Content = "Charges" });
            txtCharges = Put(spCharges, new DecimalTextBox()); Bind(txtCharges, "Charges");
            spDeductions = Put(wpSummary, new HorizontalStackPanel());
            lblDeductions = Put(spDeductions, new CustomLabel() { Content = "Deductions" });
            txtDeductions = Put(spDeductions, new DecimalTextBox()); Bind(txtDeductions, "Deductions");
            spRoundoffType = Put(wpSummary, new HorizontalStackPanel());
            lblRoundoffType = Put(spRoundoffType, new CustomLabel() { Content = "RoundoffType" });
            comboRoundoffType = Put(spRoundoffType, new CustomComboBox() { DisplayMemberPath = "Name" }); Bind(comboRoundoffType, "RoundoffType");
            spRoundoff = Put(wpSummary, new HorizontalStackPanel());
            lblRoundoff = Put(spRoundoff, new CustomLabel() { Content = "Roundoff" });
            txtRoundoff = Put(spRoundoff, new DecimalTextBox()); Bind(txtRoundoff, "Roundoff");
            spBillValue = Put(wpSummary, new HorizontalStackPanel());
            lblBillValue = Put(spBillValue, new CustomLabel() { Content = "BillValue" });
            txtBillValue = Put(spBillValue, new DecimalTextBox()); Bind(txtBillValue, "BillValue");
            spAdjusted = Put(wpSummary, new HorizontalStackPanel());
            lblAdjusted = Put(spAdjusted, new CustomLabel() { Content = "Adjusted" });
            txtAdjusted = Put(spAdjusted, new DecimalTextBox()); Bind(txtAdjusted, "Adjusted");
            spPayments = Put(wpSummary, new HorizontalStackPanel());
            lblPayments = Put(spPayments, new CustomLabel() { Content = "Payments" });
            txtPayments = Put(spPayments, new CustomTextBox()); Bind(txtPayments, "Payments");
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
            dgtmpProductAlias = Put(dgBody, new EntryDataGridTemplateColumn() { Header = "ProductAlias" });
            dgtmpProduct = Put(dgBody, new EntryDataGridTemplateColumn() { Header = "Product" });
            dgtcImage = Put(dgBody, new EntryDataGridTemplateColumn() { Header = "Image" });
            dgtcCode = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "Code" }); Bind(dgtcCode, "Code");
            dgtcDescription = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "Description" }); Bind(dgtcDescription, "Description");
            dgtcHSN = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "HSN" });
            dgtcReturnBalance = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "ReturnBalance" }); Bind(dgtcReturnBalance, "ReturnBalance");
            dgtcGroup = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "Group" });
            dgComboColor = Put(spAdd, new EntryDataGridComboBoxColumn());
            dgComboSize = Put(spAdd, new EntryDataGridComboBoxColumn());
            dgtcRack = Put(dgBody, new EntryDataGridReadOnlyTextColumn() { Header = "Rack" }); Bind(dgtcRack, "Rack");
            dgSalesAcc = Put(spAdd, new EntryDataGridTemplateColumn());
            dgUnit = Put(spAdd, new EntryDataGridTemplateColumn());
            dgtcCF = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "CF" }); Bind(dgtcCF, "CF");
            dgtcInvQty = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "InvQty" }); Bind(dgtcInvQty, "InvQty");
            dgtcReturnQty = Put(dgBody, new EntryDataGridReadOnlyQtyColumn() { Header = "ReturnQty" }); Bind(dgtcReturnQty, "ReturnQty");
            dgtcExpiryDate = Put(dgBody, new EntryDataGridTemplateColumn() { Header = "ExpiryDate" });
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
            dgtcSTRate = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "STRate" }); Bind(dgtcSTRate, "STRate");
            dgtcST = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "ST" }); Bind(dgtcST, "ST");
            dgtcVATRate = Put(dgBody, new EntryDataGridReadOnlyRateColumn() { Header = "VATRate" }); Bind(dgtcVATRate, "VATRate");
            dgtcVAT = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "VAT" }); Bind(dgtcVAT, "VAT");
            dgtcVATInCC = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "VATInCC" });
            dgtcCSTRate = Put(dgBody, new EntryDataGridReadOnlyRateColumn() { Header = "CSTRate" }); Bind(dgtcCSTRate, "CSTRate");
            dgtcCST = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "CST" }); Bind(dgtcCST, "CST");
            dgtcCessRate = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "CessRate" }); Bind(dgtcCessRate, "CessRate");
            dgtcCess = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "Cess" }); Bind(dgtcCess, "Cess");
            dgtcNet = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "Net" }); Bind(dgtcNet, "Net");
            dgtcNetInCC = Put(dgBody, new EntryDataGridReadOnlyAmountColumn() { Header = "NetInCC" });
            dgComboExecutive = Put(spAdd, new EntryDataGridComboBoxColumn());
            dgtcLineInfo = Put(dgBody, new EntryDataGridTextColumn() { Header = "LineInfo" }); Bind(dgtcLineInfo, "LineInfo");
            dgtcNarration1 = Put(dgBody, new EntryDataGridTextColumn() { Header = "Narration1" }); Bind(dgtcNarration1, "Narration1");
            dgtcNarration5 = Put(dgBody, new EntryDataGridTextColumn() { Header = "Narration5" }); Bind(dgtcNarration5, "Narration5");
            dgtmpDA = Put(dgBody, new EntryDataGridTemplateColumn() { Header = "DA" });
            dgFooter = Put(bodyGrid, new EntryFooterDataGrid());
            dgtcFtrProductAlias = Put(dgFooter, new EntryDataGridTextColumn() { Header = "ProductAlias" });
            dgtcFtrProduct = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Product" });
            dgtcFtrImage = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Image" });
            dgtcFtrCode = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Code" });
            dgtcFtrDescription = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Description" });
            dgtcFtrHSN = Put(dgFooter, new EntryDataGridTextColumn() { Header = "HSN" });
            dgtcFtrReturnBalance = Put(dgFooter, new EntryDataGridTextColumn() { Header = "ReturnBalance" });
            dgtcFtrGroup = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Group" });
            dgtcFtrColor = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Color" });
            dgtcFtrSize = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Size" });
            dgtcFtrtyRack = Put(dgFooter, new EntryDataGridTextColumn() { Header = "tyRack" });
            dgtcFtrSalesAcc = Put(dgFooter, new EntryDataGridTextColumn() { Header = "SalesAcc" });
            dgtcFtrUnit = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Unit" });
            dgtcFtrCF = Put(dgFooter, new EntryDataGridTextColumn() { Header = "CF" });
            dgtcFtrInvQty = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "InvQty" });
            dgtcFtrReturnQty = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "ReturnQty" });
            dgtcftrExpiryDate = Put(dgFooter, new DataGridTextColumn() { Header = "ExpiryDate" });
            dgtcFtrQty = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "Qty" }); Bind(dgtcFtrQty, "Qty");
            dgtcFtrQtyInBase = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "QtyInBase" }); Bind(dgtcFtrQtyInBase, "QtyInBase");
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
            dgtcFtrDiscRate = Put(dgFooter, new EntryDataGridTextColumn() { Header = "DiscRate" });
            dgtcFtrDisc = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "Disc" }); Bind(dgtcFtrDisc, "Disc");
            dgtcFtrDiscInCC = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "DiscInCC" });
            dgtcFtrGMD = Put(dgFooter, new EntryDataGridTextColumn() { Header = "GMD" });
            dgtcFtrSTRate = Put(dgFooter, new EntryDataGridRateColumn() { Header = "STRate" });
            dgtcFtrST = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "ST" }); Bind(dgtcFtrST, "ST");
            dgtcFtrVATRate = Put(dgFooter, new EntryDataGridTextColumn() { Header = "VATRate" });
            dgtcFtrVAT = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "VAT" }); Bind(dgtcFtrVAT, "VAT");
            dgtcFtrVATInCC = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "VATInCC" }); Bind(dgtcFtrVATInCC, "VATInCC");
            dgtcFtrCSTRate = Put(dgFooter, new EntryDataGridRateColumn() { Header = "CSTRate" });
            dgtcFtrCST = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "CST" }); Bind(dgtcFtrCST, "CST");
            dgtcFtrCessRate = Put(dgFooter, new EntryDataGridRateColumn() { Header = "CessRate" });
            dgtcFtrCess = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "Cess" });
            dgtcFtrNet = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "Net" }); Bind(dgtcFtrNet, "Net");
            dgtcFtrNetInCC = Put(dgFooter, new EntryDataGridAmountColumn() { Header = "NetInCC" }); Bind(dgtcFtrNetInCC, "NetInCC");
            dgtcFtrExecutive = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Executive" });
            dgtcFtrLineInfo = Put(dgFooter, new EntryDataGridTextColumn() { Header = "LineInfo" });
            dgtcFtrNarration1 = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Narration1" });
            dgtcFtrNarration5 = Put(dgFooter, new EntryDataGridTextColumn() { Header = "Narration5" });
            dgtcFtrDA = Put(dgFooter, new EntryDataGridTextColumn() { Header = "DA" });
            wpCustomRunBinding = Put(mainGridPanel, new WrapPanel());
            starProductAlias = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starColor = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starSize = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starExpiryDate = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starNarration4 = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starRate = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starMRP = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starMRPAmount = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starGross = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starGrossInCC = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starDiscRate = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starDisc = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starGMD = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starDiscInCC = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starAddlDiscRate = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starAddlDisc = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starAssVal = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starVATRate = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starVAT = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starVATInCC = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starCSTRate = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starCST = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starNet = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starNetInCC = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starExecutive = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starLineInfo = Put(wpCustomRunBinding, new Label() { Content = "*" });
            starSalesAcc = Put(wpCustomRunBinding, new Label() { Content = "*" });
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
            AttachLayoutEvents();
        }
        #endregion
    }
}
