/*
 * Handles the material receipts screen's toolbar buttons, its Excel import toggle and the events
 * of its body data grid, as one part of a partial user control. Nearly every handler works on the
 * shared `_viewModel`: its `_headerData`, and its `_bodyDataSource` list of
 * `PurchaseVouchersBodyData` rows, which the grid `dgBody` displays. After changing that state, a
 * handler asks the view model to recompute footer totals, charge summaries or landed costs. When a
 * row edit ends, the footer is updated first, then `CanAddNewRow` decides whether a blank row
 * seeded from the header is appended, then duplicate products are checked. The delete, insert and
 * modify handlers act on `dgBody.CurrentCell.Item`, and in edit mode the RMA and negative-stock
 * options add checks for quantities already sold.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using TalleTor.Constants;
using PrivoLia.TransactionsModel;
using ValdaVio;
using TalleTor.Helpers;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for MaterialReceiptsUC.xaml
    /// </summary>
    public partial class MaterialReceiptsUC : UserControl, TalleTor.Rules.ITransaction
    {
        #region Events Controls

        private void btnExpiryDateFill_Click(object sender, RoutedEventArgs e)
        {
            var data = _viewModel._headerData.ExpiryDate;
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                // The Select has a side effect and runs only because ToList enumerates it; the
                // resulting list is discarded. Rows with no product (Id 0) or with a null expiry
                // date are left unchanged. When the header expiry date is null, no row changes.
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.ExpiryDate != null && _viewModel._headerData.ExpiryDate != null).Select(x =>
                {
                    x.ExpiryDate = _viewModel._headerData.ExpiryDate;
                    return x;
                }).ToList();
            }
        }

        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // The helper receives the current attachment data, and its return value replaces that
            // data in the view model.
            _viewModel._documentAttachmentsData = new RalbeFen.Helpers.ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is built from the view model's current charges and deductions list and
            // header, plus the header's exchange rate, date and tax class.
            ChargesDeductionUCwithLC chargesDeductionUC = new ChargesDeductionUCwithLC(_viewModel._chargesDeductionDataSource, _viewModel._chargesDeductionHeaderData, _viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1");
            chargesDeductionUC.cwin.ShowDialog();
            // The edited data is copied back only when OK was clicked and Validation passes. The
            // two summaries are recomputed on every OK, so a failed validation still rebuilds them
            // from the unchanged view-model data. The charges summary is updated before the totals
            // of other costs and landed cost per unit.
            if (chargesDeductionUC.cwin.OKClicked)
            {
                if (chargesDeductionUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = chargesDeductionUC._chargesDeductionDataSource;
                    _viewModel._chargesDeductionHeaderData = chargesDeductionUC._headerData;
                }
                _viewModel.UpdateChargedDeductionsSummary();
                _viewModel.GetTotalValuesOfOtherCostsAndLandedCostPerUnit();
            }
        }

        private void btnOtherCosts_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the charges dialog, this dialog receives the whole view model. Its results
            // are still copied back only after OK and a passing Validation.
            OtherCostsUC otherCostsUC = new OtherCostsUC(_viewModel);
            otherCostsUC.cwin.ShowDialog();
            // Same order as the charges handler: copy back only if valid, then update the
            // other-costs summary, then recompute the combined totals.
            if (otherCostsUC.cwin.OKClicked)
            {
                if (otherCostsUC.Validation())
                {
                    _viewModel._otherCostsDataSource = otherCostsUC._otherCostsDataSource;
                    _viewModel._otherCostsHeaderData = otherCostsUC._headerData;
                }
                _viewModel.UpdateOtherCostsSummary();
                _viewModel.GetTotalValuesOfOtherCostsAndLandedCostPerUnit();
            }
        }

        #endregion Events Controls

        #region Import from Excel Events & Methods

        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            // Acts only when the header's Import flag is 1. It clears account values in the body,
            // leaves edit mode, reapplies labels, moves header fields into the body grid and
            // collapses them in the header. It then re-lays out the screen and shows the
            // sample-file and browse buttons.
            if (_viewModel._headerData.Import == 1)
            {
                ClearingAccountsBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader, dgBody, dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                int Count = 0;
                // Every child of wpHeader must be a StackPanel, because the foreach casts each
                // child to that type.
                foreach (System.Windows.Controls.StackPanel item in wpHeader.Children)
                {
                    if (item.Visibility == System.Windows.Visibility.Visible)
                    {
                        Count += 1;
                    }
                }
                // Count is the number of header panels still visible after the import fields were
                // collapsed. For example, with three panels left visible, the layout adjustment
                // receives 3.
                SalesScreenConfigurationAdjustmentProcess(Count);
                btnGSF.Visibility = System.Windows.Visibility.Visible;
                btnBrowse.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Only a transition to Import 0 resets the transaction; any other value leaves the
            // screen as it is.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            GarlaRex.Helpers.GenerateSampleFile gsf = new GarlaRex.Helpers.GenerateSampleFile();
            // The sample file is generated from the columns of svDataGrid, under the given title.
            gsf.GenerateMastersSampleFileForTransactions(svDataGrid, "Material Receipts Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        #endregion

        #region DataGrid

        private void dgBody_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the Delete key is handled specially. A full-row selection exists only after the
            // row number label was clicked (DataGridRNo_MouseLeftButtonUp); otherwise the key goes
            // to the helper's cell handling.
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var currentCell = dgBody.CurrentCell;
                    // In edit mode, with RMA or negative-stock checking on, the delete goes
                    // through miDelete_Click so that the sold-quantity checks apply.
                    if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                    {
                        miDelete_Click(sender, e);
                    }
                    else if (_viewModel._bodyDataSource.Count > 1)
                    {
                        // This branch runs only when more than one row exists, so the grid always
                        // keeps at least one row; with a single row, nothing is deleted.
                        PurchaseVouchersBodyData data = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);
                        if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(data);
                            // Row headers are assigned in dgBody_LoadingRow, so after a removal
                            // the remaining rows are renumbered explicitly, and the footer totals
                            // are recomputed.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Success, "Row deleted successfully.");
                        }
                    }
                    // Returns the grid to cell selection, so that a later click on a cell does not
                    // select a full row.
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    PurchaseVouchersBodyData data = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);

                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // Runs for every key, not only Delete, so full-row selection never outlasts a key
            // press.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // The footer is updated first, so totals include the row just edited before a new row
            // is considered.
            _viewModel.UpdateFooterData();

            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                // The event args may be null, so the method can run without a grid edit event;
                // focus then stays where it is.
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
            // Runs on every edit ending, whether or not a row was added, and its return value is
            // ignored here.
            _viewModel.DoNotAllowDuplicateProducts();
        }

        /// <summary>
        /// Returns true only if every row has a product and a positive Qty and passes the barcode
        /// checks, and the duplicate check also passes. An empty list returns false because
        /// CanAddRow is never set. The first failing row returns false at once. For example, rows
        /// [filled, blank] stop at the blank row, so a second blank row is never appended.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool CanAddRow = false;
            foreach (var item in _viewModel._bodyDataSource)
            {
                if (item.Product.Id > 0 && item.Qty > 0)
                {
                    // The product master is looked up by Id for each row on every call.
                    PrivoLia.MstBaseUnitData productData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    // Under RMA, products whose barcode type passes ValidationForAllBarcodeTypes
                    // must have matching barcode entries in RMADataSource. Other products only
                    // need a product and a quantity.
                    if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(productData.IsSerialNoProduct))
                    {
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(productData.IsSerialNoProduct) && item.ManualBarcode.Equals((int)TalleTor.LandevelEnums.ManualBarcodeGValue.Y))
                        {
                            // For serial-unique rows, the number of barcode entries must equal
                            // Qty. For example, Qty 3 with 2 entries returns false, and Qty 3 with
                            // 3 entries passes.
                            if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(productData.IsSerialNoProduct) && item.IsUnique.Equals((int)TalleTor.LandevelEnums.LandevelBarcodeVType.Serial))
                            {
                                if (item.Qty == item.RMADataSource.Count)
                                {
                                    CanAddRow = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // Other manual-barcode rows need exactly one barcode entry,
                                // whatever the Qty. Qty 10 with one entry passes; zero or two
                                // entries fail.
                                if (item.RMADataSource.Count == 1)
                                {
                                    CanAddRow = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // Without a manual barcode, a SERIALLOT product whose ManualBarcode is
                            // N blocks the new row; any other product passes.
                            if (productData.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.SERIALLOT) && item.ManualBarcode.Equals((int)TalleTor.LandevelEnums.ManualBarcodeGValue.N))
                            {
                                return false;
                            }
                            CanAddRow = true;
                        }
                    }
                    else
                    {
                        CanAddRow = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            // The duplicate check runs only after every row has passed, and its result becomes the
            // final answer.
            if (CanAddRow)
                CanAddRow = _viewModel.DoNotAllowDuplicateProducts();
            return CanAddRow;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicking the row number switches to full-row selection and selects the current
            // cell's row, ready for Delete or the row menu. The delete handlers switch the grid
            // back to CellOrRowHeader afterwards.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);
        }

        private void DataGridRNo_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Menu items are matched by header text and by position. Renaming or reordering them
            // changes which items are hidden or shown.
            if (LoginUserOptions.EnableRMA)
            {
                GarlaRex.ControlFactory.ReportDataGridRowHeaderLabel reportDataGridRowHeaderLabel = sender as GarlaRex.ControlFactory.ReportDataGridRowHeaderLabel;
                if (reportDataGridRowHeaderLabel != null)
                {
                    List<MenuItem> contextMenuItem = new List<MenuItem>();
                    ContextMenu dataGridContextMenu = reportDataGridRowHeaderLabel.ContextMenu;

                    if (dataGridContextMenu != null && dataGridContextMenu.HasItems)
                    {
                        // Every menu item must be a MenuItem, because Cast throws on any other
                        // item type.
                        contextMenuItem = dataGridContextMenu.Items.Cast<MenuItem>().ToList();
                        if (contextMenuItem != null && contextMenuItem.Count > 0)
                        {
                            foreach (var item in contextMenuItem)
                            {
                                if (item.Header.ToString() == "Insert")
                                {
                                    item.Visibility = Visibility.Collapsed;
                                }
                            }
                        }

                        if (LoginUserOptions.EnableGarments)
                        {
                            // With garments enabled, the fourth menu item is shown only if its
                            // header reads "Modify By Style No".
                            if (contextMenuItem != null && contextMenuItem.Count > 3 && contextMenuItem[3].Header.ToString() == "Modify By Style No")
                            {
                                contextMenuItem[3].Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
        }

        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Records the dragged column's display index before the move, so the matching footer
            // column can follow it.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            // Only the first DisplayIndexChanged after a reorder moves the footer column, because
            // currentDisplayIndex is then set to -1. The flag is cleared again in the same call,
            // so later events for shifted columns do nothing until the next ColumnReordering.
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }
        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            // Moves the footer column at the old index to the new index, keeping dgFooter aligned
            // with dgBody. For example, dragging a column from 2 to 5 moves footer column 2 to 5.
            // The footer needs at least as many columns as the old index implies, or
            // ColumnFromDisplayIndex throws.
            DataGridColumn columnToReplace = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            columnToReplace.DisplayIndex = newDisplayIndex;
        }

        private void AccountsMasterWindowOpen(GarlaRex.ControlFactory.ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                // Indexing [0] requires a menu item whose MenuItemId matches TypeId; with none, an
                // exception is thrown.
                TalleTor.Constants.LandevelMenuItemData _fmData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                GarlaRex.Helpers.MainWindowPanelHelper helper = new GarlaRex.Helpers.MainWindowPanelHelper();
                var mainWindow = helper.GetMainWindow();
                if (mainWindow != null)
                {
                    helper.AssignScreenToContentPanel(mainWindow, _fmData.MenuItemId);
                    mainWindow.MinimizeContainer.IsEnabled = false;
                    // The static field is shared by all ProductComboBox instances, so it records
                    // this combo's TypeId for the whole application.
                    GarlaRex.ControlFactory.ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }

        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;
            // Inserts only when more than one row exists and the current row is in the list, and
            // only after the user confirms.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                PurchaseVouchersBodyData data = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);

                if (_viewModel._bodyDataSource.Contains(data) && msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    // The new row takes its contra account, executive and location from the
                    // header. It goes in at the current row's index, so it lands above that row; a
                    // current row at index 2 moves to 3.
                    PurchaseVouchersBodyData insertItemData = new PurchaseVouchersBodyData(_viewModel);
                    insertItemData.ContraAccount = _viewModel._headerData.ContraAccount;
                    insertItemData.Executive = _viewModel._headerData.Executive;
                    insertItemData.Location = _viewModel._headerData.Location;
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(data), insertItemData);
                    // The same renumbering helper is used after an insert as after a delete.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Success, "Row Inserted successfully.");
                }
            }
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                // In edit mode, with RMA or negative-stock checking on, a row can be deleted only
                // if none of its received quantity has been used.
                if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                {
                    PurchaseVouchersBodyData data = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (data != null && data.RMADataSource != null)
                        {
                            foreach (var item in data.RMADataSource)
                            {
                                // Checks each barcode entry of the row. When an entry has been
                                // partly used and the row's RMA quantity exceeds that entry's
                                // available quantity, deletion stops before any confirmation.
                                if (item.PreviousQty > item.ValidAvailableQty)
                                {
                                    if (_viewModel.GetRMAQty(data.IsUnique, data.Qty, data.Product) > item.ValidAvailableQty)
                                    {
                                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "You can't delete this row as the barcode sold out.");
                                        return;
                                    }
                                }
                            }

                            // PreviousQty - ValidAvailableQty is the quantity already used. For
                            // example, with 10 received and 6 still available, 4 have been used,
                            // and the delete is allowed only when none has been used.
                            if (data.ValidAvailableQty >= data.PreviousQty)
                            {
                                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Are you sure, want to delete the Row?", "Yes", "No"))
                                {
                                    _viewModel._bodyDataSource.Remove(data);
                                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                    _viewModel.UpdateFooterData();
                                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Success, "Row deleted successfully.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "You can't delete this row as the some of the qty already sold out.");
                            }
                        }
                        // Runs after every pass through the RMA branch, whether or not the row was
                        // removed. The early return above skips it.
                        SetBarcodePreviousQty(false);
                    }
                    else if (LoginUserOptions.DoNotAllowNegativeStock)
                    {
                        // Applies the same rule as the RMA branch, without barcode entries. With 5
                        // received and 5 still available, the row may be deleted; with 3 still
                        // available, it may not.
                        if (data.ValidAvailableQty >= data.PreviousQty)
                        {
                            if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Are you sure, want to delete the Row?", "Yes", "No"))
                            {
                                _viewModel._bodyDataSource.Remove(data);
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                _viewModel.UpdateFooterData();
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Success, "Row deleted successfully.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "You can't delete this row as the some of the qty already sold out.");
                        }
                    }
                }
                else
                {
                    // On new entries, or with neither option enabled, rows are deleted freely and
                    // the footer is recalculated. The edit-mode branches recalculate the footer
                    // as well.
                    PurchaseVouchersBodyData data = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);
                    if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Remove(data);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel.UpdateFooterData();
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Success, "Row deleted successfully.");
                    }
                }
            }
            // Resets the grid to cell selection on every call, including when there is only one
            // row and nothing was deleted.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        #region Barcode Accounting Modify

        private void mimodifyRow_Click(object sender, RoutedEventArgs e)
        {
            // Applies only under RMA, in edit mode, to rows whose barcode is not editable.
            if (LoginUserOptions.EnableRMA)
            {
                if (editMode)
                {
                    PurchaseVouchersBodyData data = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);
                    if (data != null && data.IsBarcodeEditable == false)
                    {
                        AccountingEditSummaryDataUC editBarcodeWindow = new AccountingEditSummaryDataUC(_viewModel, data, _fmData.MenuItemId);
                        // Only the first summary entry's Rate and SalesRate are copied back to the
                        // row. The row is then added to the modified list, which does not check
                        // for an entry already present, so modifying a row twice lists it twice.
                        if (editBarcodeWindow._editAccountingSummaryDataSource != null && editBarcodeWindow._editAccountingSummaryDataSource.Count > 0)
                        {
                            data.Rate = editBarcodeWindow._editAccountingSummaryDataSource[0].Rate;
                            data.SalesRate = editBarcodeWindow._editAccountingSummaryDataSource[0].SalesRate;
                            _viewModel._accountingBarcodeModifiedDataList.Add(data);
                        }
                    }
                }
            }
        }

        private void misummaryModify_Click(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (editMode)
                {
                    PurchaseVouchersBodyData data = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);
                    // Rows with a free quantity are excluded from summary modification.
                    if (data != null && data.IsBarcodeEditable == false && data.FreeQty == 0)
                    {
                        // A DNIP of 1 limits the product list to products filtered by inner
                        // product id; otherwise the list holds finished goods. Either way it holds
                        // the top 50 masters.
                        if (_viewModel._headerData.DNIP == 1)
                            _viewModel.ProductList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.Product, TalleTor.LandevelEnums.MasterType.ProductFilteredByInnerProductId);
                        else
                            _viewModel.ProductList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.Product, TalleTor.LandevelEnums.MasterType.ProductFilteredByIsFinishedGoodsYes);

                        // The window is stored in editModifyUC, because the OK handler and
                        // ModifyOkClickValid read its _headerData after the dialog. It opens only
                        // when its header has barcode entries. Close and Cancel share one handler.
                        editModifyUC = new AccountingEditBodyWindow(data);
                        if (editModifyUC._headerData != null && editModifyUC._headerData.RMADataSource != null)
                        {
                            editModifyUC.win.Width = 1300;
                            editModifyUC.win.Height = 800;
                            editModifyUC.win.btnOk.Click += new RoutedEventHandler(btnOk_Click);
                            editModifyUC.win.btnClose.Click += new RoutedEventHandler(btnClose_Click);
                            editModifyUC.win.btnCancel.Click += new RoutedEventHandler(btnClose_Click);
                            editModifyUC.constructorOpen = false;
                            editModifyUC.win.ShowDialog();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the values edited in editModifyUC, so misummaryModify_Click must have created
        /// that window first. The first branch, used when AddNewRowInModify is One, returns true
        /// for a Qty of zero or less; in the other branch such a Qty returns false.
        /// </summary>
        private bool ModifyOkClickValid(PurchaseVouchersBodyData data)
        {
            PrivoLia.MstBaseUnitData prevProductdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
            PrivoLia.MstBaseUnitData selProductdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerData.Product.Id);

            if (editModifyUC._headerData.AddNewRowInModify == (int)TalleTor.LandevelEnums.Qty.One)
            {
                if (editModifyUC._headerData.Qty > 0)
                {
                    // Non-serial products pass whenever Qty is positive. Other products need at
                    // least one barcode entry, or the method returns false.
                    if (selProductdata != null && selProductdata.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.NONSERIAL))
                    {
                        return true;
                    }

                    if (editModifyUC._headerData.RMADataSource.Count > 0)
                    {
                        if (selProductdata.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.SERIALLOT) && editModifyUC._headerData.IsUnique == (int)TalleTor.LandevelEnums.LandevelBarcodeVType.Serial)
                        {
                            // For a new row, entries marked "Sold" are not counted. Qty 4 with 5
                            // entries, one of them Sold, passes here.
                            var dataList = editModifyUC._headerData.RMADataSource.Where(x => x.Status != "Sold").ToList();
                            if (dataList != null && editModifyUC._headerData.Qty == dataList.Count)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }

                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (editModifyUC._headerData.Qty > 0)
                {
                    if (selProductdata.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.NONSERIAL))
                    {
                        return true;
                    }

                    if (editModifyUC._headerData.RMADataSource.Count > 0)
                    {
                        if (selProductdata.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.SERIALLOT) && editModifyUC._headerData.IsUnique == (int)TalleTor.LandevelEnums.LandevelBarcodeVType.Serial)
                        {
                            // Without a new row, every entry counts. The same Qty 4 with 5 entries
                            // fails here because 5 is not 4.
                            if (editModifyUC._headerData.RMADataSource != null && editModifyUC._headerData.Qty == editModifyUC._headerData.RMADataSource.Count)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion Barcode Accounting Modify

        #region Garments
        private void miModifyByStyleNo_Click(object sender, RoutedEventArgs e)
        {
            // Available only under RMA with garments or footwear, in edit mode.
            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear))
            {
                if (editMode)
                {
                    var data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                    if (data != null)
                    {
                        // Groups the rows that match the current row on every field compared here,
                        // with LineInfo compared case-insensitively. Size is not compared, so the
                        // group holds the sizes of one style, including the current row itself.
                        var _allData = _viewModel._bodyDataSource.Where(x => x.ConsignmentNo.Equals(data.ConsignmentNo) && x.Product.Id.Equals(data.Product.Id) && x.PartNo2.Equals(data.PartNo2) && x.Rate.Equals(data.Rate) && x.SalesRate.Equals(data.SalesRate) && x.MarginPercentage.Equals(data.MarginPercentage) && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage)
                            && x.Type.Id.Equals(data.Type.Id) && x.SubType.Id.Equals(data.SubType.Id) && x.Style.Id.Equals(data.Style.Id) && x.Variant.Id.Equals(data.Variant.Id) && x.Color.Id.Equals(data.Color.Id) && x.Brand.Id.Equals(data.Brand.Id) && x.Category.Id.Equals(data.Category.Id) && x.SubCategory.Id.Equals(data.SubCategory.Id)
                            && data.LineInfo.ToLower().Equals(x.LineInfo.ToLower())).ToList();

                        if (_allData != null && _allData.Count > 0)
                        {
                            List<ModifyByStyleNoWindowData> _dataList = new List<ModifyByStyleNoWindowData>();
                            foreach (var item in _allData)
                            {
                                ModifyByStyleNoWindowData _data = GetModifyByStyleNoWindowData(item);
                                _dataList.Add(_data);
                            }

                            ModifyByStyleNoWindowData _mData = GetModifyByStyleNoWindowData(data);

                            // The dialog receives the current row's values and one entry for each
                            // row in the group.
                            OpeningStockAdvanceModifyByStyleNoWindowUC _osaUc = new OpeningStockAdvanceModifyByStyleNoWindowUC(_mData, _dataList);
                            _osaUc.cwin.ShowDialog();
                            if (_osaUc.cwin.OKClicked)
                            {
                                // New values are read from _osaUc._data; _bodyDataSource is only
                                // checked for being non-empty.
                                if (_osaUc._bodyDataSource != null && _osaUc._bodyDataSource.Count > 0)
                                {
                                    foreach (var item in _allData)
                                    {
                                        // Rows with any quantity already used (ValidAvailableQty
                                        // below PreviousQty) are left unchanged.
                                        if (item.ValidAvailableQty >= item.PreviousQty)
                                        {
                                            item.Brand = _osaUc._data.Brand;
                                            item.Category = _osaUc._data.Category;
                                            item.SubCategory = _osaUc._data.SubCategory;
                                            item.Type = _osaUc._data.Type;
                                            item.SubType = _osaUc._data.SubType;
                                            item.Style = _osaUc._data.Style;
                                            item.Variant = _osaUc._data.Variant;
                                            item.Color = _osaUc._data.Color;

                                            // Size is written only to the row that was opened,
                                            // because the other rows in the group stand for other
                                            // sizes. For example, with sizes S, M and L and M
                                            // opened, all three unsold rows get the new style and
                                            // rates, but only M gets the new size.
                                            if (item == data)
                                                item.Size = _osaUc._data.Size;
                                            item.ConsignmentNo = _osaUc._data.ConsignmentNo;
                                            item.PartNo2 = _osaUc._data.PartNo2;
                                            item.Rate = _osaUc._data.Rate;
                                            item.PRate = _osaUc._data.PRate;
                                            item.MRP = _osaUc._data.MRP;
                                            item.MarginPercentage = _osaUc._data.MarginPercentage;
                                            item.SalesRate = _osaUc._data.SalesRate;
                                            item.SaleDiscPercentage = _osaUc._data.SaleDiscPercentage;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private ModifyByStyleNoWindowData GetModifyByStyleNoWindowData(PurchaseVouchersBodyData data)
        {
            // A null row gives an empty data object instead of null. Gross is copied for display
            // only; miModifyByStyleNo_Click does not write it back.
            ModifyByStyleNoWindowData _data = new ModifyByStyleNoWindowData();
            if (data != null)
            {
                _data.Product = data.Product;
                _data.Unit = data.Unit;
                _data.BaseUnit = data.BaseUnit;
                _data.Brand = data.Brand;
                _data.Category = data.Category;
                _data.SubCategory = data.SubCategory;
                _data.Type = data.Type;
                _data.SubType = data.SubType;
                _data.Style = data.Style;
                _data.Variant = data.Variant;
                _data.Color = data.Color;
                _data.Size = data.Size;
                _data.ConsignmentNo = data.ConsignmentNo;
                _data.PartNo2 = data.PartNo2;
                _data.ValidAvailableQty = data.ValidAvailableQty;
                _data.PreviousQty = data.PreviousQty;
                _data.Qty = data.Qty;
                _data.Rate = data.Rate;
                _data.Gross = data.Gross;
                _data.PRate = data.PRate;
                _data.MRP = data.MRP;
                _data.MarginPercentage = data.MarginPercentage;
                _data.SalesRate = data.SalesRate;
                _data.SaleDiscPercentage = data.SaleDiscPercentage;
            }

            return _data;
        }

        #endregion Garments

        #endregion DataGrid
    }
}
