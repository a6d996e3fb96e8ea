/*
 * Handles the header buttons and body-grid events of the opening stock screen. Most row actions
 * change _viewModel._bodyDataSource in place, then renumber the row headers through DataGridHelper
 * and, for deletions, recompute the footer. Copy, paste and copy-to-new-row share the obj field: a
 * copy stores the current grid item, and a paste clones it by reflection into a new row. Column
 * reordering uses two events. ColumnReordering records the old index in currentDisplayIndex, and
 * ColumnDisplayIndexChanged copies the move to the footer grid. The modify-row dialog is wired to
 * btnOk_Click and btnClose_Click; btnClose_Click rebuilds the row's RMA list from the dialog's
 * temporary list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using TalleTor.DataModel;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace RalbeFen.Transactions
{
    public partial class  OpeningStockAdvanceUC : UserControl, ITransaction
    {
        #region common button events

        /// <summary>
        /// Runs only when at least one header value (consignment, either ratio, rack or style) is
        /// set. It copies those values into each row that has a product (Product.Id &gt; 0), but
        /// only into fields that are still blank or zero, so values typed per row are kept.
        /// Example: the header has RatioWithVAT 5; a row with 0 becomes 5, while a row with 3 stays
        /// 3.
        /// </summary>
        private void btnConsignmentNoFill_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo) ||
                _viewModel._headerData.RatioWithVAT > 0 || _viewModel._headerData.RatioWithoutVAT > 0 ||
                (_viewModel._headerData.Rack != null && _viewModel._headerData.Rack.Id > 0) ||
                !string.IsNullOrEmpty(_viewModel._headerData.StyleNo))
            {
                // The flag is raised only while the rows are being filled and is lowered again at
                // the end of the block.
                _viewModel._headerData.IsRatioPropertiesFill = true;
                foreach (var rows in _viewModel._bodyDataSource)
                {
                    if (rows.Product.Id > 0)
                    {
                        // The test is an exact match with string.Empty, so a row whose
                        // ConsignmentNo is null is left as it is; the same applies to StyleNo
                        // below.
                        if (rows.ConsignmentNo == string.Empty)
                            rows.ConsignmentNo = _viewModel._headerData.ConsignmentNo;

                        if (rows.RatioWithVAT == 0)
                            rows.RatioWithVAT = _viewModel._headerData.RatioWithVAT;

                        if (rows.RatioWithoutVAT == 0)
                            rows.RatioWithoutVAT = _viewModel._headerData.RatioWithoutVAT;

                        // Reads rows.Rack.Id directly, so every product row must have a non-null
                        // Rack object when this runs.
                        if (rows.Rack.Id == 0)
                            rows.Rack = _viewModel._headerData.Rack;

                        if (rows.StyleNo == string.Empty)
                            rows.StyleNo = _viewModel._headerData.StyleNo;
                    }
                }
                _viewModel._headerData.IsRatioPropertiesFill = false;
            }
            else
                msh.MessageBox(MessageType.Alert, "Please enter Consignment No / Ratio With VAT / Ratio WithOut VAT / Rack / Style No");
        }

        /// <summary>
        /// isBarcodeGenerate is true only for the length of the save call, so the save path can
        /// tell a barcode-generation save from a normal save; the flag is set back to false
        /// afterwards.
        /// </summary>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            isBarcodeGenerate = true;
            // A TransactionWindow is built around this control and the menu caption only so that
            // its save handler can be invoked with the same sender and event args.
            TransactionWindow cwin = new TransactionWindow(_fmData.MenuItemCaption, this);
            cwin.btnSave_Click(sender, e);
            isBarcodeGenerate = false;
        }
        /// <summary>
        /// Acts only when Import is 1. It clears the product rows, leaves edit mode, moves the
        /// header fields into the body grid, collapses them in the header, and resizes the header
        /// for the fields that are still visible. It then swaps the product and serial groups for
        /// the sample-file and browse buttons.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingProductsBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);

                //Adjust WrapPanelHeader h & w & sv ScrollBar
                var visibleChilds = 0;
                // The count runs after the header fields are collapsed, so it gives the import
                // layout. Only StackPanel children that are Visible are counted; other element
                // types are ignored.
                foreach (var element in wpHeader.Children)
                {
                    if (element is StackPanel)
                    {
                        StackPanel sp = element as StackPanel;
                        if (sp.Visibility == Visibility.Visible)
                        {
                            visibleChilds++;
                        }
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(visibleChilds);


                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
                gbProductsDetails.Visibility = Visibility.Collapsed;
                gbSerialNo.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The import layout is undone by calling RefreshTransaction, not by reversing each change
        /// made in chbxImport_Checked.
        /// </summary>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            GenerateSampleFile GSF = new GenerateSampleFile();
            // The sample file is generated from svDataGrid under the fixed title given here.
            GSF.GenerateMastersSampleFileForTransactions(svDataGrid, "Opening Stock Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The current attachment list is handed to the helper, and whatever it returns
            // replaces the list on the view model.
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }
        #endregion

        #region dataGridRows events
        /// <summary>
        /// Delete goes to BodyPreviewKeyDown. Either Ctrl key selects the grid row of the current
        /// cell and sets isCtrlKeyDown. The row is looked up by the item's index in the body
        /// source, and nothing happens when no row is returned.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
                BodyPreviewKeyDown(sender, e);
            else if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                OpeningStockAdvanceBodyData cr = dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData;
                var row = DataGridHelper.GetRow(dgBody, _viewModel._bodyDataSource.IndexOf(cr));
                if (row != null)
                {
                    row.IsSelected = true;
                    isCtrlKeyDown = true;
                }
            }
        }

        /// <summary>
        /// FullRow selection is set only by a left click on a row number
        /// (DataGridRNo_MouseLeftButtonUp), so Delete removes a whole row only after that click. In
        /// edit mode with RMA or no-negative-stock turned on, the sold-quantity checks in
        /// miDelete_Click are used. Otherwise a row is removed only while more than one row exists,
        /// so the grid is never emptied.
        /// </summary>
        private void BodyPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
            {
                var cr = dgBody.CurrentCell;
                if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                {
                    miDelete_Click(sender, e);
                }
                else if (_viewModel._bodyDataSource.Count > 1)
                {
                    OpeningStockAdvanceBodyData row = (dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData);
                    if (msh.MessageBox(MessageType.Alert, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Remove(row);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel.UpdateFooterData();
                        msh.MessageBox(MessageType.Alert, "Row deleted successfully.");
                    }
                }
                // Selection goes back to cell mode whether or not a row was removed, so the next
                // Delete removes a row only if the row number is clicked again.
                dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                dgBody.Focus();
            }
            else
            {
                OpeningStockAdvanceBodyData data = (dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData);

                // In cell mode the key event is passed to the shared grid helper; no row is
                // removed on this path.
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);

                dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Disply row number header
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// The footer totals are recomputed after every row edit. The data-binding step and the
        /// move to a new row happen only when CanAddNewRow accepts every row. A null e is allowed
        /// and only skips the focus move. Any exception is shown to the user instead of being
        /// thrown on.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                _viewModel.UpdateFooterData();

                if (CanAddNewRow())
                {
                    _viewModel.DependencyDataBindingProcess();
                    if (e != null) DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
                }
            }
            catch (Exception xe)
            {
                msh.MessageBox(MessageType.Error, xe.Message);
            }
        }

        /// <summary>
        /// Returns true only when every row passes, and stops at the first row that fails. A row
        /// fails when it has no product or a Qty of 0 or less, or when it fails the barcode checks
        /// below. An empty source returns false, because row starts false and the loop never runs.
        /// Example: two rows where the second has Qty 0 gives false.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool row = false;
            foreach (var source in _viewModel._bodyDataSource)
            {
                // Master data for the product is read for each row, to get its barcode type
                // (IsSerialNoProduct).
                if (source.Product.Id > 0 && source.Qty > 0)
                {
                    var prod = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(source.Product.Id);
                    // The barcode checks apply only with RMA turned on and when the product's
                    // barcode type passes ValidationForAllBarcodeTypes; any other product row
                    // passes at once.
                    if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(prod.IsSerialNoProduct))
                    {
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(prod.IsSerialNoProduct) && source.ManualBarcode.Equals(1))
                        {
                            //Only for serial no we need to give exact qty like Rma entry
                            if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(prod.IsSerialNoProduct) && source.IsUnique.Equals(1))
                            {
                                // For a unique serial-number row the serial list must match the
                                // quantity exactly. Example: Qty 3 with two serials entered fails,
                                // and Qty 3 with three serials passes.
                                if (source.Qty == source.RMADataSource.Count)
                                {
                                    row = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // Other manual-barcode rows must carry exactly one RMA entry,
                                // whatever their Qty.
                                if (source.RMADataSource.Count == 1)
                                {
                                    row = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else if (prod.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeWithSerial)) && source.ManualBarcode.Equals(0))
                        {
                            // A product of type BarcodeWithSerial that is not on a manual barcode
                            // blocks the new row.
                            return false;
                        }
                        else
                        {
                            row = true;
                        }
                    }
                    else
                    {
                        row = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            return row;
        }

        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Stores where the dragged column started. -1 means no reorder is pending.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            // Only the first display-index change after a reorder is copied to the footer. Setting
            // currentDisplayIndex back to -1 makes the later events for other columns, which shift
            // as a side effect, skip the copy. StopDisplayIndexChanging is cleared again at once,
            // so the next drag works.
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);

                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }

            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }

        /// <summary>
        /// Changing the DisplayIndex of ColumnHeaders in Footer
        /// </summary>
        /// <param name="newDisplayIndex"></param>
        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            // Moves the footer column found at the old body index to the new index, so the footer
            // stays lined up with the body. Example: a body column dragged from 2 to 5 moves
            // footer column 2 to 5. The footer must have a column at that index, or WPF throws
            // ArgumentOutOfRangeException.
            var col = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            col.DisplayIndex = newDisplayIndex;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Switching to FullRow here enables the whole-row Delete path in BodyPreviewKeyDown
            // and makes the current item the selected row.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = (dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData);
        }

        /// <summary>
        /// Changes the row-number context menu only when RMA is turned on. It hides the second item
        /// if it is Insert, and shows the fourth item if it is Modify By Style No when garments or
        /// footwear are turned on. The items are matched by position and header text, and Cast
        /// requires every item in the menu to be a MenuItem.
        /// </summary>
        private void DataGridRNo_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (LoginUserOptions.EnableRMA)
            {
                ReportDataGridRowHeaderLabel lbl = (sender as ReportDataGridRowHeaderLabel);

                if (lbl != null)
                {
                    var lstMenuItems = new List<MenuItem>();
                    var contextMenu = lbl.ContextMenu;
                    if (contextMenu != null && contextMenu.HasItems)
                    {
                        lstMenuItems = contextMenu.Items.Cast<MenuItem>().ToList();

                        if (lstMenuItems != null && lstMenuItems.Count > 1 && lstMenuItems[1].Header.ToString() == "Insert")
                        {
                            lstMenuItems[1].Visibility = Visibility.Collapsed;
                        }
                        if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                        {
                            if (lstMenuItems != null && lstMenuItems.Count > 3 && lstMenuItems[3].Header.ToString() == "Modify By Style No")
                            {
                                lstMenuItems[3].Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is deleted unless more than one row exists. In edit mode with RMA or
        /// no-negative-stock turned on, a row is removed only if none of its stock has been sold.
        /// Outside edit mode the only condition is the user's confirmation.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var cr = dgBody.CurrentCell;

            if (_viewModel._bodyDataSource.Count > 1)
            {
                if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                {
                    OpeningStockAdvanceBodyData row = (dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData);

                    if (LoginUserOptions.EnableRMA)
                    {
                        if (row != null && row.RMADataSource != null)
                        {
                            foreach (var rmaData in row.RMADataSource)
                            {
                                // A serial blocks the delete only when its earlier quantity
                                // exceeds what is still available and the RMA quantity for the row
                                // also exceeds that availability. Example: PreviousQty 1,
                                // ValidAvailableQty 0 and an RMA quantity of 1 blocks it.
                                if (rmaData.PreviousQty > rmaData.ValidAvailableQty)
                                {
                                    if (_viewModel.GetRMAQty(row.IsUnique, row.Qty, row.Product) > rmaData.ValidAvailableQty)
                                    {
                                        msh.MessageBox(MessageType.Alert, "You can't delete this row as the barcode sold out.");
                                        return;
                                    }
                                }
                            }

                            // A row may be deleted only while none of it was sold, that is
                            // ValidAvailableQty is still at least PreviousQty.
                            if (row.ValidAvailableQty >= row.PreviousQty)
                            {
                                if (msh.MessageBox(MessageType.Alert, "Are you sure, want to delete the Row?", "Yes", "No"))
                                {
                                    _viewModel._bodyDataSource.Remove(row);
                                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                    _viewModel.UpdateFooterData();
                                    msh.MessageBox(MessageType.Alert, "Row deleted successfully.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Alert, "You can't delete this row as the some of the qty already sold out.");
                            }
                        }
                        // Runs on the RMA path whether or not the row was removed.
                        SetBarcodePreviousQty();
                    }
                    else if (LoginUserOptions.DoNotAllowNegativeStock)
                    {
                        // The same sold-quantity rule as the RMA path, without the per-serial
                        // checks. Example: PreviousQty 10 with ValidAvailableQty 7 means 3 were
                        // sold, so the delete is refused.
                        if (row.ValidAvailableQty >= row.PreviousQty)
                        {
                            if (msh.MessageBox(MessageType.Alert, "Are you sure, want to delete the Row?", "Yes", "No"))
                            {
                                _viewModel._bodyDataSource.Remove(row);
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                _viewModel.UpdateFooterData();
                                msh.MessageBox(MessageType.Alert, "Row deleted successfully.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Alert, "You can't delete this row as the some of the qty already sold out.");
                        }
                    }
                }
                else
                {
                    OpeningStockAdvanceBodyData row = (dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData);
                    if (msh.MessageBox(MessageType.Alert, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Remove(row);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel.UpdateFooterData();
                        msh.MessageBox(MessageType.Alert, "Row deleted successfully.");
                    }
                }
            }
            // Selection goes back to cell mode on every path, including when nothing was deleted.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Inserts a blank row at the current row's index, which pushes the current row down one
        /// place. It works only when more than one row exists and the current item is in the
        /// source. The same renumbering helper used for deletion renumbers the headers.
        /// </summary>
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            var cr = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                OpeningStockAdvanceBodyData row = (dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData);
                if (_viewModel._bodyDataSource.Contains(row) && msh.MessageBox(MessageType.Alert, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(row), new OpeningStockAdvanceBodyData(_viewModel));
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Alert, "Row Inserted successfully.");
                }
            }
        }

        /// <summary>
        /// Works only in edit mode with RMA turned on, and only for a row whose barcode is not
        /// editable. The product picker list is first reloaded with the top 50 products of the DNIP
        /// or normal product type. The dialog opens only if it loaded at least one RMA entry. Close
        /// and Cancel both go to btnClose_Click.
        /// </summary>
        private void miModifyRow_Click(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableRMA && editMode)
            {
                OpeningStockAdvanceBodyData cr = dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData;
                if (cr != null && !cr.IsBarcodeEditable)
                {
                    if (_viewModel._headerData.DNIP == 1)
                        _viewModel.ProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Products, MasterType.DNIPProduct);
                    else
                        _viewModel.ProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Products, MasterType.Product);

                    editModifyUC = new OpeningStockAdvanceEditBodyWindowUC(cr);
                    if (editModifyUC._headerData != null &&
                        editModifyUC._headerData.RMADataSource != null &&
                        editModifyUC._headerData.RMADataSource.Count > 0)
                    {
                        editModifyUC.win.Width = 1300;
                        editModifyUC.win.Height = 800;
                        editModifyUC.constructorOpen = false;
                        editModifyUC.win.btnOk.Click += btnOk_Click;
                        editModifyUC.win.btnClose.Click += btnClose_Click;
                        editModifyUC.win.btnCancel.Click += btnClose_Click;
                        editModifyUC.win.ShowDialog();
                    }
                }
            }
        }

        private void miPaste_Click(object sender, RoutedEventArgs e)
        {
            AddNewRowToTheDataGrid();
        }

        /// <summary>
        /// Pasting needs a row stored earlier in obj by a copy, and more than one row in the grid.
        /// The clone is inserted before the selected row, not the current cell, and RNo is the
        /// 1-based position. Example: a selected row at index 2 gives RNo 3 and an insert at index
        /// 2. Any exception is swallowed, so a failed paste does nothing.
        /// </summary>
        private void AddNewRowToTheDataGrid()
        {
            var cr = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                if (obj != null)
                {
                    try
                    {
                        OpeningStockAdvanceBodyData obj1 = new OpeningStockAdvanceBodyData(_viewModel);
                        PropertyMethod(obj, obj1);

                        OpeningStockAdvanceBodyData currentRow = (dgBody.SelectedItem as OpeningStockAdvanceBodyData);

                        if (currentRow != null)
                        {
                            obj1.RNo = _viewModel._bodyDataSource.IndexOf(currentRow) + 1;
                            _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(currentRow), obj1);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        }
                    }
                    catch { }
                }
            }
            return;
        }

        /// <summary>
        /// Copies every writable public property of the new object's type by name from the old
        /// object to the new one. Properties are set in MetadataToken order, which keeps the order
        /// of setter calls the same every time. Both objects must expose each property name,
        /// because GetProperty is called on the old object for every name.
        /// </summary>
        private void PropertyMethod(object dataOld, object dataNew)
        {
            if (dataOld != null && dataNew != null)
            {
                PropertyInfo[] propertyInfoArray = dataNew.GetType().GetProperties();

                if (propertyInfoArray != null)
                {
                    List<PropertyInfo> propertyInfoList = propertyInfoArray.OrderBy(x => x.MetadataToken).ToList();

                    foreach (var propertyInfoItem in propertyInfoList)
                    {
                        if (propertyInfoItem.CanWrite)
                        {
                            if (propertyInfoItem.CanWrite)
                            {
                                dataNew.GetType().GetProperty(propertyInfoItem.Name).SetValue(dataNew,
                                    dataOld.GetType().GetProperty(propertyInfoItem.Name).GetValue(dataOld, null), null);
                            }
                        }
                    }
                }
            }
        }

        private void miCopy_Click(object sender, RoutedEventArgs e)
        {
            CopyRowFromDataGrid();
        }

        /// <summary>
        /// Only stores the current item in obj for a later paste, and only when more than one row
        /// exists; no row is added here.
        /// </summary>
        private void CopyRowFromDataGrid()
        {
            var cr = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                OpeningStockAdvanceBodyData selCurrentItemRow = (dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData);
                obj = (object)dgBody.CurrentCell.Item;
            }
        }

        private void miCopyToNewRow_Click(object sender, RoutedEventArgs e)
        {
            CopyToNewRow();
        }

        /// <summary>
        /// Clones the current row into a new row inserted just before the last row, so the last row
        /// stays last. Example: with 4 rows the copy goes in at index 3. obj is replaced too, so a
        /// later paste repeats this row. Exceptions are swallowed.
        /// </summary>
        private void CopyToNewRow()
        {
            try
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    var cr = dgBody.CurrentCell;
                    obj = (object)dgBody.CurrentCell.Item;

                    if (obj != null)
                    {
                        OpeningStockAdvanceBodyData obj1 = new OpeningStockAdvanceBodyData(_viewModel);
                        PropertyMethod(obj, obj1);

                        _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.Count - 1, obj1);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Requires RMA, garments or footwear, and edit mode. Rows are grouped with the clicked row
        /// when they match it on consignment, product, part no, rates, margin, discount, every
        /// master attribute and LineInfo (compared ignoring case). When the dialog is confirmed,
        /// the edited values go to each grouped row that has nothing sold.
        /// </summary>
        private void miModifyByStyleNo_Click(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && editMode)
            {
                OpeningStockAdvanceBodyData data = dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData;
                if (data != null)
                {
                    var lstBodyData = (from x in _viewModel._bodyDataSource
                                       where (x.ConsignmentNo.Equals(data.ConsignmentNo) &&
                                       x.Product.Id.Equals(data.Product.Id) &&
                                       x.PartNo2.Equals(data.PartNo2) &&
                                       x.Rate.Equals(data.Rate) &&
                                       x.SalesRate.Equals(data.SalesRate) &&
                                       x.MarginPercentage.Equals(data.MarginPercentage) &&
                                       x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) &&
                                       x.Type.Id.Equals(data.Type.Id) &&
                                       x.SubType.Id.Equals(data.SubType.Id) &&
                                       x.Style.Id.Equals(data.Style.Id) &&
                                       x.Variant.Id.Equals(data.Variant.Id) &&
                                       x.Color.Id.Equals(data.Color.Id) &&
                                       x.Brand.Id.Equals(data.Brand.Id) &&
                                       x.Category.Id.Equals(data.Category.Id) &&
                                       x.SubCategory.Id.Equals(data.SubCategory.Id) &&
                                       data.LineInfo.ToLower().Equals(x.LineInfo.ToLower()))
                                       select x).ToList();
                    // The group always holds the clicked row itself, so this check passes whenever
                    // that row's own fields can be compared.
                    if (lstBodyData != null && lstBodyData.Count > 0)
                    {
                        List<ModifyByStyleNoWindowData> lst = new List<ModifyByStyleNoWindowData>();
                        foreach (var rowData in lstBodyData)
                        {
                            var mbs = GetModifyByStyleNoWindowData(rowData);
                            lst.Add(mbs);
                        }

                        var data1 = GetModifyByStyleNoWindowData(data);
                        OpeningStockAdvanceModifyByStyleNoWindowUC mbsUC = new OpeningStockAdvanceModifyByStyleNoWindowUC(data1, lst);
                        mbsUC.cwin.ShowDialog();

                        if (mbsUC.cwin.OKClicked)
                        {
                            if (mbsUC._bodyDataSource != null && mbsUC._bodyDataSource.Count > 0)
                            {
                                foreach (var rows in lstBodyData)
                                {
                                    // Rows with sold quantity (ValidAvailableQty below
                                    // PreviousQty) are skipped without a message.
                                    if (rows.ValidAvailableQty >= rows.PreviousQty)
                                    {
                                        rows.Brand = mbsUC._data.Brand;
                                        rows.Category = mbsUC._data.Category;
                                        rows.SubCategory = mbsUC._data.SubCategory;
                                        rows.Type = mbsUC._data.Type;
                                        rows.SubType = mbsUC._data.SubType;
                                        rows.Style = mbsUC._data.Style;
                                        rows.Variant = mbsUC._data.Variant;
                                        rows.Color = mbsUC._data.Color;
                                        // Size changes only on the clicked row; the other rows in
                                        // the group keep their own Size.
                                        if (rows == data)
                                            rows.Size = mbsUC._data.Size;
                                        rows.ConsignmentNo = mbsUC._data.ConsignmentNo;
                                        rows.PartNo2 = mbsUC._data.PartNo2;
                                        rows.Rate = mbsUC._data.Rate;
                                        rows.PRate = mbsUC._data.PRate;
                                        rows.MRP = mbsUC._data.MRP;
                                        rows.MarginPercentage = mbsUC._data.MarginPercentage;
                                        rows.SalesRate = mbsUC._data.SalesRate;
                                        rows.SaleDiscPercentage = mbsUC._data.SaleDiscPercentage;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the data for the modify-by-style window from the row's fields. A null row gives
        /// an object with all fields left at their defaults.
        /// </summary>
        private ModifyByStyleNoWindowData GetModifyByStyleNoWindowData(OpeningStockAdvanceBodyData data)
        {
            ModifyByStyleNoWindowData mByStyleNoWindowData = new ModifyByStyleNoWindowData();
            if (data != null)
            {
                mByStyleNoWindowData.Product = data.Product;
                mByStyleNoWindowData.Unit = data.Unit;
                mByStyleNoWindowData.BaseUnit = data.BaseUnit;
                mByStyleNoWindowData.Brand = data.Brand;
                mByStyleNoWindowData.Category = data.Category;
                mByStyleNoWindowData.SubCategory = data.SubCategory;
                mByStyleNoWindowData.Type = data.Type;
                mByStyleNoWindowData.SubType = data.SubType;
                mByStyleNoWindowData.Style = data.Style;
                mByStyleNoWindowData.Variant = data.Variant;
                mByStyleNoWindowData.Color = data.Color;
                mByStyleNoWindowData.Size = data.Size;
                mByStyleNoWindowData.ConsignmentNo = data.ConsignmentNo;
                mByStyleNoWindowData.PartNo2 = data.PartNo2;
                mByStyleNoWindowData.ValidAvailableQty = data.ValidAvailableQty;
                mByStyleNoWindowData.PreviousQty = data.PreviousQty;
                mByStyleNoWindowData.Qty = data.Qty;
                mByStyleNoWindowData.Rate = data.Rate;
                mByStyleNoWindowData.PRate = data.PRate;
                mByStyleNoWindowData.MRP = data.MRP;
                mByStyleNoWindowData.MarginPercentage = data.MarginPercentage;
                mByStyleNoWindowData.SalesRate = data.SalesRate;
                mByStyleNoWindowData.SaleDiscPercentage = data.SaleDiscPercentage;
            }
            return mByStyleNoWindowData;
        }

        //For Edit
        private void GetRowLineInfo(OpeningStockAdvanceBodyData data)
        {
            // Joins the row's serial numbers with ", " and puts no separator after the last one.
            // Example: serials A, B and C give "A, B, C". RMADataSource must not be null when data
            // is given.
            if (data != null)
            {
                int i = 0;
                data.LineInfo = string.Empty;
                foreach (RMAData rmaData in data.RMADataSource)
                {
                    i++;

                    if (i < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + rmaData.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + rmaData.SerialNo;
                    }
                }
            }
        }

        /// <summary>
        /// Used for both Close and Cancel of the modify dialog. It replaces the current row's RMA
        /// list with new RMAData objects copied field by field from the dialog's temporary list.
        /// Clearing the list first stops serials from being added twice.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            OpeningStockAdvanceBodyData cr = dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData;
            if (cr != null)
            {
                cr.RMADataSource.Clear();

                foreach (RMAData rmaData in editModifyUC._rmaTempDataSource)
                {
                    RMAData rd1 = new RMAData();
                    rd1.SerialNo = rmaData.SerialNo;
                    rd1.ValidAvailableQty = rmaData.ValidAvailableQty;
                    rd1.PreviousQty = rmaData.PreviousQty;
                    rd1.VoucherNo = rmaData.VoucherNo;
                    rd1.Date = rmaData.Date;
                    rd1.Details = rmaData.Details;
                    rd1.AgainstTransId = rmaData.AgainstTransId;
                    cr.RMADataSource.Add(rd1);
                }
            }
        }
        #endregion

    }
}
