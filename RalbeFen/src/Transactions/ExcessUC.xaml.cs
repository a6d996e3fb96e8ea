/*
 * Handles the user events of a grid-based stock transaction screen that is bound to `_viewModel`,
 * whose `_bodyDataSource` holds one `OpeningStockBodyData` per row. Keystrokes, loading and
 * row-edit events from header combos, grid combos and the body grid go either to the view model or
 * to the `ch` and `msh` helper objects. Edits to the body grid change totals through
 * `UpdateFooterData`, and each deleted row is added to `beforeEditingList`. Column reordering in
 * `dgBody` is mirrored onto `dgFooter` through the shared `currentDisplayIndex` and
 * `StopDisplayIndexChanging` fields. The `editMode` flag decides whether a delete is checked
 * against stock already sold and whether a copy-fill asks before clearing rows.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using Microsoft.Win32;
using PrivoLia;
using System.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using PrivoLia.TransactionsModel;
using TalleTor.FusilEnums;
using TalleTor.DataModel;
using TalleTor;
using TalleTor.Rules;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using RalbeFen.Masters;
using RalbeFen.Helpers;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Transactions
{
    public partial class ExcessUC : UserControl, ITransaction
    {
        #region ComboBased Functionality


        /// <summary>
        /// Enables or disables the Color and Size cells of the row for `data`, based on the barcode
        /// type its product has in the database. It first reaches the row's cells presenter. If the
        /// type is not one of the five listed types, the row's Size and Color are reset and both
        /// cells are disabled. Otherwise both cells are enabled. Rows with no product, or with
        /// product `Id` 0, always get both cells enabled.
        /// </summary>
        void DisableColorAndSizeFieldsBasedOnProductBarcodeType(OpeningStockBodyData data)
        {
            // The row container is looked up by the item's position in `_bodyDataSource`, so the
            // grid items must be in the same order as that collection.
            int index = _viewModel._bodyDataSource.IndexOf(data);
            DataGridRow selectedRow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);

            // With a virtualizing grid, a container exists only for a generated row, so null means
            // the row is not realized yet. The layout is updated and the row scrolled into view,
            // then the lookup is tried once more.
            if (selectedRow == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[index]);
                selectedRow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            }

            if (selectedRow != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(selectedRow);

                // A row's cells presenter exists only after its template has been applied, so the
                // row is scrolled into view again at column 0 before a second search.
                if (presenter == null)
                {
                    dgBody.ScrollIntoView(dgBody.Items[index], dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(selectedRow);
                }

                if (presenter != null)
                {
                    if (presenter.Items != null)
                    {
                        // Only visible Color and Size columns are collected. Their positions in
                        // `dgBody.Columns` are then used as cell indexes in the row's presenter.
                        List<int> FieldIndexList = new List<int>();

                        if (dgColor.Visibility == Visibility.Visible)
                        {
                            FieldIndexList.Add(dgBody.Columns.IndexOf(dgColor));
                        }

                        if (dgSize.Visibility == Visibility.Visible)
                        {
                            FieldIndexList.Add(dgBody.Columns.IndexOf(dgSize));
                        }

                        // A product with `Id` 0 counts as no selection, and this case falls to the
                        // `else` branch further down, which enables the cells.
                        if (data.Product != null && data.Product.Id > 0)
                        {
                            MasterPropertiesHelper masterPropertiesHelper = new MasterPropertiesHelper();
                            MstBaseUnitData selectedProductDataFromDb = masterPropertiesHelper.GetMstBaseUnitDataByGivenId(data.Product.Id);

                            // The barcode type is read fresh from the database through
                            // `MasterPropertiesHelper` rather than taken from the row. A missing
                            // record, or any of these five types, leads to the enabling branch.
                            if (selectedProductDataFromDb != null && selectedProductDataFromDb.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.Dotted_Herbal) && selectedProductDataFromDb.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.STAR_WITHOUT_COLOR_AND_SIZE) && selectedProductDataFromDb.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.Weight_Item) && selectedProductDataFromDb.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.Value_Item) && selectedProductDataFromDb.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.HERBAL_WITHOUT_COLOR_AND_SIZE))
                            {
                                // `LoadContent` builds a new combo from the editing template. The
                                // list is reset to null before it is reassigned, so the full
                                // `SizeList` is bound again.
                                ComboBox comboSize = dgSize.CellEditingTemplate.LoadContent() as ComboBox;

                                if (comboSize != null)
                                {
                                    // The row's Size is replaced by an empty `CommonMstData`, so
                                    // the value is cleared before the cell is locked.
                                    data.Size = new CommonMstData();
                                    comboSize.ItemsSource = null;
                                    comboSize.ItemsSource = _viewModel.SizeList;
                                }

                                ComboBox comboColor = dgColor.CellEditingTemplate.LoadContent() as ComboBox;

                                if (comboColor != null)
                                {
                                    // The row's Color is cleared the same way as Size, before both
                                    // cells are disabled below.
                                    data.Color = new CommonMstData();
                                    comboColor.ItemsSource = null;
                                    comboColor.ItemsSource = _viewModel.ColorList;
                                }

                                foreach (int index2 in FieldIndexList)
                                {
                                    // `IndexOf` returns -1 for a column that is not in
                                    // `dgBody.Columns`, so such entries are skipped.
                                    if (index2 >= 0)
                                    {
                                        DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(index2);
                                        // A cell container can still be missing for a column that
                                        // is not realized. That cell is left unchanged.
                                        if (cell != null)
                                        {
                                            cell.IsEnabled = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // These barcode types allow color and size, so the cells are
                                // enabled again in case an earlier product locked them.
                                foreach (int index12 in FieldIndexList)
                                {
                                    if (index12 >= 0)
                                    {
                                        DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(index12);
                                        if (cell != null)
                                        {
                                            cell.IsEnabled = true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When no product is selected, the Color and Size cells stay editable.
                            foreach (int index12 in FieldIndexList)
                            {
                                if (index12 >= 0)
                                {
                                    DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(index12);
                                    if (cell != null)
                                    {
                                        cell.IsEnabled = true;
                                    }
                                }
                            }
                        }
                    }
                }
                index++;
            }
        }
        /// <summary>
        /// Searches the visual tree below `parent` depth first and returns the first element of
        /// type `T`, or null if none is found. Each child is tested first and, if it is not a `T`,
        /// its own subtree is searched before the next sibling. For example, a row whose first
        /// child holds the presenter two levels down returns that presenter without looking at the
        /// row's later children.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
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
        /// <summary>
        /// When the header's `DNIP` is 1, keys are handled with `MasterType.Product`. Otherwise
        /// `MasterType.AccountLedger` is used. Both cases pass the same `ProductList`.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_viewModel._headerData.DNIP == 1)
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.OpeningCreation, sender as ComboBox, e, _viewModel.ProductList, MasterType.Product, 0);
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.OpeningCreation, sender as ComboBox, e, _viewModel.ProductList, MasterType.AccountLedger, 0);
        }
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling for the Branch combo is matched against `BranchList` and the branch
            // master type.
            ch.ComboMastersPreviewKeyDown(MstTypeId.BranchCreation, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch, 0);
        }
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.BranchCreation, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }
        private void comboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text in the Account combo is matched against the supplier accounts group, and
            // the branch currently in the header is passed along.
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsGroup, sender as ComboBox, e, _viewModel.AccountList, MasterType.AccountLedger, _viewModel._headerData.Branch);
        }
        private void comboAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key presses in the Account combo use the same supplier group and header branch as
            // text input, so both kinds of lookup work on the same scope.
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsGroup, sender as ComboBox, e, _viewModel.AccountList, MasterType.AccountLedger, _viewModel._headerData.Branch);
        }
        private void comboAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #endregion

        #region DocumentAttachment
        /// <summary>
        /// Replaces the view model's attachment data with what `GetDocumentAttachmentData` returns.
        /// The current data is passed in so the helper can start from it.
        /// </summary>
        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            ConfigHelperForTrans conHelperTrans = new ConfigHelperForTrans();
            _viewModel._documentAttachmentsData = conHelperTrans.GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }
        #endregion

        #region Import
        /// <summary>
        /// Switches the screen to import mode, but only when the bound header `Import` flag is 1.
        /// Rows are cleared and edit mode is ended before the header fields are moved into the body
        /// and hidden. The visible header panels are then counted so the layout is adjusted to what
        /// remains. Finally the sample-file and browse buttons are shown.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingProductsBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader, dgBody, dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);

                // The count runs after the fields are collapsed, so it reflects only the panels
                // still visible.
                int visibleHeaderFieldsCount = 0;

                // `foreach` casts each child to `StackPanel`, so every child of `wpHeader` must be
                // a `StackPanel`, or the cast throws.
                foreach (StackPanel sp in wpHeader.Children)
                {
                    if (sp.Visibility == Visibility.Visible)
                    {
                        visibleHeaderFieldsCount++;
                    }
                }

                SalesScreenConfigurationAdjustmentProcess(visibleHeaderFieldsCount);
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Leaving import mode does not undo the field moves one by one. The whole transaction
            // is refreshed instead.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            GenerateSampleFile gsf = new GenerateSampleFile();
            // The sample file is generated from `svDataGrid` with a fixed title.
            gsf.GenerateMastersSampleFileForTransactions(svDataGrid, "Excess Sample File");
        }
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }
        #endregion

        #region CopyVoucherNo
        private void btnFill_Click(object sender, RoutedEventArgs e)
        {
            editMode = false;
            // `editMode` is cleared first so that `DoCopyVNoFillMechanism` asks before replacing
            // more than one existing row.
            ValidCopyVNo();
        }
        /// <summary>
        /// Splits the typed text into a voucher series and a voucher number and starts a copy-fill
        /// when both are present. Blank text does nothing. An empty series shows the series
        /// message. An empty, non-numeric or too large number, or a split with no second element,
        /// shows the number message, because the conversion and indexing run inside the `try`. For
        /// example, a split that gives "A" and "12" fills from series "A" and number 12.
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] voucherSeriesNoArray = vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());

                string voucherSeries_Copy = voucherSeriesNoArray[0];

                // `ToLower` does not change whether the string is empty, so this check is only the
                // emptiness test on the series.
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string v2 = voucherSeriesNoArray[1];

                        if (!string.IsNullOrEmpty(v2))
                        {
                            int voucherNo_Copy = Convert.ToInt32(voucherSeriesNoArray[1]);

                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// Loads the stored voucher for this menu item, series and number as text and parses it to
        /// XML. It fills the screen only when the root has child elements, so a parse result with
        /// no children is ignored without a message. An empty result string shows the
        /// invalid-number message. Any exception is shown as an error message instead of escaping
        /// the handler.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string copyVoucherNo_SelectedMenuItem = ch.GetCopyVNoData(_fmData.MenuItemId, voucherSeries_Copy, voucherNo_Copy);

                if (!string.IsNullOrEmpty(copyVoucherNo_SelectedMenuItem))
                {
                    XElement selectedVoucherElement = cmh.ConvertStringToXElement(copyVoucherNo_SelectedMenuItem);

                    if (selectedVoucherElement != null)
                    {
                        if (selectedVoucherElement.HasElements)
                        {
                            bool IsClear = true;

                            // With one row or none, no prompt appears and `IsClear` stays true.
                            // With more rows, answering No keeps the existing rows. In edit mode
                            // the prompt is skipped, rows are cleared and edit mode is ended.
                            if (_viewModel._bodyDataSource.Count > 1)
                            {
                                if (!editMode)
                                {
                                    if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                    {
                                        IsClear = false;
                                    }
                                }
                                else
                                {
                                    editMode = false;
                                }
                            }

                            // The third argument is passed as false here. `IsClear` decides
                            // whether the current rows are replaced.
                            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(selectedVoucherElement, IsClear, false);
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region RearrangingColumnFunctionality

        /// <summary>
        /// Stores the display index of the dragged column before it moves.
        /// `dgBody_ColumnDisplayIndexChanged` needs it to find the matching footer column.
        /// </summary>
        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        /// <summary>
        /// Changing one `DisplayIndex` shifts other columns and raises this event for each of them.
        /// Only the first event after a reorder is mirrored to the footer, because
        /// `currentDisplayIndex` is then set to -1. The second check resets
        /// `StopDisplayIndexChanging` in that same call, so in practice `currentDisplayIndex` is
        /// what blocks the later events. For example, dragging from display index 2 moves the
        /// footer column at index 2 to the new index.
        /// </summary>
        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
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
            // `dgFooter` must have its columns in the same display order as `dgBody` and at least
            // as many of them, or `ColumnFromDisplayIndex` finds the wrong column or throws.
            DataGridColumn columnToInterchange = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            columnToInterchange.DisplayIndex = newDisplayIndex;
        }
        #endregion

        #region DeleteAndInsertingRow
        /// <summary>
        /// The Delete key removes the row only when a full row is selected, which happens when the
        /// user clicks a row header. The grid must have more than one row. In edit mode, with RMA
        /// or no-negative-stock enabled, a row whose `ValidAvailableQty` is below its `PreviousQty`
        /// is refused. For example, 6 available against 10 before means sold stock. Deleted rows go
        /// to `beforeEditingList` and the footer is recomputed.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DataGridCellInfo dgCurCell = dgBody.CurrentCell;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        OpeningStockBodyData currentBodyData = dgBody.CurrentCell.Item as OpeningStockBodyData;
                        if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock) && currentBodyData.ValidAvailableQty < currentBodyData.PreviousQty)
                        {
                            msh.MessageBox(MessageType.Information, LoginUserOptions.EnableRMA ? "You can't delete this row as the barcode sold out." : "You can't delete this row as the some of the qty already sold out.");
                        }
                        else if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(currentBodyData);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.beforeEditingList.Add(currentBodyData);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                        }
                    }
                    // Selection goes back to cell mode after either outcome, so the next Delete
                    // inside a cell does not delete a row.
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    OpeningStockBodyData currentBodyData = dgBody.CurrentCell.Item as OpeningStockBodyData;

                    // In cell mode, the Delete key is handed to the grid helper's last-cell
                    // handling instead of removing a row.
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);

                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
        }
        #endregion

        #region RowHeader
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so the row at index 0 shows "1". This event also fires when
            // a recycled container is reused, so headers follow the current index.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region DataGridRowEditEnding
        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// The footer totals are recomputed before the check, so the totals are current even when
        /// no new row is added. `DependencyDataBindingProcess` runs only when every row passes
        /// `CanAddNewRow`. Focus moves only when an event argument is present, so callers can pass
        /// null. Errors are shown to the user rather than thrown.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                _viewModel.UpdateFooterData();

                if (CanAddNewRow())
                {
                    _viewModel.DependencyDataBindingProcess();

                    if (e != null)
                        DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Returns true only when every row has a product and a positive quantity and also meets
        /// its RMA barcode rules. The first row that fails returns false at once, and an empty
        /// source returns false because `isEligible` starts false. With RMA on, a manual-barcode
        /// row that is serial or manual and unique needs as many RMA entries as its quantity (3
        /// needs 3). Other manual-barcode rows need exactly one entry. A non-manual `Dotted_Herbal`
        /// row fails.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool isEligible = false;
            int counter = 0;

            foreach (OpeningStockBodyData data in _viewModel._bodyDataSource)
            {
                counter++;

                if (data.Product.Id > 0 && data.Qty > 0)
                {
                    MasterPropertiesHelper masterPropertiesHelper = new MasterPropertiesHelper();
                    MstBaseUnitData selectedProductDataFromDb = masterPropertiesHelper.GetMstBaseUnitDataByGivenId(data.Product.Id);

                    if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(selectedProductDataFromDb.IsSerialNoProduct))
                    {
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(selectedProductDataFromDb.IsSerialNoProduct) && data.ManualBarcode.Equals(1))
                        {
                            if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(selectedProductDataFromDb.IsSerialNoProduct) && data.IsUnique.Equals(1))
                            {
                                // The quantity is a decimal, so a fractional quantity such as 2.5
                                // can never equal the entry count and blocks the new row.
                                if (data.Qty == (decimal)data.RMADataSource.Count)
                                {
                                    isEligible = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                if (data.RMADataSource.Count == 1)
                                {
                                    isEligible = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            if (selectedProductDataFromDb.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Dotted_Herbal)) && data.ManualBarcode.Equals(0))
                            {
                                return false;
                            }

                            isEligible = true;
                        }
                    }
                    else
                    {
                        isEligible = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            return isEligible;
        }
        #endregion

        #region DataGridRowHeader


        /// <summary>
        /// Context-menu delete follows the same rules as the Delete key. There must be more than
        /// one row. In edit mode with RMA or no-negative-stock enabled, only rows whose
        /// `ValidAvailableQty` is at least their `PreviousQty` can be removed, and the refusal
        /// message depends on which option is on. A removed row is added to `beforeEditingList`,
        /// and the footer is recomputed.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo dgCurCell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                {
                    OpeningStockBodyData currentBodyData = dgBody.CurrentCell.Item as OpeningStockBodyData;

                    if (currentBodyData.ValidAvailableQty >= currentBodyData.PreviousQty)
                    {
                        if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(currentBodyData);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.beforeEditingList.Add(currentBodyData);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                        }
                    }
                    else
                    {
                        if (LoginUserOptions.EnableRMA)
                        {
                            msh.MessageBox(MessageType.Information, "You can't delete this row as the barcode sold out.");
                        }
                        else if (LoginUserOptions.DoNotAllowNegativeStock)
                        {
                            msh.MessageBox(MessageType.Information, "You can't delete this row as the some of the qty already sold out.");
                        }
                    }
                }
                else
                {
                    OpeningStockBodyData currentBodyData = dgBody.CurrentCell.Item as OpeningStockBodyData;

                    if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Remove(currentBodyData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel.beforeEditingList.Add(currentBodyData);
                        _viewModel.UpdateFooterData();
                        msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    }
                }
            }
            // The selection unit is reset in every case, including when only one row exists and
            // nothing was deleted.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Inserts an empty row above the current one after confirmation, but only when the grid
        /// already has more than one row. The new row gets the view model in its constructor, and
        /// the row headers are renumbered by the helper that is also used after deletions.
        /// </summary>
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo dgCurCell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                OpeningStockBodyData currentBodyData = dgBody.CurrentCell.Item as OpeningStockBodyData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(currentBodyData), new OpeningStockBodyData(_viewModel));
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row Inserted successfully.");
                }
            }
        }
        #endregion

        #region DataGridComboMethods

        #region Type Combo Events

        /// <summary>
        /// When the Type combo cell loads, it takes focus and fills its list, unless
        /// `ProductComboBox.accoountWindowOpened` is set. A fresh list is fetched from the database
        /// only when the row has no Type yet (`Id` 0). Otherwise an empty list goes to `ch`
        /// together with the row's current Type and the cached `TypeList`.
        /// </summary>
        private void dgComboType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    OpeningStockBodyData currentBodyData = combo.DataContext as OpeningStockBodyData;
                    if (currentBodyData != null)
                    {
                        List<CommonMstData> newMasterDatas = new List<CommonMstData>();
                        if (currentBodyData.Type.Id == 0)
                        {
                            newMasterDatas = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Type, MasterType.AccountLedger);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, currentBodyData.Type, _viewModel.TypeList, newMasterDatas);
                    }
                }
            }
        }


        private void dgComboType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text in the Type combo is matched against the Type list and master type.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Type, sender as ComboBox, e, _viewModel.TypeList, MasterType.AccountLedger, 0);
        }


        #endregion

        #region SubType Combo Events

        /// <summary>
        /// Works like the Type combo, using `SubType`, `SubTypeList` and `MstTypeId.SubType`. A
        /// database list is fetched only while the row's SubType `Id` is 0.
        /// </summary>
        private void dgComboSubType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    OpeningStockBodyData currentBodyData = combo.DataContext as OpeningStockBodyData;
                    if (currentBodyData != null)
                    {
                        List<CommonMstData> newMasterDatas = new List<CommonMstData>();
                        if (currentBodyData.SubType.Id == 0)
                        {
                            newMasterDatas = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.SubType, MasterType.AccountLedger);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, currentBodyData.SubType, _viewModel.SubTypeList, newMasterDatas);
                    }
                }
            }
        }



        #endregion

        #region Style Combo Events

        /// <summary>
        /// Works like the Type combo for the Style column, using `StyleList`. The database fetch is
        /// skipped once the row already has a Style.
        /// </summary>
        private void dgComboStyle_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    OpeningStockBodyData currentBodyData = combo.DataContext as OpeningStockBodyData;
                    if (currentBodyData != null)
                    {
                        List<CommonMstData> newMasterDatas = new List<CommonMstData>();
                        if (currentBodyData.Style.Id == 0)
                        {
                            newMasterDatas = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Style, MasterType.AccountLedger);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, currentBodyData.Style, _viewModel.StyleList, newMasterDatas);
                    }
                }
            }
        }



        /// <summary>
        /// Works like the Type combo for the Variant column. A fresh list is fetched only when the
        /// row's Variant `Id` is 0, and `VariantList` is used as the cached source.
        /// </summary>
        private void dgComboVariant_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    OpeningStockBodyData currentBodyData = combo.DataContext as OpeningStockBodyData;
                    if (currentBodyData != null)
                    {
                        List<CommonMstData> newMasterDatas = new List<CommonMstData>();
                        if (currentBodyData.Variant.Id == 0)
                        {
                            newMasterDatas = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Variant, MasterType.AccountLedger);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, currentBodyData.Variant, _viewModel.VariantList, newMasterDatas);
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
