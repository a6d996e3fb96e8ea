using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using RalbeFen.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Fields, constructor and the transaction members of the medicines purchase return that the
    /// other pieces use and none holds, written from their callers and the medicines purchase
    /// voucher (HSPMedicinesPurchaseVouchersUC), whose view model the return shares; a return's
    /// stock goes out, so its save writes the purchase return's products, ledger and output stock.
    /// </summary>
    public partial class MedicinesPurchaseReturnsUC
    {
        #region Fields
        LandevelMenuItemData _fmData;
        int _menuItemId;
        HSPMedicinesPurchaseVouchersViewModel _viewModel;
        ConfigHelperForTrans ch = new ConfigHelperForTrans();
        ListHelper lh = new ListHelper();
        MSGHelper msh = new MSGHelper();
        DataConnHelper dch = new DataConnHelper();
        VoucherSeriesNoDisplayHelper vsnd = new VoucherSeriesNoDisplayHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        string _voucherSeries = string.Empty;
        int voucherNo = 0;
        string editedVoucherSeries = string.Empty;
        int editedVoucherNo = 0;
        bool editMode = false;
        bool atEditMode = false;
        bool isParty = false;
        bool isPartyAlias = false;
        bool sendSMS = false;
        bool sendEmail = false;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        #endregion

        #region Constructor
        public MedicinesPurchaseReturnsUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;
            _viewModel = new HSPMedicinesPurchaseVouchersViewModel(_menuItemId, 0);
            wpHeader.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            dgBody.RowEditEnding += (s, e) => dgBodyRowEditEndingProcess(dgBody, e);
            SettingMstTypeIdsToCustomLabelsForConfiguration();
            Loaded += (s, e) =>
            {
                SetColorToTheLastVoucherNo();
                ch.ControlFocusApplying(wpHeader);
            };
        }

        void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = (int)MstTypeId.Branch;
            lblParty.TypeId = LoginUserOptions.ShowOnlySuppliersInPurchase ? (int)MstTypeId.Suppliers : (int)MstTypeId.Account;
            lblStorageBin.TypeId = (int)MstTypeId.StorageBin;
            lblContraAccount.TypeId = (int)MstTypeId.ContraAccount;
            lblLocation.TypeId = (int)MstTypeId.Location;
            lblExecutive.TypeId = (int)MstTypeId.Executive;
            lblCurrency.TypeId = (int)MstTypeId.Currency;
        }

        /// <summary>
        /// The header's height follows the number of visible header and summary fields, as on the
        /// purchase voucher.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            int summaryCount = wpSummary.Children.Cast<UIElement>().Count(x => x.Visibility == Visibility.Visible);
            if (visibleColumnCount > 33)
                wpHeader.MaxHeight = 250;
            if (summaryCount > 7)
                wpSummary.MaxHeight = 250;
            if (visibleColumnCount > 18 && summaryCount < 7)
                wpHeader.MaxHeight = 250;
            if (visibleColumnCount > 15 && visibleColumnCount < 19 && summaryCount < 7)
                wpHeader.MaxHeight = 220;
            if (visibleColumnCount > 12 && visibleColumnCount < 16 && summaryCount < 6)
                wpHeader.MaxHeight = 180;
            if (visibleColumnCount > 9 && visibleColumnCount < 13 && summaryCount < 5)
                wpHeader.MaxHeight = 150;
        }
        #endregion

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
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.MedicinesPurchaseReturnsTransaction, _fmData);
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
            _viewModel._headerData.Import = 1;
            return 1;
        }
        #endregion

        #region Save
        private int TransSaveProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (_viewModel._headerData.Import == 1)
                return Convert.ToInt32(ImportSaveProcess(false));
            return Convert.ToInt32(SaveMechanism());
        }

        private bool SaveMechanism()
        {
            bool saved = false;
            if (ValidTransaction() && OnSaveBarcodeValidation(_viewModel._bodyDataSource.ToList()))
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                string result = dch.GetResultFromDataBase(SPName.MED_InsertPurchaseReturnsTransEntry.ToString(), GetXElementForSave(), TransType.Insertion.ToString());
                saved = int.TryParse(result, out voucherNo) && voucherNo > 0;
                if (saved)
                {
                    _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    if (sendSMS)
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    ClearingTheTransactionValues();
                    _viewModel._transId = 0;
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            return saved;
        }

        /// <summary>
        /// The return as the purchase voucher writes a voucher, with the purchase return's
        /// products and ledger and the rows' stock going out.
        /// </summary>
        private XElement GetXElementForSave()
        {
            List<MedicinesPurchaseVouchersBodyData> rows = _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0).ToList();
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement trans = new XElement("Trans");
            if (!editMode)
                trans.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            trans.Add(_viewModel.GetHeaderDataXElement(),
                _viewModel.GetInfoDataXElement(),
                _viewModel.GetProductsDataXElementRowWiseForPR(),
                _viewModel.GetPendingBalanceDataXElementPurchaseReturnsForImport(rows),
                _viewModel.GetPendingSetoffDataXElementForImportSave(rows),
                _viewModel.GetLedgerDataXElementRowWiseForPurchaseReturns(),
                _viewModel.GetStockLedgerDataXElementRowWiseForOutputForImport(rows),
                _viewModel.GetStockValuationDataXElementRowWiseForOutputForImport(rows),
                new TalleTor.Helpers.VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList()),
                _viewModel.GetSummaryDataXElement(),
                _viewModel.GetBillsAdjustmentDataXElement(),
                _viewModel.GetBodyTaxAccountsDataXElement());
            return trans;
        }

        private bool OnSaveBarcodeValidation(List<MedicinesPurchaseVouchersBodyData> rows)
        {
            return ch.OnSaveBarcodeValidation(rows, editMode ? _viewModel._transId : 0);
        }

        void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.UpdateFooterData();
            if (_viewModel._bodyDataSource.All(x => x.Product != null && x.Product.Id > 0 && (x.Qty > 0 || x.FreeQty > 0)))
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
            _viewModel.DoNotAllowDuplicateProducts();
        }
        #endregion

        #region Clearing
        private void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            _viewModel.ClearingTextFields();
            _viewModel._footerData.BillDisc = 0;
            _viewModel._footerData.BillDiscRate = 0;
            txtCopyVNo.Clear();
            atEditMode = false;
        }

        private void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel._chargesDeductionDataSource.Clear();
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }
        #endregion

        #region Expiry dates
        private void ExpiryDateForScanning()
        {
            foreach (MedicinesPurchaseVouchersBodyData data in _viewModel._bodyDataSource.ToList())
                ExpiryDateEnableProcess(data);
        }

        /// <summary>
        /// With RMA on, a row's expiry cell is locked when its product's barcode gives the expiry
        /// date, as on the medicines returns screen.
        /// </summary>
        private void ExpiryDateEnableProcess(MedicinesPurchaseVouchersBodyData data)
        {
            if (!LoginUserOptions.EnableRMA || data.Product == null || data.Product.Id <= 0)
                return;
            int index = _viewModel._bodyDataSource.IndexOf(data);
            DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[index]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            }
            DataGridCell cell = row == null ? null : dgtcExpiryDate.GetCellContent(row)?.Parent as DataGridCell;
            if (cell != null)
                cell.IsEnabled = !_viewModel.bvh.ValidationForAllBarcodeTypes(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id).IsSerialNoProduct);
        }
        #endregion

        #region Cancel and delete
        private void CancelMechanism()
        {
            NewEditTransactionWindow win = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (!win.cwin.OKClicked)
                return;
            if (win.VoucherNo <= 0 || string.IsNullOrEmpty(win.VoucherSeries))
            {
                CancelMechanism();
                return;
            }
            string voucher = vsnd.GetVoucherSeriesNoWithCharacter(win.VoucherSeries, win.VoucherNo);
            if (!ch.CheckForVoucherCancellation(win.VoucherSeries, win.VoucherNo, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Error, "Transaction '" + voucher + "' Already Cancelled");
            else if (ch.CheckPendingsExecuted(win.VoucherSeries, win.VoucherNo, _fmData.MenuItemId) != 0)
                new GarlaRex.ControlFactory.GetLinkedTransactionWindowUC(voucher, false, _fmData.MenuItemId);
            else
            {
                int status = ch.TransactionsCancellationProcess(_fmData, win.VoucherSeries, win.VoucherNo, SPName._SPGETMEDICINEPURCHASEVOUCHERDATA.ToString());
                if (status == 3)
                    CancelMechanism();
                else if (status == 1)
                {
                    XElement cancelXEle = ch.GetCancelledXelementForUpdate(_fmData, win.VoucherSeries, win.VoucherNo);
                    if (cancelXEle != null)
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelXEle, SPName._SALCANCELVOUCHERUPDATION.ToString(), TransType._PURCHASE.ToString(), _fmData);
                }
            }
        }

        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow win = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (!win.cwin.OKClicked)
                return;
            if (win.VoucherNo <= 0 || string.IsNullOrEmpty(win.VoucherSeries))
            {
                DeleteMechanism();
                return;
            }
            if (ch.CheckPendingsExecuted(win.VoucherSeries, win.VoucherNo, _fmData.MenuItemId) != 0)
            {
                new GarlaRex.ControlFactory.GetLinkedTransactionWindowUC(vsnd.GetVoucherSeriesNoWithCharacter(win.VoucherSeries, win.VoucherNo), false, _fmData.MenuItemId);
                return;
            }
            if (ch.TransactionsDeletionProcessForAccounting(_fmData, win.VoucherSeries, win.VoucherNo, SPName._SPGETMEDICINEPURCHASEVOUCHERDATA.ToString()) == 3)
                DeleteMechanism();
            else
                RefreshTransaction();
        }
        #endregion
    }
}
