using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using Binding = System.Windows.Data.Binding;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using Label = System.Windows.Controls.Label;
using TextBox = System.Windows.Controls.TextBox;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The material returns screen's fields, constructor, view and the members its other pieces
    /// call: the controls MaterialReturnsUC.LayoutDeclarationsAndEvents declares are created and placed here (handlers wired
    /// by ConnectLayoutEvents), the data lives in PurchaseVouchersViewModel, and grid, edit, print,
    /// cancel and delete work as on the purchase return and material receipt screens.
    /// </summary>
    public partial class MaterialReturnsUC
    {
        /// <summary>The result codes of ConfigurationHelper's cancellation and deletion.</summary>
        enum Indicator { Created = 1, Error = 3 }

        private LandevelMenuItemData _fmData;
        public PurchaseVouchersViewModel _viewModel;
        int _transId = 0, voucherNo = 0, editedVoucherNo = 0, currentDisplayIndex = -1;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode = false, isParty = false, isPartyAlias = false, constructorOpen = false, StopDisplayIndexChanging = false;
        bool sendSMS = false, sendEmail = false, ordersDataFilled = false, materialReceiptsDataFilled = false, editTransactionFromReport = false;
        Dictionary<string, string> userRequiredBodyDict;
        List<XElement> checkWithDBConfigList;
        List<SplitableBarcodeConfigurationData> sBConfigList;
        ListHelper lh;
        TrailVersionHelper tvh;
        ImportHelper ih;
        ConfigurationHelper ch;
        DataConnHelper dch;
        MSGHelper msh;
        VoucherSeriesNoDisplayHelper vsnd;
        AccountBarcodeHelper abh;

        public MaterialReturnsUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        private void MaterialReturnsUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }

        #region Grid

        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete && dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                miDelete_Click(sender, e);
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

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
        }

        /// <summary>With RMA on, rows are not inserted (serials go row by row), so the Insert item is hidden.</summary>
        private void DataGridRNo_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            ContextMenu menu = dgBody.ContextMenu;
            if (LoginUserOptions.EnableRMA && menu != null && menu.Items.Count > 1)
                ((MenuItem)menu.Items[1]).Visibility = Visibility.Collapsed;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            PurchaseVouchersBodyData data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            if (_viewModel._bodyDataSource.Count > 1 && data != null && msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
            {
                _viewModel._bodyDataSource.Remove(data);
                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                _viewModel.UpdateFooterData();
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            PurchaseVouchersBodyData data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            if (_viewModel._bodyDataSource.Count > 1 && data != null && msh.MessageBox(MessageType.Information, "Are you sure, Want To Insert the Row?", "Yes", "No"))
            {
                _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(data), new PurchaseVouchersBodyData(_viewModel) { ContraAccount = _viewModel._headerData.ContraAccount, Executive = _viewModel._headerData.Executive });
                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
            }
        }

        #endregion

        #region Body masters

        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            PurchaseVouchersBodyData data = combo == null ? null : combo.DataContext as PurchaseVouchersBodyData;
            if (data != null && constructorOpen && !ProductComboBox.accoountWindowOpened)
            {
                combo.Focus();
                List<CommonMstData> top50 = data.ProductAlias.Id == 0 ? lh.GetTop50MastersFromDataBase(MstTypeId.Items, MasterType.PurchaseVouchersProductAlias) : new List<CommonMstData>();
                ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.ProductAlias, _viewModel.ProductAliasList, top50);
            }
        }

        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.ProductAliasMstTypeId, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.CommonAutoComplete, 0);
        }

        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.ProductAliasMstTypeId, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.CommonAutoComplete, 0);
        }

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            PurchaseVouchersBodyData data = combo == null ? null : combo.DataContext as PurchaseVouchersBodyData;
            if (data != null && constructorOpen && !ProductComboBox.accoountWindowOpened)
            {
                combo.Focus();
                List<CommonMstData> top50 = data.Product.Id == 0 ? lh.GetTop50MastersFromDataBase(MstTypeId.MstProduct, MasterType.Masters) : new List<CommonMstData>();
                ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.Product, _viewModel.ProductList, top50);
            }
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.Masters, 0);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.Masters, 0);
        }

        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void dgComboPurchaseAcc_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            PurchaseVouchersBodyData data = combo == null ? null : combo.DataContext as PurchaseVouchersBodyData;
            if (data != null && constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                combo.Focus();
                List<CommonMstData> top = data.ContraAccount.Id == 0 ? ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PurchaseInvoiceAccounts, MasterType.LedgerAccounts, _viewModel._headerData.Branch) : new List<CommonMstData>();
                ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.ContraAccount, _viewModel.ContraAccountList, top);
            }
        }

        private void dgComboPurchaseAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.PurchaseInvoiceAccounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.LedgerAccounts, _viewModel._headerData.Branch);
        }

        private void dgComboPurchaseAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.LedgerAccounts, _viewModel._headerData.Branch);
        }

        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcessForCommonMstData(sender);
        }

        #endregion

        #region Serial numbers and RMA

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
        }

        private void txtSerialNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                BarcodeAddingProcess();
        }

        /// <summary>The product picked in the serial panel adds one to its row, or fills the last (empty) row.</summary>
        void AddProductToBody()
        {
            if (_viewModel._headerData.Product == null || _viewModel._headerData.Product.Id == 0)
            {
                msh.MessageBox(MessageType.Information, "Please enter the Product.");
                comboWSProduct.Focus();
                return;
            }
            PurchaseVouchersBodyData row = _viewModel._bodyDataSource.FirstOrDefault(x => x.Product.Id.Equals(_viewModel._headerData.Product.Id));
            if (row != null)
                row.Qty = row.Qty + 1;
            else
            {
                row = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                row.Product = lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.Product.Id.ToString());
                row.Qty = 1;
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            }
            _viewModel._headerData.Product = null;
            _viewModel.UpdateFooterData();
            comboWSProduct.Focus();
        }

        /// <summary>The scanned serial's line takes one more, or the last (empty) row takes its product, serial and attributes.</summary>
        void BarcodeAddingProcess()
        {
            string barcode = _viewModel._headerData.SerialNo;
            PurchaseVouchersBodyData row = _viewModel._bodyDataSource.FirstOrDefault(x => x.Product.Id > 0 && x.RMADataSource.Any(r => string.Equals(r.SerialNo, barcode, StringComparison.OrdinalIgnoreCase)));
            if (row != null)
                msh.MessageBox(MessageType.Information, "Serial No '" + barcode + "' is already entered.");
            else
            {
                List<XElement> list = abh.GetXelementListByGivenString(abh.BarcodeDataAddedtoBodyByEnteringSerialNo(barcode, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sBConfigList));
                XElement xele = list == null ? null : list.FirstOrDefault();
                if (xele != null && xele.Attribute("ProductId") != null)
                {
                    row = _viewModel._bodyDataSource.FirstOrDefault(x => x.Product.Id.ToString() == xele.Attribute("ProductId").Value) ?? _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                    if (row.Product.Id == 0)
                    {
                        row.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                        _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                    }
                    row.RMADataSource.Add(new RMAData { SerialNo = barcode });
                    row.Qty = row.RMADataSource.Count;
                    AddNewRMADatatoBody(xele, row);
                }
            }
            _viewModel._headerData.SerialNo = string.Empty;
            _viewModel.UpdateFooterData();
            txtSerialNo.Focus();
        }

        private void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as Button).Focus();
        }

        /// <summary>The row's serials in the serial window; with row-wise single barcodes the attributes of the first come to the row.</summary>
        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            PurchaseVouchersBodyData data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            if (data == null || data.Product == null || data.Product.Id == 0 || data.Qty < 1)
            {
                msh.MessageBox(MessageType.Error, "Product should not be Empty and Qty should not be less than One.");
                return;
            }
            BarcodeGenerationUC uc = new BarcodeGenerationUC(data.Product, data.Qty, data.RMADataSource, _viewModel._bodyDataSource, data.IsUnique, editMode);
            CustomWindow cwin = new CustomWindow(uc, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500;
            cwin.Height = 400;
            cwin.ShowDialog();
            if (cwin.OKClicked)
            {
                if (data.Qty.Equals(uc._dataSource.Count))
                {
                    data.RMADataSource.Clear();
                    foreach (RMAData item in uc._dataSource)
                        data.RMADataSource.Add(new RMAData { SerialNo = item.SerialNo, VoucherNo = item.VoucherNo, Date = item.Date, Details = item.Details, AgainstTransId = item.AgainstTransId });
                    if (data.RMADataSource.Count > 0)
                        BarcodeAttributesAddingProcessForRMA(data, data.RMADataSource[0]);
                }
                else
                    msh.MessageBox(MessageType.Error, "Serial Nos should be equal to the Qty.");
            }
        }

        #endregion

        #region Clearing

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
            ordersDataFilled = false;
            materialReceiptsDataFilled = false;
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #endregion

        #region Save, update and import

        /// <summary>The voucher of one group of imported rows: the group's header, rows, pendings and stock out.</summary>
        private XElement GetXElementForSave(List<PurchaseVouchersBodyData> filterList)
        {
            _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText, filterList[0].Party.VoucherSeriesText,
                filterList[0].Executive.VoucherSeriesText, filterList[0].VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement trans = new XElement("Trans",
                ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher),
                _viewModel.GetHeaderDataXElementForImportSave(filterList[0]),
                _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList),
                _viewModel.GetPendingSetoffDataXElementForImportSave(filterList),
                _viewModel.GetStockLedgerDataXElementRowWiseForOutputForImport(filterList),
                _viewModel.GetStockValuationDataXElementRowWiseForOutputForImport(filterList),
                _viewModel.GetSummaryDataXElementForImportSave(filterList));
            if (LoginUserOptions.EnableRMA)
                trans.Add(_viewModel.GetProductsBarcodeSalesDataXElementRowWiseForImportMReturns(filterList));
            return trans;
        }

        /// <summary>An edited voucher is written over its earlier state, as the material receipt screen updates its vouchers.</summary>
        private int TransUpdateProcess(bool printMode)
        {
            dgBodyRowEditEndingProcess(dgBody, null);
            int result = 0;
            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spTransactionsEditInsertion.ToString());
                string trans = dch.GetResultFromDataBase(SPName.spUpdateVouchers.ToString(), GetXElementForSave(), PrivoLia.TransType.PurchaseVouchers.ToString());
                if (string.IsNullOrEmpty(trans))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    result = 1;
                    _viewModel._transId = 0;
                    msh.MessageBox(MessageType.Information, "Transaction '" + vsnd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo) + "' updated successfully.");
                    if (sendSMS)
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    if (!printMode)
                    {
                        SetColorToTheLastVoucherNo();
                        RefreshTransaction();
                    }
                }
            }
            return result;
        }

        /// <summary>Reads the sheet named after the body grid into the rows.</summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                string fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook workbook = excel.Workbooks.Open(fileName);
                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Worksheets)
                    {
                        if (sheet.Name == dgBody.Name)
                            FillingValuesToBody(sheet.UsedRange, fileName, sheet.Name);
                    }
                    workbook.Close(true);
                    excel.Quit();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #endregion

        #region Edit, copy, print, cancel and delete

        private void EditTransactionProcess()
        {
            NewEditTransactionWindow win = new NewEditTransactionWindow(_fmData);
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
                EditMechanism(win.VoucherSeries, win.VoucherNo);
        }

        /// <summary>A voucher is edited when it may be, is not cancelled and no later voucher took its pendings.</summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string vs = vsnd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                if (!ch.GivenIdIsValid(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                    msh.MessageBox(MessageType.Window, "Transaction '" + vs + "' can not be edited");
                else if (!ch.CheckForVoucherCancellation(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                    msh.MessageBox(MessageType.Window, "Transaction '" + vs + "' is Cancelled");
                else if (ch.CheckPendingsExecuted(editVoucherSeries, editVoucherNo, _fmData.MenuItemId) != 0)
                    new GetLinkedTransactionWindowUC(vs, true, _fmData.MenuItemId);
                else if (ch.GenerateOTPForDeletionOrEditionProcess(editVoucherSeries, editVoucherNo, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                    DoEditMechanism(editVoucherSeries, editVoucherNo);
            }
            else
                EditTransaction();
        }

        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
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
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>The stored voucher comes into the screen; returns what the database gave (empty: no such voucher).</summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            string result = GetVoucherForEdit(voucherSeries_Edit, voucherNo_Edit);
            if (!string.IsNullOrEmpty(result))
            {
                ClearingTheTransactionValues();
                XElement reObj = XElement.Parse(result);
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(reObj, true, editMode);
                comboBranch.IsEnabled = false;
                editedVoucherNo = voucherNo_Edit;
                _viewModel._headerData.LastVNo = tvh.GetEditedVoucherVS(reObj);
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                editedVoucherSeries = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.LastVNo)[0];
            }
            else
            {
                msh.MessageBox(MessageType.Window, "Please enter valid Voucher No.");
                editMode = false;
            }
            return result;
        }

        private string GetVoucherForEdit(string voucherSeries, int voucherNo)
        {
            XElement voucher = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", voucherSeries), new XAttribute("VN", voucherNo)));
            return dch.GetResultFromDataBase(SPName.SP_FillValuesForTheEditedTransation.ToString(), voucher, TransType.Edit.ToString());
        }

        /// <summary>The rows of another voucher are copied into the screen as a new voucher.</summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string copyData = ch.GetCopyVNoDataByVSVN(voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(copyData))
                {
                    bool clear = true;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                            clear = msh.MessageBox(MessageType.Warning, "Do you want to clear the data?", "Yes", "No");
                        else
                            editMode = false;
                    }
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(copyData), clear, false);
                    dgBody.ItemsSource = _viewModel._bodyDataSource;
                }
                else
                    msh.MessageBox(MessageType.Warning, "Please enter valid Voucher No.");
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_fmData.MenuItemId, ValdaVio.PrintMode.Design.ToString());
            pdh.PrintDesignProcess(new PurchaseVouchersHeaderData(null), new PurchaseVouchersBodyData(null), new PurchaseVouchersSummaryData(_viewModel), ValdaVio.PrintMode.Design.ToString());
        }

        /// <summary>The voucher is saved (or updated) and then printed.</summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            if (!editMode)
                return Convert.ToBoolean(TransSaveProcess()) && PrintMechanism(1);
            if (Convert.ToBoolean(TransUpdateProcess(true)))
            {
                SetColorToTheLastVoucherNo();
                editMode = false;
                return PrintMechanism(1);
            }
            return false;
        }

        private bool PrintMechanism(int printVariation)
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
            if (sendEmail)
            {
                ph._emailPrintHelper = true;
                ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                ph._toMailId = _viewModel._headerData.PartyEmail;
            }
            bool result = ph.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true, printVariation);
            if (result)
                RefreshTransaction();
            return result;
        }

        private bool ReprintTransactionProcess()
        {
            ReprintWindow win = new ReprintWindow(_fmData.MenuItemId);
            win.txtVoucherSeries.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
                ReprintMechanism(win.VoucherSeries, win.VoucherNo);
            return true;
        }

        /// <summary>The stored voucher is read into the screen and printed again.</summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string result = GetVoucherForEdit(reprintVoucherSeries, reprintVoucherNo);
                if (!string.IsNullOrEmpty(result))
                {
                    ClearingTheTransactionValues();
                    XElement reObj = XElement.Parse(result);
                    _voucherSeries = reprintVoucherSeries;
                    voucherNo = reprintVoucherNo;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(reObj, true, true);
                    PrintMechanism(2);
                }
                else
                    msh.MessageBox(MessageType.Window, "Please enter valid Voucher No.");
                RefreshTransaction();
            }
            else
                ReprintTransaction();
        }

        private bool ConfigureTransactionProcess()
        {
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>Header, body and the user's required fields, then the stock the return takes out.</summary>
        private bool ValidTransactionProcess()
        {
            if (!_viewModel.DoHeaderTransactionValidation() || !ch.DoUserRequiredHeaderValidation(wpHeader))
                msh.MessageBox(MessageType.Window, "Please enter the required fields in Header.");
            else if (!_viewModel.DoBodyTransactionValidationForMaterialReturns())
                msh.MessageBox(MessageType.Window, "Please enter the required fields in Body or fixe the errors in Body");
            else if (!ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict))
                msh.MessageBox(MessageType.Window, "Please enter the required fields in Body.");
            else
            {
                List<NegativeBalancesData> negativeBalances = _viewModel.DoNotAllowNegativeStockValidation();
                if (negativeBalances.Count == 0)
                    return true;
                if (LoginUserOptions.DoNotAllowNegativeStock)
                    return !new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalances, true);
                if (LoginUserOptions.EnableNegativeStockWarnings)
                    return new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalances, false);
                return true;
            }
            return false;
        }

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
            string vs = vsnd.GetVoucherSeriesNoWithCharacter(win.VoucherSeries, win.VoucherNo);
            if (!ch.CheckForVoucherCancellation(win.VoucherSeries, win.VoucherNo, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Message, "Transaction '" + vs + "' Already Cancelled");
            else if (ch.CheckPendingsExecuted(win.VoucherSeries, win.VoucherNo, _fmData.MenuItemId) != 0)
                new GetLinkedTransactionWindowUC(vs, false, _fmData.MenuItemId);
            else
            {
                int value = ch.TransactionsCancellationProcess(_fmData, win.VoucherSeries, win.VoucherNo, SPName.SD_SpCrudAccounting_Purchase.ToString());
                if (value == (int)Indicator.Error)
                    CancelMechanism();
                else if (value == (int)Indicator.Created)
                {
                    XElement xel = ch.GetCancelledXelementForUpdate(_fmData, win.VoucherSeries, win.VoucherNo);
                    if (xel != null)
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xel, SPName.SD_SpCrudAccountingAudit.ToString(), TransType.MReturnsRaw.ToString(), _fmData);
                }
            }
        }

        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow win = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
                DeleteMechanism(win.VoucherSeries, win.VoucherNo);
        }

        /// <summary>A voucher whose pendings no later voucher took is deleted.</summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId) != 0)
                    new GetLinkedTransactionWindowUC(vsnd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo), false, _fmData.MenuItemId);
                else if (ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.SD_SpCrudAccounting_Purchase.ToString()) == (int)Indicator.Error)
                    DeleteMechanism();
                else
                    RefreshTransaction();
            }
            else
                DeleteMechanism();
        }

        #endregion

        #region Layout

        /// <summary>Creates the controls MaterialReturnsUC.LayoutDeclarationsAndEvents declares and places them: voucher line, header,
        /// summary and serial number panels, body and footer columns bound to the row and summary members of
        /// the same name; the handlers are wired by ConnectLayoutEvents.</summary>
        public void InitializeComponent()
        {
            mainGridPanel = new CustomGrid();
            hrd = new RowDefinition();
            brd = new RowDefinition();
            wpVoucherDisplay = new WrapPanel();
            lblEmpty = new Label();
            headerGrid = new CustomGrid();
            gbPurchase = new CustomGroupBox();
            svHeader = new CustomScrollViewer();
            wpHeader = new VerticalWrapPanel();
            spDate = new HorizontalStackPanel();
            lblDate = new CustomLabel();
            dpDate = new HeaderDatePicker();
            spBranch = new HorizontalStackPanel();
            lblBranch = new CustomLabel();
            comboBranch = new CustomComboBox();
            spCurrency = new HorizontalStackPanel();
            lblCurrency = new CustomLabel();
            comboCurrency = new CustomComboBox();
            spExchangeRateType = new HorizontalStackPanel();
            lblExchangeRateType = new CustomLabel();
            comboExchangeRateType = new CustomComboBox();
            spExchangeRate = new HorizontalStackPanel();
            lblExchangeRate = new CustomLabel();
            txtExchangeRate = new DecimalTextBox();
            spLocation = new HorizontalStackPanel();
            lblLocation = new CustomLabel();
            comboLocation = new CustomComboBox();
            spStorageBin = new HorizontalStackPanel();
            lblStorageBin = new CustomLabel();
            comboStorageBin = new CustomComboBox();
            spPartyAlias = new HorizontalStackPanel();
            lblPartyAlias = new CustomLabel();
            comboPartyAlias = new CustomPartyComboBox();
            spParty = new HorizontalStackPanel();
            lblParty = new CustomLabel();
            comboParty = new CustomPartyComboBox();
            spGroup = new HorizontalStackPanel();
            lblGroup = new CustomLabel();
            txtGroup = new CustomTextBox();
            spDescription = new HorizontalStackPanel();
            lblDescription = new CustomLabel();
            txtDescription = new CustomTextBox();
            spCreditLimit = new HorizontalStackPanel();
            lblCreditLimit = new CustomLabel();
            txtCreditLimit = new CustomTextBox();
            spCreditDays = new HorizontalStackPanel();
            lblCreditDays = new CustomLabel();
            txtCreditDays = new CustomTextBox();
            spLeadDays = new HorizontalStackPanel();
            lblLeadDays = new CustomLabel();
            txtLeadDays = new CustomTextBox();
            spPartyBalance = new HorizontalStackPanel();
            lblPartyBalance = new CustomLabel();
            txtPartyBalance = new CustomTextBox();
            spDueDate = new HorizontalStackPanel();
            lblDueDate = new CustomLabel();
            dpDueDate = new TransDatePicker();
            spPendingReceipts = new HorizontalStackPanel();
            lblPendingReceipts = new CustomLabel();
            btnPendingReceipts = new CustomButton();
            spContraAccount = new HorizontalStackPanel();
            lblContraAccount = new CustomLabel();
            comboContraAccount = new CustomComboBox();
            spTaxClass = new HorizontalStackPanel();
            lblTaxClass = new CustomLabel();
            comboTaxClass = new CustomComboBox();
            spPriceList = new HorizontalStackPanel();
            lblPriceList = new CustomLabel();
            comboPriceList = new CustomComboBox();
            spAgent = new HorizontalStackPanel();
            lblAgent = new CustomLabel();
            comboAgent = new CustomComboBox();
            spTransporter = new HorizontalStackPanel();
            lblTransporter = new CustomLabel();
            comboTransporter = new CustomComboBox();
            spVoucherType = new HorizontalStackPanel();
            lblVoucherType = new CustomLabel();
            comboVoucherType = new CustomComboBox();
            spExecutive = new HorizontalStackPanel();
            lblExecutive = new CustomLabel();
            comboExecutive = new CustomComboBox();
            spCostCentre = new HorizontalStackPanel();
            lblCostCentre = new CustomLabel();
            comboCostCentre = new CustomComboBox();
            spCopyVNo = new HorizontalStackPanel();
            lblCopyVNo = new CustomLabel();
            txtCopyVNo = new TextBoxInStakePanel();
            btnCopyFill = new CustomButton();
            spRefBillNo = new HorizontalStackPanel();
            lblRefBillNo = new CustomLabel();
            txtRefBillNo = new CustomTextBox();
            spRefBillDate = new HorizontalStackPanel();
            lblRefBillDate = new CustomLabel();
            dpRefBillDate = new TransDatePicker();
            spLRNo = new HorizontalStackPanel();
            lblLRNo = new CustomLabel();
            txtLRNo = new CustomTextBox();
            spLRDate = new HorizontalStackPanel();
            lblLRDate = new CustomLabel();
            dpLRDate = new TransDatePicker();
            spBroker = new HorizontalStackPanel();
            lblBroker = new CustomLabel();
            txtBroker = new CustomTextBox();
            spWaybill = new HorizontalStackPanel();
            lblWaybill = new CustomLabel();
            txtWaybill = new CustomTextBox();
            spVehicle = new HorizontalStackPanel();
            lblVehicle = new CustomLabel();
            txtVehicle = new CustomTextBox();
            spDriver = new HorizontalStackPanel();
            lblDriver = new CustomLabel();
            txtDriver = new CustomTextBox();
            spRemarks = new HorizontalStackPanel();
            lblRemarks = new CustomLabel();
            txtRemarks = new CustomTextBox();
            spChargesDeductions = new HorizontalStackPanel();
            lblChargesDeductions = new CustomLabel();
            btnChargesDeductions = new CustomButton();
            spDNIP = new HorizontalStackPanel();
            lblDNIP = new CustomLabel();
            chbxDNIP = new CheckBox();
            spInclusive = new HorizontalStackPanel();
            lblInclusive = new CustomLabel();
            chbxInclusive = new CheckBox();
            spDocumentAttchment = new HorizontalStackPanel();
            lblDocumentAttchment = new CustomLabel();
            btnDocumentAttchment = new CustomButton();
            spImport = new HorizontalStackPanel();
            lblImport = new CustomLabel();
            chbxImport = new CheckBox();
            btnGSF = new CustomButton();
            btnBrowse = new CustomButton();
            gbSummary = new CustomGroupBox();
            svSummarySalesTransaction = new CustomScrollViewer();
            wpSummary = new VerticalWrapPanel();
            spCharges = new HorizontalStackPanel();
            lblCharges = new CustomLabel();
            txtCharges = new DecimalTextBox();
            spDeductions = new HorizontalStackPanel();
            lblDeductions = new CustomLabel();
            txtDeductions = new DecimalTextBox();
            spRoundoff = new HorizontalStackPanel();
            lblRoundoff = new CustomLabel();
            txtRoundoff = new DecimalTextBox();
            spBillValue = new HorizontalStackPanel();
            lblBillValue = new CustomLabel();
            txtBillValue = new DecimalTextBox();
            gbSerialNo = new CustomGroupBox();
            svheaderSerialNo = new CustomScrollViewer();
            wpSerialNo = new VerticalWrapPanel();
            spSerialNo = new HorizontalStackPanel();
            lblSerialNo = new CustomLabel();
            txtSerialNo = new CustomTextBox();
            spOR = new HorizontalStackPanel();
            lblor = new CustomLabel();
            spWSProduct = new HorizontalStackPanel();
            lblWSProduct = new CustomLabel();
            comboWSProduct = new CustomComboBox();
            spAdd = new HorizontalStackPanel();
            lblAdd = new CustomLabel();
            btnAdd = new CustomButton();
            svDataGrid = new CustomScrollViewer();
            bodyGrid = new CustomGrid();
            dgBody = new EntryDataGrid();
            dgtmpProductAlias = new EntryDataGridTemplateColumn();
            dgtmpProduct = new EntryDataGridTemplateColumn();
            dgtcImage = new EntryDataGridTemplateColumn();
            dgtcCode = new EntryDataGridReadOnlyTextColumn();
            dgtcDescription = new EntryDataGridReadOnlyTextColumn();
            dgtcHSN = new EntryDataGridReadOnlyTextColumn();
            dgtcBalance = new EntryDataGridReadOnlyQtyColumn();
            dgtcGroup = new EntryDataGridReadOnlyTextColumn();
            dgtcWeight = new EntryDataGridReadOnlyAmountColumn();
            dgtcConsignmentNo = new EntryDataGridReadOnlyTextColumn();
            dgtcTBrand = new EntryDataGridReadOnlyTextColumn();
            dgtcTCategory = new EntryDataGridReadOnlyTextColumn();
            dgtcTSubCategory = new EntryDataGridReadOnlyTextColumn();
            dgtcBrand = new EntryDataGridReadOnlyTextColumn();
            dgtcCategory = new EntryDataGridReadOnlyTextColumn();
            dgtcSubCategory = new EntryDataGridReadOnlyTextColumn();
            dgtcPartNo2 = new EntryDataGridReadOnlyTextColumn();
            dgComboColor = new EntryDataGridComboBoxColumn();
            dgComboSize = new EntryDataGridComboBoxColumn();
            dgtcRack = new EntryDataGridReadOnlyTextColumn();
            dgtcStyleNo = new EntryDataGridReadOnlyTextColumn();
            dgPurchaseAcc = new EntryDataGridTemplateColumn();
            dgtcPendingVNo = new EntryDataGridReadOnlyTextColumn();
            dgtcPendingQty = new EntryDataGridReadOnlyQtyColumn();
            dgtcPendingBalanceQty = new EntryDataGridReadOnlyQtyColumn();
            dgUnit = new EntryDataGridTemplateColumn();
            dgtcCF = new EntryDataGridReadOnlyQtyColumn();
            dgtcQty = new EntryDataGridQtyColumn();
            dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn();
            dgtcNarration4 = new EntryDataGridTextColumn();
            dgtcTotalWeight = new EntryDataGridReadOnlyAmountColumn();
            dgckbIsUnique = new EntryDataGridCheckBoxColumn();
            dgtmpRMA = new EntryDataGridTemplateColumn();
            dgtcRate = new EntryDataGridRateColumn();
            dgtcMRP = new EntryDataGridAmountColumn();
            dgtcGross = new EntryDataGridReadOnlyAmountColumn();
            dgtcGrossInCC = new EntryDataGridReadOnlyAmountColumn();
            dgtcDiscRate = new EntryDataGridDependencyPercentageColumn();
            dgtcDisc = new EntryDataGridAmountColumn();
            dgtcDiscInCC = new EntryDataGridReadOnlyAmountColumn();
            dgtcSTRate = new EntryDataGridReadOnlyAmountColumn();
            dgtcST = new EntryDataGridReadOnlyAmountColumn();
            dgtcEdCessRate = new EntryDataGridReadOnlyAmountColumn();
            dgtcEdCess = new EntryDataGridReadOnlyAmountColumn();
            dgtcSHEdCessRate = new EntryDataGridReadOnlyAmountColumn();
            dgtcSHEdCess = new EntryDataGridReadOnlyAmountColumn();
            dgtcVATRate = new EntryDataGridReadOnlyRateColumn();
            dgtcVAT = new EntryDataGridReadOnlyAmountColumn();
            dgtcVATInCC = new EntryDataGridReadOnlyAmountColumn();
            dgtcCSTRate = new EntryDataGridReadOnlyRateColumn();
            dgtcCST = new EntryDataGridReadOnlyAmountColumn();
            dgtcCessRate = new EntryDataGridReadOnlyAmountColumn();
            dgtcCess = new EntryDataGridReadOnlyAmountColumn();
            dgtcNet = new EntryDataGridReadOnlyAmountColumn();
            dgtcNetInCC = new EntryDataGridReadOnlyAmountColumn();
            dgComboExecutive = new EntryDataGridComboBoxColumn();
            dgtcLineInfo = new EntryDataGridTextColumn();
            dgtcNarration1 = new EntryDataGridTextColumn();
            dgtcNarration5 = new EntryDataGridTextColumn();
            dgFooter = new EntryFooterDataGrid();
            dgtcFtrProductAlias = new EntryDataGridTextColumn();
            dgtmpFtrProduct = new EntryDataGridTextColumn();
            dgtcFtrImage = new EntryDataGridTextColumn();
            dgtcFtrCode = new EntryDataGridTextColumn();
            dgtcFtrDescription = new EntryDataGridTextColumn();
            dgtcFtrHSN = new EntryDataGridTextColumn();
            dgtcFtrBalance = new EntryDataGridTextColumn();
            dgtcFtrGroup = new EntryDataGridTextColumn();
            dgtcFtrWeight = new EntryDataGridAmountColumn();
            dgtcFtrConsignmentNo = new EntryDataGridTextColumn();
            dgtcFtrTBrand = new EntryDataGridTextColumn();
            dgtcFtrTCategory = new EntryDataGridTextColumn();
            dgtcFtrTSubCategory = new EntryDataGridTextColumn();
            dgtcFtrBrand = new EntryDataGridTextColumn();
            dgtcFtrCategory = new EntryDataGridTextColumn();
            dgtcFtrSubCategory = new EntryDataGridTextColumn();
            dgtcFtrPartNo2 = new EntryDataGridTextColumn();
            dgtcFtrColor = new EntryDataGridTextColumn();
            dgtcFtrSize = new EntryDataGridTextColumn();
            dgtcFtrRack = new EntryDataGridTextColumn();
            dgtcFtrStyleNo = new EntryDataGridTextColumn();
            dgtmpFtrPurchaseAcc = new EntryDataGridTextColumn();
            dgtcFtrPendingVNo = new EntryDataGridTextColumn();
            dgtcFtrPendingQty = new EntryDataGridTextColumn();
            dgtcFtrPendingBalanceQty = new EntryDataGridTextColumn();
            dgtmpFtrUnit = new EntryDataGridTextColumn();
            dgtcFtrCF = new EntryDataGridTextColumn();
            dgtcFtrQty = new EntryDataGridQtyColumn();
            dgtcFtrQtyInBase = new EntryDataGridQtyColumn();
            dgtcFtrNarration4 = new EntryDataGridTextColumn();
            dgtcFtrTotalWeight = new EntryDataGridAmountColumn();
            dgtcFtrIsUnique = new EntryDataGridTextColumn();
            dgtmpFtrRMA = new EntryDataGridTextColumn();
            dgtcFtrRate = new EntryDataGridRateColumn();
            dgtcFtrMRP = new EntryDataGridAmountColumn();
            dgtcFtrGross = new EntryDataGridAmountColumn();
            dgtcFtrGrossInCC = new EntryDataGridAmountColumn();
            dgtcFtrDiscRate = new EntryDataGridPercentageColumn();
            dgtcFtrDisc = new EntryDataGridAmountColumn();
            dgtcFtrDiscInCC = new EntryDataGridAmountColumn();
            dgtcFtrSTRate = new EntryDataGridRateColumn();
            dgtcFtrST = new EntryDataGridAmountColumn();
            dgtcFtrEdCessRate = new EntryDataGridRateColumn();
            dgtcFtrEdCess = new EntryDataGridAmountColumn();
            dgtcFtrSHEdCessRate = new EntryDataGridRateColumn();
            dgtcFtrSHEdCess = new EntryDataGridAmountColumn();
            dgtcFtrVATRate = new EntryDataGridRateColumn();
            dgtcFtrVAT = new EntryDataGridAmountColumn();
            dgtcFtrVATInCC = new EntryDataGridAmountColumn();
            dgtcFtrCSTRate = new EntryDataGridRateColumn();
            dgtcFtrCST = new EntryDataGridAmountColumn();
            dgtcFtrCessRate = new EntryDataGridRateColumn();
            dgtcFtrCess = new EntryDataGridAmountColumn();
            dgtcFtrNet = new EntryDataGridAmountColumn();
            dgtcFtrNetInCC = new EntryDataGridAmountColumn();
            dgtmpFtrExecutive = new EntryDataGridTextColumn();
            dgtcFtrLineInfo = new EntryDataGridTextColumn();
            dgtcFtrNarration1 = new EntryDataGridTextColumn();
            dgtcFtrNarration5 = new EntryDataGridTextColumn();
            wpCustomRunBinding = new WrapPanel();
            starProductAlias = new Label();
            starColor = new Label();
            starSize = new Label();
            starMRP = new Label();
            starRate = new Label();
            starGross = new Label();
            starDiscRate = new Label();
            starDisc = new Label();
            starVATRate = new Label();
            starVAT = new Label();
            starCSTRate = new Label();
            starCST = new Label();
            starNet = new Label();
            starExecutive = new Label();
            starLineInfo = new Label();
            starPurchaseAcc = new Label();
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);
            hrd.Height = GridLength.Auto;
            StackPanel top = new StackPanel();
            svHeader.Content = wpHeader;
            gbPurchase.Content = svHeader;
            svSummarySalesTransaction.Content = wpSummary;
            gbSummary.Content = svSummarySalesTransaction;
            svheaderSerialNo.Content = wpSerialNo;
            gbSerialNo.Content = svheaderSerialNo;
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grid.SetColumn(gbSummary, 1);
            AddChildren(headerGrid, gbPurchase, gbSummary);
            AddChildren(top, wpVoucherDisplay, headerGrid, gbSerialNo);
            mainGridPanel.Children.Add(top);
            bodyGrid.RowDefinitions.Add(new RowDefinition());
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(dgFooter, 1);
            Grid.SetRow(wpCustomRunBinding, 2);
            AddChildren(bodyGrid, dgBody, dgFooter, wpCustomRunBinding);
            svDataGrid.Content = bodyGrid;
            Grid.SetRow(svDataGrid, 1);
            mainGridPanel.Children.Add(svDataGrid);
            Content = mainGridPanel;
            dgBody.Name = "dgBody";
            dgBody.AutoGenerateColumns = false;
            dgFooter.AutoGenerateColumns = false;
            dgBody.RowHeaderTemplate = CreateRowNoTemplate();
            dgBody.ContextMenu = CreateRowContextMenu();
            AddChildren(wpVoucherDisplay, lblEmpty);
            wpHeader.Children.Add(AddChildren(spDate, lblDate, dpDate));
            wpHeader.Children.Add(AddChildren(spBranch, lblBranch, comboBranch));
            wpHeader.Children.Add(AddChildren(spCurrency, lblCurrency, comboCurrency));
            wpHeader.Children.Add(AddChildren(spExchangeRateType, lblExchangeRateType, comboExchangeRateType));
            wpHeader.Children.Add(AddChildren(spExchangeRate, lblExchangeRate, txtExchangeRate));
            wpHeader.Children.Add(AddChildren(spLocation, lblLocation, comboLocation));
            wpHeader.Children.Add(AddChildren(spStorageBin, lblStorageBin, comboStorageBin));
            wpHeader.Children.Add(AddChildren(spPartyAlias, lblPartyAlias, comboPartyAlias));
            wpHeader.Children.Add(AddChildren(spParty, lblParty, comboParty));
            wpHeader.Children.Add(AddChildren(spGroup, lblGroup, txtGroup));
            wpHeader.Children.Add(AddChildren(spDescription, lblDescription, txtDescription));
            wpHeader.Children.Add(AddChildren(spCreditLimit, lblCreditLimit, txtCreditLimit));
            wpHeader.Children.Add(AddChildren(spCreditDays, lblCreditDays, txtCreditDays));
            wpHeader.Children.Add(AddChildren(spLeadDays, lblLeadDays, txtLeadDays));
            wpHeader.Children.Add(AddChildren(spPartyBalance, lblPartyBalance, txtPartyBalance));
            wpHeader.Children.Add(AddChildren(spDueDate, lblDueDate, dpDueDate));
            wpHeader.Children.Add(AddChildren(spPendingReceipts, lblPendingReceipts, btnPendingReceipts));
            wpHeader.Children.Add(AddChildren(spContraAccount, lblContraAccount, comboContraAccount));
            wpHeader.Children.Add(AddChildren(spTaxClass, lblTaxClass, comboTaxClass));
            wpHeader.Children.Add(AddChildren(spPriceList, lblPriceList, comboPriceList));
            wpHeader.Children.Add(AddChildren(spAgent, lblAgent, comboAgent));
            wpHeader.Children.Add(AddChildren(spTransporter, lblTransporter, comboTransporter));
            wpHeader.Children.Add(AddChildren(spVoucherType, lblVoucherType, comboVoucherType));
            wpHeader.Children.Add(AddChildren(spExecutive, lblExecutive, comboExecutive));
            wpHeader.Children.Add(AddChildren(spCostCentre, lblCostCentre, comboCostCentre));
            wpHeader.Children.Add(AddChildren(spCopyVNo, lblCopyVNo, txtCopyVNo, btnCopyFill));
            wpHeader.Children.Add(AddChildren(spRefBillNo, lblRefBillNo, txtRefBillNo));
            wpHeader.Children.Add(AddChildren(spRefBillDate, lblRefBillDate, dpRefBillDate));
            wpHeader.Children.Add(AddChildren(spLRNo, lblLRNo, txtLRNo));
            wpHeader.Children.Add(AddChildren(spLRDate, lblLRDate, dpLRDate));
            wpHeader.Children.Add(AddChildren(spBroker, lblBroker, txtBroker));
            wpHeader.Children.Add(AddChildren(spWaybill, lblWaybill, txtWaybill));
            wpHeader.Children.Add(AddChildren(spVehicle, lblVehicle, txtVehicle));
            wpHeader.Children.Add(AddChildren(spDriver, lblDriver, txtDriver));
            wpHeader.Children.Add(AddChildren(spRemarks, lblRemarks, txtRemarks));
            wpHeader.Children.Add(AddChildren(spChargesDeductions, lblChargesDeductions, btnChargesDeductions));
            wpHeader.Children.Add(AddChildren(spDNIP, lblDNIP, chbxDNIP));
            wpHeader.Children.Add(AddChildren(spInclusive, lblInclusive, chbxInclusive));
            wpHeader.Children.Add(AddChildren(spDocumentAttchment, lblDocumentAttchment, btnDocumentAttchment));
            wpHeader.Children.Add(AddChildren(spImport, lblImport, chbxImport, btnGSF, btnBrowse));
            lblDate.Content = "Date";
            dpDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("Date"));
            lblBranch.Content = "Branch";
            comboBranch.SetBinding(ComboBox.SelectedItemProperty, new Binding("Branch"));
            comboBranch.DisplayMemberPath = "Name";
            lblCurrency.Content = "Currency";
            comboCurrency.SetBinding(ComboBox.SelectedItemProperty, new Binding("Currency"));
            comboCurrency.DisplayMemberPath = "Name";
            lblExchangeRateType.Content = "Exchange Rate Type";
            comboExchangeRateType.SetBinding(ComboBox.SelectedItemProperty, new Binding("ExchangeRateType"));
            comboExchangeRateType.DisplayMemberPath = "Name";
            lblExchangeRate.Content = "Exchange Rate";
            txtExchangeRate.SetBinding(TextBox.TextProperty, new Binding("ExchangeRate"));
            lblLocation.Content = "Location";
            comboLocation.SetBinding(ComboBox.SelectedItemProperty, new Binding("Location"));
            comboLocation.DisplayMemberPath = "Name";
            lblStorageBin.Content = "Storage Bin";
            comboStorageBin.SetBinding(ComboBox.SelectedItemProperty, new Binding("StorageBin"));
            comboStorageBin.DisplayMemberPath = "Name";
            lblPartyAlias.Content = "Party Alias";
            comboPartyAlias.SetBinding(ComboBox.SelectedItemProperty, new Binding("PartyAlias"));
            comboPartyAlias.DisplayMemberPath = "Name";
            lblParty.Content = "Party";
            comboParty.SetBinding(ComboBox.SelectedItemProperty, new Binding("Party"));
            comboParty.DisplayMemberPath = "Name";
            lblGroup.Content = "Group";
            lblDescription.Content = "Description";
            txtDescription.SetBinding(TextBox.TextProperty, new Binding("Description"));
            lblCreditLimit.Content = "Credit Limit";
            lblCreditDays.Content = "Credit Days";
            lblLeadDays.Content = "Lead Days";
            lblPartyBalance.Content = "Party Balance";
            txtPartyBalance.SetBinding(TextBox.TextProperty, new Binding("PartyBalance"));
            lblDueDate.Content = "Due Date";
            dpDueDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("DueDate"));
            lblPendingReceipts.Content = "Pending Receipts";
            btnPendingReceipts.Content = "Pending Receipts";
            lblContraAccount.Content = "Contra Account";
            comboContraAccount.SetBinding(ComboBox.SelectedItemProperty, new Binding("ContraAccount"));
            comboContraAccount.DisplayMemberPath = "Name";
            lblTaxClass.Content = "Tax Class";
            comboTaxClass.SetBinding(ComboBox.SelectedItemProperty, new Binding("TaxClass"));
            comboTaxClass.DisplayMemberPath = "Name";
            lblPriceList.Content = "Price List";
            comboPriceList.SetBinding(ComboBox.SelectedItemProperty, new Binding("PriceList"));
            comboPriceList.DisplayMemberPath = "Name";
            lblAgent.Content = "Agent";
            comboAgent.SetBinding(ComboBox.SelectedItemProperty, new Binding("Agent"));
            comboAgent.DisplayMemberPath = "Name";
            lblTransporter.Content = "Transporter";
            comboTransporter.SetBinding(ComboBox.SelectedItemProperty, new Binding("Transporter"));
            comboTransporter.DisplayMemberPath = "Name";
            lblVoucherType.Content = "Voucher Type";
            comboVoucherType.SetBinding(ComboBox.SelectedItemProperty, new Binding("VoucherType"));
            comboVoucherType.DisplayMemberPath = "Name";
            lblExecutive.Content = "Executive";
            comboExecutive.SetBinding(ComboBox.SelectedItemProperty, new Binding("Executive"));
            comboExecutive.DisplayMemberPath = "Name";
            lblCostCentre.Content = "Cost Centre";
            comboCostCentre.SetBinding(ComboBox.SelectedItemProperty, new Binding("CostCentre"));
            comboCostCentre.DisplayMemberPath = "Name";
            lblCopyVNo.Content = "Copy VNo";
            txtCopyVNo.SetBinding(TextBox.TextProperty, new Binding("CopyVNo"));
            btnCopyFill.Content = "Copy Fill";
            lblRefBillNo.Content = "Ref Bill No";
            txtRefBillNo.SetBinding(TextBox.TextProperty, new Binding("RefBillNo"));
            lblRefBillDate.Content = "Ref Bill Date";
            dpRefBillDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("RefBillDate"));
            lblLRNo.Content = "LRNo";
            txtLRNo.SetBinding(TextBox.TextProperty, new Binding("LRNo"));
            lblLRDate.Content = "LRDate";
            dpLRDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("LRDate"));
            lblBroker.Content = "Broker";
            txtBroker.SetBinding(TextBox.TextProperty, new Binding("Broker"));
            lblWaybill.Content = "Waybill";
            txtWaybill.SetBinding(TextBox.TextProperty, new Binding("Waybill"));
            lblVehicle.Content = "Vehicle";
            txtVehicle.SetBinding(TextBox.TextProperty, new Binding("Vehicle"));
            lblDriver.Content = "Driver";
            txtDriver.SetBinding(TextBox.TextProperty, new Binding("Driver"));
            lblRemarks.Content = "Remarks";
            txtRemarks.SetBinding(TextBox.TextProperty, new Binding("Remarks"));
            lblChargesDeductions.Content = "Charges Deductions";
            btnChargesDeductions.Content = "Charges Deductions";
            lblDNIP.Content = "DNIP";
            chbxDNIP.Content = "DNIP";
            chbxDNIP.SetBinding(CheckBox.IsCheckedProperty, new Binding("DNIP"));
            lblInclusive.Content = "Inclusive";
            chbxInclusive.Content = "Inclusive";
            chbxInclusive.SetBinding(CheckBox.IsCheckedProperty, new Binding("Inclusive"));
            lblDocumentAttchment.Content = "Document Attchment";
            btnDocumentAttchment.Content = "Document Attchment";
            lblImport.Content = "Import";
            chbxImport.Content = "Import";
            chbxImport.SetBinding(CheckBox.IsCheckedProperty, new Binding("Import"));
            btnGSF.Content = "GSF";
            btnBrowse.Content = "Browse";
            wpSummary.Children.Add(AddChildren(spCharges, lblCharges, txtCharges));
            wpSummary.Children.Add(AddChildren(spDeductions, lblDeductions, txtDeductions));
            wpSummary.Children.Add(AddChildren(spRoundoff, lblRoundoff, txtRoundoff));
            wpSummary.Children.Add(AddChildren(spBillValue, lblBillValue, txtBillValue));
            lblCharges.Content = "Charges";
            txtCharges.SetBinding(TextBox.TextProperty, new Binding("Charges"));
            lblDeductions.Content = "Deductions";
            txtDeductions.SetBinding(TextBox.TextProperty, new Binding("Deductions"));
            lblRoundoff.Content = "Roundoff";
            txtRoundoff.SetBinding(TextBox.TextProperty, new Binding("Roundoff"));
            lblBillValue.Content = "Bill Value";
            txtBillValue.SetBinding(TextBox.TextProperty, new Binding("BillValue"));
            wpSerialNo.Children.Add(AddChildren(spSerialNo, lblSerialNo, txtSerialNo));
            wpSerialNo.Children.Add(AddChildren(spOR, lblor));
            wpSerialNo.Children.Add(AddChildren(spWSProduct, lblWSProduct, comboWSProduct));
            wpSerialNo.Children.Add(AddChildren(spAdd, lblAdd, btnAdd));
            lblSerialNo.Content = "Serial No";
            txtSerialNo.SetBinding(TextBox.TextProperty, new Binding("SerialNo"));
            lblor.Content = "or";
            lblWSProduct.Content = "WSProduct";
            comboWSProduct.DisplayMemberPath = "Name";
            comboWSProduct.SetBinding(ComboBox.SelectedItemProperty, new Binding("Product"));
            lblAdd.Content = "Add";
            btnAdd.Content = "Add";
            dgtmpProductAlias.Header = "Product Alias";
            dgtmpProductAlias.CellTemplate = CreateProductAliasTemplate();
            BindCellCombo(dgtmpProductAlias.CellTemplate, "ProductAlias");
            dgBody.Columns.Add(dgtmpProductAlias);
            dgtmpProduct.Header = "Product";
            dgtmpProduct.CellTemplate = CreateProductTemplate();
            BindCellCombo(dgtmpProduct.CellTemplate, "Product");
            dgBody.Columns.Add(dgtmpProduct);
            dgtcImage.Header = "Image";
            dgBody.Columns.Add(dgtcImage);
            dgtcCode.Header = "Code";
            dgtcCode.Binding = new Binding("Code");
            dgBody.Columns.Add(dgtcCode);
            dgtcDescription.Header = "Description";
            dgtcDescription.Binding = new Binding("Description");
            dgBody.Columns.Add(dgtcDescription);
            dgtcHSN.Header = "HSN";
            dgtcHSN.Binding = new Binding("HSN");
            dgBody.Columns.Add(dgtcHSN);
            dgtcBalance.Header = "Balance";
            dgtcBalance.Binding = new Binding("Balance");
            dgBody.Columns.Add(dgtcBalance);
            dgtcGroup.Header = "Group";
            dgBody.Columns.Add(dgtcGroup);
            dgtcWeight.Header = "Weight";
            dgBody.Columns.Add(dgtcWeight);
            dgtcConsignmentNo.Header = "Consignment No";
            dgtcConsignmentNo.Binding = new Binding("ConsignmentNo");
            dgBody.Columns.Add(dgtcConsignmentNo);
            dgtcTBrand.Header = "TBrand";
            dgBody.Columns.Add(dgtcTBrand);
            dgtcTCategory.Header = "TCategory";
            dgBody.Columns.Add(dgtcTCategory);
            dgtcTSubCategory.Header = "TSub Category";
            dgBody.Columns.Add(dgtcTSubCategory);
            dgtcBrand.Header = "Brand";
            dgtcBrand.Binding = new Binding("Brand");
            dgBody.Columns.Add(dgtcBrand);
            dgtcCategory.Header = "Category";
            dgtcCategory.Binding = new Binding("Category");
            dgBody.Columns.Add(dgtcCategory);
            dgtcSubCategory.Header = "Sub Category";
            dgtcSubCategory.Binding = new Binding("SubCategory");
            dgBody.Columns.Add(dgtcSubCategory);
            dgtcPartNo2.Header = "Part No2";
            dgtcPartNo2.Binding = new Binding("PartNo2");
            dgBody.Columns.Add(dgtcPartNo2);
            dgComboColor.Header = "Color";
            dgComboColor.DisplayMemberPath = "Name";
            dgComboColor.SelectedItemBinding = new Binding("Color");
            dgBody.Columns.Add(dgComboColor);
            dgComboSize.Header = "Size";
            dgComboSize.DisplayMemberPath = "Name";
            dgComboSize.SelectedItemBinding = new Binding("Size");
            dgBody.Columns.Add(dgComboSize);
            dgtcRack.Header = "Rack";
            dgtcRack.Binding = new Binding("Rack");
            dgBody.Columns.Add(dgtcRack);
            dgtcStyleNo.Header = "Style No";
            dgtcStyleNo.Binding = new Binding("StyleNo");
            dgBody.Columns.Add(dgtcStyleNo);
            dgPurchaseAcc.Header = "Purchase Acc";
            dgPurchaseAcc.CellTemplate = CreatePurchaseAccTemplate();
            BindCellCombo(dgPurchaseAcc.CellTemplate, "ContraAccount");
            dgBody.Columns.Add(dgPurchaseAcc);
            dgtcPendingVNo.Header = "Pending VNo";
            dgtcPendingVNo.Binding = new Binding("PendingVNo");
            dgBody.Columns.Add(dgtcPendingVNo);
            dgtcPendingQty.Header = "Pending Qty";
            dgtcPendingQty.Binding = new Binding("PendingQty");
            dgBody.Columns.Add(dgtcPendingQty);
            dgtcPendingBalanceQty.Header = "Pending Balance Qty";
            dgtcPendingBalanceQty.Binding = new Binding("PendingBalanceQty");
            dgBody.Columns.Add(dgtcPendingBalanceQty);
            dgUnit.Header = "Unit";
            dgUnit.CellTemplate = CreateUnitTemplate();
            BindCellCombo(dgUnit.CellTemplate, "Unit");
            dgBody.Columns.Add(dgUnit);
            dgtcCF.Header = "CF";
            dgtcCF.Binding = new Binding("CF");
            dgBody.Columns.Add(dgtcCF);
            dgtcQty.Header = "Qty";
            dgtcQty.Binding = new Binding("Qty");
            dgBody.Columns.Add(dgtcQty);
            dgtcQtyInBase.Header = "Qty In Base";
            dgtcQtyInBase.Binding = new Binding("QtyInBase");
            dgBody.Columns.Add(dgtcQtyInBase);
            dgtcNarration4.Header = "Narration4";
            dgtcNarration4.Binding = new Binding("Narration4");
            dgBody.Columns.Add(dgtcNarration4);
            dgtcTotalWeight.Header = "Total Weight";
            dgtcTotalWeight.Binding = new Binding("TotalWeight");
            dgBody.Columns.Add(dgtcTotalWeight);
            dgckbIsUnique.Header = "Is Unique";
            dgckbIsUnique.Binding = new Binding("IsUnique");
            dgBody.Columns.Add(dgckbIsUnique);
            dgtmpRMA.Header = "RMA";
            dgtmpRMA.CellTemplate = CreateRMATemplate();
            dgBody.Columns.Add(dgtmpRMA);
            dgtcRate.Header = "Rate";
            dgtcRate.Binding = new Binding("Rate");
            dgBody.Columns.Add(dgtcRate);
            dgtcMRP.Header = "MRP";
            dgtcMRP.Binding = new Binding("MRP");
            dgBody.Columns.Add(dgtcMRP);
            dgtcGross.Header = "Gross";
            dgtcGross.Binding = new Binding("Gross");
            dgBody.Columns.Add(dgtcGross);
            dgtcGrossInCC.Header = "Gross In CC";
            dgtcGrossInCC.Binding = new Binding("GrossInCC");
            dgBody.Columns.Add(dgtcGrossInCC);
            dgtcDiscRate.Header = "Disc Rate";
            dgtcDiscRate.Binding = new Binding("DiscRate");
            dgBody.Columns.Add(dgtcDiscRate);
            dgtcDisc.Header = "Disc";
            dgtcDisc.Binding = new Binding("Disc");
            dgBody.Columns.Add(dgtcDisc);
            dgtcDiscInCC.Header = "Disc In CC";
            dgtcDiscInCC.Binding = new Binding("DiscInCC");
            dgBody.Columns.Add(dgtcDiscInCC);
            dgtcSTRate.Header = "STRate";
            dgtcSTRate.Binding = new Binding("STRate");
            dgBody.Columns.Add(dgtcSTRate);
            dgtcST.Header = "ST";
            dgtcST.Binding = new Binding("ST");
            dgBody.Columns.Add(dgtcST);
            dgtcEdCessRate.Header = "Ed Cess Rate";
            dgtcEdCessRate.Binding = new Binding("EdCessRate");
            dgBody.Columns.Add(dgtcEdCessRate);
            dgtcEdCess.Header = "Ed Cess";
            dgtcEdCess.Binding = new Binding("EdCess");
            dgBody.Columns.Add(dgtcEdCess);
            dgtcSHEdCessRate.Header = "SHEd Cess Rate";
            dgtcSHEdCessRate.Binding = new Binding("SHEdCessRate");
            dgBody.Columns.Add(dgtcSHEdCessRate);
            dgtcSHEdCess.Header = "SHEd Cess";
            dgtcSHEdCess.Binding = new Binding("SHEdCess");
            dgBody.Columns.Add(dgtcSHEdCess);
            dgtcVATRate.Header = "VATRate";
            dgtcVATRate.Binding = new Binding("VATRate");
            dgBody.Columns.Add(dgtcVATRate);
            dgtcVAT.Header = "VAT";
            dgtcVAT.Binding = new Binding("VAT");
            dgBody.Columns.Add(dgtcVAT);
            dgtcVATInCC.Header = "VATIn CC";
            dgtcVATInCC.Binding = new Binding("VATInCC");
            dgBody.Columns.Add(dgtcVATInCC);
            dgtcCSTRate.Header = "CSTRate";
            dgtcCSTRate.Binding = new Binding("CSTRate");
            dgBody.Columns.Add(dgtcCSTRate);
            dgtcCST.Header = "CST";
            dgtcCST.Binding = new Binding("CST");
            dgBody.Columns.Add(dgtcCST);
            dgtcCessRate.Header = "Cess Rate";
            dgtcCessRate.Binding = new Binding("CessRate");
            dgBody.Columns.Add(dgtcCessRate);
            dgtcCess.Header = "Cess";
            dgtcCess.Binding = new Binding("Cess");
            dgBody.Columns.Add(dgtcCess);
            dgtcNet.Header = "Net";
            dgtcNet.Binding = new Binding("Net");
            dgBody.Columns.Add(dgtcNet);
            dgtcNetInCC.Header = "Net In CC";
            dgtcNetInCC.Binding = new Binding("NetInCC");
            dgBody.Columns.Add(dgtcNetInCC);
            dgComboExecutive.Header = "Executive";
            dgComboExecutive.DisplayMemberPath = "Name";
            dgComboExecutive.SelectedItemBinding = new Binding("Executive");
            dgBody.Columns.Add(dgComboExecutive);
            dgtcLineInfo.Header = "Line Info";
            dgtcLineInfo.Binding = new Binding("LineInfo");
            dgBody.Columns.Add(dgtcLineInfo);
            dgtcNarration1.Header = "Narration1";
            dgtcNarration1.Binding = new Binding("Narration1");
            dgBody.Columns.Add(dgtcNarration1);
            dgtcNarration5.Header = "Narration5";
            dgtcNarration5.Binding = new Binding("Narration5");
            dgBody.Columns.Add(dgtcNarration5);
            dgFooter.Columns.Add(dgtcFtrProductAlias);
            dgFooter.Columns.Add(dgtmpFtrProduct);
            dgFooter.Columns.Add(dgtcFtrImage);
            dgFooter.Columns.Add(dgtcFtrCode);
            dgFooter.Columns.Add(dgtcFtrDescription);
            dgFooter.Columns.Add(dgtcFtrHSN);
            dgtcFtrBalance.Binding = new Binding("Balance");
            dgFooter.Columns.Add(dgtcFtrBalance);
            dgFooter.Columns.Add(dgtcFtrGroup);
            dgFooter.Columns.Add(dgtcFtrWeight);
            dgFooter.Columns.Add(dgtcFtrConsignmentNo);
            dgFooter.Columns.Add(dgtcFtrTBrand);
            dgFooter.Columns.Add(dgtcFtrTCategory);
            dgFooter.Columns.Add(dgtcFtrTSubCategory);
            dgFooter.Columns.Add(dgtcFtrBrand);
            dgFooter.Columns.Add(dgtcFtrCategory);
            dgFooter.Columns.Add(dgtcFtrSubCategory);
            dgFooter.Columns.Add(dgtcFtrPartNo2);
            dgFooter.Columns.Add(dgtcFtrColor);
            dgFooter.Columns.Add(dgtcFtrSize);
            dgFooter.Columns.Add(dgtcFtrRack);
            dgFooter.Columns.Add(dgtcFtrStyleNo);
            dgFooter.Columns.Add(dgtmpFtrPurchaseAcc);
            dgFooter.Columns.Add(dgtcFtrPendingVNo);
            dgFooter.Columns.Add(dgtcFtrPendingQty);
            dgFooter.Columns.Add(dgtcFtrPendingBalanceQty);
            dgFooter.Columns.Add(dgtmpFtrUnit);
            dgFooter.Columns.Add(dgtcFtrCF);
            dgtcFtrQty.Binding = new Binding("Qty");
            dgFooter.Columns.Add(dgtcFtrQty);
            dgtcFtrQtyInBase.Binding = new Binding("QtyInBase");
            dgFooter.Columns.Add(dgtcFtrQtyInBase);
            dgFooter.Columns.Add(dgtcFtrNarration4);
            dgtcFtrTotalWeight.Binding = new Binding("TotalWeight");
            dgFooter.Columns.Add(dgtcFtrTotalWeight);
            dgFooter.Columns.Add(dgtcFtrIsUnique);
            dgFooter.Columns.Add(dgtmpFtrRMA);
            dgFooter.Columns.Add(dgtcFtrRate);
            dgFooter.Columns.Add(dgtcFtrMRP);
            dgtcFtrGross.Binding = new Binding("Gross");
            dgFooter.Columns.Add(dgtcFtrGross);
            dgtcFtrGrossInCC.Binding = new Binding("GrossInCC");
            dgFooter.Columns.Add(dgtcFtrGrossInCC);
            dgFooter.Columns.Add(dgtcFtrDiscRate);
            dgtcFtrDisc.Binding = new Binding("Disc");
            dgFooter.Columns.Add(dgtcFtrDisc);
            dgtcFtrDiscInCC.Binding = new Binding("DiscInCC");
            dgFooter.Columns.Add(dgtcFtrDiscInCC);
            dgFooter.Columns.Add(dgtcFtrSTRate);
            dgtcFtrST.Binding = new Binding("ST");
            dgFooter.Columns.Add(dgtcFtrST);
            dgFooter.Columns.Add(dgtcFtrEdCessRate);
            dgtcFtrEdCess.Binding = new Binding("EdCess");
            dgFooter.Columns.Add(dgtcFtrEdCess);
            dgFooter.Columns.Add(dgtcFtrSHEdCessRate);
            dgtcFtrSHEdCess.Binding = new Binding("SHEdCess");
            dgFooter.Columns.Add(dgtcFtrSHEdCess);
            dgFooter.Columns.Add(dgtcFtrVATRate);
            dgtcFtrVAT.Binding = new Binding("VAT");
            dgFooter.Columns.Add(dgtcFtrVAT);
            dgtcFtrVATInCC.Binding = new Binding("VATInCC");
            dgFooter.Columns.Add(dgtcFtrVATInCC);
            dgFooter.Columns.Add(dgtcFtrCSTRate);
            dgtcFtrCST.Binding = new Binding("CST");
            dgFooter.Columns.Add(dgtcFtrCST);
            dgFooter.Columns.Add(dgtcFtrCessRate);
            dgtcFtrCess.Binding = new Binding("Cess");
            dgFooter.Columns.Add(dgtcFtrCess);
            dgtcFtrNet.Binding = new Binding("Net");
            dgFooter.Columns.Add(dgtcFtrNet);
            dgtcFtrNetInCC.Binding = new Binding("NetInCC");
            dgFooter.Columns.Add(dgtcFtrNetInCC);
            dgFooter.Columns.Add(dgtmpFtrExecutive);
            dgFooter.Columns.Add(dgtcFtrLineInfo);
            dgtcFtrNarration1.Binding = new Binding("Narration1");
            dgFooter.Columns.Add(dgtcFtrNarration1);
            dgtcFtrNarration5.Binding = new Binding("Narration5");
            dgFooter.Columns.Add(dgtcFtrNarration5);
            AddChildren(wpCustomRunBinding, starProductAlias, starColor, starSize, starMRP, starRate, starGross, starDiscRate, starDisc, starVATRate, starVAT, starCSTRate, starCST, starNet, starExecutive, starLineInfo, starPurchaseAcc);
            ConnectLayoutEvents();
        }

        private static TPanel AddChildren<TPanel>(TPanel panel, params UIElement[] children) where TPanel : Panel
        {
            foreach (UIElement child in children)
                panel.Children.Add(child);
            return panel;
        }

        /// <summary>A master cell's combo shows the masters' names and holds the row's member of the given name.</summary>
        private static void BindCellCombo(DataTemplate template, string memberName)
        {
            template.VisualTree.SetValue(ItemsControl.DisplayMemberPathProperty, "Name");
            template.VisualTree.SetBinding(ComboBox.SelectedItemProperty, new Binding(memberName));
        }

        #endregion
    }
}
