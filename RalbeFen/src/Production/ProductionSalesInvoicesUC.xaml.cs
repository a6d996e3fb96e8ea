/*
 * Handles the body grids, saving, import saving and editing of a production sales invoice screen
 * whose data lives in _viewModel. Grid events add a row only when every row is complete, and
 * delete a row together with its linked BOM output rows. SaveTransaction saves a new invoice as
 * one "Trans" XML document sent to a stored procedure, or saves imported rows as one invoice per
 * group of rows sharing party, dates, reference, remarks, voucher type and executive, or updates
 * an invoice loaded earlier through EditTransaction. editMode, _viewModel._transId,
 * _voucherSeries, voucherNo, editedVoucherNo and editedVoucherSeries are shared state: EditProcess
 * sets editMode and the edited voucher values, the update path reads them, and a successful
 * SaveTransaction resets editMode and the transaction id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using PrivoLia.ProductionModels;
using TalleTor.Rules;
using TalleTor.Constants;
using ZendaVan;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using GarlaRex;
using DevExpress.Xpf.Grid;
using RalbeFen.Reports;
using System.Xml.Linq;
using GarlaRex.Helpers;

namespace RalbeFen.Production
{
    public partial class ProductionSalesInvoicesUC : UserControl, ITransaction
    {
        /// <summary>
        /// Deletes the current row on the Delete key, but only in full-row selection mode, which
        /// DataGridRNo_MouseLeftButtonUp turns on when the row number is clicked; other keys and
        /// modes fall through to the normal cell handling.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var col = dgBody.CurrentCell;
                    // At least one row must stay in the grid, so with a single row the Delete key
                    // only resets the selection mode.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        var data = dgBody.CurrentCell.Item as ProductionSalesBodyData;
                        if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            // Counts the BOM output rows linked to this row's finished good and
                            // calls the removal helper that many times, because each call removes
                            // just one matching row; for example, two linked rows need two calls.
                            var finishedProductCount = _viewModel._bodyDataSourceForBOMProducts.Where(x => x.FinishedGood.Id.Equals(data.FinishedGood.Id)).Count();
                            for (int i = 0; i < finishedProductCount; i++)
                            {
                                removeOutputProductsOfFinishedProductForBOM(data.FinishedGood.Id);
                            }

                            _viewModel._bodyDataSource.Remove(data);
                            // Renumbers the row headers to match the shorter collection, since
                            // LoadingRow only numbers rows as they are created.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            // Footer totals are recomputed so they no longer include the deleted
                            // row.
                            _viewModel.UpdateFooterData();

                            msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                        }

                    }
                    // Returns the grid to cell selection so the next Delete key edits a cell
                    // instead of removing another row.
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    var sbd = dgBody.CurrentCell.Item as ProductionSalesBodyData;
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // Runs for every key, so full-row mode lasts only until the next key press on the
            // grid.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Removes the first BOM output row whose finished good matches the id and renumbers the
        /// BOM grid; the loop stops right after the removal, so callers repeat the call once for
        /// each matching row.
        /// </summary>
        private void removeOutputProductsOfFinishedProductForBOM(long finishedgoodId)
        {
            if (_viewModel._bodyDataSourceForBOMProducts.Count > 0)
            {
                foreach (var item in _viewModel._bodyDataSourceForBOMProducts)
                {
                    if (finishedgoodId == item.FinishedGood.Id)
                    {
                        _viewModel._bodyDataSourceForBOMProducts.Remove(item);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody1, _viewModel._bodyDataSourceForBOMProducts.Count);
                        break;
                    }
                }
            }
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show one-based positions, so the row at index 0 is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Totals are refreshed at the end of every row edit, and a new row with header master
        /// values is appended only when CanAddNewRow finds no incomplete row; focus then moves to
        /// the first cell of the new row.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.UpdateFooterData();
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Check all rows have products and qtys
        /// </summary>
        /// <returns></returns>
        private bool CanAddNewRow()
        {
            // Any row with no product (id below 1) or a zero quantity blocks a new row; for
            // example, rows with quantities 5 and 0 give false. An empty collection returns true.
            foreach (var b in _viewModel._bodyDataSource)
                if (b.Product.Id < 1 || b.Qty == 0)
                    return false;
            return true;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Switches to full-row mode so that a following Delete key in dgBody_PreviewKeyDown
            // removes the whole row that was clicked.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = (dgBody.CurrentCell.Item as ProductionSalesBodyData);
        }

        /// <summary>
        /// Delete current row event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            // Same deletion steps as the Delete key path: at least one row is kept, linked BOM
            // output rows go first, then headers and footer totals are refreshed.
            var col = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                var data = dgBody.CurrentCell.Item as ProductionSalesBodyData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    var finishedProductCount = _viewModel._bodyDataSourceForBOMProducts.Where(x => x.FinishedGood.Id.Equals(data.FinishedGood.Id)).Count();
                    for (int i = 0; i < finishedProductCount; i++)
                    {
                        removeOutputProductsOfFinishedProductForBOM(data.FinishedGood.Id);
                    }

                    _viewModel._bodyDataSource.Remove(data);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();

                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        #region Transaction Interface Implementation

        public int TransID { get; set; }

        public string TransName { get; set; }

        public int SaveTransaction()
        {
            // The pending id is fetched for the header branch before either path runs, because the
            // save and update XML build pending data from it.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int result = 0;
            if (editMode == false)
                result = TransSaveProcess();
            else
                result = TransUpdateProcess();

            // After a successful save or update the form is cleared and the transaction id and
            // editMode are reset, so the next save creates a new invoice.
            if (result > 0)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();

                _viewModel._transId = 0;
                editMode = false;
            }
            return result;
        }

        /// <summary>
        /// Save Process
        /// </summary>
        /// <returns></returns>
        private int TransSaveProcess()
        {
            // Import 0 saves the screen as one invoice and Import 1 saves imported rows group by
            // group; any other value saves nothing and returns 0. Booleans convert to 1 or 0.
            int result = 0;
            if (_viewModel._headerData.Import == 0)
                result = Convert.ToInt32(SaveMechanism());
            else if (_viewModel._headerData.Import == 1)
            {
                if (ImportValidation())
                {
                    result = Convert.ToInt32(ImportSaveProcess(false));
                    if (result > 0)
                    {
                        // The last voucher display is updated once after all groups are saved,
                        // using the LastVNo that the last saved group left.
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                        msh.MessageBox(MessageType.Information, "Transactions saved successfully.");
                    }
                }
            }
            return result;
        }

        private bool ImportValidation()
        {
            // Both header checks run before their results are combined; body rows are checked only
            // when the header passes.
            bool headerReqReslut = ch.DoUserRequiredHeaderValidation(wpHeader);
            bool importHeaderResult = ImportHeaderValidation();
            if (importHeaderResult && headerReqReslut)
            {
                bool bodyReqResult = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                bool impBodyResult = ImportBodyValidation();
                if (impBodyResult && bodyReqResult)
                    return true;
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter required fields in Body.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter required fields in Header.");
                return false;
            }
        }

        /// <summary>
        /// Needs more than one row, because the last row is the blank entry row. The counter skips
        /// that last row, so with 3 rows only rows 1 and 2 must have a party, contra account,
        /// product and a positive quantity.
        /// </summary>
        private bool ImportBodyValidation()
        {
            bool result = false;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                int i = 0;
                foreach (var s in _viewModel._bodyDataSource)
                {
                    i = i + 1;
                    if (i < _viewModel._bodyDataSource.Count)
                    {
                        if (s.Party.Id > 0 && s.ContraAccount.Id > 0 && s.Product.Id > 0 && s.Qty > 0)
                            result = true;
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please enter required fields in body.");
                            return false;
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter at least one row in body.");
                return false;
            }
            return result;
        }

        private bool ImportHeaderValidation()
        {
            // Null checks come first so the Id checks cannot read a missing master; each of
            // branch, location and storage bin must have an id above 0.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Location != null && _viewModel._headerData.StorageBin != null)
            {
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0 && _viewModel._headerData.StorageBin.Id > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Update Process
        /// </summary>
        /// <returns></returns>
        private int TransUpdateProcess(bool printMode = false)
        {
            int result = 0;
            // printMode is passed through so a print request can restore the edited voucher series
            // and number after the update.
            result = Convert.ToInt32(UpdateMechanism(printMode));

            if (result > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return result;
        }

        private void SetColorToTheLastVoucherNo()
        {
            // Builds the displayed voucher text as series, a space and number, for example series
            // "SI" and number 42 give "SI 42".
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo.ToString(); //place the last voucherNo
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Piece of xml that is read by Operational Data base
        /// </summary>
        private XElement GetXElementForSave()
        {
            // The voucher series is computed here and kept in _voucherSeries, which SaveMechanism
            // later shows and stores, so this method must run before those steps;
            // _viewModel._transId must already be set because the voucher element uses it.
            XElement rootelement = new XElement("Trans");
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, String.Empty, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucherelement = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId,_viewModel._headerData.ManualVoucher);
            XElement headerelements = _viewModel.GetHeaderDataXElement();
            XElement bodyelements = _viewModel.GetProductsDataXElementRowWise();
            XElement collectionelements = _viewModel.GetCollectionDataXElement();
            XElement pendingBllealmts = _viewModel.GetPendingBalanceDataXElement();
            XElement pendingBllealmtForForms = _viewModel.GetPendingBalanceDataXElementForForms();
            XElement pendingsetoffelements = _viewModel.GetPendingSetoffDataXElement();
            XElement ledgerelements = _viewModel.GetLedgerDataXElementRowWiseForAT();
            XElement pbbatchelementstorage = _viewModel.GetStockLedgerDataXElementRowWiseForOutput();
            XElement taxableChargesEle = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._taxableChargesDataSource.ToList());
            XElement summaryElements = _viewModel.GetSummaryDataXElement();
            XElement paymentsdataelements = _viewModel.GetPaymentsDataXElement();
            XElement billsadjustmentdataelements = _viewModel.GetBillsAdjustmentDataXElement();
            XElement btxaccountselements = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement exchangeelement = _viewModel.GetExchangeXElementData();

            // In edit mode the voucher element is left out, because the invoice already has its
            // voucher number; the other child elements keep the same order in both cases.
            if (editMode)
            {
                rootelement.Add(headerelements, bodyelements, collectionelements, pendingBllealmts, pendingBllealmtForForms, pendingsetoffelements, ledgerelements, pbbatchelementstorage, taxableChargesEle, summaryElements, paymentsdataelements, billsadjustmentdataelements, btxaccountselements, exchangeelement);
            }
            else
            {
                rootelement.Add(voucherelement, headerelements, bodyelements, collectionelements, pendingBllealmts, pendingBllealmtForForms, pendingsetoffelements, ledgerelements, pbbatchelementstorage, taxableChargesEle, summaryElements, paymentsdataelements, billsadjustmentdataelements, btxaccountselements, exchangeelement);
            }
            return rootelement;
        }

        private bool SaveMechanism()
        {
            bool result = false;
            if (ValidTransaction())
            {
                // The new transaction id is the last id for this branch and user plus one.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                var element = GetXElementForSave();
                var res = dch.GetResultFromDataBase(SPName.USP_SAVE_PRODUCTION_SALE_INVOICES_ROW_WISE.ToString(), element, TransType.SAVE.ToString());
                // The procedure returns the new voucher number as text; the save counts as done
                // only when it parses and is above 0.
                result = int.TryParse(res, out voucherNo);

                if (result && voucherNo > 0)
                {
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _voucherSeries + " " + voucherNo.ToString());
                    _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo.ToString();       //place the last voucherno
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    // The SMS is sent only after a successful save, using the saved header and
                    // footer data.
                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
                else if (!result)
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            return result;
        }

        private bool ImportSaveProcess(bool printMode = false)
        {
            bool result = false;

            // The trailing blank entry row is removed first, so it forms no group of its own. The
            // row is put back if the save fails.
            var blankEntryRow = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            // Rows are grouped by date, party, reference bill number and date, remarks, voucher
            // type and executive; each group becomes one invoice, and its party, voucher type and
            // executive are loaded again from their master ids.
            var groups = from t in _viewModel._bodyDataSource
                      group t by new { t.DateAsyyyyMMdd, PartyId = t.Party.Id, t.RefBillNo, t.Remarks, VoucherTypeId = t.VoucherType.Id, t.RefBillDateAsString, ExecutiveId = t.Executive.Id } into grp
                      select new ProductionSalesBodyData(_viewModel)
                      {
                          Date = Convert.ToDateTime(grp.Key.DateAsyyyyMMdd),
                          Party = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.PartyId.ToString()),
                          RefBillNo = grp.Key.RefBillNo,
                          Remarks = grp.Key.Remarks,
                          VoucherType = lh.GetCommonMstData(grp.Key.VoucherTypeId),
                          RefBillDate = Convert.ToDateTime(grp.Key.RefBillDateAsString),
                          Executive = lh.GetCommonMstData(grp.Key.ExecutiveId),
                      };
            var list = groups.ToList();

            if (list != null && list.Count > 0)
            {
                foreach (var item in list)
                {
                    // Collects the rows of this group by comparing the same fields, with dates
                    // compared by day only, so each saved invoice contains all rows of its group.
                    var filterList = _viewModel._bodyDataSource.Where(x => x.Date.Date.Equals(Convert.ToDateTime(item.Date).Date) && x.Party.Id.Equals(item.Party.Id)
                    && x.RefBillNo.Equals(item.RefBillNo) && x.Remarks.Equals(item.Remarks) && x.VoucherType.Id.Equals(item.VoucherType.Id) && x.RefBillDate.Date.Equals(Convert.ToDateTime(item.RefBillDate).Date) && x.Executive.Id.Equals(item.Executive.Id)).ToList();

                    if (filterList != null && filterList.Count > 0)
                    {
                        // Each group is saved as its own transaction; the loop stops at the first
                        // failure, and groups saved before it stay saved. With no groups the
                        // result stays false.
                        result = SavingTransactionsProcess(filterList);

                        if (result == false)
                            break;
                    }
                }
            }

            if (result == false)
                _viewModel._bodyDataSource.Add(blankEntryRow);

            return result;
        }

        private bool SavingTransactionsProcess(List<ProductionSalesBodyData> filterList)
        {
            bool result = false;
            // The pending and transaction ids are fetched again for every group, so each group
            // gets its own new transaction id, for example last id 10 gives 11 for the first group
            // and 12 for the next once 11 is stored.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            var element = GetXElementForSave(filterList);
            var res = dch.GetResultFromDataBase(SPName.USP_SAVE_IMPORT_PRODUCTION_SALES.ToString(), element, TransType.SAVE.ToString());
            result = int.TryParse(res, out voucherNo);

            if (result && voucherNo > 0)
            {
                // LastVNo is updated quietly for each group; the display and message come once
                // from TransSaveProcess.
                _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo.ToString();       //place the last voucherno
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else if (!result)
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return result;
        }

        /// <summary>
        /// xml for importing order invoices
        /// </summary>
        /// <param name="filterList"></param>
        /// <returns></returns>
        private XElement GetXElementForSave(List<ProductionSalesBodyData> filterList)
        {
            // Header and collection data come from the first row of the group, so the caller must
            // pass a non-empty list. Unlike the single save, no charges, payments, bills
            // adjustment or exchange elements are added, and the voucher series also uses the
            // header party and contra account.
            XElement rootelement = new XElement("Trans");
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucherelement = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerelements = _viewModel.GetHeaderDataXElementForImport(filterList[0]);
            XElement bodyelements = _viewModel.GetProductsDataXElementRowWiseSalesInvoiceMultiple(filterList);
            XElement collectionelements = _viewModel.GetCollectionDataXElementForImport(filterList[0]);
            XElement pendingBllealmts = _viewModel.GetPendingBalanceDataXElementForSalesInvoicesMultiple(filterList);
            XElement pendingBllealmtForForms = _viewModel.GetPendingBalanceDataXElementForForms(filterList);
            XElement pendingsetoffelements = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);
            XElement ledgerelements = _viewModel.GetLedgerDataXElementRowWiseForSIImportSave(filterList);
            XElement pbbatchelementstorage = _viewModel.GetStockLedgerDataXElementRowWiseForSIForImportSave(filterList);
            XElement summaryElements = _viewModel.GetSummaryDataXElementForSalesInvoicesMultiple(filterList);
            XElement btxaccountselements = _viewModel.GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(filterList);

            if (editMode)
            {
                rootelement.Add(headerelements, bodyelements, collectionelements, pendingBllealmts, pendingBllealmtForForms, pendingsetoffelements, ledgerelements, pbbatchelementstorage, btxaccountselements, summaryElements);
            }
            else
            {
                rootelement.Add(voucherelement, headerelements, bodyelements, collectionelements, pendingBllealmts, pendingBllealmtForForms, pendingsetoffelements, ledgerelements, pbbatchelementstorage, btxaccountselements, summaryElements);
            }
            return rootelement;
        }

        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction())
            {
                // The edit record of the original voucher is written before the new XML is saved.
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.USP_SAVE_PRODUCTION_SALE_INVOICES_ROW_WISE.ToString());

                var element = GetXElementForSave();
                var res = dch.GetResultFromDataBase(SPName.USP_SAVE_PRODUCTION_SALE_INVOICES_ROW_WISE.ToString(), element, TransType.EDIT.ToString());
                // An empty result from the procedure means the update succeeded.
                if (string.IsNullOrEmpty(res))
                {
                    // For printing, the edited voucher series and number become the current ones,
                    // so the print uses the updated voucher.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }

                    result = true;
                    _viewModel._transId = 0;

                    // isAT suppresses the success message for one update and is cleared
                    // afterwards.
                    if (!_viewModel.isAT)
                    {
                        msh.MessageBox(MessageType.Information, "Transaction '" + editedVoucherSeries + " " + editedVoucherNo + "' updated successfully.");
                    }

                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }

                    _viewModel.isAT = false;
                }
            }
            return result;
        }
        public void EditTransaction()
        {
            // Shows a modal dialog for the voucher series and number; cancelling ends the edit,
            // and OK passes both values on.
            NewEditTransactionWindow editTransactionWin = new NewEditTransactionWindow(_fmData);
            editTransactionWin.txtVoucherNo.Focus();
            editTransactionWin.cwin.ShowDialog();

            if (editTransactionWin.cwin.OKClicked)
            {
                EditMechanism(editTransactionWin.VoucherSeries, editTransactionWin.VoucherNo);
            }
        }

        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // A missing series or a number of 0 or less opens the dialog again, so the user is
            // asked until a valid value is given or the dialog is cancelled.
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string _editVoucherSeries = editVoucherSeries;
                int _editVoucherNo = editVoucherNo;

                if (ch.GivenIdIsValidAgainstInvoice(_editVoucherSeries, _editVoucherNo, _fmData.MenuItemId))
                {
                    // A result of 0 means no pendings were executed against this voucher, which is
                    // the only case that loads it for editing.
                    int result = ch.CheckPendingsExecuted(_editVoucherSeries, _editVoucherNo, _fmData.MenuItemId);
                    if (result == 0)
                    {
                        DoEditMechanism(_editVoucherSeries, _editVoucherNo);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Transaction '" + _editVoucherSeries + " " + _editVoucherNo + "' can not be edited \n because of pendings executed.");
                        _viewModel.ClearBody();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Transaction '" + _editVoucherSeries + " " + _editVoucherNo + "' can not be edited \n because of pendings executed.");
                }
            }
            else
            {
                EditTransaction();
            }
        }

        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                // Any exception while loading the voucher is shown as an error message instead of
                // leaving the screen.
                var res = EditProcess(voucherSeries_Edit, voucherNo_Edit);

                if (string.IsNullOrEmpty(res))
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ee)
            {
                msh.MessageBox(MessageType.Error, ee.Message);
            }
        }

        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            // The request names only the menu item, voucher series and number; the procedure
            // returns the stored transaction as XML text, or an empty result when nothing is
            // found.
            XElement xml = new XElement("Voucher",
                new XElement("VoucherData",
                             new XAttribute("MenuItemId", _fmData.MenuItemId),
                             new XAttribute("VS", voucherSeries_Edit),
                             new XAttribute("VN", voucherNo_Edit)));

            string res = string.Empty;
            res = dch.GetResultFromDataBase(SPName.USP_SAVE_PRODUCTION_SALE_INVOICES_ROW_WISE.ToString(), xml, TransType.EDIT_MODE.ToString());
            if (!string.IsNullOrEmpty(res))
            {
                // The form is cleared before the loaded values are filled in, so nothing from the
                // previous transaction remains.
                ClearingTheTransactionValues();
                XElement xx = XElement.Parse(res);
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xx, true, editMode);

                // A loaded transaction with no contra account is refused and cleared, and the
                // dialog opens again.
                if (_viewModel._headerData.ContraAccount.Id == 0)
                {
                    ClearingTheTransactionValues();
                    msh.MessageBox(MessageType.Information, "Transaction '" + voucherSeries_Edit + " " + voucherNo_Edit + "' can not be edited \n because it belongs to Captive Invoices Transaction.");
                    editMode = false;
                    EditTransaction();
                }
                else
                {
                    // The branch is locked and the pending and bulk quantity or rate panels are
                    // hidden, so the edited invoice keeps its branch and its source data.
                    comboBranch.IsEnabled = false;

                    HideButtonsAtEditMode();

                    editedVoucherNo = voucherNo_Edit;

                    SetPendingDataForEdit();

                    // The output product quantities of the loaded invoice are kept in
                    // oldProductQtyListForEdit before any change is made.
                    oldProductQtyListForEdit = _viewModel.GetInventoryOutputProductQtyList();

                    string larvs = tvh.GetEditedVoucherVS(xx);
                    //set the last voucher no and series no column
                    _viewModel._headerData.LastVNo = larvs;
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                    // The edited series is the text before the first space, for example "SI 42"
                    // gives "SI".
                    string[] lvsvn = larvs.Split(' ');
                    editedVoucherSeries = lvsvn[0];
                }

                // Setting ItemsSource to null first forces the BOM grid to rebind to the refilled
                // collection.
                dgBody1.ItemsSource = null;
                dgBody1.ItemsSource = _viewModel._bodyDataSourceForBOMProducts;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                editMode = false;
                EditTransaction();
            }

            return res;
        }

        /// <summary>
        /// Collapses the pending and bulk quantity and rate panels; nothing in this method shows
        /// them again.
        /// </summary>
        private void HideButtonsAtEditMode()
        {
            spPendingDeliveries.Visibility = System.Windows.Visibility.Collapsed;
            spPendingOrders.Visibility = System.Windows.Visibility.Collapsed;
            spPOsProductWise.Visibility = System.Windows.Visibility.Collapsed;
            spPendingMaterialIssues.Visibility = System.Windows.Visibility.Collapsed;
            spPendingMaterialReceipts.Visibility = System.Windows.Visibility.Collapsed;
            spGetScrapProducts.Visibility = System.Windows.Visibility.Collapsed;
            spScrapGroup.Visibility = System.Windows.Visibility.Collapsed;
            spQty.Visibility = System.Windows.Visibility.Collapsed;
            spRate.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Only rows loaded from a pending document (PendingId above 0) get their pending data
        /// restored.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            foreach (var s in _viewModel._bodyDataSource)
            {
                if (s.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(s.PendingId, s);
                }
            }
        }
        #endregion
    }
}
