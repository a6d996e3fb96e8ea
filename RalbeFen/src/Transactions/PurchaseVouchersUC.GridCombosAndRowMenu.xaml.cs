/*
 * Handles the editing events of the purchase voucher body grid: the lookup combos for sub
 * category, colour, size, type, sub type, style, variant and rack, the end of a row edit, and the
 * row context menu (delete, insert, modify, calculator). Every combo handler passes its own
 * MstTypeId and view-model list to the shared ch helpers, so the eight combos behave the same.
 * When a row edit ends, the footer is updated, CanAddNewRow checks every row, and only then is a
 * blank row appended. The menu handlers act on dgBody.CurrentCell.Item, change
 * _viewModel._bodyDataSource, and follow editMode and the LoginUserOptions flags.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace RalbeFen.Transactions
{
    public partial class PurchaseVouchersUC : System.Windows.Controls.UserControl, ITransaction
    {

        /// <summary>
        /// Runs when a sub category cell combo is created. It gives the combo focus and fills its
        /// list through ch, but does nothing while ProductComboBox.accoountWindowOpened is set.
        /// </summary>
        private void dgComboSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    // A combo not bound to a PurchaseVouchersBodyData row gets focus but no list.
                    var rowData = combo.DataContext as PurchaseVouchersBodyData;
                    if (rowData != null)
                    {
                        // Starts as an empty list, so a row that already has a sub category passes
                        // no extra masters.
                        List<CommonMstData> masters = new List<CommonMstData>();
                        // Id 0 is the unset case. Only then is lh.GetTop50MastersFromDataBase
                        // queried for sub category masters.
                        if (rowData.SubCategory.Id == 0)
                        {
                            masters = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.SubCategory);
                        }
                        // ch receives the combo, the row's current value, the full view-model list
                        // and the masters found above.
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, rowData.SubCategory, _viewModel.SubCategoryList, masters);
                    }
                }
            }
        }

        /// <summary>
        /// Typed characters are handed to ch with the sub category type and list, before the combo
        /// processes them.
        /// </summary>
        private void dgComboSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SubCategory, sender as ComboBox, e, _viewModel.SubCategoryList);
        }

        /// <summary>
        /// Key presses go to ch.ComboProduct_PreviewKeyDown with the sub category type and list.
        /// </summary>
        private void dgComboSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SubCategory, sender as ComboBox, e, _viewModel.SubCategoryList);
        }

        /// <summary>
        /// Same steps as the sub category combo, but it reads rowData.Color and fills from
        /// _viewModel.ColorList.
        /// </summary>
        private void dgComboColor_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var rowData = combo.DataContext as PurchaseVouchersBodyData;
                    if (rowData != null)
                    {
                        List<CommonMstData> masters = new List<CommonMstData>();
                        if (rowData.Color.Id == 0)
                        {
                            masters = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Color);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, rowData.Color, _viewModel.ColorList, masters);
                    }
                }
            }
        }

        /// <summary>
        /// Text input for the colour combo goes to the shared ch handler with the colour type and
        /// list.
        /// </summary>
        private void dgComboColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Color, sender as ComboBox, e, _viewModel.ColorList);
        }

        private void dgComboColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Color, sender as ComboBox, e, _viewModel.ColorList);
        }

        /// <summary>
        /// Same steps as the sub category combo, applied to the row's Size and _viewModel.SizeList.
        /// </summary>
        private void dgComboSize_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var rowData = combo.DataContext as PurchaseVouchersBodyData;
                    if (rowData != null)
                    {
                        List<CommonMstData> masters = new List<CommonMstData>();
                        if (rowData.Size.Id == 0)
                        {
                            masters = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Size);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, rowData.Size, _viewModel.SizeList, masters);
                    }
                }
            }
        }

        /// <summary>
        /// Size text input goes to ch with MstTypeId.Size and the size list.
        /// </summary>
        private void dgComboSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Size, sender as ComboBox, e, _viewModel.SizeList);
        }

        private void dgComboSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Size, sender as ComboBox, e, _viewModel.SizeList);
        }

        /// <summary>
        /// Same steps as the sub category combo, applied to the row's Type and _viewModel.TypeList.
        /// </summary>
        private void dgComboType_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var rowData = combo.DataContext as PurchaseVouchersBodyData;
                    if (rowData != null)
                    {
                        List<CommonMstData> masters = new List<CommonMstData>();
                        if (rowData.Type.Id == 0)
                        {
                            masters = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Type);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, rowData.Type, _viewModel.TypeList, masters);
                    }
                }
            }
        }

        private void dgComboType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Type, sender as ComboBox, e, _viewModel.TypeList);
        }

        private void dgComboType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Type, sender as ComboBox, e, _viewModel.TypeList);
        }

        /// <summary>
        /// Same steps as the sub category combo, applied to the row's SubType and
        /// _viewModel.SubTypeList.
        /// </summary>
        private void dgComboSubType_Loaded(object sender, RoutedEventArgs e)
        {


            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();

                    var rowData = combo.DataContext as PurchaseVouchersBodyData;
                    if (rowData != null)
                    {
                        List<CommonMstData> masters = new List<CommonMstData>();

                        if (rowData.SubType.Id == 0)
                        {
                            masters = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.SubType);

                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, rowData.SubType, _viewModel.SubTypeList, masters);
                    }
                }
            }
        }

        private void dgComboSubType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SubType, sender as ComboBox, e, _viewModel.SubTypeList);
        }

        private void dgComboSubType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SubType, sender as ComboBox, e, _viewModel.SubTypeList);
        }

        /// <summary>
        /// Same steps as the sub category combo, applied to the row's Style and
        /// _viewModel.StyleList.
        /// </summary>
        private void dgComboStyle_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var rowData = combo.DataContext as PurchaseVouchersBodyData;
                    if (rowData != null)
                    {
                        List<CommonMstData> masters = new List<CommonMstData>();
                        if (rowData.Style.Id == 0)
                        {
                            masters = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Style);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, rowData.Style, _viewModel.StyleList, masters);
                    }
                }
            }
        }

        private void dgComboStyle_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Style, sender as ComboBox, e, _viewModel.StyleList);
        }

        private void dgComboStyle_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Style, sender as ComboBox, e, _viewModel.StyleList);
        }

        /// <summary>
        /// Same steps as the sub category combo, applied to the row's Variant and
        /// _viewModel.VariantList.
        /// </summary>
        private void dgComboVariant_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var rowData = combo.DataContext as PurchaseVouchersBodyData;
                    if (rowData != null)
                    {
                        List<CommonMstData> masters = new List<CommonMstData>();
                        if (rowData.Variant.Id == 0)
                        {
                            masters = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Variant);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, rowData.Variant, _viewModel.VariantList, masters);

                    }
                }
            }
        }

        private void dgComboVariant_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Variant, sender as ComboBox, e, _viewModel.VariantList);
        }

        private void dgComboVariant_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Variant, sender as ComboBox, e, _viewModel.VariantList);
        }

        /// <summary>
        /// Same steps as the sub category combo, applied to the row's Rack. Its list is
        /// _viewModel.RacksLIst, spelled as the view model declares it.
        /// </summary>
        private void dgComboRack_Loaded(object sender, RoutedEventArgs e)
        {

            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var rowData = combo.DataContext as PurchaseVouchersBodyData;
                    if (rowData != null)
                    {
                        List<CommonMstData> masters = new List<CommonMstData>();
                        if (rowData.Rack.Id == 0)
                        {
                            masters = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Rack);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, rowData.Rack, _viewModel.RacksLIst, masters);

                    }
                }
            }
        }

        /// <summary>
        /// Rack text input and key handling use the same RacksLIst that the Loaded handler passes
        /// to ch.
        /// </summary>
        private void dgComboRack_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Rack, sender as ComboBox, e, _viewModel.RacksLIst);
        }

        private void dgComboRack_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Rack, sender as ComboBox, e, _viewModel.RacksLIst);
        }


        /// <summary>
        /// Moves the footer column found at the field currentDisplayIndex to newDisplayIndex. Set
        /// currentDisplayIndex before calling this.
        /// </summary>
        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            var column = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            column.DisplayIndex = newDisplayIndex;
        }

       

        /// <summary>
        /// Both arguments are optional, so this can also run outside a grid event. In that case a
        /// row may still be added, but focus is not moved.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg=null, DataGridRowEditEndingEventArgs e=null)
        {
            // The footer is recalculated first, so the totals include the row just edited, whether
            // or not a new row follows.
            _viewModel.UpdateFooterData();
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                // Focus moves to the first cell of the new row only when real event args were
                // given.
                if (e != null) DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
            // Runs again after the add step. When CanAddNewRow reaches its end with every row
            // valid, this check has already run once inside it.
            _viewModel.DoNotAllowDuplicateProducts();
        }


        /// <summary>
        /// Returns true only if every body row is complete and the final duplicate check passes. An
        /// empty data source returns false, because the loop never sets addnewNo.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool addnewNo = false;
            foreach (var row in _viewModel._bodyDataSource)
            {
                // A normal row (IsFQ 0) needs a product and Qty above 0. A free row (IsFQ 1) needs
                // a product and FreeQty above 0. Any other row, including one with another IsFQ
                // value, stops the loop with false.
                if ((row.IsFQ == 0 && row.Product.Id > 0 && row.Qty > 0) || (row.IsFQ == 1 && row.Product.Id > 0 && row.FreeQty > 0))
                {
                    // The product's base unit data supplies IsSerialNoProduct, which the barcode
                    // checks below use.
                    MstBaseUnitData uom = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(row.Product.Id);
                    // Barcode rules apply only with RMA enabled and when bvh accepts the product's
                    // barcode type. Otherwise a complete row is enough.
                    if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(uom.IsSerialNoProduct))
                    {
                        // With a manual barcode (ManualBarcode 1), the number of RMA entries must
                        // match what the row needs.
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(uom.IsSerialNoProduct) && row.ManualBarcode.Equals(1))
                        {
                            if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(uom.IsSerialNoProduct) && row.IsUnique.Equals(1))
                            {
                                // A unique serial row needs one RMA entry per unit. For example,
                                // Qty 3 and FreeQty 1 need exactly 4 entries, and 3 entries return
                                // false.
                                if (row.Qty + row.FreeQty == row.RMADataSource.Count) addnewNo = true; else return false;
                            }
                            else
                            {
                                // A non-unique manual barcode row needs exactly one RMA entry.
                                if (row.RMADataSource.Count == 1) addnewNo = true; else return false;
                            }
                        }
                        else
                        {
                            // Without a manual barcode, a product whose barcode type is NoBarcode
                            // and whose ManualBarcode is 0 blocks a new row.
                            if(uom.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.NoBarcode)) && row.ManualBarcode.Equals(0))
                                return false;
                            addnewNo = true;
                        }
                    }
                    else addnewNo = true;
                }
                else return false;
            }
            // After all rows pass, the answer is whatever DoNotAllowDuplicateProducts returns.
            if (addnewNo) addnewNo = _viewModel.DoNotAllowDuplicateProducts();
            return addnewNo;
        }

        /// <summary>
        /// Clicking the row number switches the grid to full-row selection and selects the row
        /// under the current cell. miDelete_Click switches the selection unit back afterwards.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);

        }
        /// <summary>
        /// Deletes the current row after the user confirms. The grid always keeps at least one row:
        /// with one row left, nothing is deleted.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var x = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                // Guarded deletion applies only in edit mode with RMA or no-negative-stock
                // enabled. Otherwise the plain confirm-and-remove path below runs.
                if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                {
                    var row = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (row != null && row.RMADataSource != null)
                        {
                            foreach (var item in row.RMADataSource)
                            {
                                // Only RMA entries whose PreviousQty is above ValidAvailableQty
                                // are checked against the quantity from GetRMAQty.
                                if (item.PreviousQty > item.ValidAvailableQty)
                                {
                                    if (_viewModel.GetRMAQty(row.IsUnique, row.Qty, row.Product) > item.ValidAvailableQty)
                                    {
                                        msh.MessageBox(MessageType.Information, "You can't delete this row as the barcode sold out.");
                                        // This early return skips SetBarcodePreviousQty and the
                                        // reset of SelectionUnit at the end of the method.
                                        return;
                                    }
                                }
                            }
                            // The row may go only if nothing has been consumed from it, that is
                            // ValidAvailableQty is still at least PreviousQty.
                            if (row.ValidAvailableQty >= row.PreviousQty)
                            {
                                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                                {
                                    _viewModel._bodyDataSource.Remove(row);
                                    // Row headers are renumbered from the new row count after the
                                    // removal.
                                    GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                    _viewModel.UpdateFooterData();
                                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "You can't delete this row as the some of the qty already sold out.");
                            }
                        }
                        // Runs after any RMA deletion attempt, whether the row was removed,
                        // refused or cancelled, or had no RMA data.
                        SetBarcodePreviousQty(false);
                    }
                    else if (LoginUserOptions.DoNotAllowNegativeStock && row != null)
                    {
                        // The same rule as on the RMA path: the row may go only if
                        // ValidAvailableQty is still at least PreviousQty.
                        if (row.ValidAvailableQty >= row.PreviousQty)
                        {
                            if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                            {
                                _viewModel._bodyDataSource.Remove(row);
                                GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                _viewModel.UpdateFooterData();
                                msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "You can't delete this row as the some of the qty already sold out.");
                        }
                    }
                }
                else
                {
                    // The plain path asks for confirmation and removes the current row without any
                    // stock or barcode checks.
                    var row = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);
                    if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Remove(row);
                        GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        // Footer totals are refreshed here after a plain deletion, as on the
                        // guarded deletion paths above.
                        _viewModel.UpdateFooterData();
                        msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    }
                }

            }
            // Restores cell-or-row-header selection after the full-row selection set by the row
            // number click. This also runs when the row count blocked the deletion.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

        }

        /// <summary>
        /// Inserts a blank row above the current row, but only when the grid already has more than
        /// one row.
        /// </summary>
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            var x = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                var row = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);
                // The Contains check skips the prompt when the current cell's item is not one of
                // the body rows.
                if (_viewModel._bodyDataSource.Contains(row) && msh.MessageBox(MessageType.Information, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    PurchaseVouchersBodyData _BodyDataTemp = new PurchaseVouchersBodyData(_viewModel);
                    // The new row gets its contra account by looking up the header's ContraAccount
                    // Id as a string. Executive and location are copied straight from the header.
                    _BodyDataTemp.ContraAccount = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                    _BodyDataTemp.Executive = _viewModel._headerData.Executive;
                    _BodyDataTemp.Location = _viewModel._headerData.Location;
                    // Inserting at the current row's index moves that row down, so the new row
                    // appears above it.
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(row), _BodyDataTemp);
                    // The same row-header helper used after deletion renumbers the headers after
                    // an insertion.
                    GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row Inserted successfully.");
                }
            }
        }

        /// <summary>
        /// Opens the body edit window for the current row, but only in edit mode with RMA enabled.
        /// </summary>
        private void misummaryModify_Click(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableRMA && editMode)
            {
                var row = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);
                // The row must exist, have IsBarcodeEditable false, not be a ReOrder pending row,
                // and have no free quantity.
                if (row != null && !row.IsBarcodeEditable && row.PendingTypeId != Convert.ToInt32(PendingType.ReOrder) && row.FreeQty == 0)
                {
                    // Before the window opens, the product list is reloaded: DN masters when the
                    // header's DNIP is 1, otherwise all master ids.
                    if (_viewModel._headerData.DNIP == 1)
                        _viewModel.ProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.ProductName, MasterType.DN);
                    else
                        _viewModel.ProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.ProductName, MasterType.AllMstId);
                    editModifyUC = new AccountingEditBodyWindow(row);
                    // The window is shown only when its header data and RMA data source were set
                    // up. Otherwise nothing is displayed.
                    if (editModifyUC._headerData != null && editModifyUC._headerData.RMADataSource != null)
                    {
                        editModifyUC.win.Width = 1300;
                        editModifyUC.win.Height = 800;
                        // OK goes to btnOk_Click. Close and Cancel both go to btnClose_Click.
                        // These handlers are attached to each new window instance.
                        editModifyUC.win.btnOk.Click += new RoutedEventHandler(btnOk_Click);
                        editModifyUC.win.btnClose.Click += new RoutedEventHandler(btnClose_Click);
                        editModifyUC.win.btnCancel.Click += new RoutedEventHandler(btnClose_Click);
                        // constructorOpen is cleared before ShowDialog, which blocks until the
                        // window closes.
                        editModifyUC.constructorOpen = false;
                        editModifyUC.win.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the calculator for the current row, using the header's Inclusive setting.
        /// </summary>
        private void miCalculator_Click(object sender, RoutedEventArgs e)
        {
            var x = dgBody.CurrentCell;
            var row = (dgBody.CurrentCell.Item as PurchaseVouchersBodyData);
            RalbeFen.Tools.CalculatorUC cl = new CalculatorUC(row, _viewModel._headerData.Inclusive);
            // OKClicked is read as soon as the CalculatorUC constructor returns. Only the rate is
            // copied back, and only when OK was clicked and a row exists.
            if (cl.win.OKClicked && row != null)
            {
                row.Rate = cl._calculatordata.Rate;
            }
        }
    }
}
