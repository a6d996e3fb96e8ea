using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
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
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The medicine sale's fields and the members its other pieces call and no piece holds, done as
    /// the sales invoice (Transactions/SalesInvoicesUC) and the medicines purchase voucher do them:
    /// the data lives in HSPMedicinesSalesViewModel and a voucher is saved through TransSave, as
    /// the screen's own authorization posting is.
    /// </summary>
    public partial class HSPNewMedicineSalesUC
    {
        LandevelMenuItemData _fmData;
        public HSPMedicinesSalesViewModel _viewModel;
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
        HspHelper HSP;
        ImportHelper ih;
        HSPPatientsCommonWindowUC patientsSearchWin;
        List<MedicineSalesMproductPanelBodyData> _mProductpanellist;
        List<XElement> checkWithDBConfigList;
        List<SplitableBarcodeConfigurationData> sbConfigList;
        Dictionary<string, string> userRequiredBodyDict;
        PendingAuthorizationData _authPendingData;
        BarcodeWindowForSales uc;
        CustomWindow cwin;
        XElement screenConfigXElement;

        #region ITransaction
        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            return editMode ? TransUpdateProcess(false) : TransSaveProcess();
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

        /// <summary>Cancelled and deleted through the hospital screens' procedure, as the medicine returns are.</summary>
        public int CancelTransaction()
        {
            NewEditTransactionWindow w = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            w.txtVoucherNo.Focus();
            w.cwin.ShowDialog();
            if (w.cwin.OKClicked && w.VoucherNo > 0 && !string.IsNullOrEmpty(w.VoucherSeries))
            {
                string vsn = vsd.GetVoucherSeriesNoWithCharacter(w.VoucherSeries, w.VoucherNo);
                if (!ch.CheckForVoucherCancellation(w.VoucherSeries, w.VoucherNo, _fmData.MenuItemId))
                    msh.MessageBox(MessageType.Information, "Transaction '" + vsn + "' Already Cancelled");
                else if (ch.CheckPendingsExecuted(w.VoucherSeries, w.VoucherNo, _fmData.MenuItemId) != 0)
                    new GetLinkedTransactionWindowUC(vsn, false, _fmData.MenuItemId);
                else if (ValidationForAccountingSalesInvoiceEditAndDelete(w.VoucherSeries, w.VoucherNo, "delete")
                    && ch.TransactionsCancellationProcess(_fmData, w.VoucherSeries, w.VoucherNo, SPName.procTransactionsHeaderCancellationsForHospital.ToString()) == 1)
                {
                    XElement xelCancel = ch.GetCancelledXelementForUpdate(_fmData, w.VoucherSeries, w.VoucherNo);
                    if (xelCancel != null)
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xelCancel, SPName.SavMstVoucherDataCancelled.ToString(), TransType.OTINV.ToString(), _fmData);
                }
            }
            return 1;
        }

        public int DeleteTransaction()
        {
            NewDeleteTransactionWindow w = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            w.txtVoucherNo.Focus();
            w.cwin.ShowDialog();
            if (w.cwin.OKClicked && w.VoucherNo > 0 && !string.IsNullOrEmpty(w.VoucherSeries))
            {
                if (ch.CheckPendingsExecuted(w.VoucherSeries, w.VoucherNo, _fmData.MenuItemId) != 0)
                    new GetLinkedTransactionWindowUC(vsd.GetVoucherSeriesNoWithCharacter(w.VoucherSeries, w.VoucherNo), false, _fmData.MenuItemId);
                else if (ValidationForAccountingSalesInvoiceEditAndDelete(w.VoucherSeries, w.VoucherNo, "delete"))
                {
                    ch.TransactionsDeletionProcessForAccounting(_fmData, w.VoucherSeries, w.VoucherNo, SPName.procTransactionsHeaderCancellationsForHospital.ToString());
                    RefreshTransaction();
                }
            }
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction((MenuItemId)_fmData.MenuItemId, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            NewEditTransactionWindow w = new NewEditTransactionWindow(_fmData, "View Transaction");
            w.txtVoucherNo.Focus();
            w.cwin.ShowDialog();
            if (w.cwin.OKClicked)
                ViewMechanism(w.VoucherSeries, w.VoucherNo);
            else
                RefreshTransaction();
        }

        /// <summary>A voucher numbered by hand is saved or printed under the number given (not in edit mode).</summary>
        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText);
            ManualVoucherNoData mvn = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if ((mvn.saveClicked || mvn.printClicked) && mvn.VoucherNo > 0)
            {
                voucherNo = _viewModel._headerData.VoucherNo = mvn.VoucherNo;
                _voucherSeries = _viewModel._headerData.VoucherSeries = mvn.VoucherSeries;
                _viewModel._headerData.ManualVoucher = 1;
                if (mvn.saveClicked)
                    SaveTransaction();
                else
                    PrintTransaction();
            }
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            return 1;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        /// <summary>The medicine sale holds no Excel import of its own.</summary>
        public int ImportTransaction()
        {
            return 0;
        }
        #endregion

        #region Save
        /// <summary>After a save the screen is cleared for the next bill.</summary>
        private int TransSaveProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            int result = Convert.ToInt32(SaveMechanism());
            if (result > 0)
            {
                ClearingTheTransactionValues();
                _viewModel._transId = 0;
            }
            return result;
        }

        private bool SaveMechanism()
        {
            bool saved = false;
            if (ValidTransaction())
            {
                FillCashBillAutoPayments();
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                string result = dch.GetResultFromDataBase(SPName.TransSave.ToString(), GetXElementForSave(), TransType.HospitalManagement.ToString());
                saved = int.TryParse(result, out voucherNo) && voucherNo > 0;
                if (saved)
                {
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    DoPendingAuthorizationMechanism();
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    if (sendSMS)
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                }
                else
                    msh.MessageBox(MessageType.Warning, "Please check the entered values.");
            }
            return saved;
        }

        /// <summary>An edit is logged through spVoucherEditInsertion, then the voucher is saved again under its number.</summary>
        private int TransUpdateProcess(bool printMode)
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (!ValidTransaction())
                return 0;
            ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spVoucherEditInsertion.ToString());
            FillCashBillAutoPayments();
            string result = dch.GetResultFromDataBase(SPName.TransSave.ToString(), GetXElementForSave(), TransType.HospitalManagement.ToString());
            if (!int.TryParse(result, out int vn) || vn <= 0)
            {
                msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                return 0;
            }
            if (printMode)
            {
                _voucherSeries = editedVoucherSeries;
                voucherNo = editedVoucherNo;
            }
            msh.MessageBox(MessageType.Information, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo) + "' updated successfully.");
            SetColorToTheLastVoucherNo();
            if (!printMode && !isReposting)
                RefreshTransaction();
            isReposting = false;
            return 1;
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>The header, body and totals go back to the configured defaults.</summary>
        private void ClearingTheTransactionValues()
        {
            editedFooterBalance = 0;
            _viewModel.ClearingTextFields();
            _viewModel.ClearingBodyDataSource();
            _viewModel._headerData.NonInventory = _viewModel._headerData.NonInventoryForConfiguration;
            _viewModel._headerData.COTQ = _viewModel._headerData.COTQForConfiguration;
            _viewModel._headerData.FPH = _viewModel._headerData.FPHForConfiguration;
            _viewModel._headerData.IsCashBill = _viewModel._headerData.IsCashBillForConfiguration;
            _viewModel._headerData.CashBillAccount = _viewModel._headerData.CashBillAccForConfig;
            comboBranch.IsEnabled = true;
        }

        /// <summary>
        /// A loaded voucher (1) copies the patient the search panel found into the header for
        /// printing, as the final bill's full-search pick does; another patient clears the body first.
        /// </summary>
        public void SelectionChangesOfNameAndRegId(int Id)
        {
            if (Id != 1)
            {
                comboBranch.IsEnabled = true;
                _viewModel.ClearingBodyDataSource();
            }
            patientsSearchWin._viewModel.AssignPatientDetailsToHeaderPrintingPurpose(_viewModel._headerData);
        }

        /// <summary>A voucher opened to view leaves edit mode; the view of a number not found refreshes the screen.</summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                if (!string.IsNullOrEmpty(EditProcess(viewVoucherSeries, viewVoucherNo)))
                    editMode = false;
                else
                    RefreshTransaction();
            }
        }
        #endregion

        #region Validation
        /// <summary>Credit limit of the party, blocking or warning by the sales options.</summary>
        private bool CreditLimtValidation()
        {
            if (_viewModel._headerData.PartyCreditLimit <= 0)
                return true;
            if (LoginUserOptions.DoNotSaveTransactionIfCreditLimitExceededInSales)
                _viewModel._headerData.PartyBalance = new MasterPropertiesHelper().GetAccountBalanceData(_viewModel._headerData.Party.Id);
            else if (!LoginUserOptions.EnableCreditLimitWarningsInSales)
                return true;
            // An edited bill's old balance is taken out so it is not counted twice.
            decimal balance = _viewModel._headerData.PartyCreditLimit - (_viewModel._headerData.PartyBalance - editedFooterBalance + _viewModel._footerData.Balance);
            if (balance >= 0)
                return true;
            if (LoginUserOptions.DoNotSaveTransactionIfCreditLimitExceededInSales)
            {
                msh.MessageBox(MessageType.Information, "Transaction could not be saved because " + _viewModel._headerData.Party.Name + " your credit limit exceeded");
                return false;
            }
            return msh.MessageBox(MessageType.Question, _viewModel._headerData.Party.Name + " Credit Limit has been Exceeded. \n Are You Sure To Save This Transaction", "Ok", "Cancel");
        }

        /// <summary>Credit days: the party's oldest pending voucher may be at most PartyCreditDays old.</summary>
        private bool CreditDaysValidation()
        {
            if (!LoginUserOptions.DoNotSaveTransactionIfCreditDaysExceededInSales && !LoginUserOptions.EnableCreditDaysWarningsInSales)
                return true;
            XElement pending = new MasterPropertiesHelper().GetCustomerPendingVoucherData(_viewModel._headerData.Party.Id);
            if (pending == null || !pending.HasElements)
                return true;
            DateTime oldVoucherDate = Convert.ToDateTime(pending.Elements().First().Attribute("VoucherDate").Value);
            if (_viewModel._headerData.Date.Date.Subtract(oldVoucherDate.Date).Days <= _viewModel._headerData.PartyCreditDays)
                return true;
            if (LoginUserOptions.DoNotSaveTransactionIfCreditDaysExceededInSales)
            {
                msh.MessageBox(MessageType.Information, "Transaction could not be saved because " + _viewModel._headerData.Party.Name + " your credit days exceeded");
                return false;
            }
            return msh.MessageBox(MessageType.Question, _viewModel._headerData.Party.Name + " Credit days has been Exceeded. \n Are You Sure To Save This Transaction", "Ok", "Cancel");
        }

        /// <summary>The sales account's balance after this bill must stay positive when that option is on.</summary>
        private bool ValidationForSalesAccountBalance()
        {
            if (!LoginUserOptions.DoNotAllowExcessLimitForSalesAccountInSales)
                return true;
            XElement xelMst = new XElement("Mst", new XElement("MstData",
                new XAttribute("AccountId", _viewModel._headerData.ContraAccount.Id),
                new XAttribute("BillValue", _viewModel._footerData.BillValue)));
            string result = dch.GetResultFromDataBase(SPName.GetAccountingSalesAccountBillValueForValidation.ToString(), xelMst, TransType.NULL.ToString());
            decimal balance;
            return !decimal.TryParse(result, out balance) || balance > 0;
        }

        /// <summary>Each row's rate between its min rate and max rate (and at most its MRP), as the options ask.</summary>
        private bool ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate()
        {
            foreach (HSPMedicinesSalesBodyData item in _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0))
            {
                if (LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate && item.Rate < item.MinRate)
                {
                    msh.MessageBox(MessageType.Write, "Rate should not be smaller than Min Rate.");
                    return false;
                }
                if (LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate && item.Rate > item.MaxRate)
                {
                    msh.MessageBox(MessageType.Write, "Rate should not be greater than Max Rate.");
                    return false;
                }
                if (LoginUserOptions.DoNotAllowIfRateGreaterThanMRP && item.Rate > item.MRP)
                {
                    msh.MessageBox(MessageType.Write, "Rate should not be greater than MRP.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>The exchanged goods may not be worth more than the bill.</summary>
        private bool ValidationForExchangeAmount()
        {
            if (_viewModel._footerData.ExchangeAmount > 0 && _viewModel._footerData.ExchangeAmount > _viewModel._footerData.BillValue)
            {
                msh.MessageBox(MessageType.Write, "Exchange amount should be less than or equal to billvalue.");
                return false;
            }
            return true;
        }

        private bool RefBillNoValidation()
        {
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInSales && !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                return ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            return true;
        }

        /// <summary>With VMSR on, no row with an MRP is sold below it.</summary>
        private bool ValidateMRPOnSalesRate()
        {
            if (_viewModel._headerData.VMSR != 1)
                return true;
            if (_viewModel._bodyDataSource.Any(x => x.Product != null && x.Product.Id > 0 && x.MRP != 0 && x.Rate < x.MRP))
            {
                msh.MessageBox(MessageType.Warning, "Rate should not be less than MRP.");
                return false;
            }
            return true;
        }

        /// <summary>A medicine sale is for a patient: one must be chosen in the patient search panel.</summary>
        private bool ValidationPatientAmount()
        {
            if (string.IsNullOrEmpty(patientsSearchWin._viewModel.BasicInfoMstData.BaseData.Description))
            {
                msh.MessageBox(MessageType.Warning, "Please enter Patient Data");
                return false;
            }
            return true;
        }
        #endregion

        #region Loading and configuration
        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);
            // An edit opened from a report runs once for this screen.
            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                EditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);
                editTransactionFromReport = true;
            }
        }

        /// <summary>
        /// Reads this role's saved layout for the menu item: the SMS and e-mail flags, the header
        /// fields of the header, summary and serial-number panels and the body columns.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            screenConfigXElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            XElement body = null;
            if (screenConfigXElement != null)
            {
                if (screenConfigXElement.Attribute("SendSMS") != null)
                    sendSMS = Convert.ToBoolean(Convert.ToInt32(screenConfigXElement.Attribute("SendSMS").Value));
                if (screenConfigXElement.Attribute("SendEmail") != null)
                    sendEmail = Convert.ToBoolean(Convert.ToInt32(screenConfigXElement.Attribute("SendEmail").Value));
                foreach (XElement xe in screenConfigXElement.Elements())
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
            ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, null, body, ref userRequiredBodyDict);
        }

        /// <summary>The body's narration column takes typed text.</summary>
        private void EnableNarrationColumn()
        {
            dgtcNarration.IsReadOnly = false;
        }

        /// <summary>The customer's pending invoices are taken into the bills adjustment without the window.</summary>
        private void DoSalesOrderBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Party.Id > 0 && _viewModel._headerData.Currency.Id > 0)
            {
                XElement xele = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.CustomerInvoicePending, _viewModel._headerData.Currency, false);
                BillsAdjustment balAdj = new BillsAdjustment(xele, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                _viewModel._billsAdjustmentsDataSource = balAdj._viewModel._billsAdjustmentsDataSource;
            }
        }

        /// <summary>A non-inventory bill starts with the preferred non-inventory product of the general settings.</summary>
        private void GetPreferedNIProduct()
        {
            string productMstId = lh.GetPreferedNIProductfromGeneralSettings();
            long id;
            if (long.TryParse(productMstId, out id) && id > 0)
            {
                HSPMedicinesSalesBodyData row = new HSPMedicinesSalesBodyData(_viewModel);
                row.Product = lh.GetMasterDataFromDataBaseUsingMstId(productMstId);
                row.Qty = 1m;
                row.ContraAccount = _viewModel._headerData.ContraAccount;
                row.Executive = _viewModel._headerData.Executive;
                if (row.Product != null && row.Product.Id > 0)
                {
                    dgBody.ItemsSource = null;
                    _viewModel._bodyDataSource.Clear();
                    _viewModel._bodyDataSource.Add(row);
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                    dgBody.ItemsSource = _viewModel._bodyDataSource;
                }
            }
        }

        private void NotepadCallingProcess(HSPMedicinesSalesBodyData data)
        {
            if (data != null)
            {
                NarrationShortCutKeyForBodyUC ncut = new NarrationShortCutKeyForBodyUC(data.Narration1, "Narration");
                if (ncut.win.OKClicked)
                    data.Narration1 = ncut._narrationData.Narration1;
            }
        }
        #endregion

        #region Header handlers
        /// <summary>The branch's locations and, with branch-wise accounts, its parties.</summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.LocationList = _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0
                ? ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id) : new List<CommonMstData>();
            comboLocation.ItemsSource = _viewModel.LocationList;
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(LoginUserOptions.ShowOnlyCustomersInSales ? new MstTypeGroup().CustomerAccountsWithCashBankODAccounts : new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.MasterWise, _viewModel._headerData.Branch);
                comboParty.ItemsSource = _viewModel.PartyList;
            }
        }

        /// <summary>Set by hand, the party selects its alias (not while the alias sets the party).</summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && !isPartyAlias)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }
        }

        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && !isParty)
            {
                isPartyAlias = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
        }

        /// <summary>The location's storage bins (none without a branch and location).</summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.StorageBinList = _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0
                ? ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id) : new List<CommonMstData>();
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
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

        /// <summary>Rows taken from sales orders belong to the currency and date they were taken for.</summary>
        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingData();
        }

        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingData();
        }

        private void ClearingThePendingData()
        {
            if (ordersDataFilled)
            {
                ClearTheFilledPendingData(Convert.ToInt32(PendingType.SalesOrders));
                dgBody.ItemsSource = _viewModel._bodyDataSource;
                ordersDataFilled = false;
            }
        }

        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // A zero exchange rate is replaced with 1 so converted amounts never become zero.
            if (_viewModel._headerData.ExchangeRate == 0)
                _viewModel._headerData.ExchangeRate = 1;
        }

        /// <summary>Ctrl and Alt are remembered on key down and forgotten on key up.</summary>
        private void SalesInvoicesUC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                isCtrlKeyDown = true;
            else if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))
                IsAltKeyDown = true;
        }

        private void SalesInvoicesUC_KeyUp(object sender, KeyEventArgs e)
        {
            isCtrlKeyDown = false;
            IsAltKeyDown = false;
        }
        #endregion
    }
}
