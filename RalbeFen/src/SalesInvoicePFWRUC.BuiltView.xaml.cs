using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using RalbeFen.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace RalbeFen
{
    /// <summary>
    /// The production sales invoice (PFWR) screen's fields, constructor and the members no other
    /// piece holds, written from their callers and the sibling PFWR screens' field pieces: the
    /// header, summary and grids get their data context here; the data lives in
    /// ProductionFENTAZASalesViewModel, and a voucher is saved through SavingTransactionsProcess
    /// with the entered rows.
    /// </summary>
    public partial class SalesInvoicePFWRUC
    {
        private LandevelMenuItemData _fmData;
        public ProductionFENTAZASalesViewModel _viewModel;
        int voucherNo, editedVoucherNo;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode = false, atEditMode = false, sendEmail = false, constructorOpen = false;
        public bool ordersDataFilled = false;
        public Dictionary<long, decimal> sizeAndQtysList = new Dictionary<long, decimal>();
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        ProductsSizeWiseQtyWindow uc;
        ProductionFENTAZAPacksWiseAllocationWindowUC packsWiseAllocUC;
        ConfigurationHelper ch;
        ListHelper lh;
        MSGHelper msh;
        DataConnHelper dch;
        TrailVersionHelper tvh;
        AccountBarcodeHelper abh;
        VoucherSeriesNoDisplayHelper vsd;

        public SalesInvoicePFWRUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            abh = new AccountBarcodeHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            _viewModel = new ProductionFENTAZASalesViewModel(_fmData.MenuItemId, 0);

            wpHeader.DataContext = _viewModel._headerData;
            txtBarcode.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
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

        /// <summary>
        /// A new voucher, or (in edit mode) the edited one, saved with the entered rows.
        /// </summary>
        bool TransSaveProcess()
        {
            if (editMode)
            {
                bool updated = TransUpdateProcess(false);
                if (updated)
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                }
                return updated;
            }
            return ValidTransaction() && SavingTransactionsProcess(EnteredRows());
        }

        /// <summary>
        /// The edited voucher keeps its series and number (GetXElementForSave passes them on in
        /// edit mode) and is written again with the entered rows.
        /// </summary>
        bool TransUpdateProcess(bool printMode)
        {
            if (!ValidTransaction())
                return false;
            _voucherSeries = editedVoucherSeries;
            voucherNo = editedVoucherNo;
            return SavingTransactionsProcess(EnteredRows());
        }

        List<ProductionFENTAZASalesBodyData> EnteredRows()
        {
            return _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0).ToList();
        }

        void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        public void EditTransaction()
        {
            NewEditTransactionWindow ntwin = new NewEditTransactionWindow(_fmData);
            ntwin.txtVoucherNo.Focus();
            ntwin.cwin.ShowDialog();
            if (ntwin.cwin.OKClicked && ntwin.VoucherNo > 0 && !string.IsNullOrEmpty(ntwin.VoucherSeries))
            {
                if (string.IsNullOrEmpty(EditProcess(ntwin.VoucherSeries, ntwin.VoucherNo)))
                    msh.MessageBox(MessageType.Message, "Invalid Voucher Number.");
            }
        }

        /// <summary>
        /// Loads the given voucher into the screen in edit mode; returns the loaded data (empty
        /// when the voucher is not found).
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement xEle_Edit = new XElement("Voucher",
                                      new XElement("VoucherData",
                                      new XAttribute("MenuItemId", _fmData.MenuItemId),
                                      new XAttribute("VS", voucherSeries_Edit),
                                      new XAttribute("VN", voucherNo_Edit)));
            string editVoucherNoData = dch.GetResultFromDataBase(SPName.SPTrans.ToString(), xEle_Edit, PrivoLia.TransType.Search.ToString());
            if (!string.IsNullOrEmpty(editVoucherNoData))
            {
                ClearingTheTransactionValues();
                XElement xEleResult_Edit = XElement.Parse(editVoucherNoData);
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEleResult_Edit, true, editMode);
                comboBranch.IsEnabled = false;
                editedVoucherSeries = voucherSeries_Edit;
                editedVoucherNo = voucherNo_Edit;
                SetPendingDataForEdit();
                _viewModel._headerData.LastVNo = tvh.GetEditedVoucherVS(xEleResult_Edit);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
            }
            return editVoucherNoData;
        }

        /// <summary>
        /// An edited voucher whose rows were made against orders keeps the order quantities fixed,
        /// as when the orders were filled.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            ordersDataFilled = _viewModel._bodyDataSource.Any(x => x.PendingId > 0);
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

        public int GenerateStatementOfTransaction()
        {
            return 1;
        }

        public int ImportTransaction()
        {
            return 1;
        }

        /// <summary>
        /// The master type of each header label, as the sibling sales screens set them, so that an
        /// import carries each header field into the grid with its master list.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.CURRENCY);
            lblStorageBin.TypeId = 9;
            if (LoginUserOptions.ShowOnlyCustomersInSales == true)
                lblParty.TypeId = 22;
            else
                lblParty.TypeId = 5;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.CONTRA_ACCOUNT_GROUP);
        }

        /// <summary>
        /// Header height by the number of visible header fields, as the other transaction screens.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 20 && visibleColumnCount < 25)
                wpHeader.MaxHeight = 220;
            else if (visibleColumnCount > 16 && visibleColumnCount < 21)
                wpHeader.MaxHeight = 190;
            else if (visibleColumnCount < 17)
                wpHeader.MaxHeight = 150;
        }

        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id <= 0)
                msh.MessageBox(MessageType.Information, "Please Select Branch.");
            else if (_viewModel._headerData.Party.Id <= 0)
                msh.MessageBox(MessageType.Information, "Please Select Party.");
            else if (_viewModel._headerData.Currency.Id <= 0)
                msh.MessageBox(MessageType.Information, "Please Select Currency.");
            else
            {
                XElement billsAdjustmentInputs = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.Debtors_Advance, _viewModel._headerData.Currency, false);
                BillsAdjustment adjustmentsWindow = new BillsAdjustment(billsAdjustmentInputs, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                adjustmentsWindow._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                adjustmentsWindow.cwin.ShowDialog();
                if (adjustmentsWindow.cwin.OKClicked)
                {
                    _viewModel._billsAdjustmentsHeaderData.AutoAdjust = adjustmentsWindow._viewModel._headerData.AutoAdjust;
                    _viewModel._billsAdjustmentsDataSource = adjustmentsWindow._viewModel._billsAdjustmentsDataSource;
                    adjustmentsWindow._viewModel.UpdateSummaryData();
                    _viewModel.UpdateBillsAdjustmentsSummary();
                    if (editMode)
                        atEditMode = true;
                }
            }
        }

        /// <summary>
        /// Enter on a product (alias) combo commits the row, so the chosen product fills it.
        /// </summary>
        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                dgBody.CommitEdit();
        }
    }
}
