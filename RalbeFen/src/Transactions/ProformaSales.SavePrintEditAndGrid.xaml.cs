using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The proforma sales screen's fields and transaction commands, as the sales order screen
    /// (same view model) does them: a voucher is saved through uspSaveTrans, updated through
    /// uspUpdateTrans and loaded for edit, view and reprint through SPFILLEDITEDTRANSDATAVALUES.
    /// With RMA and reserved stock on, the lines' stock moves from the storage bin to the reserve
    /// bin.
    /// </summary>
    public partial class ProformaSales : UserControl, ITransaction
    {
        LandevelMenuItemData _fmData;
        SalesInvoicesViewModel _viewModel;
        int voucherNo, editedVoucherNo;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ListHelper lh;
        TrailVersionHelper tvh;
        ImportHelper ih;
        MSGHelper msh;
        AccountBarcodeHelper abh;
        VoucherSeriesNoDisplayHelper vsd;
        MasterComboHelper mch;
        TransCommonHelper tch;
        List<XElement> checkWithDBConfigList;
        List<SplitableBarcodeConfigurationData> sBConfigList;

        #region Save, print and reprint
        int TransactionSave()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            dgBodyRowEditEndingProcess(dgBody, null);
            int result = Convert.ToInt32(editMode ? UpdateMechanism(false) : SaveMechanism());
            if (result > 0)
            {
                ClearingTheTransactionValues();
                SetConfigurationDefaultValues();
                _viewModel.UpdateFooterData();
                _viewModel._transId = 0;
                editMode = false;
                comboBranch.IsEnabled = true;
            }
            return result;
        }

        bool SaveMechanism()
        {
            bool saved = false;
            if (ValidTransaction())
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                string result = dch.GetResultFromDataBase(SPName.uspSaveTrans.ToString(), GetXElementForSave(), TransType.ProformaSales.ToString());
                saved = int.TryParse(result, out voucherNo) && voucherNo > 0;
                if (saved)
                {
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    if (_viewModel._documentAttachmentsData != null)
                        new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
                }
                else
                    msh.MessageBox(MessageType.Warning, "Please check the entered values.");
            }
            return saved;
        }

        /// <summary>An update answers with an empty result when it succeeds.</summary>
        bool UpdateMechanism(bool printMode)
        {
            bool updated = false;
            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.uspVoucherImportExport.ToString());
                string result = dch.GetResultFromDataBase(SPName.uspUpdateTrans.ToString(), GetXElementForSave(), TransType.ProformaSales.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    updated = true;
                    msh.MessageBox(MessageType.Information, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo) + "' updated successfully.");
                    SetColorToTheLastVoucherNo();
                }
            }
            return updated;
        }

        /// <summary>
        /// The voucher (left out on update, which keeps the edited number), header, rows, the
        /// reserved stock when stock is reserved, attachments and the summary.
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
            xEle.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetProductsDataXElementRowWiseForProformaSales());
            if (LoginUserOptions.EnableRMA && LoginUserOptions.ReserveStockInProformaSales)
                xEle.Add(_viewModel.GetStockLedgerDataXElementRowWiseForProformaSales(), _viewModel.GetStockLedgerDataXElementRowWiseForReserveBin(),
                    _viewModel.GetStockValuationDataXElementRowWiseForProformaSales(), _viewModel.GetStockValuationDataXElementRowWiseForReserveBin(),
                    _viewModel.GetAccountingBarcodesDataXElementRowWiseForProformaSales(), _viewModel.GetAccountingBarcodesDataXElementRowWiseForReserveBin());
            xEle.Add(_viewModel.GetDocumentAttachmentsDataXElement(), _viewModel.GetSummaryDataXElement());
            return xEle;
        }

        void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        void TransactionPrintDesingn()
        {
            List<PrintingDataObjects> objectsList = new List<PrintingDataObjects>();
            objectsList.Add(new PrintingDataObjects() { Name = "Proforma Sales", Obj = new SalesInvoicesBodyData(_viewModel) });
            objectsList.Add(new PrintingDataObjects() { Name = "Charges Deductions", Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2") });
            new NewPrintDesignHelper(_fmData.MenuItemId).PrintDesignProcess(_viewModel._headerData, objectsList, _viewModel._footerData, ValdaVio.PrintMode.Print.ToString());
        }

        /// <summary>A new voucher is saved and then printed; an edited one is updated first.</summary>
        bool TransactionPrint()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            dgBodyRowEditEndingProcess(dgBody, null);
            bool status = editMode ? UpdateMechanism(true) : SaveMechanism();
            editMode = false;
            return status && PrintMechanism(1);
        }

        /// <summary>The print sources are named as the multi-voucher print names them.</summary>
        bool PrintMechanism(int printVariation)
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            List<SalesInvoicesBodyData> rows = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).ToList();
            List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
            printingDataList.Add(new PrintingDataObjects() { Name = "Proforma Sales", ObjList = rows });
            printingDataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = rows });
            printingDataList.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
            bool status = new NewPrintHelper(_fmData.MenuItemId).PrintProcess(_viewModel._headerData, printingDataList, _viewModel._footerData, true, printVariation);
            if (status)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
            }
            return status;
        }

        bool TransactionReprint()
        {
            ReprintWindow reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            reprintWindow.txtVoucherSeries.Focus();
            reprintWindow.cwin.ShowDialog();
            if (reprintWindow.cwin.OKClicked)
                ReprintMechanism(reprintWindow.VoucherSeries, reprintWindow.VoucherNo);
            return true;
        }

        void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                if (!string.IsNullOrEmpty(EditProcess(reprintVoucherSeries, reprintVoucherNo)))
                {
                    editMode = false;
                    _voucherSeries = reprintVoucherSeries;
                    voucherNo = reprintVoucherNo;
                    PrintMechanism(2);
                }
                RefreshTransaction();
            }
            else
                TransactionReprint();
        }
        #endregion

        #region Edit
        void TransactionEdit()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
                EditMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
        }

        /// <summary>
        /// The voucher must be valid, not cancelled and have no executed pendings, and the edit OTP
        /// must be given.
        /// </summary>
        void EditMechanism(string vs, int vn)
        {
            if (vn > 0 && !string.IsNullOrEmpty(vs))
            {
                string vsnoWithChar = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
                if (!ch.GivenIdIsValid(vs, vn, _fmData.MenuItemId))
                    msh.MessageBox(MessageType.Information, "Transaction '" + vsnoWithChar + "' can not be edited");
                else if (!ch.CheckForVoucherCancellation(vs, vn, _fmData.MenuItemId))
                    msh.MessageBox(MessageType.Warning, "Transaction '" + vsnoWithChar + "' is Cancelled");
                else if (ch.CheckPendingsExecuted(vs, vn, _fmData.MenuItemId) != 0)
                {
                    new GetLinkedTransactionWindowUC(vsnoWithChar, true, _fmData.MenuItemId);
                    _viewModel.ClearBody();
                }
                else if (ch.GenerateOTPForDeletionOrEditionProcess(vs, vn, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                    DoEditMechanism(vs, vn);
            }
            else
                TransactionEdit();
        }

        /// <summary>An empty answer leaves edit mode and reopens the voucher prompt.</summary>
        void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            if (string.IsNullOrEmpty(EditProcess(voucherSeries_Edit, voucherNo_Edit)))
            {
                editMode = false;
                TransactionEdit();
            }
            else
                comboBranch.IsEnabled = false;
        }

        /// <summary>
        /// Loads the saved voucher into the screen (edit mode on) and returns the database answer,
        /// or an empty string (with a message) when it is not found.
        /// </summary>
        string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement inputXEle = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", voucherSeries_Edit),
                new XAttribute("VN", voucherNo_Edit)));
            string result = dch.GetResultFromDataBase(SPName.SPFILLEDITEDTRANSDATAVALUES.ToString(), inputXEle, TransType.EditMechanism.ToString());
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                return string.Empty;
            }
            ClearingTheTransactionValues();
            XElement resultXEle = XElement.Parse(result);
            editMode = true;
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForProformaSales(resultXEle, true, editMode);
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            editedVoucherNo = voucherNo_Edit;
            string editedVS = tvh.GetEditedVoucherVS(resultXEle);
            editedVoucherSeries = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVS)[0];
            _viewModel._headerData.LastVNo = editedVS;
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
            if (LoginUserOptions.EnableRMA)
                abh.SetNonEditableFieldsInBody(_viewModel._bodyDataSource, dgBody);
            return result;
        }
        #endregion

        #region Charges and search panel
        ChargesDeductionsUC GetChargesDeductionsUC()
        {
            return new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");
        }

        /// <summary>
        /// The products given an issued quantity in the bin's search panel become rows (a product
        /// already in the body takes the quantity on); the panel reopens after each Add.
        /// </summary>
        void SearchPanel()
        {
            if (_viewModel._headerData.StorageBin == null || _viewModel._headerData.StorageBin.Id <= 0)
            {
                msh.MessageBox(MessageType.Message, "Please select the Bin.");
                comboStorageBin.Focus();
                return;
            }
            SearchPanelUC scanPnlUC = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
            CustomWindow customWin = new CustomWindow(scanPnlUC, "Add", "Close", "Search Panel") { Width = 1300, Height = 520 };
            customWin.ShowDialog();
            if (!customWin.OKClicked)
                return;
            var dataList = scanPnlUC._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
            if (dataList.Count == 0)
                return;
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            foreach (var data in dataList)
            {
                SalesInvoicesBodyData row = _viewModel._bodyDataSource.FirstOrDefault(x => x.LineInfo.Equals(data.LineInfo));
                if (row == null)
                {
                    row = new SalesInvoicesBodyData(_viewModel);
                    row.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                    row.LineInfo = data.LineInfo;
                    row.Color = data.Color;
                    row.Size = data.Size;
                    row.MRP = data.MRP;
                    row.Rate = data.SalesRate;
                    row.ExpiryDate = data.ExpiryDate;
                    if (row.Executive.Id == 0) row.Executive = _viewModel._headerData.Executive;
                    _viewModel._bodyDataSource.Add(row);
                }
                row.Qty += data.QtyIssued;
            }
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            _viewModel.UpdateFooterData();
            _viewModel.DoNotAllowDuplicateProductsInSales();
            SearchPanel();
        }
        #endregion

        #region Header handlers
        void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
            _viewModel.LocationList = _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0
                ? ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id) : new List<CommonMstData>();
            comboLocation.ItemsSource = _viewModel.LocationList;
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts && comboParty.Tag == null)
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(LoginUserOptions.ShowOnlyCustomersInSales ? new MstTypeGroup().CustomerAccountsWithCashBankODAccounts
                    : new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
                comboParty.ItemsSource = _viewModel.PartyList;
            }
        }

        /// <summary>The location's bins: damaged bins are left out of the storage and reserve bins.</summary>
        void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.StorageBinList = _viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0
                ? ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id) : new List<CommonMstData>();
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboReserveBin.ItemsSource = _viewModel.StorageBinList;
        }

        void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
            if (LoginUserOptions.EnableMasterAlias && !isPartyAlias)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }
        }

        void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && !isParty)
            {
                isPartyAlias = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
        }

        /// <summary>Rows brought in from pendings belong to the old branch or party and are dropped.</summary>
        void ClearingThePendingDataByChangingBranchOrParty()
        {
            if (_viewModel._bodyDataSource.Count > 1)
            {
                _viewModel._bodyDataSource = new ObservableCollection<SalesInvoicesBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }
            _viewModel.UpdateFooterData();
        }

        /// <summary>A zero exchange rate becomes 1, so converted amounts never become zero.</summary>
        void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
                _viewModel._headerData.ExchangeRate = 1;
        }
        #endregion

        #region Body grid
        /// <summary>Clicking the row number selects the whole row, which Delete then removes.</summary>
        void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
        }

        void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DeleteCurrentRow();
        }

        /// <summary>The grid always keeps a row; the user confirms the deletion.</summary>
        void DeleteCurrentRow()
        {
            if (_viewModel._bodyDataSource.Count > 1 && msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No"))
            {
                _viewModel._bodyDataSource.Remove(dgBody.CurrentCell.Item as SalesInvoicesBodyData);
                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                _viewModel.UpdateFooterData();
                _viewModel.DoNotAllowDuplicateProductsInSales();
            }
        }

        void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteCurrentRow();
                    dgBody.Focus();
                }
                else
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Totals are refreshed, and a new row is added once every row has a product and a
        /// quantity; focus moves to it only on a real edit ending.
        /// </summary>
        void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.UpdateFooterData();
            if (_viewModel._bodyDataSource.Count > 0 && _viewModel._bodyDataSource.All(x => x.Product.Id > 0 && x.Qty > 0))
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
            _viewModel.DoNotAllowDuplicateProductsInSales();
        }

        /// <summary>The footer column follows the body column the user drags (once per drag).</summary>
        void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                dgFooter.ColumnFromDisplayIndex(currentDisplayIndex).DisplayIndex = e.Column.DisplayIndex;
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }
        #endregion
    }
}
