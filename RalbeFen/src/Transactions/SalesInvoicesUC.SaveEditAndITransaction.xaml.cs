using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using RalbeFen.Helpers;
using FensaLia;
using ZendaVan.LandevelDesigner.LandevelOtherTabs;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The sales invoice screen's fields and transaction commands: the data lives in
    /// AccountingSalesViewModel, and a voucher is saved through uspSaveTrans, edited through
    /// SPFILLEDITEDTRANSDATAVALUES and printed, reprinted, cancelled and deleted by the other
    /// pieces' mechanisms.
    /// </summary>
    public partial class SalesInvoicesUC : UserControl, ITransaction, ITransEInv
    {
        LandevelMenuItemData _fmData;
        public AccountingSalesViewModel _viewModel;
        int voucherNo, editedVoucherNo;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ReportHelper rh;
        VoucherSeriesNoDisplayHelper vsd;
        TransCommonHelper tch;
        ListHelper lh;
        TrailVersionHelper tvh;
        AccountBarcodeHelper abh;
        MSGHelper msh;
        SequenceHelper sh;
        ImportHelper ih;
        List<XElement> checkWithDBConfigList;
        List<SplitableBarcodeConfigurationData> sbConfigList;
        Dictionary<string, string> userRequiredBodyDict;
        Dictionary<ComboBox, IEnumerable<object>> comboBoxeslist;
        PendingAuthorizationData _authPendingData;
        BarcodeWindowForSales uc;
        CustomWindow cwin;

        #region ITransaction
        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>
        /// An e-invoice or e-way bill voucher is saved by the e-invoice path, which is started and
        /// not awaited; other vouchers are saved here.
        /// </summary>
        public int SaveTransaction()
        {
            if (_viewModel._headerData.IsEInvoice.Equals(1) || _viewModel._headerData.IsEWaybill.Equals(1))
            {
                Task<int> taskSave = SaveTransactionProcessForEInv();
                return 1;
            }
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
            if (_viewModel._headerData.IsEInvoice.Equals(1) || _viewModel._headerData.IsEWaybill.Equals(1))
            {
                Task<bool> taskPrint = PrintTransactionProcessForEInv();
                return true;
            }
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
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.SalesInvoice, _fmData);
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

        #region Save and print
        /// <summary>
        /// Saves a new voucher (imported rows as one voucher per group), or updates the edited one;
        /// after a save the screen is reset to the configured defaults.
        /// </summary>
        private int SaveTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            if (editMode)
                return TransUpdateProcess(false);
            dgBodyRowEditEndingProcess(dgBody, null);
            int result = Convert.ToInt32(_viewModel._headerData.Import == 0 ? SaveMechanism() : ImportSaveProcess(false));
            if (result > 0)
            {
                ClearingTheTransactionValues();
                SetConfigurationDefaultValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
                _viewModel._transId = 0;
            }
            return result;
        }

        private bool SaveMechanism()
        {
            bool saveResult = false;
            if (ValidTransaction())
            {
                FillCashBillAutoPayments();
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                string result = dch.GetResultFromDataBase(SPName.uspSaveTrans.ToString(), GetXElementForSave(), TransType.SalesInvoices.ToString());
                saveResult = int.TryParse(result, out voucherNo);
                if (saveResult && voucherNo > 0)
                {
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    DoPendingAuthorizationMechanism();
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance + _viewModel._footerData.Balance;
                    if (sendSMS)
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                }
                else if (!saveResult)
                    msh.MessageBox(MessageType.Warning, "Please check the entered values.");
            }
            return saveResult;
        }

        /// <summary>A new voucher is saved and then printed; an edited one is updated first.</summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            dgBodyRowEditEndingProcess(dgBody, null);
            if (editMode)
            {
                if (Convert.ToBoolean(UpdateMechanism(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    return PrintMechanism(1);
                }
                return false;
            }
            bool saved = _viewModel._headerData.Import == 0 ? SaveMechanism() : ImportSaveProcess(true);
            return saved && PrintMechanism(1);
        }

        private void PrintDesignTransactionProcess()
        {
            List<PrintingDataObjects> objectsList = new List<PrintingDataObjects>();
            objectsList.Add(new PrintingDataObjects() { Name = "Sales Invoices", Obj = new AccountingSalesBodyData(_viewModel) });
            objectsList.Add(new PrintingDataObjects() { Name = "Charges Deductions", Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2") });
            objectsList.Add(new PrintingDataObjects() { Name = "Payments", Obj = new PaymentsData() });
            objectsList.Add(new PrintingDataObjects() { Name = "Bills Adjustments", Obj = new BillsAdjustmentsData(new BillsAdjustmentsViewModel()) });
            new NewPrintDesignHelper(_fmData.MenuItemId).PrintDesignProcess(_viewModel._headerData, objectsList, _viewModel._footerData, ValdaVio.PrintMode.Print.ToString());
        }

        /// <summary>The pending voucher number and date of the first row go to the header for printing.</summary>
        private void SetPendingHeaderFieldsData()
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                _viewModel._headerData.PendingVNo = _viewModel._bodyDataSource[0].PendingVNo;
                _viewModel._headerData.PendingDate = _viewModel._bodyDataSource[0].PendingDate;
            }
        }

        public void SetConfigurationDefaultValues()
        {
            if (screenConfigXElement != null && screenConfigXElement.HasElements)
            {
                foreach (XElement section in screenConfigXElement.Elements())
                {
                    if (section.Name.ToString() == "Header")
                    {
                        List<XElement> headerFields = section.Elements().ToList();
                        ch.SetDefaultValuesForHeaderFields(headerFields, _viewModel._headerData, wpHeader);
                        ch.SetDefaultValuesForHeaderFields(headerFields, _viewModel._footerData, wpSummary);
                    }
                }
            }
        }
        #endregion

        #region Edit
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
                EditMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
        }

        /// <summary>
        /// The voucher is loaded only when it is valid, not cancelled, has no executed pendings, its
        /// stock and e-invoice allow the edit and the edit OTP is given.
        /// </summary>
        private void EditMechanism(string vs, int vn)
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
                else if (ch.CheckPendingsExecuted(vs, vn, _fmData.MenuItemId) != 0)
                {
                    new GetLinkedTransactionWindowUC(vsnoWithChar, true, _fmData.MenuItemId);
                    _viewModel.ClearBody();
                }
                else if (ValidationForAccountingSalesInvoiceEditAndDelete(vs, vn, "edit") && EInvValidationForAccountingSalesInvoiceEditAndDelete(vs, vn, "edit")
                    && ch.GenerateOTPForDeletionOrEditionProcess(vs, vn, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                {
                    if (string.IsNullOrEmpty(EditProcess(vs, vn)))
                    {
                        editMode = false;
                        EditTransaction();
                    }
                }
            }
            else
                EditTransaction();
        }

        /// <summary>
        /// Loads the saved voucher into the screen and returns the database answer, or an empty
        /// string when the voucher is not found.
        /// </summary>
        public string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement inputXEle = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", voucherSeries_Edit),
                new XAttribute("VN", voucherNo_Edit)));
            string result = dch.GetResultFromDataBase(SPName.SPFILLEDITEDTRANSDATAVALUES.ToString(), inputXEle, TransType.EditMechanism.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                ClearingTheTransactionValues();
                XElement xEle = XElement.Parse(result);
                editMode = true;
                atEditMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEle, true, editMode);
                comboBranch.IsEnabled = false;
                editedVoucherNo = voucherNo_Edit;
                SetPendingDataForEdit();
                string editedVS = tvh.GetEditedVoucherVS(xEle);
                _viewModel._headerData.LastVNo = editedVS;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                editedVoucherSeries = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVS)[0];
                // The loaded party balance holds this voucher's balance; it is taken out while editing.
                _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance - _viewModel._footerData.Balance;
                editedFooterBalance = _viewModel._footerData.Balance;
                _viewModel.CalculateFormulaInEditMode();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                editMode = false;
            }
            return result;
        }

        /// <summary>Rows filled from pendings keep their pending type non-editable while editing.</summary>
        private void SetPendingDataForEdit()
        {
            SetNonEditableFieldsInBody(_viewModel._bodyDataSource, dgBody);
        }

        /// <summary>
        /// "1" from the stock check means barcodes or products of the voucher were already sold or
        /// used; an empty answer also blocks.
        /// </summary>
        private bool ValidationForAccountingSalesInvoiceEditAndDelete(string vs, int vn, string delOredit)
        {
            string vsnoWithChar = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement xel = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("ReturnMenuItemId", Convert.ToInt32(MenuItemId.SalesReturn)),
                new XAttribute("VoucherNo", vsnoWithChar)));
            string res = LoginUserOptions.EnableRMA
                ? dch.GetResultFromDataBase(SPName.ValidationForBarcodeEditAndDelete.ToString(), xel, TransType.BarcodeAll.ToString())
                : dch.GetResultFromDataBase(SPName.ValidationForValuationEditAndDelete.ToString(), xel, TransType.AccountValuationAll.ToString());
            if (string.IsNullOrEmpty(res))
                return false;
            if (res == "1")
            {
                msh.MessageBox(MessageType.Warning, "You can't " + delOredit + " this transaction " + vsnoWithChar + " because some of the products were sold or used.");
                return false;
            }
            return true;
        }

        private bool EInvValidationForAccountingSalesInvoiceEditAndDelete(string vs, int vn, string delOredit)
        {
            XElement inputXEle = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", vs),
                new XAttribute("VN", vn)));
            string result = dch.GetResultFromDataBase(SPName.atSavedTransactionForEInvoiceAccountCheck.ToString(), inputXEle, TransType.EInvValidationForAccountingSalesInvoiceEditAndDelete.ToString());
            if (string.IsNullOrEmpty(result))
                return false;
            if (result == "1")
            {
                msh.MessageBox(MessageType.Warning, "You can't " + delOredit + " this 'E-Invoice' or 'E-WayBill' transaction.");
                return false;
            }
            return true;
        }

        private void DoCopyVNoFillMechanismForBarcodeAttributes(XElement xele)
        {
            try
            {
                string result = ch.GetCopyVNoDataForBarcodeAttributes(_viewModel._headerData.CopyVNoTransId);
                if (!string.IsNullOrEmpty(result))
                    _viewModel.FillValuesOfTheTransactionForTheCopyVNoOfBarcodeAttributes(XElement.Parse(result), xele);
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region Loading and configuration
        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();
            int bodyDataCount = _viewModel._bodyDataSource.Count;
            if (bodyDataCount > 0)
                ch.TransactionsUCProductComboBoxFocusAfterMasterCreation(dgBody, bodyDataCount - 1);
            // An edit opened from a report runs once for this screen.
            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                EditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);
                ch.ControlFocusApplying(wpHeader);
                editTransactionFromReport = true;
            }
        }

        /// <summary>
        /// Reads this role's saved layout for the menu item: the SMS and e-mail flags, the header
        /// fields of the header, summary and serial-number panels and the body columns.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement itemConfig = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (itemConfig != null)
                screenConfigXElement = itemConfig;
            if (itemConfig != null && itemConfig.Attribute("SendSMS") != null)
                sendSMS = Convert.ToBoolean(Convert.ToInt32(itemConfig.Attribute("SendSMS").Value));
            if (itemConfig != null && itemConfig.Attribute("SendEmail") != null)
                sendEmail = Convert.ToBoolean(Convert.ToInt32(itemConfig.Attribute("SendEmail").Value));
            XElement body = null;
            if (itemConfig != null && itemConfig.HasElements)
            {
                foreach (XElement xe in itemConfig.Elements())
                {
                    if (xe.Name.ToString() == "Header")
                        checkWithDBConfigList = xe.Elements().ToList();
                    else if (xe.Name.ToString() == "Body")
                        body = xe;
                }
            }
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(checkWithDBConfigList, _viewModel._footerData, wpSummary);
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(checkWithDBConfigList, _viewModel._headerData, wpHeader);
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(checkWithDBConfigList, _viewModel._headerData, wpSerialNo);
            ch.GetTopFieldsConfiguraion(checkWithDBConfigList, wpVoucherDisplay);
            SalesScreenConfigurationAdjustmentProcess(wpHeader.Children.OfType<StackPanel>().Count(sp => sp.Visibility == Visibility.Visible && sp.Height != 0));
            ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, null, body, ref userRequiredBodyDict);
        }

        /// <summary>The header panel's height steps with the number of visible header fields.</summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 18) wpHeader.MaxHeight = 250;
            else if (visibleColumnCount > 15) wpHeader.MaxHeight = 220;
            else if (visibleColumnCount > 12) wpHeader.MaxHeight = 180;
            else if (visibleColumnCount > 9) wpHeader.MaxHeight = 150;
        }

        /// <summary>The master type each header label opens in the configuration.</summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblParty.TypeId = LoginUserOptions.ShowOnlyCustomersInSales ? 22 : 5;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.AllTypeOfBankCashODAccounts);
            lblCashBillAccount.TypeId = 6;
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.SaleTaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceListNames);
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.SalesVoucherTypes);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.SaleAgents);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.SaleTransporters);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblDivision.TypeId = Convert.ToInt32(MstTypeId.Divisions);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.CurrencyNames);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateTypes);
            lblDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DiscountStructures);
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCenter);
            lblLoyalityAccount.TypeId = 1;
        }

        /// <summary>The body's narration column takes typed text.</summary>
        private void EnableNarrationColumn()
        {
            dgtcNarration.IsReadOnly = false;
        }

        /// <summary>
        /// With TCS on, the rate in force on the invoice date (the latest rate row whose effective
        /// date is not after it) is the summary's TCS rate, at the rate with PAN or Aadhaar.
        /// </summary>
        private void TCSPartyorDateChangingProcess()
        {
            if (!LoginUserOptions.EnableTCS || _viewModel._tcsBodyDataSource == null)
                return;
            TCSBodyData rate = _viewModel._tcsBodyDataSource.Where(x => x.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                .OrderByDescending(x => x.EffectiveFrom).FirstOrDefault();
            if (rate != null)
                _viewModel._footerData.TCSRate = rate.WithPANorAadhaar;
        }

        private void GetCustomerLoyalityPointsDef()
        {
            XElement xel = new XElement("Data", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd));
            string str = dch.GetResultFromDataBase(SPName.uspFillConfigureLoyalityPoints.ToString(), xel, TransType.CheckForConfigureLoyalityPoints.ToString());
            if (!string.IsNullOrEmpty(str))
            {
                foreach (XElement el in XElement.Parse(str).Elements())
                {
                    _viewModel._loyalityPointsDefData.AmountValue = Convert.ToDecimal(el.Attribute("ForSaleValue").Value);
                    _viewModel._loyalityPointsDefData.Points = Convert.ToDecimal(el.Attribute("Points").Value);
                    _viewModel._loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(el.Attribute("MinPoints").Value);
                    _viewModel._loyalityPointsDefData.PointsValue = Convert.ToDecimal(el.Attribute("PointValue").Value);
                    if (el.Attribute("MaxRedimPoints") != null)
                        _viewModel._loyalityPointsDefData.MaxRedimPoints = Convert.ToDecimal(el.Attribute("MaxRedimPoints").Value);
                }
            }
        }
        #endregion

        /// <summary>Set by hand, the party alias selects its party (not while the party sets the alias).</summary>
        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && !isParty)
            {
                isPartyAlias = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
        }

        /// <summary>With price-list-wise products, the product list follows the price list.</summary>
        private void comboPriceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnablePriceListWiseProducts)
            {
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(false, _viewModel._headerData.PriceList);
                comboWSProduct.ItemsSource = _viewModel.WSProductList;
            }
        }

        #region E-invoice and e-way bill
        /// <summary>The fiscal device's answer goes to the header when IsZRA is 1.</summary>
        private void FillESDResponseData(ESDJSNData data)
        {
            if (_viewModel._headerData.IsZRA.Equals(1) && data != null)
            {
                _viewModel._headerData.TerminalId = data.TerminalId;
                _viewModel._headerData.InvoiceCode = data.InvoiceCode;
                _viewModel._headerData.InvoiceNumber = data.InvoiceNumber;
                _viewModel._headerData.InvoiceFiscalCode = data.FiscalCode;
                _viewModel._headerData.InvoiceDate_Time = data.InvoiceTime;
                DateTime dt;
                if (DateTime.TryParseExact(data.InvoiceTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    _viewModel._headerData.InvoiceDate = dt.ToShortDateString();
                    _viewModel._headerData.InvoiceTime = dt.ToString("HH:mm");
                }
            }
        }

        /// <summary>Fills the e-invoice fields of the loaded voucher and registers its IRN.</summary>
        private async Task<bool> GenerateIRN(string transId, string vs, int vn)
        {
            SetEInvFields(vs, vn);
            EInvHelper einv = new EInvHelper();
            await einv.GetEInvStatus();
            if (await einv.GenerateIRN(new CompanyDetailsHelper().GetCompanyDetails(), _viewModel))
            {
                if (string.IsNullOrEmpty(SetHeaderFlag("BEDAccountId", transId)))
                    new CustomMessageBox(MessageType.Success, "E-Invoice Generated.").ShowDialog();
                return true;
            }
            return false;
        }

        /// <summary>The e-way bill of a voucher opened from the report, after its details are entered.</summary>
        private async Task<bool> GenerateEWBFromReport(string transId, string vs, int vn)
        {
            SetEInvFields(vs, vn);
            _viewModel._headerData.IsEWaybill = 1;
            EWaybillButtonProcess();
            if (_viewModel._headerData.IsEwaybillEntered
                && await new EWBGenerationHelper().GenerateEWB(new CompanyDetailsHelper().GetCompanyDetails(), _viewModel, "SalesInvoice"))
            {
                if (string.IsNullOrEmpty(SetHeaderFlag("RouteId", transId)))
                    new CustomMessageBox(MessageType.Success, "E-Waybill Generated.").ShowDialog();
                return true;
            }
            return false;
        }

        private void SetEInvFields(string vs, int vn)
        {
            _viewModel._headerData.EInvCategory = "B2B";
            _viewModel._headerData.EInvRegRev = "N";
            _viewModel._headerData.EInvDocType = "INV";
            _viewModel._headerData.EInvIGSTOnINTRA = "N";
            if (_viewModel._headerData.TaxClass != null && _viewModel._headerData.TaxClass.Id > 0 && !string.IsNullOrEmpty(_viewModel._headerData.TaxClass.Description))
                _viewModel._headerData.EInvIGSTOnINTRA = _viewModel._headerData.TaxClass.Description.Substring(0, 1);
            _viewModel._headerData.EInvDocNo = vs + "-" + vn.ToString();
            _viewModel._headerData.EInvDocDate = _viewModel._headerData.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets the flag column to 1 in the headers of the vouchers of a comma-separated id list; the
        /// numeric ids go in as a parameter. An empty result means done.
        /// </summary>
        private static string SetHeaderFlag(string column, string transIds)
        {
            XElement ids = new XElement("Ids", (transIds ?? string.Empty).Split(',').Select(s => s.Trim()).Where(s => { long n; return long.TryParse(s, out n); }).Select(s => new XElement("Id", s)));
            return new GetDataBaseResultHelper().ExecuteQueryWithXML(ids, " Update dbo.Header Set " + column + "=1 Where TransId in (select I.value('.', 'bigint') from @input.nodes('/Ids/Id') T(I))");
        }

        /// <summary>The e-way bill details window, filled with the details entered before.</summary>
        private void EWaybillButtonProcess()
        {
            FEWaybillUC ewbUC = new FEWaybillUC(AssignEWaybillDetailsToDict());
            if (ewbUC.cwin.OKClicked)
            {
                AssignEWaybillDetailsFromDict(ewbUC._configData._headerData);
                _viewModel._headerData.IsEwaybillEntered = true;
            }
        }
        #endregion
    }
}
