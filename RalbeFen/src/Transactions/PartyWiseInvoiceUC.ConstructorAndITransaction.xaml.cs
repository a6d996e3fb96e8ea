using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The party-wise invoice's fields, constructor and transaction commands that no other piece
    /// holds. The data lives in SalesInvoicesViewModel; the rows are saved as one sales invoice
    /// per party and reference bill (the other pieces group them), each through
    /// SP_GetPartyWiseSavedDatas with the XML the sales invoice import writes for one of its
    /// vouchers, under this screen's voucher series. A party-wise invoice is not edited here: its
    /// invoices are edited in the
    /// sales invoice screen.
    /// </summary>
    public partial class PartyWiseInvoiceUC : UserControl, ITransaction
    {
        private LandevelMenuItemData _fmData;
        private LandevelMenuItemData _sifmData;
        public SalesInvoicesViewModel _viewModel;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ListHelper lh;
        ImportHelper ih;
        MSGHelper msh;
        VoucherSeriesNoDisplayHelper vsd;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        string _voucherSeries = string.Empty;
        int voucherNo = 0, editedVoucherNo = 0;
        bool editMode = false, atEditMode = false, sendEmail = false;

        public int TransID { get; set; }
        public string TransName { get; set; }

        public PartyWiseInvoiceUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            // The invoices it saves are printed and copied as sales invoices.
            _sifmData = LoginUserSession._LandevelMenuItemDataList.FirstOrDefault(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.SalesInvoice))) ?? fmData;
            _viewModel = new SalesInvoicesViewModel(_fmData.MenuItemId, 0);
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            ih = new ImportHelper();
            msh = new MSGHelper();
            vsd = new VoucherSeriesNoDisplayHelper();

            wpHeader.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            dgSummary.ItemsSource = _viewModel._salesInvoiceMultipleSummaryBodyDataSource;
            dgReturns.ItemsSource = _viewModel._returnDataSource;
            dgDamages.ItemsSource = _viewModel._damagedDataSource;

            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.EnterpriseGSTBranch, MasterType.LocationWithBranch);
            comboBranch.ItemsSource = _viewModel.BranchList;
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.AccountGroup, MasterType.Party, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();

            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;

            SetColorToTheLastVoucherNo();
        }

        public PartyWiseInvoiceUC(bool forConfiguration)
        {
            InitializeComponent();
        }

        public int SaveTransaction()
        {
            return Convert.ToInt32(TransSaveProcess(false));
        }

        /// <summary>Not edited here: a party-wise invoice's invoices are edited in the sales invoice screen.</summary>
        public void EditTransaction()
        {
        }

        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_sifmData.MenuItemId, ValdaVio.PrintMode.DesignMode.ToString());
            printDesignHelper.PrintDesignProcess(new SalesInvoicesHeaderData(null), new SalesInvoicesBodyData(null), new SalesInvoicesSummaryData(null), ValdaVio.PrintMode.DesignMode.ToString());
        }

        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }

        public bool ReprintTransaction()
        {
            return false;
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

        /// <summary>
        /// Cancels one of the invoices this screen saved (its menu item's voucher) as the sales
        /// invoice screen cancels its own, through the same procedures: a voucher already
        /// cancelled, or whose pendings later vouchers executed, is not; a blank series or a number
        /// of zero or less asks again.
        /// </summary>
        private void CancelMechanism()
        {
            NewEditTransactionWindow win = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (!win.cwin.OKClicked)
                return;
            if (win.VoucherNo <= 0 || string.IsNullOrEmpty(win.VoucherSeries))
                CancelMechanism();
            else if (!ch.CheckForVoucherCancellation(win.VoucherSeries, win.VoucherNo, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Information, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(win.VoucherSeries, win.VoucherNo) + "' Already Cancelled");
            else if (ch.CheckPendingsExecuted(win.VoucherSeries, win.VoucherNo, _fmData.MenuItemId) != 0)
                new GarlaRex.ControlFactory.GetLinkedTransactionWindowUC(vsd.GetVoucherSeriesNoWithCharacter(win.VoucherSeries, win.VoucherNo), false, _fmData.MenuItemId);
            else
            {
                int result = ch.TransactionsCancellationProcess(_fmData, win.VoucherSeries, win.VoucherNo, SPName.GetCheckLinkedTransactions.ToString());
                if (result == 3)
                    CancelMechanism();
                else if (result == 1)
                {
                    XElement cancelXEle = ch.GetCancelledXelementForUpdate(_fmData, win.VoucherSeries, win.VoucherNo);
                    if (cancelXEle != null)
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelXEle, SPName.SavMstVoucherDataCancelled.ToString(), TransType.OTINV.ToString(), _fmData);
                }
            }
        }

        /// <summary>
        /// Deletes one of the invoices this screen saved as the sales invoice screen deletes its own,
        /// through the same procedure; a voucher whose pendings later vouchers executed is not.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow win = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (!win.cwin.OKClicked)
                return;
            if (win.VoucherNo <= 0 || string.IsNullOrEmpty(win.VoucherSeries))
                DeleteMechanism();
            else if (ch.CheckPendingsExecuted(win.VoucherSeries, win.VoucherNo, _fmData.MenuItemId) != 0)
                new GarlaRex.ControlFactory.GetLinkedTransactionWindowUC(vsd.GetVoucherSeriesNoWithCharacter(win.VoucherSeries, win.VoucherNo), false, _fmData.MenuItemId);
            else if (ch.TransactionsDeletionProcessForAccounting(_fmData, win.VoucherSeries, win.VoucherNo, SPName.DeleteAccountingSalesTransactionV115AndLaterAPI.ToString()) == 3)
                DeleteMechanism();
            else
                RefreshTransaction();
        }

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.SalesInvoice, _sifmData);
            return 1;
        }

        public void ViewTransaction()
        {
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

        /// <summary>
        /// Saves the rows as one invoice per party and bill (printing each when asked); after a
        /// save the screen starts a new entry.
        /// </summary>
        private bool TransSaveProcess(bool printMode)
        {
            if (!ValidTransaction())
                return false;
            if (editMode)
                return TransUpdateProcess() > 0;
            bool result = SalesInvoiceSaveProcess(printMode);
            if (result)
            {
                msh.MessageBox(MessageType.Information, "Transaction saved successfully, last VoucherNo " + _viewModel._headerData.LastVNo);
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
            }
            return result;
        }

        /// <summary>
        /// One invoice of a party and bill: its voucher, the header of its first row, and its
        /// products, pendings, ledger, stock, tax accounts and summary, as the sales invoice import
        /// writes one of its vouchers.
        /// </summary>
        private XElement GetXElementForSave(List<SalesInvoicesBodyData> filterList)
        {
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                _viewModel._headerData.Branch.VoucherSeriesText, filterList[0].Party.VoucherSeriesText,
                _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            return new XElement("Trans",
                ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher),
                _viewModel.GetHeaderDataXElementForSalesInvoicesMultiple(filterList[0]),
                _viewModel.GetProductsDataXElementRowWiseSalesInvoiceMultiple(filterList),
                _viewModel.GetPendingBalanceDataXElementForSalesInvoicesMultiple(filterList),
                _viewModel.GetPendingSetoffDataXElementMultiple(filterList),
                _viewModel.GetLedgerDataXElementRowWiseForSalesInvoicesMultiple(filterList),
                _viewModel.GetStockLedgerDataXElementRowWiseForSalesInvoicesMultiple(filterList),
                _viewModel.GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(filterList),
                _viewModel.GetSummaryDataXElementForSalesInvoicesMultiple(filterList));
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        private void GetStorageBinsList()
        {
            _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        private void GetDamagedBinsList()
        {
            _viewModel.DamagedBinList = ch.GetOnlyDamagedBins(_viewModel._headerData.Location.Id);
            comboDamagedBin.ItemsSource = _viewModel.DamagedBinList;
        }

        private void GetReturnBinsList()
        {
            _viewModel.ReturnBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            comboReturnBin.ItemsSource = _viewModel.ReturnBinList;
        }

        /// <summary>
        /// The rows taken from pending route orders belong to the previous branch or executive:
        /// they and the order summary are cleared.
        /// </summary>
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            foreach (SalesInvoicesBodyData data in _viewModel._bodyDataSource.Where(x => x.PendingId > 0).ToList())
                _viewModel._bodyDataSource.Remove(data);
            _viewModel._salesInvoiceMultipleSummaryBodyDataSource.Clear();
            _viewModel.UpdateFooterData();
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.MstBranches, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branches);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.MstBranches, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branches, 0);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.MstGroupAccounting, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Masters, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Masters, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
    }
}
