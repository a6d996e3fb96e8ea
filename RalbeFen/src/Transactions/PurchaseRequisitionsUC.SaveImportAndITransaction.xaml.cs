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
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using ListHelper = TalleTor.Helpers.ListHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using UserControl = System.Windows.Controls.UserControl;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The purchase requisition screen's fields, constructor and transaction commands: the data
    /// lives in PurchaseVouchersViewModel; a voucher is saved through DoPurchaseVoucherProcess and
    /// updated through DoEditPurchaseVoucherProcess, as the screen's import save and update do.
    /// </summary>
    public partial class PurchaseRequisitionsUC : UserControl, ITransaction
    {
        private LandevelMenuItemData _fmData;
        public PurchaseVouchersViewModel _viewModel;
        int _menuItemId, voucherNo, editedVoucherNo;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode = false;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        ConfigurationHelper ch = new ConfigurationHelper();
        ListHelper lh = new ListHelper();
        MSGHelper msh = new MSGHelper();
        ImportHelper ih = new ImportHelper();
        DataConnHelper dch = new DataConnHelper();
        TrailVersionHelper tvH = new TrailVersionHelper();
        VoucherSeriesNoDisplayHelper vsnd = new VoucherSeriesNoDisplayHelper();

        public PurchaseRequisitionsUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new PurchaseVouchersViewModel(_menuItemId, 0);

            wpHeader.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            SettingMstTypeIdsToCustomLabelsForConfiguration();
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            SetColorToTheLastVoucherNo();
        }

        /// <summary>The master type each header label opens in the configuration.</summary>
        void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = (int)MstTypeId.Branch;
            lblLocation.TypeId = (int)MstTypeId.Location;
            lblStorageBin.TypeId = (int)MstTypeId.StorageBin;
            lblParty.TypeId = (int)MstTypeId.PartyAccount;
            lblExecutive.TypeId = (int)MstTypeId.Executive;
            lblCurrency.TypeId = (int)MstTypeId.Currency;
        }

        /// <summary>The header panel's height steps with the number of visible header fields.</summary>
        void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount < 13) wpHeader.MaxHeight = 120;
            else if (visibleColumnCount < 17) wpHeader.MaxHeight = 150;
            else if (visibleColumnCount < 21) wpHeader.MaxHeight = 180;
            else wpHeader.MaxHeight = 240;
        }

        void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            _viewModel.ClearingTextFields();
        }

        void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel._chargesDeductionDataSource.Clear();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>A new row follows once every row holds a product and a quantity.</summary>
        void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.UpdateFooterData();
            if (_viewModel._bodyDataSource.All(x => x.Product.Id > 0 && x.Qty > 0))
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                if (e != null) DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>The footer of one imported voucher: the screen's footer totals over its rows.</summary>
        PurchaseVouchersSummaryData UpdateImportFooterData(List<PurchaseVouchersBodyData> list)
        {
            PurchaseVouchersSummaryData footerData = _viewModel._footerData;
            ObservableCollection<PurchaseVouchersBodyData> bodyData = _viewModel._bodyDataSource;
            _viewModel._footerData = new PurchaseVouchersSummaryData(_viewModel);
            _viewModel._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>(list);
            _viewModel.UpdateFooterData();
            PurchaseVouchersSummaryData result = _viewModel._footerData;
            result.RowCount = list.Count;
            _viewModel._footerData = footerData;
            _viewModel._bodyDataSource = bodyData;
            return result;
        }

        #region Save

        /// <summary>The row in edit is committed first; an import saves one voucher per group of rows.</summary>
        int TransSaveProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (_viewModel._headerData.Import == 1)
                return Convert.ToInt32(ImportSaveProcess());
            return Convert.ToInt32(SaveMechanism());
        }

        bool SaveMechanism()
        {
            bool saved = false;
            if (ValidTransaction())
            {
                _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                string result = dch.GetResultFromDataBase(SPName.DoPurchaseVoucherProcess.ToString(), GetXElementForSave(), TransType.DocumentToVoucher.ToString());
                saved = int.TryParse(result, out voucherNo) && voucherNo > 0;
                if (saved)
                {
                    _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    if (_viewModel._documentAttachmentsData != null) new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
                }
                else
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return saved;
        }

        /// <summary>Rows of the same date, party, ref bill, remarks, voucher type and executive form one voucher.</summary>
        bool ImportSaveProcess()
        {
            bool saved = false;
            List<PurchaseVouchersBodyData> rows = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList();
            foreach (var group in rows.GroupBy(x => new { x.DateAsString, PartyId = x.Party.Id, x.RefBillNo, x.Remarks, VoucherTypeId = x.VoucherType.Id, x.RefBillDateAsString, ExecutiveId = x.Executive.Id }))
            {
                saved = SavingTransactionsProcess(group.ToList());
                if (!saved) return false;
            }
            if (saved)
            {
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                msh.MessageBox(MessageType.Information, "Transactions saved successfully.");
            }
            return saved;
        }

        /// <summary>
        /// The voucher (left out on update, which keeps the edited number), header, rows, the
        /// requisition's pending rows, the summary and the charges.
        /// </summary>
        XElement GetXElementForSave()
        {
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement xEle = new XElement("Trans");
            if (!editMode)
                xEle.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            xEle.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetProductsDataXElementRowWise(editMode),
                _viewModel.GetPendingDataXElement(PendingType.AllBranchOrder), _viewModel.GetSummaryDataXElement(),
                new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList()));
            return xEle;
        }

        #endregion

        /// <summary>Reads the sheet named after the body grid into the rows.</summary>
        void ImportFromExcelProcess()
        {
            try
            {
                string filename = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(filename))
                {
                    Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
                    Workbook wb = excel.Workbooks.Open(filename);
                    foreach (Worksheet sheet in wb.Worksheets)
                    {
                        if (sheet.Name == dgBody.Name)
                            FillingValuesToBody(sheet.UsedRange, filename, sheet.Name);
                    }
                    wb.Close(true);
                    excel.Quit();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>Adds the search panel's lines with a quantity taken to the rows.</summary>
        void SearchPanel()
        {
            if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
            {
                SearchPanelUC win = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, true);
                CustomWindow cw = new CustomWindow(win, "Add", "Close", "Search Panel");
                cw.ShowDialog();
                if (cw.OKClicked)
                {
                    List<AccountingPOSSearchPanelBodyData> picked = win._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
                    if (picked.Count > 0 && _viewModel._bodyDataSource.Count > 0 && _viewModel._bodyDataSource.Last().Product.Id == 0)
                        _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                    foreach (AccountingPOSSearchPanelBodyData data in picked)
                    {
                        PurchaseVouchersBodyData bodyData = new PurchaseVouchersBodyData(_viewModel);
                        bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                        bodyData.Unit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id).BaseUnit;
                        bodyData.Qty = data.QtyIssued;
                        _viewModel._bodyDataSource.Add(bodyData);
                    }
                    if (picked.Count > 0)
                        _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                    _viewModel.UpdateFooterData();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select the Bin.");
                comboStorageBin.Focus();
            }
        }

        #region ITransaction

        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            int result = editMode ? TransUpdateProcess(false) : TransSaveProcess();
            if (result > 0)
            {
                editMode = false;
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
            ReprintWindow reprintWindow = new ReprintWindow(_menuItemId);
            reprintWindow.txtVoucherSeries.Focus();
            reprintWindow.cwin.ShowDialog();
            if (reprintWindow.cwin.OKClicked && reprintWindow.VoucherNo > 0 && !string.IsNullOrEmpty(reprintWindow.VoucherSeries))
            {
                if (!string.IsNullOrEmpty(EditProcess(reprintWindow.VoucherSeries, reprintWindow.VoucherNo)))
                {
                    _voucherSeries = reprintWindow.VoucherSeries;
                    voucherNo = reprintWindow.VoucherNo;
                    editMode = false;
                    PrintMechanism(2);
                }
                RefreshTransaction();
            }
            return true;
        }

        public bool ConfigureTransaction()
        {
            if (_fmData.BaseMenuItemId > 0)
                ch.ConfigurationInTransactions(_fmData, this);
            else
                ch.ConfigurationInTransactions(_fmData, this, 1);
            return true;
        }

        public bool ValidTransaction()
        {
            if (ch.DoUserRequiredHeaderValidation(wpHeader) && _viewModel.DoHeaderTransactionValidationForPurchaseRequisition())
            {
                if (ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict)
                    && _viewModel._bodyDataSource.Any(x => x.Product.Id > 0 && x.Qty > 0))
                    return true;
                msh.MessageBox(MessageType.Information, "Please enter the required fields in Body.");
            }
            else
                msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
            return false;
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        public int DeleteTransaction()
        {
            NewDeleteTransactionWindow deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            deleteWindow.txtVoucherNo.Focus();
            deleteWindow.cwin.ShowDialog();
            if (deleteWindow.cwin.OKClicked && deleteWindow.VoucherNo > 0 && !string.IsNullOrEmpty(deleteWindow.VoucherSeries))
            {
                if (ch.CheckPendingsExecuted(deleteWindow.VoucherSeries, deleteWindow.VoucherNo, _menuItemId) == 0)
                {
                    if (ch.TransactionsDeletionProcessForAccounting(_fmData, deleteWindow.VoucherSeries, deleteWindow.VoucherNo, SPName.AccountingDeletionValidation.ToString()) != 3)
                        RefreshTransaction();
                }
                else
                    new GetLinkedTransactionWindowUC(vsnd.GetVoucherSeriesNoWithCharacter(deleteWindow.VoucherSeries, deleteWindow.VoucherNo), false, _fmData.MenuItemId);
            }
            return 1;
        }

        public int CancelTransaction()
        {
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.DateWiseRegister, _fmData);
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
    }
}
