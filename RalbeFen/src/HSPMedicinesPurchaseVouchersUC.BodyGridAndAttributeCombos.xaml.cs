/*
 * Event handlers for the entry grid of a purchase voucher: a per-row branch stock distribution
 * dialog, Delete-key row removal, row numbering, footer refresh and new-row insertion when a row
 * edit ends, keeping the footer grid's column order in step with the body grid, and
 * Loaded/text/key handlers for the grid's combo boxes. Most handlers read or change the shared
 * `_viewModel` (header branch, body rows, master lists, footer) and pass the work to `ch`, `msh`
 * or `DataGridHelper`. Column syncing relies on two fields, `currentDisplayIndex` and
 * `StopDisplayIndexChanging`, so ColumnReordering must fire before ColumnDisplayIndexChanged.
 */
using PrivoLia.HospitalManagementModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen
{
	/// <summary>
	/// Interaction logic for HSPMedicinesPurchaseVouchersUC.xaml
	/// </summary>
	public partial class HSPMedicinesPurchaseVouchersUC : UserControl
    {

        #region BSD
        /// <summary>
        /// Opens a modal dialog seeded with the header branch and the row's current distribution,
        /// then validates what the user entered. On Cancel nothing changes. On OK with valid input,
        /// the row's BSDDataSource is replaced. On OK with invalid input, an error is shown and the
        /// method calls itself, so the dialog keeps reopening until the input is valid or the user
        /// cancels. Each retry adds one level to the call stack.
        /// </summary>
        public void BSDCLoadingProcess(MedicinesPurchaseVouchersBodyData data)
        {

            BranchStockDistributionUC bsdu = new BranchStockDistributionUC(_viewModel._headerData.Branch, data.BSDDataSource);
            cwin = new CustomWindow(bsdu, "Ok", "Cancel", "Branch Stock Distribution");
            cwin.Width = 400;
            cwin.Height = 300;
            cwin.ShowDialog();
            // The parameter is overwritten with the grid's current item once the dialog closes.
            // The passed row only seeds the dialog, and the result is written to whichever row is
            // current at that point.
            data = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;
            if (cwin.OKClicked)
            {
                // Accepted only if the distributed quantities add up to no more than the row
                // quantity and no entry targets the header branch. With a row Qty of 10, entries
                // of 4 and 5 (sum 9) pass, and 4 and 6 (sum 10) also pass because the check is <=,
                // but 6 and 5 (sum 11) fail.
                if (bsdu._bsdBodyDataSource.Sum(x => x.Qty) <= data.Qty && (bsdu._bsdBodyDataSource.Where(x => x.Branch.Id.Equals(_viewModel._headerData.Branch.Id))).ToList().Count == 0)
                {
                    //Adding list of branches and Qty to THE Product Location body datasource
                    data.BSDDataSource.Clear();
                    // Each entry is copied into a new BranchStockDistributionData object, so the
                    // row holds its own objects rather than the dialog's items. Only Branch and
                    // Qty are carried over.
                    foreach (var item in bsdu._bsdBodyDataSource)
                    {
                        BranchStockDistributionData bsdbody = new BranchStockDistributionData();
                        bsdbody.Branch = item.Branch;
                        bsdbody.Qty = item.Qty;
                        data.BSDDataSource.Add(bsdbody);
                    }
                    cwin.Close();
                }
                else
                {
                    // The header-branch check comes first. If the input breaks both rules, only
                    // the branch message is shown.
                    if ((bsdu._bsdBodyDataSource.Where(x => x.Branch.Id.Equals(_viewModel._headerData.Branch.Id))).ToList().Count > 0)
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.ERROR, "Please enter valid To Branch.");
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.ERROR, "Given qty exceeds.");
                    }
                    // Reopens the dialog for the same row, showing the row's current
                    // BSDDataSource.
                    BSDCLoadingProcess(data);
                }

            }
        }
        #endregion

        /// <summary>
        /// Gives keyboard focus to the button as soon as it is loaded.
        /// </summary>
        private void btnBSD_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as Button).Focus();
        }


        /// <summary>
        /// Delete only acts when a whole row is selected (FullRow). In edit mode, with EnableRMA or
        /// DoNotAllowNegativeStock set, deletion goes through miDelete_Click. Otherwise, after a
        /// Yes confirmation, the current row is removed, but only if more than one row exists, so
        /// the last row can never be deleted here.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    // This branch is taken regardless of how many rows the grid holds.
                    if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                    {
                        miDelete_Click(sender, e);
                    }
                    else if (_viewModel._bodyDataSource.Count > 1)
                    {
                        MedicinesPurchaseVouchersBodyData data = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;
                        if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.ASK_QUESTION, "Are you sure, want to delete the Row?", Yes: "Yes", No: "No"))
                        {
                            // Removing a row shifts the ones below it, so the 1-based row headers
                            // are renumbered and the footer totals recalculated.
                            _viewModel._bodyDataSource.Remove(data);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.INFO, "Row deleted successfully.");
                        }
                    }
                    // After any Delete on a full row, the grid goes back to cell selection and
                    // regains focus.
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    // When Delete is pressed in cell mode, the key is passed to the helper's
                    // last-cell Tab handling.
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

                }
            }
            // Runs for every key, not just Delete, so after any keystroke the grid is back in
            // CellOrRowHeader selection.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based numbers: the row at index 0 is labelled "1" and the row at
            // index 4 is labelled "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }


        #region Combo
        /// <summary>
        /// Runs only while constructorOpen is true and CustomComboBox.accoountWindowOpened is
        /// false. If the row has no contra account yet (Id 0), a party list including cash and bank
        /// accounts is fetched for the header branch. Otherwise an empty list is passed, and only
        /// the existing value and ContraAccountList go to `ch`.
        /// </summary>
        private void dgComboPurchaseAcc_Loaded(object sender, RoutedEventArgs e)
        {
            if (constructorOpen)
            {
                if (!CustomComboBox.accoountWindowOpened)
                {
                    ComboBox cb = sender as ComboBox;
                    if (cb != null)
                    {
                        cb.Focus();
                        var instance = ((FrameworkElement)cb).DataContext as MedicinesPurchaseVouchersBodyData;
                        if (instance != null)
                        {
                            List<CommonMstData> cmList = new List<CommonMstData>();
                            if (instance.ContraAccount.Id == 0)
                            {
                                cmList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1008, TalleTor.LandevelEnums.MasterType.MASTER, _viewModel._headerData.Branch);
                            }
                            ch.GetMastersListInMasterLoadedEventForAllTypes(cb, instance.ContraAccount, _viewModel.ContraAccountList, cmList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Typed text in the purchase-account combo goes to `ch` together with master type 1008,
        /// the contra-account list and the header branch, the same arguments the key handler uses.
        /// </summary>
        private void dgComboPurchaseAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1008, sender as ComboBox, e, _viewModel.ContraAccountList, TalleTor.LandevelEnums.MasterType.MASTER, _viewModel._headerData.Branch);

        }



        //HERE IS THE EVENTS FOR THE ENTRYDATAGRID ROWEDITEDING ENDING EVENT; IT WILL UPDATE THE FOOTER DATA AND ADD THE NEW ROW TO THE DATAGRID IF THE CONDITIONS ARE FINE  ********************************************************************************
        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // Passes the grid and event args to the shared process, which can also be called
            // without args.
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        #endregion


        //THIS IS PARTICULARLY FOR ROWEDITING ENDING EVENT FROM THE UC AND ANOTHER EVENT WITHIN THE UC
        void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // The footer is recalculated before deciding whether a row can be added. CanAddNewRow
            // decides, and the new row takes its master values from the header.
            _viewModel.UpdateFooterData();
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                // Focus moves to the first cell of the new row only when event args exist. A call
                // with null args adds the row without moving focus.
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
            // Runs whether or not a row was added.
            _viewModel.DoNotAllowDuplicateProducts();
        }

        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Records where the column sat before the drag. The display-index handler below uses
            // it as the source position in the footer grid.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        /// <summary>
        /// Only the first DisplayIndexChanged after a ColumnReordering moves a footer column. It
        /// moves the footer column at the recorded old position to the new position of the column
        /// in this event. Setting currentDisplayIndex to -1 makes every later event from the same
        /// move do nothing. Because currentDisplayIndex is -1 at the end, the final check clears
        /// StopDisplayIndexChanging in the same call, and the next drag is handled normally.
        /// </summary>
        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            if (!StopDisplayIndexChanging)
            {
                if (currentDisplayIndex > -1)
                {
                    ChangingDisplayIndex(e.Column.DisplayIndex);
                    StopDisplayIndexChanging = true;
                    currentDisplayIndex = -1;
                }
            }
            // Once the recorded index is cleared, the flag is released so the next reordering is
            // not blocked.
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }
        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            // The footer must have a column at the body's old index. ColumnFromDisplayIndex throws
            // ArgumentOutOfRangeException when that index is out of range. For example, moving
            // body column 2 to 5 sets footer column 2 to index 5.
            DataGridColumn column = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            column.DisplayIndex = newDisplayIndex;

        }

        private void dgComboPurchaseAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling for the purchase-account combo uses the same type, list and branch
            // arguments as its text input handler.
            ch.comboCommonMstPreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1008, sender as ComboBox, e, _viewModel.ContraAccountList, TalleTor.LandevelEnums.MasterType.MASTER, _viewModel._headerData.Branch);

        }

        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            // The unit combo's Loaded handling is passed entirely to `ch` with the sender.
            ch.UnitLoadingProcessForCommonMstData(sender);
        }




        #region Product Combo
        /// <summary>
        /// Brand has no Loaded handler here, only text input and key handling, with master type
        /// 1121 and BrandList.
        /// </summary>
        private void dgComboBrand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1121, sender as ComboBox, e, _viewModel.BrandList, TalleTor.LandevelEnums.MasterType.MASTER);

        }

        private void dgComboBrand_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Product-attribute combos use ComboProduct_PreviewKeyDown, which takes no branch
            // argument, unlike the purchase-account combo.
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1121, sender as ComboBox, e, _viewModel.BrandList, TalleTor.LandevelEnums.MasterType.MASTER);
        }

        /// <summary>
        /// Same pattern as the other product-attribute combos, but without the constructorOpen
        /// check. While ProductComboBox.accoountWindowOpened is false, the combo is focused. If the
        /// row has no category (Id 0), the top 50 masters of type 1123 are fetched from the
        /// database to fill the list; otherwise an empty list is passed along with the existing
        /// value and CategoryList.
        /// </summary>
        private void dgComboCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    var instance = ((FrameworkElement)cb).DataContext as MedicinesPurchaseVouchersBodyData;
                    if (instance != null)
                    {
                        List<CommonMstData> cmList = new List<CommonMstData>();
                        // The database is queried only for an empty selection. A row that already
                        // has a category passes no fetched list.
                        if (instance.Category.Id == 0)
                        {
                            cmList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1123, TalleTor.LandevelEnums.MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, instance.Category, _viewModel.CategoryList, cmList);
                    }
                }
            }
        }

        private void dgComboCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Category text input uses master type 1123 and CategoryList, matching the Loaded and
            // key handlers.
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1123, sender as ComboBox, e, _viewModel.CategoryList, TalleTor.LandevelEnums.MasterType.MASTER);

        }

        private void dgComboCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1123, sender as ComboBox, e, _viewModel.CategoryList, TalleTor.LandevelEnums.MasterType.MASTER);
        }

        /// <summary>
        /// Same as the category combo, using SubCategory, master type 1124 and SubCategoryList.
        /// </summary>
        private void dgComboSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    var instance = ((FrameworkElement)cb).DataContext as MedicinesPurchaseVouchersBodyData;
                    if (instance != null)
                    {
                        List<CommonMstData> cmList = new List<CommonMstData>();
                        // The top 50 sub-categories are fetched only when the row has none
                        // selected (Id 0).
                        if (instance.SubCategory.Id == 0)
                        {
                            cmList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1124, TalleTor.LandevelEnums.MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, instance.SubCategory, _viewModel.SubCategoryList, cmList);
                    }
                }
            }
        }

        private void dgComboSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1124, sender as ComboBox, e, _viewModel.SubCategoryList, TalleTor.LandevelEnums.MasterType.MASTER);

        }

        private void dgComboSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1124, sender as ComboBox, e, _viewModel.SubCategoryList, TalleTor.LandevelEnums.MasterType.MASTER);
        }

        /// <summary>
        /// Same as the category combo, using Color, master type 1133 and ColorList.
        /// </summary>
        private void dgComboColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    var instance = ((FrameworkElement)cb).DataContext as MedicinesPurchaseVouchersBodyData;
                    if (instance != null)
                    {
                        List<CommonMstData> cmList = new List<CommonMstData>();
                        if (instance.Color.Id == 0)
                        {
                            cmList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1133, TalleTor.LandevelEnums.MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, instance.Color, _viewModel.ColorList, cmList);
                    }
                }
            }
        }

        private void dgComboColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1133, sender as ComboBox, e, _viewModel.ColorList, TalleTor.LandevelEnums.MasterType.MASTER);

        }

        private void dgComboColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1133, sender as ComboBox, e, _viewModel.ColorList, TalleTor.LandevelEnums.MasterType.MASTER);
        }

        /// <summary>
        /// Same as the category combo, using Size, master type 1136 and SizeList.
        /// </summary>
        private void dgComboSize_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    var instance = ((FrameworkElement)cb).DataContext as MedicinesPurchaseVouchersBodyData;
                    if (instance != null)
                    {
                        List<CommonMstData> cmList = new List<CommonMstData>();
                        if (instance.Size.Id == 0)
                        {
                            cmList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1136, TalleTor.LandevelEnums.MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, instance.Size, _viewModel.SizeList, cmList);
                    }
                }
            }
        }

        private void dgComboSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1136, sender as ComboBox, e, _viewModel.SizeList, TalleTor.LandevelEnums.MasterType.MASTER);

        }

        private void dgComboSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1136, sender as ComboBox, e, _viewModel.SizeList, TalleTor.LandevelEnums.MasterType.MASTER);
        }

        /// <summary>
        /// Same as the category combo, using Type, master type 1125 and TypeList.
        /// </summary>
        private void dgComboType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    var instance = ((FrameworkElement)cb).DataContext as MedicinesPurchaseVouchersBodyData;
                    if (instance != null)
                    {
                        List<CommonMstData> cmList = new List<CommonMstData>();
                        if (instance.Type.Id == 0)
                        {
                            cmList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1125, TalleTor.LandevelEnums.MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, instance.Type, _viewModel.TypeList, cmList);
                    }
                }
            }
        }

        private void dgComboType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1125, sender as ComboBox, e, _viewModel.TypeList, TalleTor.LandevelEnums.MasterType.MASTER);

        }

        private void dgComboType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1125, sender as ComboBox, e, _viewModel.TypeList, TalleTor.LandevelEnums.MasterType.MASTER);
        }

        /// <summary>
        /// Same as the category combo, using SubType, master type 1126 and SubTypeList.
        /// </summary>
        private void dgComboSubType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    var instance = ((FrameworkElement)cb).DataContext as MedicinesPurchaseVouchersBodyData;
                    if (instance != null)
                    {
                        List<CommonMstData> cmList = new List<CommonMstData>();
                        if (instance.SubType.Id == 0)
                        {
                            cmList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1126, TalleTor.LandevelEnums.MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, instance.SubType, _viewModel.SubTypeList, cmList);
                    }
                }
            }
        }

        private void dgComboSubType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1126, sender as ComboBox, e, _viewModel.SubTypeList, TalleTor.LandevelEnums.MasterType.MASTER);

        }

        private void dgComboSubType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1126, sender as ComboBox, e, _viewModel.SubTypeList, TalleTor.LandevelEnums.MasterType.MASTER);
        }

        /// <summary>
        /// Same as the category combo, using Style, master type 1127 and StyleList.
        /// </summary>
        private void dgComboStyle_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    var instance = ((FrameworkElement)cb).DataContext as MedicinesPurchaseVouchersBodyData;
                    if (instance != null)
                    {
                        List<CommonMstData> cmList = new List<CommonMstData>();
                        if (instance.Style.Id == 0)
                        {
                            cmList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1127, TalleTor.LandevelEnums.MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, instance.Style, _viewModel.StyleList, cmList);
                    }
                }
            }
        }

        private void dgComboStyle_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1127, sender as ComboBox, e, _viewModel.StyleList, TalleTor.LandevelEnums.MasterType.MASTER);

        }

        private void dgComboStyle_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1127, sender as ComboBox, e, _viewModel.StyleList, TalleTor.LandevelEnums.MasterType.MASTER);
        }

        /// <summary>
        /// Same as the category combo, using Variant, master type 1130 and VariantList.
        /// </summary>
        private void dgComboVariant_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    var instance = ((FrameworkElement)cb).DataContext as MedicinesPurchaseVouchersBodyData;
                    if (instance != null)
                    {
                        List<CommonMstData> cmList = new List<CommonMstData>();
                        if (instance.Variant.Id == 0)
                        {
                            cmList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1130, TalleTor.LandevelEnums.MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, instance.Variant, _viewModel.VariantList, cmList);
                    }
                }
            }
        }

        private void dgComboVariant_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1130, sender as ComboBox, e, _viewModel.VariantList, TalleTor.LandevelEnums.MasterType.MASTER);

        }

        private void dgComboVariant_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1130, sender as ComboBox, e, _viewModel.VariantList, TalleTor.LandevelEnums.MasterType.MASTER);
        }



        /// <summary>
        /// Same as the category combo, using Rack, master type 1141 and the view model's RacksLIst.
        /// </summary>
        private void dgComboRack_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    var instance = ((FrameworkElement)cb).DataContext as MedicinesPurchaseVouchersBodyData;
                    if (instance != null)
                    {
                        List<CommonMstData> cmList = new List<CommonMstData>();
                        // With no rack set (Id 0), the top 50 rack masters seed the list.
                        // Otherwise only RacksLIst and the current value are used.
                        if (instance.Rack.Id == 0)
                        {
                            cmList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1141, TalleTor.LandevelEnums.MasterType.MASTER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, instance.Rack, _viewModel.RacksLIst, cmList);
                    }
                }
            }
        }

        private void dgComboRack_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The text input and key handlers for racks use the same type 1141 and RacksLIst as
            // the Loaded handler, so all three read the same list.
            ch.MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1141, sender as ComboBox, e, _viewModel.RacksLIst, TalleTor.LandevelEnums.MasterType.MASTER);

        }

        private void dgComboRack_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.MST_TYPE_ID_1141, sender as ComboBox, e, _viewModel.RacksLIst, TalleTor.LandevelEnums.MasterType.MASTER);
        }

        #endregion

    }
}
