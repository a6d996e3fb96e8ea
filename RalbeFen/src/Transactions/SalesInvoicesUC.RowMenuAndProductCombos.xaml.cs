/*
 * Handles row-level work on the sales invoice body grid: checking whether a new row may be added,
 * the row context-menu actions (delete, insert, rate calculator, OTP-guarded rate change, removing
 * invalid rows), enabling or disabling individual cells, and filling the product, product alias
 * and unit combo boxes. All of it reads and changes the shared _viewModel._bodyDataSource
 * collection and targets the row under dgBody.CurrentCell. A click on the row-number column
 * switches the grid to full-row selection, and the delete and invalid-row actions switch it back
 * to cell selection. Product combos choose their master list from LoginUserOptions, the header's
 * price list, party and NonInventory flag, and the group ids on dgtmpProduct. Column moves in
 * dgBody are repeated on dgFooter so the two grids stay aligned.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TalleTor.LandevelEnums;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesInvoicesUC.xaml
    /// </summary>
    public partial class SalesInvoicesUC : UserControl, ITransaction, ITransEInv
    {
        #region Validation Methods

        /// <summary>
        /// Returns true only when every body row is complete and the duplicate-product check in the
        /// view model also passes. An empty body source leaves isValid false, so the method returns
        /// false.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool isValid = false;
            foreach (AccountingSalesBodyData data in _viewModel._bodyDataSource)
            {
                // A row counts as filled only with a product and a positive quantity in the field
                // its IsFQ flag selects: Qty when IsFQ is 0, FreeQty when it is 1. Any other IsFQ
                // value, or a row with no product (such as a blank row), makes the whole check
                // fail at once.
                if (data.Product.Id > 0 && ((data.IsFQ == 0 && data.Qty > 0) || (data.IsFQ == 1 && data.FreeQty > 0)))
                {
                    MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    // The barcode count rule applies only when RMA is on, one of the row-wise
                    // barcode options is on, and the barcode helper accepts this product's
                    // serial-number flag. Otherwise the row passes on quantity alone.
                    if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && _viewModel.bvh.ValidationForAllBarcodeTypes(baseUnitData.IsSerialNoProduct))// must validation for barcode load
                    {
                        if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(baseUnitData.IsSerialNoProduct) && data.IsUnique.Equals(1))
                        {
                            // Serial or manual barcode products marked unique need one RMA entry
                            // per unit, free units included. Example: Qty 3 and FreeQty 1 require
                            // exactly 4 entries, and 3 or 5 return false.
                            if ((data.Qty + data.FreeQty) == data.RMADataSource.Count)
                            {
                                isValid = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Every other barcode type needs exactly one RMA entry for the row,
                            // whatever its quantity.
                            if (data.RMADataSource.Count == 1)
                            {
                                isValid = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        isValid = true;
                    }
                }
                else
                {
                    return false;
                }
            }

            // The duplicate check runs only after all rows pass, and its result becomes the
            // method's result.
            if (isValid)
                isValid = _viewModel.DoNotAllowDuplicateProductsInSales();

            return isValid;
        }

        #endregion

        #region Context Menu Events

        /// <summary>
        /// Clicking the row-number column switches the grid to whole-row selection and selects the
        /// current cell's row, ready for the context-menu actions. RowDeleteProcess and
        /// DeleteRatesInvalidRows switch it back to cell selection.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as AccountingSalesBodyData;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            RowDeleteProcess();
        }

        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            RowInsertProcess();
        }

        private void miCalculatorRow_Click(object sender, RoutedEventArgs e)
        {
            RateCaluculatorProcess();
        }

        private void miUpdateSaleRate_Click(object sender, RoutedEventArgs e)
        {
            UpdateSalesRateProcess();
        }

        private void miDeleteInValidRows_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesInvalidRows();
        }

        #endregion Context Menu Events

        #region Methods

        /// <summary>
        /// Deletes the row under the current cell after a Yes/No confirmation, then renumbers the
        /// row headers, recomputes the footer totals and runs the duplicate-product check again on
        /// the remaining rows.
        /// </summary>
        private void RowDeleteProcess()
        {
            DataGridCellInfo dcInfo = dgBody.CurrentCell;
            // The row can be deleted only while more than one row exists, so the grid is never
            // left with no rows.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                AccountingSalesBodyData currentRowdata = dgBody.CurrentCell.Item as AccountingSalesBodyData;

                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(currentRowdata);

                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                    _viewModel.UpdateFooterData();
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    _viewModel.DoNotAllowDuplicateProductsInSales();
                }

                
            }
            // Selection goes back to cell mode whether or not a row was deleted, undoing the
            // full-row mode set by the row-number click.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Inserts a blank row directly above the current row after confirmation. As in the delete
        /// action, nothing happens while the grid holds only one row.
        /// </summary>
        private void RowInsertProcess()
        {
            DataGridCellInfo dcInfo = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                AccountingSalesBodyData currentRowdata = dgBody.CurrentCell.Item as AccountingSalesBodyData;

                // The Contains check skips the insert when the current cell's item is not one of
                // the body rows, so IndexOf below always finds a real position.
                if (_viewModel._bodyDataSource.Contains(currentRowdata) && msh.MessageBox(MessageType.Information, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    // The new row takes the header's contra account and executive so it matches
                    // the invoice header, as rows added elsewhere do.
                    AccountingSalesBodyData newdata = new AccountingSalesBodyData(_viewModel);
                    newdata.ContraAccount = _viewModel._headerData.ContraAccount;
                    newdata.Executive = _viewModel._headerData.Executive;
                    // Inserting at the current row's index pushes that row down by one. Example:
                    // with the cursor on the third row (index 2), the blank row becomes index 2
                    // and the old third row moves to index 3.
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(currentRowdata), newdata);

                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                    msh.MessageBox( MessageType.Information, "Row Inserted successfully.");

                }
            }
        }

        /// <summary>
        /// Opens the rate calculator for the current row, passing the header's Inclusive flag, and
        /// copies the calculated rate back into the row only when the calculator window reports OK.
        /// </summary>
        private void RateCaluculatorProcess()
        {
            DataGridCellInfo dcInfo = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                AccountingSalesBodyData currentRowdata = dgBody.CurrentCell.Item as AccountingSalesBodyData;

                RalbeFen.Tools.CalculatorUC w = new Tools.CalculatorUC(currentRowdata, _viewModel._headerData.Inclusive);
                if (w.win.OKClicked)
                {
                    currentRowdata.Rate = w._calculatordata.Rate;
                }
            }
        }

        /// <summary>
        /// Lets the user change the current row's sale rate through SalesRateUpdationUC. The new
        /// rate is applied only when the OTP option is on, the dialog ends with OK and the OTP was
        /// accepted.
        /// </summary>
        private void UpdateSalesRateProcess()
        {
            if (LoginUserOptions.GenerateOTPForSaleRateChange)
            {
                DataGridCellInfo dcInfo = dgBody.CurrentCell;
                if (_viewModel._bodyDataSource.Count > 1)
                {
                    AccountingSalesBodyData currentRowdata = dgBody.CurrentCell.Item as AccountingSalesBodyData;
                    if (msh.MessageBox(MessageType.Information, "Are you sure, want to change the sales rate?", "Yes", "No"))
                    {
                        // The old rate and the product name are placed on the shared header data,
                        // which is the object passed to the dialog.
                        _viewModel._headerData.OldSaleRate = currentRowdata.Rate;
                        _viewModel._headerData.ProductName = currentRowdata.Product.Name;
                        try
                        {
                            SalesRateUpdationUC uc = new SalesRateUpdationUC(_fmData, _viewModel._headerData, _viewModel._footerData);
                            uc.txtNewRate.Focus();
                            uc.txtNewRate.SelectAll();
                            // The dialog is modal, so the checks below run only after it closes.
                            // The accepted value is read back from _headerData.NewSaleRate.
                            uc.cwin.ShowDialog();
                            if (uc.cwin.OKClicked)
                            {
                                // OK with an invalid OTP leaves the row's rate unchanged and shows
                                // no message.
                                if (uc.isValidOTP)
                                {
                                    currentRowdata.Rate = _viewModel._headerData.NewSaleRate;
                                    msh.MessageBox(MessageType.Information, "Sales rate updated successfully.");
                                }
                            }                            
                        }
                        catch (Exception ex)
                        {
                            // Any exception raised while building or showing the dialog is shown
                            // as an error message instead of being passed on, and the footer
                            // refresh below still runs.
                            msh.MessageBox(MessageType.Error, ex.Message);
                        }
                        // The footer totals are recomputed whenever the user confirmed the change,
                        // whether the rate actually changed or not.
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Removes every row whose active quantity or rate is not positive, then appends one blank
        /// row so the grid keeps an entry row.
        /// </summary>
        private void DeleteRatesInvalidRows()
        {
            DataGridCellInfo dcInfo = dgBody.CurrentCell;
            // Full-row selection is held during the removal and set back to cell selection at the
            // end, whatever the outcome.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // The row's IsFQ flag decides which quantity is tested. Example: IsFQ 0 with
                    // Qty 0 and FreeQty 5 is invalid, IsFQ 1 with FreeQty 2 and Rate 0 is invalid,
                    // and IsFQ 1 with FreeQty 2 and Rate 10 stays. Blank rows fail the test too
                    // and are removed. ToList takes a copy first, because removing items from the
                    // live collection while enumerating it would invalidate the enumerator.
                    List<AccountingSalesBodyData> lstdatas = _viewModel._bodyDataSource.Where(x => (x.IsFQ == 1 ? x.FreeQty <= 0 : x.Qty <= 0) || x.Rate <= 0).ToList();
                    if (lstdatas.Count > 0)
                    {
                        foreach (AccountingSalesBodyData data in lstdatas)
                        {
                            _viewModel._bodyDataSource.Remove(data);
                        }

                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                        // The blank row is added only when something was removed; if nothing
                        // matched, the rows are left as they are.
                        _viewModel._bodyDataSource.Add(new AccountingSalesBodyData(_viewModel));
                        msh.MessageBox(MessageType.Information, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "There is no Invalid Rows.");
                    }
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgBody.Focus();
        }

        #endregion Methods

        #region Focus

        /// <summary>
        /// Remembers the column's display index before the user drags it, so the footer column at
        /// that same position can be moved to match.
        /// </summary>
        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        /// <summary>
        /// Repeats a body column move on the footer grid. Only the first DisplayIndexChanged event
        /// after a reorder acts, because currentDisplayIndex is reset to -1 there. Events raised
        /// for other shifted columns, or by code with no reorder pending, are ignored.
        /// </summary>
        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            if (StopDisplayIndexChanging == false && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }

        /// <summary>
        /// Moves the footer column at the remembered old index to the new index. The footer is
        /// assumed to have its columns in the same display order as the body.
        /// </summary>
        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            var item = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            item.DisplayIndex = newDisplayIndex;
        }

        #endregion Focus

        #region Methods and Events for Handle Header Amounts Part

        #region Get And Help Methods

        /// <summary>
        /// Depth-first search of the visual tree under parent. Returns the first descendant of type
        /// T, checking each child before that child's own descendants, or null when none exists.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                // When this child is not a T, its subtree is searched before moving on to its next
                // sibling.
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        #endregion Get And Help Methods

        #region Events

        /// <summary>
        /// Ticking the free-quantity box moves the row's quantity into FreeQty and locks the Qty
        /// cell.
        /// </summary>
        private void chbxIsFQ_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chbxIsFQ = sender as CheckBox;
            if (chbxIsFQ != null)
            {
                AccountingSalesBodyData data = chbxIsFQ.DataContext as AccountingSalesBodyData;
                if (data != null)
                {
                    DisableQtyField(data, false);
                }
            }
        }

        /// <summary>
        /// Unticking only unlocks the Qty cell. Quantities moved into FreeQty earlier are not moved
        /// back.
        /// </summary>
        private void chbxIsFQ_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox chbxIsFQ = sender as CheckBox;
            if (chbxIsFQ != null)
            {
                AccountingSalesBodyData data = chbxIsFQ.DataContext as AccountingSalesBodyData;
                if (data != null)
                {
                    DisableQtyField(data, true);
                }
            }
        }

        /// <summary>
        /// Despite the name, enable true enables the Qty cell and false disables it. To reach the
        /// cell it first gets the row's container, then the cells presenter inside it, then the
        /// cell at the Qty column's index.
        /// </summary>
        private void DisableQtyField(AccountingSalesBodyData data, Boolean enable)
        {
            int i = _viewModel._bodyDataSource.IndexOf(data);
            // ContainerFromIndex returns null for rows that are virtualized away. Updating the
            // layout and scrolling the row into view makes the grid generate the container so the
            // lookup can be tried again.
            DataGridRow itemCon = (DataGridRow)this.dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            if (itemCon == null)
            {
                dgBody.UpdateLayout();
                this.dgBody.ScrollIntoView(this.dgBody.Items[i]);
                itemCon = (DataGridRow)this.dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            }
            if (itemCon != null)
            {
                // The cells presenter may not exist until the row has been shown, so on a miss the
                // grid scrolls to the row's first column and searches again.
                DataGridCellsPresenter cp = GetVisualChild<DataGridCellsPresenter>(itemCon);
                if (cp == null)
                {
                    this.dgBody.ScrollIntoView(i, this.dgBody.Columns[0]);
                    cp = GetVisualChild<DataGridCellsPresenter>(itemCon);
                }
                if (cp != null)
                {
                    if (cp.Items != null)
                    {
                        // When disabling, the quantity moves into FreeQty only if FreeQty is still
                        // 0, and Qty is then cleared. Example: Qty 5 and FreeQty 0 become FreeQty
                        // 5 and Qty 0. Qty 5 and FreeQty 3 become FreeQty 3 and Qty 0.
                        if (!enable)
                        {
                            if(data.FreeQty == 0)
                            data.FreeQty = data.Qty;
                            data.Qty = 0;
                        }
                        // The cell is found by the Qty column's position in dgBody.Columns, so it
                        // follows that collection's order, not the order shown on screen.
                        int x = dgBody.Columns.IndexOf(this.dgtcQty);
                        DataGridCell dc = (DataGridCell)cp.ItemContainerGenerator.ContainerFromIndex(x);
                        if (dc != null)
                        {
                            dc.IsEnabled = enable;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When a product alias combo loads, it takes focus and is filled with the alias list.
        /// Loading is skipped before construction has finished or while a ProductComboBox account
        /// window is open.
        /// </summary>
        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    // The data context is read here as SalesInvoicesBodyData, while the other
                    // handlers read AccountingSalesBodyData.
                    SalesInvoicesBodyData data = cb.DataContext as SalesInvoicesBodyData;
                    if (data != null)
                    {
                        List<CommonMstData> top50List = new List<CommonMstData>();
                        // Top-50 aliases are fetched from the database only when no alias is
                        // chosen yet. Otherwise an empty list is passed with the current alias.
                        if (data.ProductAlias.Id == 0)
                        {
                            top50List = lh.GetTop50MastersFromDataBase(MstTypeId.MstProduct, MasterType.ProductAlias);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, data.ProductAlias, _viewModel.ProductAliasList, top50List);
                    }
                }
            }
        }

        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.ProductAlias, 0);
        }

        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.ProductAlias, 0);
        }

        /// <summary>
        /// The product combo events below hand off to helpers, which choose the product list to
        /// search from the same option and header checks.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            LoadedForBodyProductComboBox(sender, e);
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            PreviewTextInputForBodyProductCB(sender, e);
        }

        /// <summary>
        /// Key-up is passed straight to the combo helper, with no product-source choice.
        /// </summary>
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Uses the grid's current row, not the combo's data context, and updates whether that
        /// row's expiry-date cell is editable for the selected product.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AccountingSalesBodyData data = dgBody.CurrentCell.Item as AccountingSalesBodyData;
            ExpiryDateEnableProcess(data);
        }

        /// <summary>
        /// Chooses the starting list for a product combo as it loads, then hands the combo, the
        /// row's product, the view model's product list and that starting list to the combo helper.
        /// </summary>
        private void LoadedForBodyProductComboBox(object sender, RoutedEventArgs e)
        {
            // Group ids come from the product column's template. An empty list means no group
            // filter.
            List<long> productParentIdList = GetBodyProductParentIdList();
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    AccountingSalesBodyData data = cb.DataContext as AccountingSalesBodyData;
                    if (data != null)
                    {
                        List<CommonMstData> top50List = new List<CommonMstData>();
                        // A full product list is loaded only for a row with no product and with
                        // party-wise products off. The order of checks is: a price list when
                        // price-list products are on, then services for non-inventory invoices,
                        // then group-wise products, then the plain top 50.
                        if (data.Product.Id == 0 && !LoginUserOptions.EnablePartyWiseProducts)
                        {
                            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                            {
                                top50List = lh.GetProductCommonMasterListInCommonMstDataFormatByPriceList(Convert.ToInt32(MstTypeId.MstProduct), MasterType.PriceListWiseProduct, "%", _viewModel._headerData.PriceList.Id, productParentIdList);
                            }
                            else
                            {
                                // A non-inventory invoice offers services, filtered by group when
                                // group ids exist.
                                if (_viewModel._headerData.NonInventory == 1)
                                {
                                    if (productParentIdList != null && productParentIdList.Count > 0)
                                    {
                                        top50List = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(new List<int>(new int[1] { Convert.ToInt32(MstTypeId.MstProduct) }), MasterType.Service, "%", productParentIdList);
                                    }
                                    else
                                        top50List = lh.GetTop50MastersFromDataBase(MstTypeId.MstProduct, MasterType.Service);
                                }
                                else
                                {
                                    if (productParentIdList != null && productParentIdList.Count > 0)
                                    {
                                        if (LoginUserOptions.EnablePartyWiseProducts)
                                        {
                                            top50List = lh.GetProductCommonMasterListInCommonMstDataFormatByParty(Convert.ToInt32(MstTypeId.MstProduct), MasterType.PartyWiseProduct, "%", _viewModel._headerData.Party.Id, productParentIdList);
                                        }
                                        else
                                        {
                                            top50List = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(new List<int>(new int[1] { Convert.ToInt32(MstTypeId.MstProduct) }), MasterType.GroupWiseProduct, "%", productParentIdList);
                                        }
                                    }
                                    else
                                        top50List = lh.GetTop50MastersFromDataBase(MstTypeId.MstProduct, MasterType.Product);
                                }
                            }
                        }
                        else
                        {
                            if (LoginUserOptions.EnablePartyWiseProducts)
                            {
                                if (productParentIdList != null && productParentIdList.Count > 0)
                                {
                                    top50List = lh.GetProductCommonMasterListInCommonMstDataFormatByParty(Convert.ToInt32(MstTypeId.MstProduct), MasterType.PartyWiseProduct, "%", _viewModel._headerData.Party.Id, productParentIdList);
                                }
                                else
                                {
                                    top50List = lh.GetTop50MastersFromDataBaseBasedOnParty(MstTypeId.MstProduct, MasterType.PartyWiseProduct, _viewModel._headerData.Party);
                                }
                            }
                        }
                        // Passes the row's current product with the starting list, which may be
                        // empty, so the helper can show the product already chosen.
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, data.Product, _viewModel.ProductList, top50List);
                    }
                }
            }
        }

        /// <summary>
        /// Turns the comma-separated GroupId on dgtmpProduct into a list of ids. Example: "3,7"
        /// gives [3, 7]. A null or empty GroupId gives an empty list, and any part that is not a
        /// number makes Convert.ToInt64 throw.
        /// </summary>
        private List<long> GetBodyProductParentIdList()
        {
            List<long> productParentIdList = new List<long>();

            if (!string.IsNullOrEmpty(dgtmpProduct.GroupId))
            {
                string[] arrygroupids = dgtmpProduct.GroupId.Split(',');

                if (arrygroupids != null && arrygroupids.Count() > 0)
                {
                    foreach (string groupid in arrygroupids)
                    {
                        productParentIdList.Add(Convert.ToInt64(groupid));
                    }
                }
            }
            return productParentIdList;
        }

        /// <summary>
        /// Sends typed text to the combo helper overload that fits the current product source, so
        /// the search draws on the same kind of list as on load.
        /// </summary>
        private void PreviewTextInputForBodyProductCB(object sender, TextCompositionEventArgs e)
        {
            List<long> productParentIdList = GetBodyProductParentIdList();

            // The first match wins, in this order: price-list products; party-wise products with a
            // group filter; party-wise products without one; then services or plain products, each
            // filtered by group when group ids exist. Example: price-list products on with a price
            // list chosen uses the price list, even when party-wise products are also on.
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnPriceList(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.PriceListWiseProduct, _viewModel._headerData.PriceList.Id, productParentIdList);
            else if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null && productParentIdList != null && productParentIdList.Count > 0)
                ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnParty(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.PartyWiseProduct, _viewModel._headerData.Party.Id, productParentIdList);
            else if (LoginUserOptions.EnablePartyWiseProducts && productParentIdList != null && productParentIdList.Count == 0)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.PartyWiseProduct, _viewModel._headerData.Party.Id);
            else
            {
                if (_viewModel._headerData.NonInventory == 1)
                {
                    if (productParentIdList != null && productParentIdList.Count > 0)
                        ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstProduct, sender as ComboBox, e, MasterType.Service, productParentIdList);
                    else
                        ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.Service, 0);
                }
                else
                {
                    if (productParentIdList != null && productParentIdList.Count > 0)
                        ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstProduct, sender as ComboBox, e, MasterType.GroupWiseProduct, productParentIdList);
                    else
                        ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.Product, 0);
                }
            }
        }

        /// <summary>
        /// Sends key-down handling to the matching combo helper overload, choosing the product
        /// source much as the text-input path does.
        /// </summary>
        private void PreviewKeyDownForBodyProductCB(object sender, KeyEventArgs e)
        {
            List<long> productParentIdList = GetBodyProductParentIdList();

            // Unlike the text-input path, party-wise products without a group filter are handled
            // only inside the inventory branch below. A non-inventory invoice in that case
            // searches services instead.
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                ch.ComboMastersPreviewKeyDownForProductByPriceList(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.PriceListWiseProduct, _viewModel._headerData.PriceList.Id, productParentIdList);
            else if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null && productParentIdList != null && productParentIdList.Count > 0)
                 ch.ComboMastersPreviewKeyDownForProductByParty(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.PartyWiseProduct, _viewModel._headerData.Party.Id, productParentIdList);
            else
            {
                if (_viewModel._headerData.NonInventory == 1)
                {
                    if (productParentIdList != null && productParentIdList.Count > 0)
                        ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MstProduct, sender as ComboBox, e, MasterType.Service, productParentIdList);
                    else
                        ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.Service, 0);
                }
                else
                {
                    // For inventory invoices the group filter comes first, then party-wise
                    // products, then the plain product list.
                    if (productParentIdList != null && productParentIdList.Count > 0)
                        ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MstProduct, sender as ComboBox, e, MasterType.GroupWiseProduct, productParentIdList);
                    else if(LoginUserOptions.EnablePartyWiseProducts)
                        ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.PartyWiseProduct, _viewModel._headerData.Party.Id);
                    else
                        ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.Product, 0);
                }
            }
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            PreviewKeyDownForBodyProductCB(sender, e);
        }

        /// <summary>
        /// Locks the row's expiry-date cell for unique (IsUnique 1) rows and unlocks it for every
        /// other row. The row container and cell are found as in DisableQtyField.
        /// </summary>
        private void ExpiryDateEnableProcess(AccountingSalesBodyData data)
        {
            int i = _viewModel._bodyDataSource.IndexOf(data);
            DataGridRow itemCon = (DataGridRow)this.dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            if (itemCon == null)
            {
                dgBody.UpdateLayout();
                this.dgBody.ScrollIntoView(this.dgBody.Items[i]);
                itemCon = (DataGridRow)this.dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            }
            if (itemCon != null)
            {
                DataGridCellsPresenter cp = GetVisualChild<DataGridCellsPresenter>(itemCon);
                if (cp == null)
                {
                    this.dgBody.ScrollIntoView(i, this.dgBody.Columns[0]);
                    cp = GetVisualChild<DataGridCellsPresenter>(itemCon);
                }
                if (cp != null)
                {
                    if (cp.Items != null)
                    {
                        int x = dgBody.Columns.IndexOf(this.dgtcExpiryDate);
                        DataGridCell dc = (DataGridCell)cp.ItemContainerGenerator.ContainerFromIndex(x);
                        if (dc != null)
                        {
                            if (data.IsUnique == 1)
                                dc.IsEnabled = false;
                            else
                                dc.IsEnabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the unit combo for the row's product as the combo loads.
        /// </summary>
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            LoadedEventForProductUnitsCB(sender, e);
        }

        /// <summary>
        /// The combo takes focus and gets the product's base unit followed by its alternative
        /// units. Rows with no product are left with their current ItemsSource.
        /// </summary>
        private void LoadedEventForProductUnitsCB(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                comboBox.Focus();
                AccountingSalesBodyData data = comboBox.DataContext as AccountingSalesBodyData;
                if (data != null)
                {
                    if (data.Product.Id > 0)
                    {
                        // A new list replaces the shared _viewModel.UnitList each time, so it
                        // always holds the units of the product whose unit combo loaded most
                        // recently.
                        _viewModel.UnitList = new List<CommonMstData>();
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        MstBaseUnitData itembases = mph.GetMstBaseUnitDataByGivenId(data.Product.Id);
                        List<ItemAlternativeUnitsData> itemalters = mph.GetMstAlternativeUnitsDataListByGivenId(data.Product.Id);

                        // The base unit always comes first, so it is the first entry in the combo.
                        _viewModel.UnitList.Add(itembases.BaseUnit);
                        foreach (ItemAlternativeUnitsData d in itemalters)
                        {
                            // An alternative unit with the same id as the base unit is skipped so
                            // no unit appears twice. Example: base unit id 4 with alternatives 4
                            // and 9 gives [4, 9].
                            if (d.AlternativeUnit.Id != itembases.BaseUnit.Id)
                            {
                                _viewModel.UnitList.Add(d.AlternativeUnit);
                            }
                        }
                        comboBox.ItemsSource = _viewModel.UnitList;
                    }
                }
            }
        }

        #endregion Events

        #endregion
    }
}
