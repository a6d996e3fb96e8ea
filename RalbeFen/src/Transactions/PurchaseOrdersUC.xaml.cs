/*
 * Runs the body grid of a purchase-voucher entry screen: it fills the body from another voucher's
 * XML, switches the header layout into import mode, numbers and extends grid rows, inserts and
 * deletes rows, copies column moves onto the footer grid, and prepares the master combo boxes that
 * sit inside grid cells. Most paths change _viewModel._bodyDataSource and then call
 * _viewModel.UpdateFooterData and _viewModel.DoNotAllowDuplicateProducts so that the footer and
 * the duplicate check follow each change. dgBody.SelectionUnit is shared state: a row-header click
 * puts the grid into FullRow mode, the next key press acts on that row, and the key and delete
 * paths put the grid back into CellOrRowHeader mode. The combo Loaded handlers only seed their
 * lists while a static accoountWindowOpened flag is false, and the Product, ProductAlias and
 * purchase-account handlers also need constructorOpen.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    
    public partial class PurchaseOrdersUC : UserControl, ITransaction
    {
        #region CommonProcess

        /// <summary>
        /// BodyData Filling for Copying from one Voucher to another
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                // The menu item id passed to GetCopyVNoData comes from the copied voucher's series
                // alone, so the source voucher can belong to a different menu item than this
                // screen.
                VoucherHelper vh = new VoucherHelper();
                int menuItemId = vh.GetMenuItemIdBasedOnvoucherSeries(voucherSeries_Copy);
                var xmlString = ch.GetCopyVNoData(menuItemId, voucherSeries_Copy, voucherNo_Copy);
                // A null or empty result skips parsing and filling and goes to the else branch,
                // which passes the "valid Voucher No." text to msh.MessageBox.
                if (!string.IsNullOrEmpty(xmlString))
                {
                    // XElement.Parse throws XmlException on malformed text; that lands in the
                    // catch below before anything reaches the view model, so the body is left as
                    // it was.
                    XElement xml = XElement.Parse(xmlString);
                    // ConfirmAppending stays true unless the body already holds more than one row
                    // and the Yes/No call returns true. Example: with 3 rows and a true return,
                    // the fill receives false; with 0 or 1 row no question is asked and it
                    // receives true.
                    bool ConfirmAppending = true;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (msh.MessageBox(MessageType.Landevel, "Do you want to append the data?", "Yes", "No"))
                            ConfirmAppending = false;
                    }
                    // The view model does the actual body fill from the parsed XML and the append
                    // choice; the third argument is always false on this path.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xml, ConfirmAppending, false);
                }
                else
                {
                    msh.MessageBox(MessageType.Landevel, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                // The try covers the menu lookup, the fetch, the parse and the fill, so an
                // exception from any of them has its message passed to msh with
                // MessageType.Console instead of propagating to the caller.
                msh.MessageBox(MessageType.Console, ex.Message);
            }
        }

        #region Import

        private void ImportCheckedProcess()
        {
            // Only Import equal to 1 rearranges the screen; any other value leaves the layout and
            // both buttons untouched.
            if (_viewModel._headerData.Import == 1)
            {
                // Body account values are cleared and editMode is turned off before the header
                // fields are moved, so the import starts from an empty, non-edit body.
                ClearingAccountsBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                // Order matters: header fields are added to the body and footer grids first and
                // collapsed in wpHeader next, and the visible panels are counted only after that,
                // so collapsed fields are not counted.
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader, dgBody, dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                int visibilityCount = 0;
                // The foreach casts every wpHeader child to StackPanel, so a child of any other
                // type throws InvalidCastException. Example: 7 panels with 3 collapsed gives
                // visibilityCount 4.
                foreach (StackPanel sp in wpHeader.Children)
                {
                    if (sp.Visibility == Visibility.Visible)
                        visibilityCount += 1;
                }
                SalesScreenConfigurationAdjustmentProcess(visibilityCount);

                // btnGSF and btnBrowse become visible only here, in import mode; nothing in this
                // code hides them again.
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        #endregion Import

        #endregion CommonProcess

        #region BodyGrid

        #region Body Data Grid Events
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header reads "1"; the header is
            // recomputed each time WPF loads or reuses a row container.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
            // Putting the grid into edit mode as rows load means the user can type straight into
            // the current cell.
            dgBody.BeginEdit();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // The shared process also accepts a null e, in which case it adds the row but does not
            // move focus into it.
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Switching to FullRow and selecting the current item lets a following Delete key
            // reach the delete branch of BodyPreviewKeyDownProcess, which resets the mode after
            // that one key.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
        }
        #endregion Body Data Grid Events

        #region Body Grid Common Process

        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // Footer totals are recalculated first, so they reflect the edited row even when no
            // new row is appended.
            _viewModel.UpdateFooterData();

            // A new row is appended only when every existing row is complete and the duplicate
            // check passes; with a null e the row is still added but focus stays where it was.
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
            // The duplicate check runs again after any append, whether or not a row was added.
            _viewModel.DoNotAllowDuplicateProducts();
        }

        private bool CanAddNewRow()
        {
            // Any row with Product.Id below 1 or Qty of 0 blocks the append, so while one
            // incomplete row exists the grid does not grow. Example: rows (Id 4, Qty 2) and (Id 0,
            // Qty 0) give false.
            foreach (PurchaseVouchersBodyData pvbd in _viewModel._bodyDataSource)
            {
                if (pvbd.Product.Id < 1 || pvbd.Qty == 0)
                {
                    return false;
                }
            }

            // When all rows are complete, or the source is empty, the result is whatever
            // DoNotAllowDuplicateProducts returns.
            return _viewModel.DoNotAllowDuplicateProducts();
        }

        #endregion Body Grid Common Process

        #region Body Grid Operations

        #region Common

        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            BodyPreviewKeyDownProcess(sender, e);
        }

        private void BodyPreviewKeyDownProcess(object sender, KeyEventArgs e)
        {
            // The outer test passes for Delete in either mode and for every key in cell mode; a
            // non-Delete key in FullRow mode skips both branches and only reaches the reset at the
            // end.
            if (e.Key == Key.Delete || dgBody.SelectionUnit != DataGridSelectionUnit.FullRow)
            {
                // Delete removes a row only in FullRow mode; Delete in cell mode falls to the else
                // branch like any other cell key.
                if (e.Key == Key.Delete && dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    // With a single row nothing is removed, so the grid always keeps at least one
                    // row.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        // The row removed is the current cell's item, which the row-header click
                        // made the selected row.
                        PurchaseVouchersBodyData pvbd = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                        if (msh.MessageBox(MessageType.Landevel, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(pvbd);
                            // Headers are renumbered because LoadingRow only numbers rows as their
                            // containers load, which would leave stale numbers on the rows below
                            // the removed one.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(MessageType.Landevel, "Row deleted successfully.");
                        }
                    }
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    // The helper deals with Tab on the last cell, and the grid drops back to cell
                    // selection afterwards.
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // This runs after every key, so FullRow mode lasts for one key press only.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        #endregion Common

        #region Insert

        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            BodyRowInsert();
        }

        private void BodyRowInsert()
        {
            // As with deletion, an insert is offered only when the body holds more than one row.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                PurchaseVouchersBodyData pvbd = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;

                if (msh.MessageBox(MessageType.Landevel, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    // The new row goes in at the current item's index and pushes it down: current
                    // at index 2 gives the new row index 2 and the old row index 3. IndexOf
                    // returns -1 when the current item is not in the collection, and Insert then
                    // throws ArgumentOutOfRangeException, so the current cell must be on a row of
                    // this collection.
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.
                        IndexOf(pvbd), new PurchaseVouchersBodyData(_viewModel));
                    // The helper named for deletion is reused here to renumber every header
                    // against the new row count.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Landevel, "Row Inserted successfully.");
                }
            }
        }

        #endregion Insert

        #region Delete

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            BodyRowDeleteProcess();
        }

        private void BodyRowDeleteProcess()
        {
            // The menu delete follows the keyboard delete path, and it also reruns the duplicate
            // check after the removal.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                PurchaseVouchersBodyData pvbd = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                if (msh.MessageBox(MessageType.Landevel, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(pvbd);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(MessageType.Landevel, "Row deleted successfully.");
                    _viewModel.DoNotAllowDuplicateProducts();
                }
            }
            // The reset to cell selection runs even when nothing was deleted or the user declined.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        #endregion Delete

        #region Column Reordering

        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Records the dragged column's display index before it moves; -1 means no move is
            // pending.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            // WPF raises DisplayIndexChanged for each column whose position shifts during one
            // move; only the first such event after ColumnReordering still sees
            // currentDisplayIndex above -1, so only that one reaches the footer.
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                // Setting currentDisplayIndex to -1 is what blocks the remaining events of the
                // same move; the test below then sees -1 and clears StopDisplayIndexChanging in
                // the same call, so the flag is false again on exit.
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }

        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            // The footer column at the body's old position moves to the new position, e.g. old 2
            // and new 5 moves the footer column shown at 2 to 5. ColumnFromDisplayIndex throws
            // ArgumentOutOfRangeException for an index that is not a valid footer position, so the
            // footer needs at least as many columns as the body.
            var bodyColumn = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            bodyColumn.DisplayIndex = newDisplayIndex;
        }

        #endregion Column Reordering

        #endregion Body Grid Operations

        #region Body Grid MstCombo Events

        #region Product MstType

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboproductLoadedProcess(sender, e);
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Product typing and key-down use the ForAuto helper variants with ProductList,
            // Master1 and a last argument of 0; the alias, brand and other masters use non-Auto
            // variants.
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox,
                e, _viewModel.ProductList, MasterType.Master1, 0);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product,
                sender as ComboBox, e, _viewModel.ProductList, MasterType.Master1, 0);
        }

        /// <summary>
        /// The KeyDown and KeyUp handlers are empty; KeyUp is still attached in code by the product
        /// and alias Loaded processes.
        /// </summary>
        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void ComboproductLoadedProcess(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                // Focus and list seeding happen only once constructorOpen is true and while the
                // static ProductComboBox.accoountWindowOpened is false; otherwise only the KeyUp
                // subscription below runs.
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    PurchaseVouchersBodyData pvbd = cb.DataContext as PurchaseVouchersBodyData;
                    if (pvbd != null)
                    {
                        List<CommonMstData> LoginDependentMasters = new List<CommonMstData>();
                        // A seed list is fetched only for a row without a product (Id 0); a row
                        // with a chosen product hands an empty list to the helper together with
                        // its current Product and ProductList.
                        if (pvbd.Product.Id == 0)
                        {
                            LoginDependentMasters = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Master1);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, pvbd.Product, _viewModel.ProductList, LoginDependentMasters);
                    }
                }
                // This subscription sits outside both flag checks, so it runs on every Loaded of
                // the combo.
                cb.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }

        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            // A TypeId of 0 or below does nothing.
            if (customCombo.TypeId > 0)
            {
                // ToList()[0] throws ArgumentOutOfRangeException when no session menu item has
                // this MenuItemId, so TypeId must match one of them.
                LandevelMenuItemData fmid = LoginUserSession._LandevelMenuItemDataList.Where(x =>
                    x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                MainWindowPanelHelper mwph = new MainWindowPanelHelper();
                MainWindowPanel mp = mwph.GetMainWindow();
                // Only when a main window is found is the screen assigned, minimizing disabled and
                // TypeId stored in the static ProductComboBox.typeIdOfComboBox, which is shared by
                // every ProductComboBox.
                if (mp != null)
                {
                    mwph.AssignScreenToContentPanel(mp, fmid.MenuItemId);
                    mp.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }

        #endregion Product MstType

        #region ProductAlias

        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            comboProductAliasLoadedProcess(sender, e);
        }

        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The alias combo searches the same Product master type, but through Master12 and
            // ProductAliasList with the non-Auto helpers.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox,
                e, _viewModel.ProductAliasList, MasterType.Master12, 0);
        }

        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Product, sender as ComboBox, e,
                _viewModel.ProductAliasList, MasterType.Master12, 0);
        }

        private void comboProductAliasLoadedProcess(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    PurchaseVouchersBodyData pvbd = cb.DataContext as PurchaseVouchersBodyData;
                    if (pvbd != null)
                    {
                        List<CommonMstData> LoginDependentMasters = new List<CommonMstData>();
                        // As with Product, only an alias cell with Id 0 gets a seed list, here for
                        // Master12.
                        if (pvbd.ProductAlias.Id == 0)
                        {
                            LoginDependentMasters = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Master12);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, pvbd.ProductAlias, _viewModel.ProductAliasList, LoginDependentMasters);
                    }
                }
                // The alias combo is hooked to the product's empty KeyUp handler.
                cb.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }

        #endregion ProductAlias

        #region Brand MstType

        private void crBrand_Loaded(object sender, RoutedEventArgs e)
        {
            crBrandLoadedProcess(sender, e);
        }

        private void dgComboBrand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Brand, Category, SubCategory, Color and Size share this shape: typing goes through
            // MasterComboBoxPreviewTextInputNew and key-down through ComboProduct_PreviewKeyDown,
            // each with its own MstTypeId and list, Master1 and 0.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Brand, sender as ComboBox,
                e, _viewModel.BrandList, MasterType.Master1, 0);
        }

        private void dgComboBrand_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Brand, sender as ComboBox, e,
                _viewModel.BrandList, MasterType.Master1, 0);
        }

        private void crBrandLoadedProcess(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                // Unlike Product, the Brand loaded process does not check constructorOpen, only
                // the static flag; Category, SubCategory, Color and Size do the same.
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    PurchaseVouchersBodyData pvbd = cb.DataContext as PurchaseVouchersBodyData;
                    if (pvbd != null)
                    {
                        List<CommonMstData> LoginDependentMasters = new List<CommonMstData>();
                        // Only an unselected brand (Id 0) fetches a seed list; a chosen brand
                        // passes an empty one.
                        if (pvbd.Brand.Id == 0)
                        {
                            LoginDependentMasters = lh.GetTop50MastersFromDataBase(MstTypeId.Brand, MasterType.Master1);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, pvbd.Brand, _viewModel.BrandList, LoginDependentMasters);
                    }
                }
            }
        }

        #endregion Brand MstType

        #region Category MstType

        private void dgComboCategory_Loaded(object sender, RoutedEventArgs e)
        {
            dgComboCategoryLoadedProcess(sender, e);
        }

        private void dgComboCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Category, sender as ComboBox, e,
                _viewModel.CategoryList, MasterType.Master1, 0);
        }

        private void dgComboCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Category, sender as ComboBox, e,
                _viewModel.CategoryList, MasterType.Master1, 0);
        }

        private void dgComboCategoryLoadedProcess(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    PurchaseVouchersBodyData pvbd = cb.DataContext as PurchaseVouchersBodyData;
                    if (pvbd != null)
                    {
                        List<CommonMstData> LoginDependentMasters = new List<CommonMstData>();
                        if (pvbd.Category.Id == 0)
                        {
                            LoginDependentMasters = lh.GetTop50MastersFromDataBase(MstTypeId.Category, MasterType.Master1);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, pvbd.Category, _viewModel.CategoryList, LoginDependentMasters);
                    }
                }
            }
        }

        #endregion Category MstType

        #region SubCategory MstType

        private void dgComboSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            dgComboSubCategoryLoadedProcess(sender, e);
        }

        private void dgComboSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SubCategory, sender as ComboBox, e,
                _viewModel.SubCategoryList, MasterType.Master1, 0);
        }

        private void dgComboSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SubCategory, sender as ComboBox, e,
                _viewModel.SubCategoryList, MasterType.Master1, 0);
        }

        private void dgComboSubCategoryLoadedProcess(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    PurchaseVouchersBodyData pvbd = cb.DataContext as PurchaseVouchersBodyData;
                    if (pvbd != null)
                    {
                        List<CommonMstData> LoginDependentMasters = new List<CommonMstData>();
                        if (pvbd.SubCategory.Id == 0)
                        {
                            LoginDependentMasters = lh.GetTop50MastersFromDataBase(MstTypeId.SubCategory, MasterType.Master1);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, pvbd.SubCategory, _viewModel.SubCategoryList, LoginDependentMasters);
                    }
                }
            }
        }

        #endregion SubCategory

        #region Color MstType

        private void dgComboColor_Loaded(object sender, RoutedEventArgs e)
        {
            dgComboColorLodedProcess(sender, e);
        }

        private void dgComboColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Color,
                sender as ComboBox, e, _viewModel.ColorList, MasterType.Master1, 0);
        }

        private void dgComboColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Color, sender as ComboBox, e,
                _viewModel.ColorList, MasterType.Master1, 0);
        }

        private void dgComboColorLodedProcess(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    PurchaseVouchersBodyData pvbd = cb.DataContext as PurchaseVouchersBodyData;
                    if (pvbd != null)
                    {
                        List<CommonMstData> LoginDependentMasters = new List<CommonMstData>();
                        if (pvbd.Color.Id == 0)
                        {
                            LoginDependentMasters = lh.GetTop50MastersFromDataBase(MstTypeId.Color, MasterType.Master1);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, pvbd.Color, _viewModel.ColorList, LoginDependentMasters);
                    }
                }
            }
        }

        #endregion Color MstType

        #region Size MstType

        private void dgComboSize_Loaded(object sender, RoutedEventArgs e)
        {
            dgComboSizeLoadedProcss(sender, e);
        }

        private void dgComboSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Size, sender as ComboBox,
                e, _viewModel.SizeList, MasterType.Master1, 0);
        }

        private void dgComboSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Size, sender as ComboBox, e,
                _viewModel.SizeList, MasterType.Master1, 0);
        }

        private void dgComboSizeLoadedProcss(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    PurchaseVouchersBodyData pvbd = cb.DataContext as PurchaseVouchersBodyData;
                    if (pvbd != null)
                    {
                        List<CommonMstData> LoginDependentMasters = new List<CommonMstData>();
                        if (pvbd.Size.Id == 0)
                        {
                            LoginDependentMasters = lh.GetTop50MastersFromDataBase(MstTypeId.Size, MasterType.Master1);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, pvbd.Size, _viewModel.SizeList, LoginDependentMasters);
                    }
                }
            }
        }

        #endregion Size MstType

        #region PurchaseAccount MstType

        private void dgComboPurchaseAcc_Loaded(object sender, RoutedEventArgs e)
        {
            dgComboPurchaseAccLoadedProcess(sender, e);
        }

        private void dgComboPurchaseAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Purchase-account typing searches under MstTypeId.SellingAccount and passes the
            // header's Branch instead of 0.
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.SellingAccount, sender as ComboBox,
                e, _viewModel.ContraAccountList, MasterType.Master1, _viewModel._headerData.Branch);
        }

        private void dgComboPurchaseAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key-down matches against the PurchaseAccountsGroup of a new MstTypeGroup instead of
            // a single type id, still passing the header Branch.
            MstTypeGroup mtg = new MstTypeGroup();
            ch.comboCommonMstPreviewKeyDownForAuto(mtg.PurchaseAccountsGroup, sender as ComboBox, e,
                    _viewModel.ContraAccountList, MasterType.Master1, _viewModel._headerData.Branch);
        }

        private void dgComboPurchaseAcc_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void dgComboPurchaseAccLoadedProcess(object sender, RoutedEventArgs e)
        {
            // Unlike the product combos, this checks CustomComboBox's static flag, and it checks
            // before the sender cast.
            if (constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {
                    cb.Focus();
                    PurchaseVouchersBodyData pvbd = cb.DataContext as PurchaseVouchersBodyData;
                    if (pvbd != null)
                    {
                        List<CommonMstData> LoginDependentMasters = new List<CommonMstData>();
                        if (pvbd.ContraAccount.Id == 0)
                        {
                            // An unselected account (Id 0) gets its seed list from the
                            // branch-based call with SellingAccount, Master1 and the header
                            // Branch; a chosen account gets an empty list.
                            LoginDependentMasters = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.SellingAccount,
                            MasterType.Master1, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, pvbd.ContraAccount, _viewModel.ContraAccountList, LoginDependentMasters);
                    }
                }
            }
        }

        #endregion PurchaseAccount MstType

        #region Unit MstType

        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            // The unit combo hands its whole Loaded handling to ch with only the sender: no flag
            // checks and no focus call here.
            ch.UnitLoadingProcessForCommonMstData(sender);
        }

        #endregion Unit MstType

        #endregion Body Grid MstCombo Events

        #region Body Grid Transdatepicker Events

        private void dpDeliveryDate_Loaded(object sender, RoutedEventArgs e)
        {
            // The as cast gives null for any sender that is not a TransDatePicker, and Focus would
            // then throw NullReferenceException, so this handler must only be attached to
            // TransDatePicker controls.
            var datepicker = sender as TransDatePicker;
            datepicker.Focus();
        }

        #endregion Body Grid Transdatepicker Events

        #endregion BodyGrid

    }
}
