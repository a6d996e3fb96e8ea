/*
 * Handles the rates, taxes and alternative-units grids of the product master, and moves a master
 * node to a new parent in both the database and the tree. Each grid works the same way. The key
 * handler sends Delete to a confirm-and-remove method only when the grid is in full-row selection.
 * RowEditEnding runs a validator over the whole bound collection and appends a blank row when the
 * validator returns false. The validators mark each row with ErrorLabel "*" and a ToolTip, rebuild
 * ratesErrorCount or taxesErrorCount, and clear the mark on a trailing row that is still empty.
 * Constants.LoginUserOptions.EnableProductWiseLCFunctionalityInJI decides which rates validator
 * runs, and with it whether NLC can stand in for Rate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor;
using TalleTor.DataModel;
using System.Windows.Interop;
using PrivoLia;
using TalleTor.Rules;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Editors;
using TalleTor.FusilEnums;
using MessageType = TalleTor.LandevelEnums.MessageType;
using Constants = TalleTor.Constants;


namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for ProductsMst.xaml
    /// </summary>
    public partial class ProductsMst : UserControl, IMaster
    {
        
        /// <summary>
        /// Saves a move of master mstId under newParentTreeItem to the database, then repeats the
        /// move in masterTreeView. The node that moves is masterTreeView.SelectedItem, not a node
        /// looked up by mstId, so the caller must have the moved master selected. oldParentName
        /// only decides where that node is detached from: its parent item when the name is
        /// non-empty, or the tree's top-level items when it is empty.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, FusilMastersTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement _inputXml;

                // The request has the shape <Mst><MstData MstId ParentId/></Mst>. A ParentId of 0
                // stands for the root, which matches the check further down.
                _inputXml = new XElement("Mst", new XElement("MstData",
                   new XAttribute("MstId", mstId), new XAttribute("ParentId", newParentTreeItem.BaseData.Id)));

                string _resStatus = dch.GetResultFromDataBase(SPName.USP_SET.ToString(), _inputXml, TransType.FPU.ToString());

                // A null or empty result string counts as success. Any other text leaves the tree
                // and the cached list untouched, and nothing is shown to the user here.
                if (string.IsNullOrEmpty(_resStatus))
                {
                    FusilMastersTreeViewItem selectedMasterTreeItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        FusilMastersTreeViewItem _parentTreeItem = (FusilMastersTreeViewItem)selectedMasterTreeItem.Parent;
                        // The node has to leave its current Items collection before it is added to
                        // another one, because a WPF element can have only one logical parent.
                        _parentTreeItem.Items.Remove(selectedMasterTreeItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedMasterTreeItem);
                    }

                    // Updates the matching entry's ParentId so the cached
                    // productMstTreeViewItemList agrees with the database. ToList()[0] throws when
                    // no entry has mstId, and that exception lands in the catch below.
                    productMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(mstId)).ToList()[0].BaseData.ParentId = newParentTreeItem.BaseData.Id;

                    // A new parent Id of 0 means the root, so in that case the node goes back into
                    // the tree's top-level items.
                    if (newParentTreeItem.BaseData.Id != 0)
                    {
                        newParentTreeItem.Items.Add(selectedMasterTreeItem);
                    }
                    else
                    {
                        masterTreeView.Items.Add(selectedMasterTreeItem);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, whether from the database call or from the tree edits, is shown
                // as an error message box and is not rethrown.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #region Product INformation Rates DataGrid Events
        /// <summary>
        /// Delete removes a row only when SelectionUnit is FullRow. In this file
        /// InsertMenuItem_Click sets FullRow and leaves it in place. Every other key is passed to
        /// the helper for the last-cell Tab behaviour, and cell selection is restored afterwards.
        /// </summary>
        public void dgRates_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgRates.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteRatesDataGridRowData();
                }
            }
            else
            {
                ProductRatesData _ratesData;
                _ratesData = dgRates.CurrentCell.Item as ProductRatesData;
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgRates, e);
                // Because selection is put back to CellOrRowHeader after every non-Delete key, a
                // Delete pressed while the user is typing in cells removes nothing.
                dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        /// <summary>
        /// RowEditEnding event for dgRates datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dgRates_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // The sender is passed on as a WPF DataGrid so the shared helper can move focus inside
            // that grid.
            dgRatesRowEditEndingProcess(sender as System.Windows.Controls.DataGrid, e);
        }

        /// <summary>
        /// RowEditEnding for dgRates processing Method
        /// </summary>
        /// <param name="dg"></param>
        /// <param name="e"></param>
        private void dgRatesRowEditEndingProcess(System.Windows.Controls.DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // The NLC option picks the validator. When the validator returns false, a blank row is
            // appended and the helper moves focus to its first cell. The return value reflects the
            // last row checked. With rows [valid, row with no price list, unit or rate], the last
            // row's branch returns true and no row is added. With [valid] alone, false comes back
            // and a blank row is appended.
            if (Constants.LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
            {
                if (!VerifytheProductRatesForAutoWhenLCFunctionalityInJIEnabled())
                {
                    _viewModel._itemMstData.RatesDataSource.Add(new ProductRatesData());
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
                }
            }
            else
            {
                if (!VerifytheProductRates())
                {
                    _viewModel._itemMstData.RatesDataSource.Add(new ProductRatesData());
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
                }
            }
        }
       
        /// <summary>
        /// Runs the same pass as VerifytheProductRates, except that a row counts as priced when
        /// either Rate or NLC is above zero, and the "empty value" messages name both. Each row
        /// gets ErrorLabel "*" and a ToolTip from the first branch it matches, or has both cleared
        /// when it is valid. The returned flag is the one last set during the pass, not an
        /// aggregate over all rows.
        /// </summary>
        public bool VerifytheProductRatesForAutoWhenLCFunctionalityInJIEnabled()
        {
            // Reset so the count reflects only this pass.
            ratesErrorCount = 0;
            bool flag = false;
            int j = 0;
            foreach (ProductRatesData ratesData in _viewModel._itemMstData.RatesDataSource)
            {
                // Collects the rows that share this row's EffectiveFrom date, price list Id and
                // unit Id, in collection order. The row itself is included, so a Count of 1 means
                // the row is unique.
                List<ProductRatesData> ratesDataTempList = _viewModel._itemMstData.RatesDataSource.Where(
                                          x => x.EffectiveFrom.Date.Equals(ratesData.EffectiveFrom.Date) &&
                                          x.PriceList.Id.Equals(ratesData.PriceList.Id) && x.Unit.Id.Equals(ratesData.Unit.Id)).ToList();
                // A valid row has a price list, a unit, Rate or NLC above zero, and no duplicate.
                // For example, PriceList.Id 3, Unit.Id 2, Rate 0 and NLC 12.5 passes here but
                // would fail VerifytheProductRates.
                if (ratesData.PriceList.Id > 0 && ratesData.Unit.Id > 0 && (ratesData.Rate > 0.000M || ratesData.NLC > 0.000M) && ratesDataTempList.Count <= 1)
                {
                    flag = false;
                    ratesData.ErrorLabel = "";
                    ratesData.ToolTip = "";
                }
                else if (ratesData.PriceList.Id <= 0 && ratesData.Unit.Id <= 0 && (ratesData.Rate <= 0.000M && ratesData.NLC <= 0.000M))
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList, Unit Should not be Empty & Rate or NLC should be greater than zero";
                }
                else if (ratesData.PriceList.Id <= 0 && !(ratesData.Unit.Id > 0))
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList and Unit Should not be Empty";
                }
                else if (ratesData.Unit.Id <= 0 && ratesData.Rate <= 0.000M && ratesData.NLC <= 0.000M)
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "Unit Should not be Empty and Rate or NLC should be greater than zero";
                }
                else if (ratesData.PriceList.Id <= 0 && ratesData.Rate <= 0.000M && ratesData.NLC <= 0.000M)
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList Should not be Empty & Rate or NLC should be greater than zero";
                }
                else if (ratesDataTempList.Count > 1)
                {
                    // k ends as the 1-based position of this row within its duplicate group. If
                    // rows A, B and C share a key, A gets k 1 and is not marked, while B and C get
                    // 2 and 3 and are marked. The first row of a group keeps its existing label
                    // and leaves flag as the previous row set it.
                    int k = 0, l = 0;
                    foreach (ProductRatesData ratesDataTemp in ratesDataTempList)
                    {
                        l++;
                        if (ratesDataTemp == ratesData)
                        {
                            k = l;
                        }
                    }
                    if (k > 1)
                    {
                        flag = true;
                        ratesData.ErrorLabel = "*";
                        ratesData.ToolTip = "There is Same Effective From and Same PriceList";
                    }
                }
                else if (!(ratesData.PriceList.Id > 0))
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList Should not be Empty";
                }
                else if (!(ratesData.Unit.Id > 0))
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "Unit Should not be Empty";
                }
                else if (ratesData.Rate <= 0.000M && ratesData.NLC <= 0.000M)
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "Rate or NLC should be greater than zero";
                }
                else
                {
                    flag = true;
                }
                // j counts the rows checked, so it equals Count only on the final iteration, when
                // ratesData is the last row.
                j++;
                if (j == _viewModel._itemMstData.RatesDataSource.Count)
                {
                    var ratesDataValidate = _viewModel._itemMstData.RatesDataSource[_viewModel._itemMstData.RatesDataSource.Count - 1];
                    // A last row with no price list name and no Rate, NLC, MRP or DiscRate is
                    // treated as the blank entry row. Its mark is cleared here, before the count
                    // below, so it does not add to ratesErrorCount even though flag stays true for
                    // it.
                    if (string.IsNullOrEmpty(ratesDataValidate.PriceList.Name) && ratesDataValidate.Rate <= 0.000M && ratesDataValidate.NLC <= 0.000M && ratesDataValidate.MRP <= 0.000M && ratesDataValidate.DiscRate <= 0.000M)
                    {
                        ratesDataValidate.ErrorLabel = "";
                        ratesDataValidate.ToolTip = "";
                    }

                }


                // Counts rows that are still marked after their branch and the final-row check.
                if (ratesData.ErrorLabel == "*")
                {
                    ratesErrorCount = ratesErrorCount + 1;
                }

            }
            return flag;
        }

        /// <summary>
        /// Verify the Rates Values In RatesDataSource Validity before saving the record.
        /// </summary>
        /// <returns></returns>
        public bool VerifytheProductRates()
        {
            // Checks every rates row as above, but requires Rate itself to be above zero; NLC
            // plays no part. The count is reset so it reflects only this pass.
            ratesErrorCount = 0;
            bool flag = false;
            int j = 0;
            foreach (ProductRatesData ratesData in _viewModel._itemMstData.RatesDataSource)
            {
                // The duplicate key is the date part of EffectiveFrom plus the price list Id and
                // unit Id. Because .Date is compared, two rows on the same day at different times
                // still clash.
                List<ProductRatesData> ratesDataTempList = _viewModel._itemMstData.RatesDataSource.Where(
                                          x => x.EffectiveFrom.Date.Equals(ratesData.EffectiveFrom.Date) &&
                                          x.PriceList.Id.Equals(ratesData.PriceList.Id) && x.Unit.Id.Equals(ratesData.Unit.Id)).ToList();
                // Example: PriceList.Id 3, Unit.Id 2 and Rate 12.5, with no other row for that
                // date, list and unit, has its label and tooltip cleared.
                if (ratesData.PriceList.Id > 0 && ratesData.Unit.Id > 0 && ratesData.Rate > 0.000M && ratesDataTempList.Count <= 1)
                {
                    flag = false;
                    ratesData.ErrorLabel = "";
                    ratesData.ToolTip = "";
                }
                else if (ratesData.PriceList.Id <= 0 && ratesData.Unit.Id <= 0 && ratesData.Rate <= 0.000M)
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList, Unit Should not be Empty & Rate should not be Zero";
                    
                }
                else if (ratesData.PriceList.Id <= 0 && !(ratesData.Unit.Id > 0))
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList and Unit Should not be Empty";
                }
                else if (ratesData.Unit.Id <= 0 && ratesData.Rate <= 0.000M)
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "Unit Should not be Empty and Rate should not be Zero";
                    
                }
                else if (ratesData.PriceList.Id <= 0 && ratesData.Rate <= 0.000M)
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList Should not be Empty & Rate should not be Zero";
                   
                }
                else if (ratesDataTempList.Count > 1)
                {
                    // count is this row's 1-based position in its duplicate group. Only positions
                    // above 1 are marked, so the earliest row of a group keeps its current label.
                    int count = 0, i = 0;
                    foreach (ProductRatesData ratesDataTemp in ratesDataTempList)
                    {
                        i = i + 1;
                        if (ratesDataTemp == ratesData)
                        {
                            count = i;
                        }
                    }
                    if (count > 1)
                    {
                        flag = true;
                        ratesData.ErrorLabel = "*";
                        ratesData.ToolTip = "There is Same Effective From and Same PriceList";
                    }
                }
                else if (!(ratesData.PriceList.Id > 0))
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "PriceList Should not be Empty";
                }
                else if (!(ratesData.Unit.Id > 0))
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "Unit Should not be Empty";
                }
                else if (ratesData.Rate <= 0.000M)
                {
                    flag = true;
                    ratesData.ErrorLabel = "*";
                    ratesData.ToolTip = "Rate should not be Zero";
                }
                else
                {
                    flag = true;
                }
                // j reaches Count only on the last iteration, where ratesData is the final row.
                j = j + 1;
                if (j == _viewModel._itemMstData.RatesDataSource.Count)
                {
                    var ratesDataValidate = _viewModel._itemMstData.RatesDataSource[_viewModel._itemMstData.RatesDataSource.Count - 1];
                    // This blank-row test does not look at NLC. A last row with only NLC filled in
                    // is therefore treated as blank and its mark is cleared.
                    if (string.IsNullOrEmpty(ratesDataValidate.PriceList.Name) && ratesDataValidate.Rate <= 0.000M && ratesDataValidate.MRP <= 0.000M && ratesDataValidate.DiscRate <= 0.000M)
                    {
                        ratesDataValidate.ErrorLabel = "";
                        ratesDataValidate.ToolTip = "";
                    }

                }


                if (ratesData.ErrorLabel == "*")
                {
                    ratesErrorCount = ratesErrorCount + 1;
                }


            }
            return flag;
        }
        /// <summary>
        /// to get Mouse wheel scrolldown event for dgRates datagrid with scrollviwer synchronously
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgRates_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // WPF reports Delta as positive when the wheel turns away from the user, so
            // subtracting it scrolls the outer svdgRates upward. For example, one notch of 120
            // from offset 300 asks for offset 180. Focus is then returned to the grid.
            svdgRates.ScrollToVerticalOffset(svdgRates.VerticalOffset - e.Delta);
            dgRates.Focus();
        }
        /// <summary>
        /// Right Click Insert Menu Item for DgRates Datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Selecting the current cell's item as a full row gives its index, and a blank row is
            // inserted at that index, above the current row. Row headers are then renumbered for
            // the new count. Full-row selection is left on, so a following Delete key acts on a
            // whole row.
            DataGridCellInfo currentCell = dgRates.CurrentCell;
            dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgRates.SelectedItem = dgRates.CurrentCell.Item as ProductRatesData;
            if (_viewModel._itemMstData.RatesDataSource.Count > 0)
            {
                int j = dgRates.SelectedIndex;
                // SelectedIndex is -1 when the current item is not found in the grid, and in that
                // case nothing is inserted.
                if (j >= 0)
                {
                    _viewModel._itemMstData.RatesDataSource.Insert(j, new ProductRatesData());
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgRates, _viewModel._itemMstData.RatesDataSource.Count);
                }
            }
        }
        /// <summary>
        /// DeleteMenuItem Event Handler for dgRates Datagrid Delete the row data from RatesDataSource
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesDataGridRowData();
        }
        /// <summary>
        /// InValid Rows Delete Right Click Option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesInvalidRows();
        }
        /// <summary>
        /// Deletion Process to be handled in this method for dgRates
        /// </summary>
        private void DeleteRatesDataGridRowData()
        {
            // Asks for confirmation before removing the current cell's row, then reruns the active
            // validator so marks and ratesErrorCount match the remaining rows. Selection goes back
            // to cell mode and focus returns to the grid on every path, including an empty
            // collection or a No answer.
            DataGridCellInfo currentCell = dgRates.CurrentCell;
            dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._itemMstData.RatesDataSource.Count > 0)
            {
                ProductRatesData productRatesData = dgRates.CurrentCell.Item as ProductRatesData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    ProductRatesData _lastProductRatesData = _viewModel._itemMstData.RatesDataSource[_viewModel._itemMstData.RatesDataSource.Count - 1];
                    // When the last row itself is deleted, a new blank ProductRatesData is added
                    // in its place so the grid still ends with an entry row.
                    if (productRatesData == _lastProductRatesData)
                    {
                        _viewModel._itemMstData.RatesDataSource.Remove(productRatesData);
                        _viewModel._itemMstData.RatesDataSource.Add(new ProductRatesData());
                    }
                    else
                    {
                        _viewModel._itemMstData.RatesDataSource.Remove(productRatesData);
                        // When a middle row is deleted, the rows below it shift up, so the row
                        // headers are renumbered for the smaller count.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgRates, _viewModel._itemMstData.RatesDataSource.Count);
                    }
                    //Do Validation Here.

                    if (Constants.LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
                    {
                        VerifytheProductRatesForAutoWhenLCFunctionalityInJIEnabled();
                    }
                    else
                    {
                        VerifytheProductRates();
                    }

                    ProductRatesData _lastRecord = _viewModel._itemMstData.RatesDataSource[_viewModel._itemMstData.RatesDataSource.Count - 1];
                    // A last row counts as complete when it has a price list name, Rate above zero
                    // (or NLC above zero when the NLC option is on), and no mark. In that case a
                    // blank row is added so the user can keep typing.
                    if (!string.IsNullOrEmpty(_lastRecord.PriceList.Name) && (_lastRecord.Rate > 0.000M || (Constants.LoginUserOptions.EnableProductWiseLCFunctionalityInJI && _lastRecord.NLC > 0.000M)) && _lastRecord.ErrorLabel != "*")
                    {
                        _viewModel._itemMstData.RatesDataSource.Add(new ProductRatesData());
                    }
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            else
            { }
            dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgRates.Focus();
        }
        /// <summary>
        /// To delete Error Rows from RatesDataSource
        /// </summary>
        private void DeleteRatesInvalidRows()
        {
            // Removes every row currently marked "*" after confirmation. The marks come from the
            // last validation run; rows are not rechecked here.
            DataGridCellInfo currentCell = dgRates.CurrentCell;
            dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._itemMstData.RatesDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // The marked rows are copied into a separate list first, so the loop walks
                    // that copy while rows are removed from RatesDataSource.
                    List<ProductRatesData> productRatesData = _viewModel._itemMstData.RatesDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                    if (productRatesData.Count > 0)
                    {
                        foreach (ProductRatesData ratesData in productRatesData)
                        {
                            if (ratesData.ErrorLabel == "*")
                            {
                                _viewModel._itemMstData.RatesDataSource.Remove(ratesData);
                            }
                        }
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgRates, _viewModel._itemMstData.RatesDataSource.Count);
                        // Every marked row has just been removed, so the count is zeroed without
                        // rerunning a validator.
                        ratesErrorCount = 0;
                        var _lastRecord = _viewModel._itemMstData.RatesDataSource.LastOrDefault();
                        // When no row remains, or the last remaining row is filled, a blank entry
                        // row is added so that the user can keep typing.
                        if (_lastRecord == null || (!string.IsNullOrEmpty(_lastRecord.PriceList.Name) && (_lastRecord.Rate > 0.000M || (Constants.LoginUserOptions.EnableProductWiseLCFunctionalityInJI && _lastRecord.NLC > 0.000M))))
                        {
                            _viewModel._itemMstData.RatesDataSource.Add(new ProductRatesData());
                        }
                        msh.MessageBox(MessageType.Information, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        // When nothing is marked, only this notice is shown and the collection is
                        // not changed.
                        msh.MessageBox(MessageType.Information, "There is no Invalid Rows.");
                    }


                }
            }
            else
            { }
            // Cell selection and focus are restored on every path, as in
            // DeleteRatesDataGridRowData.
            dgRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgRates.Focus();
        }
        #endregion Product INformation Rates DataGrid Events
        #region Product Taxes DataGrid Events
        /// <summary>
        /// PreviewKeyDown event for dgTaxes datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgTaxes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes a tax row only in full-row selection. Any other key goes to the
            // last-cell Tab helper, and cell selection is then restored.
            if (e.Key == Key.Delete)
            {
                if (dgTaxes.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteTaxesDataGridRowData();
                }
            }
            else
            {
                ProductTaxesData product_taxData;
                product_taxData = dgTaxes.CurrentCell.Item as ProductTaxesData;
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgTaxes, e);
                dgTaxes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }
        /// <summary>
        /// RowEditEnding event for dgTaxes datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgTaxes_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgTaxesRowEditEndingProcess(sender as System.Windows.Controls.DataGrid, e);
        }

        /// <summary>
        /// RowEditEnding for dgTaxes processing Method
        /// </summary>
        /// <param name="dg"></param>
        /// <param name="e"></param>
        private void dgTaxesRowEditEndingProcess(System.Windows.Controls.DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // A blank tax row is appended and focused only when the validator returns false, which
            // means the last row's branch found that row valid.
            if (!VerifytheProductTaxes())
            {
                _viewModel._itemMstData.TaxesDataSource.Add(new ProductTaxesData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }
        /// <summary>
        /// Verify the Taxes Values In TaxesDataSource Validity before saving the record.
        /// </summary>
        /// <returns></returns>
        public bool VerifytheProductTaxes()
        {
            // A tax row needs a tax class and a tax rate. No two rows may share the same
            // EffectiveFrom date and tax class, and the tax rate is not part of that key. Marks
            // and taxesErrorCount are rebuilt from scratch, and the returned flag is the one last
            // set during the pass.
            taxesErrorCount = 0;
            bool flag = false;
            int j = 0;
            foreach (ProductTaxesData taxesData in _viewModel._itemMstData.TaxesDataSource)
            {
                // Collects the rows with this row's date and TaxClass Id, including the row
                // itself, so a Count of 1 means the row is unique.
                List<ProductTaxesData> taxesDataTempList = _viewModel._itemMstData.TaxesDataSource.Where(
                                          x => x.EffectiveFrom.Date.Equals(taxesData.EffectiveFrom.Date) &&
                                          x.TaxClass.Id.Equals(taxesData.TaxClass.Id)).ToList();
                // Example: TaxClass.Id 4 and TaxRate.Id 7, with no other row for that date and
                // class, is cleared.
                if (taxesData.TaxClass.Id > 0 && taxesData.TaxRate.Id > 0 && taxesDataTempList.Count <= 1)
                {
                    flag = false;
                    taxesData.ErrorLabel = "";
                    taxesData.ToolTip = "";
                }
                else
                if (!(taxesData.TaxClass.Id > 0))
                {
                    flag = true;
                    taxesData.ErrorLabel = "*";
                    taxesData.ToolTip = "Tax Class should not be Empty";
                }
                else if (!(taxesData.TaxRate.Id > 0))
                {
                    flag = true;
                    taxesData.ErrorLabel = "*";
                    taxesData.ToolTip = "Tax Rate should not be Empty";
                }
                else if (taxesDataTempList.Count > 1)
                {
                    // Only the second and later rows of a duplicate group are marked. The first
                    // is cleared.
                    int count = 0, i = 0;
                    foreach (ProductTaxesData taxesDataTemp in taxesDataTempList)
                    {
                        i = i + 1;
                        if (taxesDataTemp == taxesData)
                        {
                            count = i;
                        }
                    }
                    if (count > 1)
                    {
                        flag = true;
                        taxesData.ErrorLabel = "*";
                        taxesData.ToolTip = "There is Same Taxes";
                    }
                    else
                    {
                        flag = false;
                        taxesData.ErrorLabel = "";
                        taxesData.ToolTip = "";
                    }
                }
                else
                {
                    flag = true;
                }
                j = j + 1;
                if (j == _viewModel._itemMstData.TaxesDataSource.Count)
                {
                    var taxesDataValidate = _viewModel._itemMstData.TaxesDataSource[_viewModel._itemMstData.TaxesDataSource.Count - 1];
                    // On the last row, the mark is cleared when the row has no class, no rate and
                    // an EffectiveFrom of today. A blank row given another date stays marked and
                    // is counted.
                    if (taxesDataValidate.EffectiveFrom.Date == DateTime.Today.Date && taxesDataValidate.TaxClass.Id <= 0 && !(taxesDataValidate.TaxRate.Id > 0))
                    {
                        taxesDataValidate.ErrorLabel = "";
                        taxesDataValidate.ToolTip = "";
                    }
                }

                // Counts rows that are still marked after their branch and the final-row check.
                if (taxesData.ErrorLabel == "*")
                {
                    taxesErrorCount = taxesErrorCount + 1;
                }

            }

            return flag;
        }
        /// <summary>
        /// to get Mouse wheel scrolldown event for dgTaxes datagrid with scrollviwer synchronously
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgTaxes_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Same wheel handling as for the rates grid, applied to the outer svdgTaxes.
            svdgTaxes.ScrollToVerticalOffset(svdgTaxes.VerticalOffset - e.Delta);
            dgTaxes.Focus();
        }
        /// <summary>
        /// DeleteMenuItem Event Handler for dgTaxes Datagrid Delete the row data from TaxesDataSource
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteTaxesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteTaxesDataGridRowData();
        }
        /// <summary>
        /// Deletion Process to be handled in this method for dgTaxes
        /// </summary>
        private void DeleteTaxesDataGridRowData()
        {
            // Follows the same confirm, remove and revalidate flow as the rates grid, using
            // VerifytheProductTaxes. When the last row is deleted, a blank row replaces it;
            // otherwise the row headers are renumbered.
            DataGridCellInfo currentCell = dgTaxes.CurrentCell;
            dgTaxes.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._itemMstData.TaxesDataSource.Count > 0)
            {
                ProductTaxesData productTaxesData = dgTaxes.CurrentCell.Item as ProductTaxesData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    ProductTaxesData _lastProductTaxesData = _viewModel._itemMstData.TaxesDataSource[_viewModel._itemMstData.TaxesDataSource.Count - 1];
                    if (productTaxesData == _lastProductTaxesData)
                    {
                        _viewModel._itemMstData.TaxesDataSource.Remove(productTaxesData);
                        _viewModel._itemMstData.TaxesDataSource.Add(new ProductTaxesData());
                    }
                    else
                    {
                        _viewModel._itemMstData.TaxesDataSource.Remove(productTaxesData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgTaxes, _viewModel._itemMstData.TaxesDataSource.Count);
                    }
                    VerifytheProductTaxes();
                    var _lastRecord = _viewModel._itemMstData.TaxesDataSource[_viewModel._itemMstData.TaxesDataSource.Count - 1];
                    // A last row with both a class and a rate and no mark is complete, so a new
                    // blank row is added after it.
                    if (_lastRecord.TaxClass.Id > 0 && _lastRecord.TaxRate.Id > 0 && _lastRecord.ErrorLabel != "*")
                    {
                        _viewModel._itemMstData.TaxesDataSource.Add(new ProductTaxesData());
                    }
                    msh.MessageBox(MessageType.Information, "Row deleted successfully");
                }
            }
            else
            { }
            // Cell selection and focus are restored even when the collection was empty or the user
            // answered No.
            dgTaxes.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgTaxes.Focus();
        }
        #endregion Product Taxes DataGrid Events
        #region Product Alternative Units DataGrid Events
        /// <summary>
        /// Preview Key Down Event on dgAlternativeUnits for Delete Operation and  To control Cells navigation as well as Last Cell shift to tabbing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dgAlternativeUnits_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Uses the same Delete and other-key routing as the rates and taxes grids, applied to
            // the alternative-units grid.
            if (e.Key == Key.Delete)
            {
                if (dgAlternativeUnits.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteAlternativeUnitsDataGridRowData();
                }
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgAlternativeUnits, e);
                dgAlternativeUnits.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }
        /// <summary>
        /// PreviewMouseWheel Method to control scrollviewer on dgAlternativeUnits datagrid with scrollviwer synchronously
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgAlternativeUnits_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Same wheel handling as the other grids, applied to the outer svdgAlternativeUnits.
            svdgAlternativeUnits.ScrollToVerticalOffset(svdgAlternativeUnits.VerticalOffset - e.Delta);
            dgAlternativeUnits.Focus();
        }
        /// <summary>
        /// RowEditEnding event for AlternativeUnits datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dgAlternativeUnits_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // A blank alternative-unit row is appended and focused only when
            // VerifytheProductAlternativeUnits returns false.
            if (!VerifytheProductAlternativeUnits())
            {
                _viewModel._itemMstData.AlternativeUnitsDataSource.Add(new ProductAlternativeUnitsData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as System.Windows.Controls.DataGrid, e);
            }
        }





        #endregion Product Alternative Units DataGrid Events
    }
}
