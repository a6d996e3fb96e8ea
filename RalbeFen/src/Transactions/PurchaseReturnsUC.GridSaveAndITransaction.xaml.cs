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
using ZendaVan.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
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

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The purchase return screen's fields, its view loading and the members its other pieces
    /// call: the view is the markup PurchaseReturnsUC.xaml, whose named elements
    /// BindNamedElements looks up; the data lives in PurchaseVouchersViewModel, and a voucher is
    /// saved through the screen's own save and update (PurchaseReturnsUC.ImportSaveAndEWaybill).
    /// </summary>
    public partial class PurchaseReturnsUC : UserControl, ITransaction, ITransEInv, IComponentConnector, IStyleConnector
    {
        private FusilMenuItemData _fmData;
        public PurchaseVouchersViewModel _viewModel;
        int _menuItemId, voucherNo, editedVoucherNo;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        List<XElement> checkWithDBConfigList = new List<XElement>();
        List<SplitableBarcodeConfigurationData> sBConfigList = new List<SplitableBarcodeConfigurationData>();
        ConfigurationHelper ch;
        DataConnHelper dch;
        ImportHelper ih;
        ListHelper lh;
        MSGHelper msh;
        TrailVersionHelper tvh;
        AccountBarcodeHelper abh;
        SequenceHelper sh;
        VoucherSeriesNoDisplayHelper vsnd;
        TransCommonHelper tch;

        /// <summary>
        /// Loads the view's markup as this control's content; its names become this control's
        /// names, so BindNamedElements finds them. The markup wires no handler itself
        /// (AttachLayoutEvents does), so there is nothing to connect.
        /// </summary>
        public void InitializeComponent()
        {
            FrameworkElement view = (FrameworkElement)System.Windows.Application.LoadComponent(new Uri("/FUSIL;component/ralbefen/transactions/purchasereturnsuc.xaml", UriKind.Relative));
            NameScope.SetNameScope(this, NameScope.GetNameScope(view));
            Content = view;
        }

        void IComponentConnector.Connect(int connectionId, object target) { }

        void IStyleConnector.Connect(int connectionId, object target) { }

        private void LoadingProcess()
        {
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.GotFocusToBodyDataGrid(dgBody);
        }

        private void PurchaseReturnsUC_KeyUp(object sender, KeyEventArgs e)
        {
            if (isCtrlKeyDown && e.Key == Key.R)
                ch.GotFocusToBodyDataGrid(dgBody);
            isCtrlKeyDown = false;
        }

        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isPartyAlias)
                ClearingThePendingDataByChangingBranchOrParty();
        }

        #region Clearing

        void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            _viewModel.ClearingTextFields();
            _viewModel._footerData.BillDisc = 0;
            _viewModel._footerData.BillDiscRate = 0;
            atEditMode = false;
        }

        void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel._chargesDeductionDataSource.Clear();
            _viewModel._paymentsDataSource.Clear();
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        /// <summary>The screen configuration's header defaults go to the header and summary panels.</summary>
        void SetConfigurationDefaultValues()
        {
            foreach (XElement sxe in screenConfigXElement.Elements("Header"))
            {
                List<XElement> headerControls = sxe.Elements().ToList();
                ch.SetDefaultValuesForHeaderFields(headerControls, _viewModel._headerData, wpHeader);
                ch.SetDefaultValuesForHeaderFields(headerControls, _viewModel._footerData, wpSummary);
            }
        }

        #endregion

        #region Grid

        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete && dgBody.SelectionUnit == DataGridSelectionUnit.FullRow && _viewModel._bodyDataSource.Count > 1)
            {
                PurchaseVouchersBodyData data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                if (data != null && msh.MessageBox(MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(data);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();
                }
                dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
            else if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                isCtrlKeyDown = true;
            else
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>The footer is summed again; a new row follows once every row holds a product and a quantity.</summary>
        void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.UpdateFooterData();
            if (_viewModel._bodyDataSource.All(x => x.Product.Id > 0 && x.Qty > 0) && _viewModel.DoNotAllowDuplicateProducts())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                if (e != null) DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        /// <summary>A body column moved by the user takes its footer column along.</summary>
        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                StopDisplayIndexChanging = true;
                dgFooter.ColumnFromDisplayIndex(currentDisplayIndex).DisplayIndex = e.Column.DisplayIndex;
                currentDisplayIndex = -1;
            }
            if (currentDisplayIndex == -1) StopDisplayIndexChanging = false;
        }

        /// <summary>With barcodes on, a barcoded product's expiry comes from its barcode, so its expiry cell is shut.</summary>
        void ExpiryDateEnableProcess(PurchaseVouchersBodyData data)
        {
            int index = _viewModel._bodyDataSource.IndexOf(data);
            DataGridRow row = index < 0 ? null : (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            DataGridCellsPresenter presenter = row == null ? null : GetVisualChild<DataGridCellsPresenter>(row);
            DataGridCell cell = presenter == null ? null : (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(dgBody.Columns.IndexOf(dgtcExpiryDate));
            if (cell != null && LoginUserOptions.EnableRMA)
                cell.IsEnabled = !_viewModel.bvh.ValidationForAllBarcodeTypes(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id).IsSerialNoProduct);
        }

        void ExpiryDateForScanning()
        {
            foreach (PurchaseVouchersBodyData data in _viewModel._bodyDataSource)
                ExpiryDateEnableProcess(data);
        }

        static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                Visual child = (Visual)VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? GetVisualChild<T>(child);
                if (found != null) return found;
            }
            return null;
        }

        #endregion

        #region Products and barcodes

        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ProductList, sender as ComboBox, e, _viewModel.WSProductList, MasterType.All, 0);
        }

        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ProductList, sender as ComboBox, e, _viewModel.WSProductList, MasterType.All, 0);
        }

        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                AddProductToBody();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                BarcodeAddingProcess();
            else
                AddProductToBody();
            ExpiryDateForScanning();
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                BarcodeAddingProcess();
                ExpiryDateForScanning();
            }
        }

        /// <summary>The product picked in the header adds one to its row, or fills the last (empty) row.</summary>
        void AddProductToBody()
        {
            if (_viewModel._headerData.Product == null || _viewModel._headerData.Product.Id == 0)
            {
                msh.MessageBox(MessageType.Information, "Please enter the Product.");
                comboWSProduct.Focus();
                return;
            }
            MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._headerData.Product.Id);
            PurchaseVouchersBodyData row = _viewModel._bodyDataSource.FirstOrDefault(x => x.Product.Id.Equals(_viewModel._headerData.Product.Id) && x.Unit.Id.Equals(baseUnitData.BaseUnit.Id));
            if (row != null)
                row.Qty = row.Qty + 1;
            else
            {
                row = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                row.Product = lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.Product.Id.ToString());
                row.Qty = 1;
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            }
            row.ReturnBalance = row.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, row.Product);
            _viewModel._headerData.Product = null;
            _viewModel.UpdateFooterData();
            comboWSProduct.Focus();
        }

        /// <summary>
        /// The scanned barcode's rows of the bin (a choice when there are several): its line takes
        /// one more, or the last (empty) row takes the barcode's product.
        /// </summary>
        void BarcodeAddingProcess()
        {
            string barcodes = abh.BarcodeDataAddedtoBodyByEnteringSerialNoPV(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sBConfigList);
            List<XElement> list = abh.GetXelementListByGivenString(barcodes);
            if (list == null || list.Count == 0) return;
            XElement xele = list[0];
            if (list.Count > 1)
            {
                DuplicateBarcodePopUpUC popUp = new DuplicateBarcodePopUpUC(list, _fmData.MenuItemId, 0);
                if (!popUp.cwin.OKClicked) return;
                xele = popUp.xEle;
            }
            string barcode = xele.Attribute("Barcode") != null ? xele.Attribute("Barcode").Value : _viewModel._headerData.SerialNo;
            PurchaseVouchersBodyData row = _viewModel._bodyDataSource.FirstOrDefault(x => x.Product.Id > 0 && x.LineInfo.ToLower().Equals(barcode.ToLower()));
            if (row != null)
                row.Qty = row.Qty + 1;
            else if (xele.Attribute("ProductId") != null)
            {
                row = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                row.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                row.LineInfo = barcode;
                row.Qty = 1;
                row.RMADataSource.Add(new RMAData { SerialNo = barcode });
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            }
            _viewModel._headerData.SerialNo = string.Empty;
            _viewModel.UpdateFooterData();
            txtSerialNo.Focus();
        }

        /// <summary>The rows whose barcodes are not in stock, in the barcodes window.</summary>
        bool DuplicateBarcodesWindow(List<TalleTor.DataModel.CheckBarcodeExistsData> list)
        {
            return ch.DuplicateBarcodesWindow(list);
        }

        bool OnSaveBarcodeValidation()
        {
            return OnSaveBarcodeValidation(_viewModel._bodyDataSource.Where(x => x.Product.Id > 0).ToList());
        }

        #endregion

        #region Save

        /// <summary>The row in edit is committed first; an import saves one voucher per group of rows.</summary>
        int TransSaveProcess()
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            if (_viewModel._headerData.Import == 1)
                return Convert.ToInt32(ImportValidation() && ImportSaveProcess(false));
            return Convert.ToInt32(SaveMechanism());
        }

        /// <summary>
        /// The whole voucher as the import's group save builds it, from the screen's header and
        /// rows: the voucher (left out on update, which keeps the edited number), header, accepted
        /// and rejected quantities, rows, pending balance and set-off, charges, ledger, stock,
        /// summary, bills adjustment, tax accounts and barcodes.
        /// </summary>
        XElement GetXElementForSave()
        {
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            List<PurchaseVouchersBodyData> rows = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).ToList();
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement xEle = new XElement("Trans");
            if (!editMode)
                xEle.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            xEle.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetAcceptedRejectedInfoDataXElement(editMode), _viewModel.GetProductsDataXElementRowWiseForPR(),
                _viewModel.GetPendingBalanceDataXElementPurchaseReturns(), _viewModel.GetPendingSetoffDataXElementForPurchaseReturns(),
                new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList()),
                _viewModel.GetLedgerDataXElementRowWiseForPurchaseReturns(), _viewModel.GetStockLedgerDataXElementRowWiseForOutputForImport(rows),
                _viewModel.GetStockValuationDataXElementRowWiseForOutputForImport(rows), _viewModel.GetSummaryDataXElement(),
                _viewModel.GetBillsAdjustmentDataXElement(), _viewModel.GetBodyTaxAccountsDataXElement());
            if (LoginUserOptions.EnableRMA)
                xEle.Add(LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode
                    ? _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes() : _viewModel.GetProductsBarcodeSalesDataXElementRowWise());
            return xEle;
        }

        /// <summary>Saves the voucher through InsertIntoPurchaseReturns, as the e-way bill save does without the e-way bill.</summary>
        bool SaveMechanism()
        {
            bool saved = false;
            if (ValidTransaction() && OnSaveBarcodeValidation())
            {
                _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1L;
                string result = dch.GetResultFromDataBase(SPName.InsertIntoPurchaseReturns.ToString(), GetXElementForSave(), TransType.CreditNoteAndDebitNote.ToString());
                saved = int.TryParse(result, out voucherNo) && voucherNo > 0;
                if (saved)
                {
                    _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    new TransAuthHelper().SetAuthorizationStatus(_fmData.MenuItemId, _viewModel._transId, _viewModel._footerData.BillValue, _viewModel._footerData.Qty);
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
            return new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2", _viewModel._footerData.Qty, _viewModel._headerData.COTQ);
        }

        PaymentsUC GetPaymentsUC()
        {
            return new PaymentsUC(_viewModel._headerData.ExchangeRate);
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
                            List<PurchaseVouchersBodyData> list = ih.GetDataFromExcelBranchWise(filename, sheet.UsedRange, dgBody, new PurchaseVouchersBodyData(_viewModel), new List<object> { _viewModel }, sheet.Name, _viewModel._headerData.Branch,
                                new MstTypeGroup().PartiesGroupWithCashBankODAccounts, Convert.ToInt32(MstTypeId.AccountsGroup)).Cast<PurchaseVouchersBodyData>().Where(x => x.Product.Id > 0 && x.Qty > 0).ToList();
                            _viewModel._bodyDataSource.Clear();
                            list.ForEach(_viewModel._bodyDataSource.Add);
                            _viewModel._bodyDataSource.Add(new PurchaseVouchersBodyData(_viewModel));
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

        private void btnEWaybill_Click(object sender, RoutedEventArgs e)
        {
            EWaybillButtonProcess();
        }

        /// <summary>The e-way bill is entered once the header holds its distance and a vehicle no or transporter id.</summary>
        void EWaybillButtonProcess()
        {
            _viewModel._headerData.IsEwaybillEntered = _viewModel._headerData.EWbDistance > 0
                && (!string.IsNullOrEmpty(_viewModel._headerData.EWbVehicleNo) || !string.IsNullOrEmpty(_viewModel._headerData.EWbTrpId));
            if (!_viewModel._headerData.IsEwaybillEntered)
                msh.MessageBox(MessageType.Information, "Please enter the E-Waybill distance and the vehicle no or transporter id.");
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
            ManuVoucherProcess();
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
