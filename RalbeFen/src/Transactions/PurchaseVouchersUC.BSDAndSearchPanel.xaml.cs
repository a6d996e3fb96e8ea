/*
 * Adds behaviour to the purchase voucher screen for its body grid. It edits the branch stock
 * distribution of the current row through a modal dialog and adds products picked in a modal
 * search panel as new or merged grid rows. It also flags rows that repeat a product, checks
 * quantity and expiry rules, and handles grid keys, row headers, column reordering and master
 * combo boxes. Both dialog flows reopen themselves by recursion: the distribution dialog after a
 * rejected entry, and the search panel after each successful add. Both rely on header data held in
 * _viewModel, such as branch, location, storage bin and price list.
 */
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using System.Collections.Generic;
using TalleTor.FusilEnums;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseVouchersUC.xaml
    /// </summary>
    public partial class PurchaseVouchersUC : UserControl,ITransaction
    {
        #region Event

        #region Click Event
        /// <summary>
        /// The transit bin panel and the two distribution grid columns are collapsed only when the
        /// header's IsBSD value is 0. If the binding still holds any other value, unchecking leaves
        /// them visible.
        /// </summary>
        private void chbxBSD_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.IsBSD == 0)
            {
                spTransitBin.Visibility = Visibility.Collapsed;
                dgtmpBSD.Visibility = Visibility.Collapsed;
                dgtmpFtrBSD.Visibility = Visibility.Collapsed;
            }
        }

        private void btnBSD_Click(object sender, RoutedEventArgs e)
        {
            BSDButtonClickProcess();
        }

        /// <summary>
        /// Opens the distribution dialog only when the current grid row has a product id above 0, a
        /// quantity above 0, and the header has a branch with a nonzero id. Otherwise one error is
        /// shown, chosen in this order: a missing branch first, then quantity if the product is
        /// valid, else product. For example, with a branch and product set but Qty 0, the message
        /// is "Qty should not be less than One."
        /// </summary>
        public void BSDButtonClickProcess()
        {
            // The `as` cast gives null when the current cell's item is not a body row, and that
            // falls into the error branch below.
            PurchaseVouchersBodyData data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            if (data != null && data.Product != null && data.Product.Id > 0 && data.Qty > 0 && _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                BSDCLoadingProcess(data);
            }
            else
            {
                if (_viewModel._headerData.Branch == null || _viewModel._headerData.Branch.Id == 0)
                {

                    msh.MessageBox(MessageType.Error, "Branch should not be empty.");
                }
                else if (data != null && data.Product != null && data.Product.Id > 0)
                {
                    msh.MessageBox(MessageType.Error, "Qty should not be less than One.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Product should not be Empty.");
                }
            }
        }

        /// <summary>
        /// Shows the distribution dialog for the header branch, seeded with the row's existing
        /// distribution list, and waits for it to close. On OK, the entries are accepted only if
        /// their quantities add up to no more than the row quantity and none of them targets the
        /// header branch itself. Cancel leaves the row's list unchanged.
        /// </summary>
        public void BSDCLoadingProcess(PurchaseVouchersBodyData data)
        {
            BranchStockDistributionUC win = new BranchStockDistributionUC(_viewModel._headerData.Branch, data.BSDDataSource);
            // cwin is a field, so each recursive retry replaces the window it refers to.
            cwin = new CustomWindow(win, "Ok", "Cancel", "Branch Stock Distribution");
            cwin.Width = 400;
            cwin.Height = 300;
            cwin.ShowDialog();
            // The current row is read again after the modal dialog closes, and the checks below
            // use that row's Qty.
            data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            if (cwin.OKClicked)
            {
                // Worked example: row Qty 10 with entries of 4 and 5 gives a sum of 9, which is
                // accepted. Entries of 6 and 5 give 11, which is rejected. An entry whose branch
                // equals the header branch is rejected whatever the sum.
                if (win._bsdBodyDataSource.Sum(x => x.Qty) <= data.Qty
                    && win._bsdBodyDataSource.Where(x => x.Branch.Id.Equals(_viewModel._headerData.Branch.Id)).ToList().Count == 0)
                {
                    // The row's list is cleared and refilled with new objects holding only Branch
                    // and Qty, so the row does not keep the dialog's own entry instances.
                    data.BSDDataSource.Clear();
                    foreach (BranchStockDistributionData d in win._bsdBodyDataSource)
                    {
                        BranchStockDistributionData bsdd = new BranchStockDistributionData();
                        bsdd.Branch = d.Branch;
                        bsdd.Qty = d.Qty;
                        data.BSDDataSource.Add(bsdd);
                    }
                    cwin.Close();
                }
                else
                {
                    // Picks the message for the failed condition. A target equal to the header
                    // branch is reported ahead of an excess quantity.
                    if (win._bsdBodyDataSource.Where(x => x.Branch.Id.Equals(_viewModel._headerData.Branch.Id)).ToList().Count > 0)
                    {
                        msh.MessageBox(MessageType.Error, "Please enter valid To Branch.");
                       
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Given qty exceeds.");
                    }
                    // Reopens the dialog by recursion with the same row. Its stored distribution
                    // list is still the old one, because nothing was copied on this path.
                    BSDCLoadingProcess(data);
                }
            }
        }

        /// <summary>
        /// Gives keyboard focus to the distribution button as soon as it is loaded.
        /// </summary>
        private void btnBSD_Loaded(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                btn.Focus();
            }
        }
        #endregion

        #region Click event
        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            SearchPanel();
        }
        #endregion

        #region Validations

        /// <summary>
        /// SearchPanel for Billed Items
        /// </summary>
        private void SearchPanel()
        {
            // Any exception in the search flow is caught and only its message is written to the
            // error log, so a failure partway through leaves the rows added so far in the grid.
            try
            {
                // A storage bin with a positive id is required. Otherwise the user gets an error
                // and focus moves to the bin combo box.
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    // The panel gets the bin id, the header price list id and the header date
                    // string. PriceList is dereferenced without a null check.
                    SearchPanelUC win = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
                    CustomWindow cw = new CustomWindow(win, "Add", "Close", "Search Panel");
                    cw.Width = 1300;
                    cw.Height = 520;
                    cw.ShowDialog();

                    // Only the "Add" button, which sets OKClicked, continues. "Close" ends the
                    // flow with no recursion.
                    if (cw.OKClicked)
                    {
                        // Only panel lines with an issued quantity above zero are used. If none
                        // qualify, nothing is added and the panel does not reopen.
                        List<AccountingPOSSearchPanelBodyData> filteredSearchList = win._searchPanelList.Where(x => x.QtyIssued > 0).ToList();

                        if (filteredSearchList != null && filteredSearchList.Count > 0)
                        {
                            // The grid's last row is removed before the search lines are added.
                            // AddNewRowToTheDataGridWithHeaderMstValues is called after the loop.
                            if (_viewModel._bodyDataSource.Count > 0)
                            {
                                _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                            }

                            foreach (AccountingPOSSearchPanelBodyData data in filteredSearchList)
                            {
                                // A line is skipped with an error when the expiry rule rejects it.
                                // See DoNotAllowExpiryStockForSearchPanel, where true means
                                // allowed.
                                if (DoNotAllowExpiryStockForSearchPanel(data.Product.Id, data.ExpiryDate))
                                {//To verify product exist or not in grid
                                    List<PurchaseVouchersBodyData> ExistingData = new List<PurchaseVouchersBodyData>();

                                    // Picks the matching key for merging. With SM, garments or
                                    // footwear enabled, MRP, purchase rate, sales rate, expiry
                                    // date, margin and sale discount must also match. Otherwise
                                    // only product, line info, colour, size, rack and style number
                                    // are compared. Line info and style number are compared
                                    // case-insensitively.
                                    if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                                    {
                                        ExistingData = _viewModel._bodyDataSource.ToList<PurchaseVouchersBodyData>().Where(
                                       x => x.Product.Id == data.Product.Id
                                       && x.LineInfo.ToLower() == data.LineInfo.ToLower()
                                       && x.Color.Id == data.Color.Id
                                       && x.Size.Id == data.Size.Id
                                       && x.MRP == data.MRP
                                       && x.PRate == data.PRate
                                       && x.SalesRate == data.SalesRate
                                       && x.ExpiryDate.Date == data.ExpiryDate.Date
                                       && x.MarginPercentage == data.MarginPercentage
                                       && x.SaleDiscPercentage == data.SaleDiscPercentage
                                       && x.Rack.Id == data.Rack.Id
                                       && x.StyleNo.ToLower() == data.StyleNo.ToLower()).ToList<PurchaseVouchersBodyData>();
                                    }
                                    else
                                    {
                                        ExistingData = _viewModel._bodyDataSource.ToList<PurchaseVouchersBodyData>().Where(
                                       x => x.Product.Id == data.Product.Id
                                       && x.LineInfo.ToLower() == data.LineInfo.ToLower()
                                       && x.Color.Id == data.Color.Id
                                       && x.Size.Id == data.Size.Id
                                       && x.Rack.Id == data.Rack.Id
                                       && x.StyleNo.ToLower() == data.StyleNo.ToLower()
                                       ).ToList<PurchaseVouchersBodyData>();
                                    }

                                    // When a matching row exists, only the first match is changed.
                                    // Its quantity grows by the issued quantity if QtyValidation
                                    // allows it. For example, existing 3 plus issued 2 against an
                                    // available 4 is refused, unless SM is on and negative stock
                                    // is allowed.
                                    if (ExistingData != null && ExistingData.Count > 0)
                                    {
                                        if (QtyValidation(ExistingData[0].Qty, data.QtyIssued, data.AvailableQty))
                                        {
                                            ExistingData[0].Qty += data.QtyIssued;
                                            // The stock balance is recalculated for the header
                                            // branch, location and bin after the quantity changes.
                                            ExistingData[0].Balance = ExistingData[0].GetBarcodeProductBalanceByBranchAndLocation(
                                                _viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id,
                                                _viewModel._headerData.StorageBin.Id, ExistingData[0].Product);
                                            _viewModel.UpdateFooterData();
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Error, "Already Scanned or Qty exceeded.");
                                        }
                                    }
                                    else
                                    {
                                        string existStr = string.Empty;

                                        // A new row is built against the view model and filled
                                        // from the panel line. The product is reloaded from the
                                        // database by id.
                                        PurchaseVouchersBodyData bodyData = new PurchaseVouchersBodyData(_viewModel);
                                        if (bodyData != null)
                                        {
                                            bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                            // Nothing is added if the reloaded product has no
                                            // positive id.
                                            if (bodyData.Product.Id > 0)
                                            {
                                                //to add to body the values which has passed in searchpanel
                                                MstBaseUnitData mbd = _mph.GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                                                // The unit falls back to the product's base unit
                                                // only when the new row has none set.
                                                if (bodyData.Unit.Id == 0)
                                                {
                                                    bodyData.Unit = mbd.BaseUnit;
                                                }

                                                bodyData.ConsignmentNo = data.ConsignmentNo;
                                                bodyData.Brand = data.Brand;
                                                bodyData.Category = data.Category;
                                                bodyData.SubCategory = data.SubCategory;
                                                bodyData.Type = data.Type;
                                                bodyData.SubType = data.SubType;
                                                bodyData.Style = data.Style;
                                                bodyData.Variant = data.Variant;
                                                bodyData.PartNo2 = data.PartNo2;
                                                bodyData.ExpiryDate = data.ExpiryDate;

                                                // The quantity is capped at the available stock.
                                                // Issued 5 with available 3 gives Qty 3.
                                                if (data.AvailableQty >= data.QtyIssued)
                                                    bodyData.Qty = data.QtyIssued;
                                                else
                                                    bodyData.Qty = data.AvailableQty;

                                                bodyData.PRate = data.PRate;
                                                bodyData.RatioWithoutVAT = data.RatioWithoutVAT;
                                                bodyData.RatioWithVAT = data.RatioWithVAT;

                                                decimal _bfactor = 0;
                                                if (_bfactor > 0) bodyData.Rate = _bfactor;
                                                else bodyData.Rate = data.SalesRate;

                                                // A scheme rate replaces the rate when one is set
                                                // and the quantity reaches the scheme quantity. For
                                                // example, SchemeQty 10, Qty 12 and BSchemeDiscRate
                                                // 90 give Rate 90 instead of the panel's SalesRate.
                                                if (data.BSchemeDiscRate > 0 && bodyData.Qty >= data.SchemeQty)
                                                    bodyData.Rate = data.BSchemeDiscRate;

                                                bodyData.SchemeQty = data.SchemeQty;
                                                bodyData.SaleDiscPercentage = data.SaleDiscPercentage;
                                                bodyData.MarginPercentage = data.MarginPercentage;

                                                // The row's SalesRate property takes the panel's
                                                // SRate value, which is a different field from the
                                                // SalesRate used for Rate above.
                                                bodyData.SalesRate = data.SRate;

                                                bodyData.Size = data.Size;
                                                bodyData.Color = data.Color;
                                                bodyData.LineInfo = data.LineInfo;

                                                bodyData.ExchangeRate = data.ExchangeRate;
                                                bodyData.MRP = data.MRP;
                                                bodyData.Rack = data.Rack;
                                                bodyData.StyleNo = data.StyleNo;
                                                bodyData.UPLUG = data.UPLUG;

                                                // Contra account and executive are copied from the
                                                // header only when the row does not already have one
                                                // with a nonzero id.
                                                if (bodyData.ContraAccount.Id == 0)
                                                    bodyData.ContraAccount = _viewModel._headerData.ContraAccount;

                                                if (bodyData.Executive.Id == 0)
                                                    bodyData.Executive = _viewModel._headerData.Executive;


                                                bodyData.Balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id,
                                                        _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodyData.Product);

                                                // When the barcode type check passes for this
                                                // product's serial-number flag, the row is marked as
                                                // a manual barcode and not unique.
                                                if (bvh.ValidationForAllBarcodeTypes(mbd.IsSerialNoProduct))
                                                {
                                                    bodyData.ManualBarcode = 1;
                                                    bodyData.IsUnique = 0;
                                                }

                                                bodyData.LineInfo = data.LineInfo;

                                                // One RMA entry is added whose serial number is the
                                                // line info.
                                                RMAData drd = new RMAData();
                                                drd.SerialNo = data.LineInfo;
                                                bodyData.RMADataSource.Add(drd);

                                                if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(existStr))
                                                    bodyData.Narration5 = existStr;


                                                // The footer totals are recalculated after each row
                                                // is added.
                                                _viewModel._bodyDataSource.Add(bodyData);

                                                _viewModel.UpdateFooterData();
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Error, "Expired products should not be allowed.");
                                }
                            }

                            // The panel's report grid is detached from its data before the panel
                            // is opened again.
                            win.dynamicReport.dgReport.ItemsSource = null;
                            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                            // Duplicates are flagged across the whole grid after the add. The
                            // boolean result is ignored here.
                            DoNotAllowDuplicateProductsInSales();
                            // Opens the search panel again by recursion, so the user can keep
                            // adding until they close it or add nothing.
                            SearchPanel();
                        }
                    }

                    // Header focus is applied once the dialog flow returns, including when it
                    // returns from nested calls.
                    ch.ControlFocusApplying(wpHeader);

                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select the Bin.");
                    comboStorageBin.Focus();
                }

            }
            catch (Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }

        /// <summary>
        /// Focuses the cell in row `index` at the first column that is visible and not read-only.
        /// If no column qualifies, the loop ends with columnIndex equal to the column count. Any
        /// exception is shown to the user as an information message.
        /// </summary>
        private void ShowingFocusOnRecentlyAddedProduct(int index)
        {
            try
            {
                if (dgBody != null)
                {
                    int columnIndex = 0;
                    DataGridColumn column = dgBody.Columns[0];
                    for (columnIndex = 0; columnIndex < dgBody.Columns.Count; columnIndex++)
                    {
                        column = dgBody.Columns[columnIndex];
                        if (column != null && column.Visibility == Visibility.Visible && !column.IsReadOnly)
                        {
                            break;
                        }
                    }

                    int rowIndex = index;

                    DataGridCell cell = DataGridHelper.GetCell(dgBody, rowIndex, columnIndex);
                    if (cell != null)
                    {
                        cell.Focus();

                        if (dgBody.CurrentItem != null && dgBody.CurrentColumn != null)
                        {
                            // The outer scroll viewer is set to offset 1 before the current item
                            // and column are scrolled into view.
                            svDataGrid.ScrollToVerticalOffset(1);
                            dgBody.ScrollIntoView(dgBody.CurrentItem, dgBody.CurrentColumn);
                        }
                    }

                }


            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Information, ex.Message);
            }
        }

        /// <summary>
        /// Selects the grid row at `index` and clears the selection on every other row that GetRow
        /// returns. A negative index selects nothing but still deselects the rest.
        /// </summary>
        private void GetBorderRowFocus(int index)
        {
            #region update the row in add mode
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                int rowFocus = index;
                if (rowFocus >= 0 && dgBody.ItemsSource != null)
                {
                    DataGridRow row = DataGridHelper.GetRow(dgBody, rowFocus);
                    if (row != null)
                    {
                        row.IsSelected = true;
                    }
                }

                foreach (PurchaseVouchersBodyData data in _viewModel._bodyDataSource)
                {
                    // IndexOf returns the first position of the item, and that is compared with
                    // the focused index.
                    if (_viewModel._bodyDataSource.IndexOf(data) != rowFocus)
                    {
                        DataGridRow row = DataGridHelper.GetRow(dgBody, _viewModel._bodyDataSource.IndexOf(data));
                        if (row != null)
                        {
                            row.IsSelected = false;
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Runs only when the duplicate-product option is on; otherwise it returns true. It
        /// renumbers RNo from 1 in grid order and returns false if any product id appears more than
        /// once. The first occurrence stays clear, and each later one gets "*" and a tooltip naming
        /// the first occurrence's row number.
        /// </summary>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            bool res = true;
            if (TalleTor.Constants.LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                int gRwoNo = 0;
                foreach (PurchaseVouchersBodyData data in _viewModel._bodyDataSource)
                {
                    gRwoNo = gRwoNo + 1;
                    data.RNo = gRwoNo;

                    // The first match always comes from this row or an earlier one, so its RNo has
                    // already been set in this pass. For example, with rows A, B, A, row 3 is told
                    // "rowNo 1".
                    List<PurchaseVouchersBodyData> ExistingData = _viewModel._bodyDataSource.ToList<PurchaseVouchersBodyData>().Where(
                    x => x.Product.Id == data.Product.Id).ToList<PurchaseVouchersBodyData>();

                    if (ExistingData != null && ExistingData.Count() > 1)
                    {
                        for (int i = 0; i < ExistingData.Count(); i++)
                        {
                            if (i == 0)
                            {
                                ExistingData[i].ErrorLabel = string.Empty;
                                ExistingData[i].ToolTip = string.Empty;
                            }
                            else
                            {
                                ExistingData[i].ErrorLabel = "*";
                                ExistingData[i].ToolTip = "This Product already given in rowNo " + ExistingData[0].RNo.ToString();
                            }
                        }
                        res = false;
                    }
                    else
                    {
                        // Rows whose product is unique have any earlier flag cleared.
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// checks whether the qty eligible to add in grid or maximum exceeds
        /// </summary>
        /// <param name="bodyQty">datasource qty</param>
        /// <param name="issuedQty">search panel qty</param>
        /// <param name="avilableQty">avaialble qty</param>
        /// <returns>bool</returns>
        private bool QtyValidation(decimal bodyQty, decimal issuedQty, decimal avilableQty)
        {
            // Any quantity is allowed when SM is enabled and negative stock is permitted.
            // Otherwise the existing and issued quantities together must not exceed the available
            // quantity. For example, 3 + 2 against 5 is allowed, while 3 + 3 against 5 is refused.
            if (TalleTor.Constants.LoginUserOptions.EnableSM
                   && !TalleTor.Constants.LoginUserOptions.DoNotAllowNegativeStock)
            {
                return true;
            }
            else
            {
                if ((bodyQty + issuedQty) <= avilableQty)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns false, meaning reject, only when the expiry option is on, the barcode type check
        /// passes for the product, and the expiry date is before the server's date. Stock that
        /// expires today is still allowed.
        /// </summary>
        public bool DoNotAllowExpiryStockForSearchPanel(long productId, DateTime expiryDate)
        {
            bool res = true;
            if (TalleTor.Constants.LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                DateTime date = lh.GetServerDate();
                MstBaseUnitData mbd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                if (bvh.ValidationForAllBarcodeTypes(mbd.IsSerialNoProduct))
                {
                    if (expiryDate.Date < date.Date)
                    {
                        res = false;
                    }
                }
            }
            return res;
        }
        #endregion

        #region GridEvent
        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete in full-row mode deletes a row in one of two ways. In edit mode with RMA or
            // the negative-stock option, it goes through miDelete_Click. Otherwise it removes the
            // current row after confirmation, but only while more than one row exists, so the last
            // row cannot be deleted this way. The grid is always returned to cell-or-row-header
            // selection.
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                    {
                        miDelete_Click(sender, e);
                    }
                    else if (_viewModel._bodyDataSource.Count > 1)
                    {
                        PurchaseVouchersBodyData data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                        if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(data);
                            // The row headers are refreshed and the footer totals recalculated
                            // after the removal, because the other rows' numbers shift.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();

                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Row deleted successfully.");
                        }
                    }
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    // Outside full-row mode, the Delete key is handed to the shared key handler
                    // instead of deleting.
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
                dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
            else if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                // Pressing Ctrl selects the current row and sets isCtrlKeyDown. It does so only
                // when a row control is found for that item.
                PurchaseVouchersBodyData data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                DataGridRow row = DataGridHelper.GetRow(dgBody, _viewModel._bodyDataSource.IndexOf(data));
                if (row != null)
                {
                    row.IsSelected = true;
                    isCtrlKeyDown = true;
                }
            }
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based positions, so index 0 is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgComboPurchaseAcc_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs only when constructorOpen is set and the account window is not open. The
            // account list filtered by branch is fetched only when the row has no contra account;
            // otherwise an empty list is passed to the shared loader.
            if (constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                ComboBox combo = sender as ComboBox;
                if (combo != null)
                {
                    combo.Focus();

                    PurchaseVouchersBodyData data = combo.DataContext as PurchaseVouchersBodyData;
                    if (data != null)
                    {
                        List<CommonMstData> _top100AccountMasterList = new List<CommonMstData>();

                        if (data.ContraAccount.Id == 0)
                        {
                            _top100AccountMasterList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.Account, MasterType.MasterType1, _viewModel._headerData.Branch);
                        }
                        
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.ContraAccount, _viewModel.ContraAccountList, _top100AccountMasterList);
                    }
                }
            }
        }

        private void dgComboPurchaseAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing and key handling in the account combo are handed to shared helpers, with the
            // header branch limiting the accounts offered.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Account, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.MasterType1, _viewModel._headerData.Branch);
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Records where a dragged column started. DisplayIndexChanged acts only while this
            // value is above -1.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            // ChangingDisplayIndex is applied once per reorder. currentDisplayIndex is then reset
            // to -1, so display-index changes not preceded by a reorder are ignored.
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                this.ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            // Whenever no reorder is pending, the stop flag is cleared so the next reorder can be
            // handled.
            if (currentDisplayIndex == -1) StopDisplayIndexChanging = false;
        }

        private void dgComboPurchaseAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.Account, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.MasterType1, _viewModel._headerData.Branch);
        }

        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unit combo loading is handed entirely to the shared helper.
            ch.UnitLoadingProcessForCommonMstData(sender);
        }

        private void dgComboBrand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Brand combo input is handled by the shared master helpers against the view model's
            // brand list.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Brand, sender as ComboBox, e, _viewModel.BrandList, MasterType.MasterType1, 0);
        }

        private void dgComboBrand_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Brand, sender as ComboBox, e, _viewModel.BrandList, MasterType.MasterType1,0);
        }

        private void dgComboCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                // Skipped while the product account window is open. The top 50 categories are
                // fetched from the database only when the row has no category; otherwise an empty
                // list is passed.
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    PurchaseVouchersBodyData data = combo.DataContext as PurchaseVouchersBodyData;
                    if (data != null)
                    {
                        List<CommonMstData> _top50MasterList = new List<CommonMstData>();

                        if (data.Category.Id == 0)
                        {
                            _top50MasterList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Category, MasterType.MasterType1);
                        }
                        
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.Category, _viewModel.CategoryList, _top50MasterList);
                    }
                }
            }
        }

        private void dgComboCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Category typing and keys go through the same shared master helpers as brand, using
            // the view model's category list.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Category, sender as ComboBox, e, _viewModel.CategoryList, MasterType.MasterType1,0);
        }

        private void dgComboCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Category, sender as ComboBox, e, _viewModel.CategoryList, MasterType.MasterType1,0);
        }

        #endregion

        #endregion
    }
}
