using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The production sales return (PFWR) screen's fields, constructor and the members no other
    /// piece holds, written from their callers and the purchase order screen's field piece: the
    /// view is built in code (SalesReturnsPFWRUC.Layout.xaml.cs) and binds nothing, so the header,
    /// summary and grids get their data context here; the data lives in
    /// ProductionFENTAZASalesViewModel. A voucher is saved through SPTrans with the view model's
    /// sales return sections (against an invoice, its against-invoice sections), which the first
    /// commit does not put together.
    /// </summary>
    public partial class SalesReturnsPFWRUC
    {
        private LandevelMenuItemData _fmData;
        public ProductionFENTAZASalesViewModel _viewModel;
        int voucherNo, editedVoucherNo;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode = false, atEditMode = false, sendSMS = false, sendEmail = false, reprintClicked = false, constructorOpen = false;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        ConfigurationHelper ch;
        ListHelper lh;
        MSGHelper msh;
        ImportHelper ih;
        DataConnHelper dch;
        TrailVersionHelper tvh;
        VoucherSeriesNoDisplayHelper vsd;

        public SalesReturnsPFWRUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            ih = new ImportHelper();
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            _viewModel = new ProductionFENTAZASalesViewModel(_fmData.MenuItemId, 0);

            wpHeader.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;

            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            constructorOpen = true;
            Loaded += (s, e) => vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int result = Convert.ToInt32(TransSaveProcess());
            if (result > 0)
            {
                ClearingTheTransactionValues();
                _viewModel._transId = 0;
                comboBranch.IsEnabled = true;
            }
            return result;
        }

        bool TransSaveProcess()
        {
            if (!editMode)
                return SaveMechanism();
            bool updated = TransUpdateProcess(false);
            if (updated)
            {
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            return updated;
        }

        bool TransUpdateProcess(bool printMode)
        {
            return UpdateMechanism(printMode);
        }

        void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            else
                _viewModel.StorageBinList = new List<CommonMstData>();
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        /// <summary>
        /// The voucher (left out on update), header, rows, pendings, ledger, stock, tax accounts,
        /// payments, bills adjustment and summary of a return entered on the screen.
        /// </summary>
        XElement GetXElementForSave()
        {
            XElement xEleTrans = GetVoucherXElement();
            xEleTrans.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetProductsDataXElementRowWise(), _viewModel.GetPendingBalanceDataXElementForSalesReturns(),
                _viewModel.GetPendingSetoffDataXElement(), _viewModel.GetLedgerDataXElementRowWiseForSalesReturns(), _viewModel.GetStockLedgerDataXElementRowWiseForInput(),
                _viewModel.GetBodyTaxAccountsDataXElement(), _viewModel.GetPaymentsDataXElement(), _viewModel.GetBillsAdjustmentDataXElement(), _viewModel.GetSummaryDataXElement());
            return xEleTrans;
        }

        /// <summary>
        /// As GetXElementForSave, with the rows, stock and tax accounts of a return against an
        /// invoice.
        /// </summary>
        XElement GetXElementForSaveForAgainstInvoice()
        {
            XElement xEleTrans = GetVoucherXElement();
            xEleTrans.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetProductsDataXElementRowWiseForSRAgainstInvoice(), _viewModel.GetPendingBalanceDataXElementForSalesReturns(),
                _viewModel.GetPendingSetoffDataXElement(), _viewModel.GetLedgerDataXElementRowWiseForSalesReturns(), _viewModel.GetStockLedgerDataXElementRowWiseSRAgainstForInput(),
                _viewModel.GetBodyTaxAccountsDataXElementForSRAgainstInvoice(), _viewModel.GetMultiCurrencyBodyDataXElementForSRAgainstInvoice(), _viewModel.GetSummaryDataXElement());
            return xEleTrans;
        }

        XElement GetVoucherXElement()
        {
            XElement xEleTrans = new XElement("Trans");
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            if (!editMode)
                xEleTrans.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            return xEleTrans;
        }

        /// <summary>
        /// The invoice's rows, through the view model's body filling (a sold FENTAZA line).
        /// </summary>
        void BodyFillingValues(XElement productsXEle, bool requiredClear)
        {
            _viewModel.BodyFillingValues(productsXEle, null, requiredClear, (TalleTor.LandevelEnums.PendingType)(int)PrivoLia.PendingType.DirectFENTAZASales);
            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }

        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }

        /// <summary>
        /// Cancels a voucher as the production sales invoice (SalesInvoicePFWRUC) cancels its own:
        /// a voucher already cancelled, or whose pendings later vouchers executed, is not; a blank
        /// series or a number of zero or less asks again.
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
                msh.MessageBox(MessageType.Message, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(win.VoucherSeries, win.VoucherNo) + "' Already Cancelled");
            else if (ch.CheckPendingsExecuted(win.VoucherSeries, win.VoucherNo, _fmData.MenuItemId) != 0)
                new GarlaRex.ControlFactory.GetLinkedTransactionWindowUC(vsd.GetVoucherSeriesNoWithCharacter(win.VoucherSeries, win.VoucherNo), false, _fmData.MenuItemId);
            else
            {
                int result = ch.TransactionsCancellationProcess(_fmData, win.VoucherSeries, win.VoucherNo, SPName.StdStepWise.ToString());
                if (result == (int)ResultType.TransactionError)
                    CancelMechanism();
                else if (result == (int)ResultType.Success)
                {
                    XElement cancelXEle = ch.GetCancelledXelementForUpdate(_fmData, win.VoucherSeries, win.VoucherNo);
                    if (cancelXEle != null)
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelXEle, SPName.StdStepWise.ToString(), TransType.CancelProcessNew.ToString(), _fmData);
                }
            }
        }

        public void ViewTransaction()
        {
            NewEditTransactionWindow ne = new NewEditTransactionWindow(_fmData, "View Transaction");
            ne.txtVoucherNo.Focus();
            ne.cwin.ShowDialog();
            if (ne.cwin.OKClicked && ne.VoucherNo > 0 && !string.IsNullOrEmpty(ne.VoucherSeries) && !string.IsNullOrEmpty(EditProcess(ne.VoucherSeries, ne.VoucherNo)))
            {
                editMode = false;
                LoginUserSession._viewTransactionClicked = true;
            }
            else
                RefreshTransaction();
        }

        /// <summary>
        /// A manual voucher starts from a new entry: the number is taken from the manual voucher
        /// window and saved or printed with it, as the delivery return screen does.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);
            var mResult = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if ((mResult.saveClicked || mResult.printClicked) && mResult.VoucherNo > 0)
            {
                _viewModel._headerData.VoucherNo = mResult.VoucherNo;
                voucherNo = mResult.VoucherNo;
                _voucherSeries = mResult.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mResult.VoucherSeries;
                _viewModel._headerData.ManualVoucher = 1;
                if (mResult.saveClicked)
                    SaveTransaction();
                else
                    PrintTransaction();
                _viewModel._headerData.ManualVoucher = 0;
            }
            return 1;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.B);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.B, 0);
        }

        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.Common, _viewModel._headerData.Branch);
        }

        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.Common, 0);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Common, 0);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Common, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Common, 0);
        }

        private void cbAgainstInvNo_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.AgainstInvNo = true;
            SetAgainstInvNoConfiguration();
        }

        /// <summary>
        /// Back to a plain return: the invoice fields hidden and the party and rows editable.
        /// </summary>
        private void cbAgainstInvNo_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.AgainstInvNo = false;
            spInvNo.Visibility = Visibility.Collapsed;
            dgtcInvQty.Visibility = Visibility.Collapsed;
            dgtcFtrInvQty.Visibility = Visibility.Collapsed;
            dgtcReturnQty.Visibility = Visibility.Collapsed;
            dgtcFtrReturnQty.Visibility = Visibility.Collapsed;
            comboParty.IsEnabled = true;
            dgtmpProduct.IsReadOnly = false;
            dgtmpProductAlias.IsReadOnly = false;
            dgComboColor.IsReadOnly = false;
            dgSalesAcc.IsReadOnly = false;
            dgUnit.IsReadOnly = false;
            dgtcDiscRate.IsReadOnly = false;
            dgtcDisc.IsReadOnly = false;
            dgComboExecutive.IsReadOnly = false;
        }
    }
}
