using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using ComboBox = System.Windows.Controls.ComboBox;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;
using UserControl = System.Windows.Controls.UserControl;

namespace RalbeFen
{
    /// <summary>
    /// The jewellery purchase return's fields, constructor and the members its other pieces call:
    /// the view is built in code (JewelleryPurchaseReturnsUC.6), the data lives in
    /// JewelleryOpeningStockViewModel, and a voucher is saved through InsertIntoPurchaseReturns as
    /// the purchase return screen (PurchaseReturnsUC) saves it.
    /// </summary>
    public partial class JewelleryPurchaseReturnsUC : UserControl, ITransaction
    {
        private FusilMenuItemData _fmData;
        public JewelleryOpeningStockViewModel _viewModel;
        int _menuItemId, voucherNo, editedVoucherNo, currentDisplayIndex = -1;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode, atEditMode, constructorOpen, isPartyAlias, sendSMS, sendEmail, StopDisplayIndexChanging;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        List<SplitableBarcodeConfigurationData> sBConfigList = new List<SplitableBarcodeConfigurationData>();
        List<StoneDeatilsData> stoneDatalist = new List<StoneDeatilsData>();
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();
        ImportHelper ih = new ImportHelper();
        ListHelper lh = new ListHelper();
        MSGHelper msh = new MSGHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        AccountBarcodeHelper abh = new AccountBarcodeHelper();
        VoucherSeriesNoDisplayHelper vsnd = new VoucherSeriesNoDisplayHelper();
        BarcodeWindowForSales buc;
        CustomWindow cwin;

        public JewelleryPurchaseReturnsUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;
            _viewModel = new JewelleryOpeningStockViewModel(_menuItemId);
            sBConfigList = abh.GetSplitableBarcodeConfigurationDataList();

            wpHeader.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            dgBody.DataContext = _viewModel;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._summaryDataSource;
            ReassignPartyMstDataItemsSources();

            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboCurrency.SelectionChanged += comboCurrency_SelectionChanged;
            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;

            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            constructorOpen = true;
            Loaded += (s, e) =>
            {
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                ch.GotFocusToBodyDataGrid(dgBody);
            };
        }

        #region Header combos

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.BranchAccounts, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchName);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.BranchAccounts, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchName, 0);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.PurchaseAccounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.SingleField, _viewModel._headerData.Branch);
        }

        #endregion

        #region Clearing

        private void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            dpDate.ClearSelDate();
            _viewModel.ClearingTextFields();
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

        /// <summary>Sets each header label's master type, for the screen's configuration (as the purchase return screen does).</summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblParty.TypeId = LoginUserOptions.ShowOnlySuppliersInPurchase ? 23 : 5;
            lblStorageBin.TypeId = 9;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.PurchaseReturnAccount);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
        }

        /// <summary>The header's height follows the number of header fields left visible, as the purchase return screen sets it.</summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 18)
                wpHeader.MaxHeight = 250;
            else if (visibleColumnCount > 15)
                wpHeader.MaxHeight = 220;
            else if (visibleColumnCount > 12)
                wpHeader.MaxHeight = 180;
            else if (visibleColumnCount > 9)
                wpHeader.MaxHeight = 150;
        }

        #endregion

        #region Save

        /// <summary>The row in edit is committed first; an import saves one voucher per group of rows.</summary>
        int TransSaveProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (_viewModel._headerData.Import == 1)
                return Convert.ToInt32(ImportSaveProcess());
            return Convert.ToInt32(SaveMechanism(GetXElementForSave()));
        }

        /// <summary>The whole voucher, as the import's group save builds it, from all the screen's rows.</summary>
        XElement GetXElementForSave()
        {
            return GetXElementForSave(_viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0).ToList());
        }

        /// <summary>One voucher per reference bill no of the imported rows.</summary>
        bool ImportSaveProcess()
        {
            bool saved = false;
            foreach (var group in _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0).GroupBy(x => x.RefBillNo))
            {
                List<JewelleryOpeningStockBodyData> filterList = group.ToList();
                if (!validationForImporting(filterList) || !(saved = SaveMechanism(GetXElementForSave(filterList))))
                    break;
            }
            return saved;
        }

        /// <summary>Saves the voucher through InsertIntoPurchaseReturns, as the purchase return screen does.</summary>
        bool SaveMechanism(XElement transXElement)
        {
            bool saved = false;
            if (ValidTransaction())
            {
                _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1L;
                string result = dch.GetResultFromDataBase(SPName.InsertIntoPurchaseReturns.ToString(), transXElement, TransType.CreditNoteAndDebitNote.ToString());
                saved = int.TryParse(result, out voucherNo) && voucherNo > 0;
                if (saved)
                {
                    _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return saved;
        }

        #endregion

        #region Footer windows and import

        ChargesDeductionsUC GetChargesDeductionsUC()
        {
            return new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1");
        }

        PaymentsUC GetPaymentsUC()
        {
            return new PaymentsUC(_viewModel._headerData.ExchangeRate);
        }

        /// <summary>The rows whose barcodes are already taken, in the barcodes window.</summary>
        bool DuplicateBarcodesWindow(List<TalleTor.DataModel.CheckBarcodeExistsData> list)
        {
            return ch.DuplicateBarcodesWindow(list);
        }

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
                        {
                            List<JewelleryOpeningStockBodyData> list = ih.GetDataFromExcelBranchWise(filename, sheet.UsedRange, dgBody, new JewelleryOpeningStockBodyData(_viewModel), new List<object> { _viewModel }, sheet.Name, _viewModel._headerData.Branch,
                                new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.AccountsGroup)).Cast<JewelleryOpeningStockBodyData>().Where(x => x.Product.Id > 0 && x.Qty > 0).ToList();
                            _viewModel._bodyDataSource.Clear();
                            list.ForEach(_viewModel._bodyDataSource.Add);
                            _viewModel._bodyDataSource.Add(new JewelleryOpeningStockBodyData(_viewModel));
                            _viewModel.UpdateFooterData();
                        }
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

        #endregion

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
            return 1;
        }

        public int DeleteTransaction()
        {
            NewDeleteTransactionWindow deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            deleteWindow.txtVoucherNo.Focus();
            deleteWindow.cwin.ShowDialog();
            if (deleteWindow.cwin.OKClicked && deleteWindow.VoucherNo > 0 && !string.IsNullOrEmpty(deleteWindow.VoucherSeries))
            {
                if (ch.TransactionsDeletionProcessForAccounting(_fmData, deleteWindow.VoucherSeries, deleteWindow.VoucherNo, SPName.AccountingDeletionValidation.ToString()) != 3)
                    RefreshTransaction();
            }
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.DateWiseRegister, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            NewEditTransactionWindow viewWindow = new NewEditTransactionWindow(_fmData);
            viewWindow.txtVoucherNo.Focus();
            viewWindow.cwin.ShowDialog();
            if (viewWindow.cwin.OKClicked && viewWindow.VoucherNo > 0 && !string.IsNullOrEmpty(viewWindow.VoucherSeries)
                && !string.IsNullOrEmpty(EditProcess(viewWindow.VoucherSeries, viewWindow.VoucherNo)))
            {
                editMode = false;
                LoginUserSession._viewTransactionClicked = true;
            }
        }

        public int ManualVoucherTransaction()
        {
            return 1;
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
