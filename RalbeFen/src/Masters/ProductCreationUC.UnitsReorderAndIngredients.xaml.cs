/*
 * Handles a product form's alternative-unit, reorder, rates, ingredient and component grids, plus
 * image picking and account combo input. The two Verify methods walk their grid's rows, set each
 * row's ErrorLabel and ToolTip, recount alternativeUnitsErrorCount or reorderErrorCount, and
 * return the flag from the last row that set it. The reorder row-edit handler appends a blank row
 * when that result is false. Delete handlers switch to full-row selection, remove the current row
 * after a Yes answer, re-run verification, and then restore cell selection and focus. Ingredient
 * and component validators check every row but the last and stop at the first bad one.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for ProductCreationUC.xaml
    /// </summary>
    public partial class ProductCreationUC : UserControl
    {
        #region AlternativeUnits Events

        /// <summary>
        /// Recomputes each alternative-unit row's ErrorLabel and ToolTip and the
        /// alternativeUnitsErrorCount field, and returns true when the last row that set the flag
        /// was invalid. The flag is overwritten row by row. With rows [kg, 1] and then a blank row,
        /// the blank row sets it to true and the result is true; with only [kg, 1] the result is
        /// false.
        /// </summary>
        public bool VerifytheProductAlternativeUnits()
        {
            // Reset here so the count reflects only this pass; each row left labelled "*" adds one
            // below.
            alternativeUnitsErrorCount = 0;
            bool _enabled = false;            
            int i = 0;

            foreach (ProductAlternativeUnitsData alternativeUnitsData in _viewModel._itemMstData.AlternativeUnitsDataSource)
            {
                // All rows whose unit name matches this one ignoring case, this row included, so a
                // count above 1 means the name is repeated.
                List<ProductAlternativeUnitsData> _productAlternativeUnitsDataList = _viewModel._itemMstData.AlternativeUnitsDataSource.Where(x => x.AlternativeUnit.Name.ToLower().Equals(alternativeUnitsData.AlternativeUnit.Name.ToLower())).ToList();
                // A row is valid only when it has a name, a positive factor and no other row with
                // the same name.
                if (!string.IsNullOrEmpty(alternativeUnitsData.AlternativeUnit.Name) && alternativeUnitsData.ConversionFactor > 0 && _productAlternativeUnitsDataList.Count <= 1)
                {
                    _enabled = false;
                    alternativeUnitsData.ErrorLabel = "";
                    alternativeUnitsData.ToolTip = "";
                }
                else if (string.IsNullOrEmpty(alternativeUnitsData.AlternativeUnit.Name) && alternativeUnitsData.ConversionFactor <= 0)
                {
                    // A blank name and a non-positive factor together take this branch before the
                    // duplicate check, so two blank rows get this message rather than the
                    // duplicate one.
                    _enabled = true;
                    alternativeUnitsData.ErrorLabel = "*";
                    alternativeUnitsData.ToolTip = "Alternative Unit should not be Empty & Conversion Factor should not be Zero";
                }
                else if (_productAlternativeUnitsDataList.Count > 1)
                {
                    // This duplicate branch comes before the single-field checks, so a repeated
                    // name with a zero factor shows only the duplicate message. duplicateRow
                    // becomes this row's 1-based position among its same-name rows: for A "kg" and
                    // B "KG", A gets 1 and B gets 2.
                    int duplicateRow = 0;
                    int count = 0;
                    foreach (ProductAlternativeUnitsData productAlternativeUnitsData in _productAlternativeUnitsDataList)
                    {
                        count++;
                        if (productAlternativeUnitsData == alternativeUnitsData)
                            duplicateRow = count;
                    }
                    // Only later occurrences are flagged; the first occurrence keeps whatever
                    // ErrorLabel, ToolTip and flag value it already had.
                    if (duplicateRow > 1)
                    {
                        _enabled = true;
                        alternativeUnitsData.ErrorLabel = "*";
                        alternativeUnitsData.ToolTip = "There is Same Alternative Unit";
                    }
                }
                else if (string.IsNullOrEmpty(alternativeUnitsData.AlternativeUnit.Name) || alternativeUnitsData.ConversionFactor <= 0)
                {
                    // Exactly one of the two fields is missing at this point, so the message names
                    // that field.
                    if (string.IsNullOrEmpty(alternativeUnitsData.AlternativeUnit.Name))
                    {
                        _enabled = true;
                        alternativeUnitsData.ErrorLabel = "*";
                        alternativeUnitsData.ToolTip = "AlternativeUnit should not be Empty";
                    }
                    else
                    {
                        _enabled = true;
                        alternativeUnitsData.ErrorLabel = "*";
                        alternativeUnitsData.ToolTip = "Conversion Factor should not be Zero";
                    }
                }
                else
                {
                    _enabled = true;
                }
                //calling to blank cells in the datagrid
                i = i + 1;
                // On the final pass, a trailing row with no name and no positive factor is treated
                // as the blank entry row. Its marks are cleared before the count below, so it adds
                // nothing to alternativeUnitsErrorCount, although it has already set the return
                // flag to true.
                if (i == _viewModel._itemMstData.AlternativeUnitsDataSource.Count)
                {
                    ProductAlternativeUnitsData lastRow = _viewModel._itemMstData.AlternativeUnitsDataSource[_viewModel._itemMstData.AlternativeUnitsDataSource.Count - 1];
                    if (string.IsNullOrEmpty(lastRow.AlternativeUnit.Name) && lastRow.ConversionFactor <= 0)
                    {
                        lastRow.ErrorLabel = "";
                        lastRow.ToolTip = "";
                    }
                }

                // Counts this row's label after any clearing above; a first-occurrence duplicate
                // still labelled from an earlier pass is counted as well.
                if (alternativeUnitsData.ErrorLabel == "*")
                {
                    alternativeUnitsErrorCount = alternativeUnitsErrorCount + 1;
                }
            }
            return _enabled;
        }

        private void DeleteAlternativeUnitsMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DeleteAlternativeUnitsDataGridRowData();
        }


        /// <summary>
        /// Deletes the row holding the grid's current cell only when msh.MessageBox with Yes/No
        /// returns true, then re-verifies. Selection is switched to FullRow first and set back to
        /// CellOrRowHeader at the end, even when the collection is empty or the answer is No.
        /// </summary>
        private void DeleteAlternativeUnitsDataGridRowData()
        {
            dgAlternativeUnits.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._itemMstData.AlternativeUnitsDataSource.Count > 0)
            {
                ProductAlternativeUnitsData pstd = dgAlternativeUnits.CurrentCell.Item as ProductAlternativeUnitsData;
                if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    //Last Row check
                    ProductAlternativeUnitsData alternativeUnitsData = _viewModel._itemMstData.AlternativeUnitsDataSource[_viewModel._itemMstData.AlternativeUnitsDataSource.Count - 1];
                    // Removing the last row is followed by adding a new empty row, so the grid
                    // still ends in an entry row; any other removal only renumbers the row headers
                    // against the new Count.
                    if (pstd == alternativeUnitsData)
                    {
                        _viewModel._itemMstData.AlternativeUnitsDataSource.Remove(pstd);
                        _viewModel._itemMstData.AlternativeUnitsDataSource.Add(new ProductAlternativeUnitsData());
                    }
                    else
                    {
                        _viewModel._itemMstData.AlternativeUnitsDataSource.Remove(pstd);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgAlternativeUnits, _viewModel._itemMstData.AlternativeUnitsDataSource.Count);
                    }
                    // Run again so labels, tooltips and alternativeUnitsErrorCount match the
                    // shortened list; its return value is not used here.
                    VerifytheProductAlternativeUnits();

                    ProductAlternativeUnitsData lastRow1 = _viewModel._itemMstData.AlternativeUnitsDataSource[_viewModel._itemMstData.AlternativeUnitsDataSource.Count - 1];
                    // If the list now ends in a complete, unflagged row, a blank row is appended
                    // after it.
                    if (!string.IsNullOrEmpty(lastRow1.AlternativeUnit.Name) && lastRow1.ConversionFactor > 0 && lastRow1.ErrorLabel != "*")
                    {
                        _viewModel._itemMstData.AlternativeUnitsDataSource.Add(new ProductAlternativeUnitsData());
                    }

                    msh.MessageBox(MessageType.Confirmation, "Row deleted successfully");
                }
            }
            //Retun back to the Default Selection Mode [from the datagrid back to teh form]
            dgAlternativeUnits.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgAlternativeUnits.Focus();
        }

        #endregion

        /// <summary>
        /// The Delete key removes a row only while the grid is in FullRow selection; in cell mode
        /// this handler takes no action on Delete. Other keys go to the helper for tab handling on
        /// the last cell, and then selection returns to cell mode.
        /// </summary>
        private void dgReorder_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgReorder.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteReorderDataGridRowData();
                }
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgReorder, e);
                dgReorder.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        private void dgReorder_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgReorderRowEditEndingProcess(sender as DataGrid, e);
        }

        private void dgReorderRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // VerifytheProductReorder returns false when the last row that set its flag was valid,
            // for example a list with one complete row and no blank row. Only then is a new blank
            // row added and focus moved to its first cell.
            if (VerifytheProductReorder() == false)
            {
                _viewModel._itemMstData.ReorderDataSource.Add(new ProductReorderData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        #region Reorder Events

        /// <summary>
        /// Works like the alternative-unit check, but rows are keyed by the pair of location Id and
        /// branch Id, and each required field is checked before duplicates. Resets
        /// reorderErrorCount and returns the flag from the last row that changed it.
        /// </summary>
        public bool VerifytheProductReorder()
        {
            reorderErrorCount = 0;
            bool _enabled = false;            
            int i = 0;

            foreach (ProductReorderData reorderData in _viewModel._itemMstData.ReorderDataSource)
            {
                // Rows with the same location Id and branch Id, this row included; two rows at
                // location 3 and branch 1 give a count of 2 even when their levels differ.
                List<ProductReorderData> _productReorderDataList = _viewModel._itemMstData.ReorderDataSource.Where(x => x.Location.Id.Equals(reorderData.Location.Id) && x.Branch.BaseData.Id.Equals(reorderData.Branch.BaseData.Id)).ToList();
                if (reorderData.Location.Id > 0 && reorderData.Branch.BaseData.Id > 0 && reorderData.ReorderLevel > 0 && _productReorderDataList.Count <= 1)
                {
                    _enabled = false;
                    reorderData.ErrorLabel = "";
                    reorderData.ToolTip = "";
                }
                else if (reorderData.Location.Id <= 0)
                {
                    _enabled = true;
                    reorderData.ErrorLabel = "*";
                    reorderData.ToolTip = "Location should not be Empty";
                }
                else if(reorderData.Branch.BaseData.Id <= 0)
                {
                    _enabled = true;
                    reorderData.ErrorLabel = "*";
                    reorderData.ToolTip = "Branch should not be Empty";
                }
                else if (reorderData.ReorderLevel == 0)
                {
                    // Only a level of exactly zero gets this message. A negative level with no
                    // duplicate falls to the final else, which sets the flag to true but leaves
                    // the row's label as it was.
                    _enabled = true;
                    reorderData.ErrorLabel = "*";
                    reorderData.ToolTip = "Reorder Level should not be Zero";
                }
                else if (_productReorderDataList.Count > 1)
                {
                    // For rows R1 and R2 both at location 3 and branch 1, R1 gets position 1 and
                    // is left unchanged, while R2 gets position 2 and is flagged.
                    int duplicateRow = 0;
                    int count = 0;
                    foreach (ProductReorderData productReorderData in _productReorderDataList)
                    {
                        count++;
                        if (productReorderData == reorderData)
                            duplicateRow = count;
                    }
                    if (duplicateRow > 1)
                    {
                        _enabled = true;
                        reorderData.ErrorLabel = "*";
                        reorderData.ToolTip = "There is Same Reorder";
                    }
                }                
                else
                {
                    _enabled = true;
                }
                //calling to blank cells in the datagrid
                i = i + 1;
                // On the final pass, a trailing row with no location, no branch and a zero level
                // counts as the blank entry row; its marks are cleared so reorderErrorCount skips
                // it.
                if (i == _viewModel._itemMstData.ReorderDataSource.Count)
                {
                    ProductReorderData lastRow = _viewModel._itemMstData.ReorderDataSource[_viewModel._itemMstData.ReorderDataSource.Count - 1];
                    if (lastRow.Location.Id <= 0 && lastRow.Branch.BaseData.Id <= 0 && lastRow.ReorderLevel == 0)
                    {
                        lastRow.ErrorLabel = "";
                        lastRow.ToolTip = "";
                    }
                }

                if (reorderData.ErrorLabel == "*")
                {
                    reorderErrorCount = reorderErrorCount + 1;
                }
            }
            return _enabled;
        }


        private void dgReorder_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Delta is positive when the wheel turns away from the user, so subtracting it scrolls
            // the outer viewer up; a delta of 120 lowers the offset by 120. Focus then goes back
            // to the grid.
            svdgReorder.ScrollToVerticalOffset(svdgReorder.VerticalOffset - e.Delta);
            dgReorder.Focus();
        }

        private void DeleteReorderMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DeleteReorderDataGridRowData();
        }

        /// <summary>
        /// Follows the alternative-unit delete: it removes only the current cell's row after a Yes,
        /// refills a blank last row when the last row was removed, re-verifies, and appends a blank
        /// row after a complete, unflagged last row.
        /// </summary>
        private void DeleteReorderDataGridRowData()
        {
            dgReorder.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._itemMstData.ReorderDataSource.Count > 0)
            {
                ProductReorderData pstd = dgReorder.CurrentCell.Item as ProductReorderData;
                if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    //Last Row check
                    ProductReorderData reorderData = _viewModel._itemMstData.ReorderDataSource[_viewModel._itemMstData.ReorderDataSource.Count - 1];
                    if (pstd == reorderData)
                    {
                        _viewModel._itemMstData.ReorderDataSource.Remove(pstd);
                        _viewModel._itemMstData.ReorderDataSource.Add(new ProductReorderData());
                    }
                    else
                    {
                        _viewModel._itemMstData.ReorderDataSource.Remove(pstd);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgReorder, _viewModel._itemMstData.ReorderDataSource.Count);
                    }
                    VerifytheProductReorder();

                    ProductReorderData lastRow1 = _viewModel._itemMstData.ReorderDataSource[_viewModel._itemMstData.ReorderDataSource.Count - 1];
                    // A last row with a location, a branch, a positive level and no flag counts as
                    // complete.
                    if (lastRow1.Location.Id > 0 && lastRow1.Branch.BaseData.Id > 0 && lastRow1.ReorderLevel > 0 && lastRow1.ErrorLabel != "*")
                    {
                        _viewModel._itemMstData.ReorderDataSource.Add(new ProductReorderData());
                    }

                    msh.MessageBox(MessageType.Confirmation, "Row deleted successfully");
                }
            }
            //Retun back to the Default Selection Mode [from the datagrid back to teh form]
            dgReorder.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgReorder.Focus();
        }

        #endregion

        #region Image Events

        /// <summary>
        /// Opens a file dialog at the application's base directory and accepts a file only when its
        /// full path starts with that directory string. The image is cleared before that check, so
        /// a rejected pick leaves no image.
        /// </summary>
        private void btnImage_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string _appPath = AppDomain.CurrentDomain.BaseDirectory;
            System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(_appPath);
            if (!info.Exists)
                info.Create();
            OpenFileDialog Dlg = new OpenFileDialog();            
            Dlg.InitialDirectory = _appPath;
            Dlg.ShowDialog();
            // ShowDialog's result is not read; here an empty FileName is what marks a cancelled
            // dialog.
            if (!string.IsNullOrEmpty(Dlg.FileName))
            {
                ClearImage();
                //Check for file is with in the path of application directory
                if (Dlg.FileName.StartsWith(_appPath))
                {
                    if (System.IO.File.Exists(Dlg.FileName))
                    {
                        // ImagePath stores the full path, and the BitmapImage is built from that
                        // same path as an absolute file Uri.
                        _viewModel._itemMstData.ImagePath = Dlg.FileName;
                        BitmapImage imageSource = new BitmapImage(new Uri(Dlg.FileName));
                        imgPhoto.Source = imageSource;
                        if (imgPhoto.Source == null)
                        {
                            wpImage.DataContext = _viewModel._itemMstData.ImagePath;
                            _viewModel._itemMstData.ImagePath = Dlg.FileName;
                            imgPhoto.Source = imageSource;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Confirmation, "Image not Exists");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Confirmation, "Please Select Proper Image.");
                }
            }
        }

        private void btnClearImage_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ClearImage();
        }

        public void ClearImage()
        {
            // An empty BitmapImage replaces the source instead of null, and the stored path is
            // cleared so the data no longer holds an image path.
            imgPhoto.Source = new BitmapImage();
            _viewModel._itemMstData.ImagePath = string.Empty;
        }

        #endregion

        #region Rates Events

        private void dgRates_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            svdgRates.ScrollToVerticalOffset(svdgRates.VerticalOffset - e.Delta);
            dgRates.Focus();
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking a row number switches the rates grid to whole-row selection and selects the
            // row of the current cell.
            dgRates.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgRates.SelectedItem = dgRates.CurrentCell.Item as ProductRatesData;
        }

        #endregion

        #region Validating PartyLedger in Account Combo

        private void comboSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Passes the sales-account list, an empty string and the SALESACCOUNT type id to
            // ch.PartyComboBox_PreviewTextInput; the purchase handler below differs only in its
            // list and type id.
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.SalesAccountList, string.Empty, MstTypeId.SALESACCOUNT);
        }

        private void comboPurchaseAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.PurchaseAccountList, string.Empty, MstTypeId.PURCHASEACCOUNT);
        }

        #endregion

        #region Ingradients Combo Events

        private void comboIngradient_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Runs only while constructorOpen is true and ProductComboBox.accoountWindowOpened is
            // false; otherwise loading the combo does nothing.
            if (constructorOpen && !ProductComboBox.accoountWindowOpened)
            {
                (sender as ComboBox).Focus();
                ComboBox comboIngradient = sender as ComboBox;
                ItemIngradientsData itemIngradientsData = comboIngradient.DataContext as ItemIngradientsData;
                List<CommonMstData> topMasterListFromDB = new List<CommonMstData>();
                if (itemIngradientsData != null)
                {
                    // The lh.GetTop50MastersFromDataBase list is fetched only for a row with no
                    // ingredient chosen (Id 0); a row that already has one passes an empty list to
                    // ch.
                    if (itemIngradientsData.Ingradient.Id == 0)
                    {
                        topMasterListFromDB = lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCTREGVIEW, MasterType.PRODUCT);
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(comboIngradient, itemIngradientsData.Ingradient, _viewModel.IngradientList, topMasterListFromDB);
                }
            }
        }


        private void comboIngradient_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCTREGVIEW, sender as ComboBox, e, _viewModel.IngradientList, MasterType.PRODUCT, 0);
        }

        #endregion

        #region Adhoc Combos Events

        /// <summary>
        /// Follows comboIngradient_Loaded, applied to ItemAdhocCostData rows, their Component and
        /// AdhocCostList.
        /// </summary>
        private void comboComponent_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (constructorOpen && !ProductComboBox.accoountWindowOpened)
            {
                (sender as ComboBox).Focus();
                ComboBox comboAdhocCost = sender as ComboBox;
                ItemAdhocCostData itemAdhocCostData = comboAdhocCost.DataContext as ItemAdhocCostData;
                List<CommonMstData> topMasterListFromDB = new List<CommonMstData>();
                if (itemAdhocCostData != null)
                {
                    if (itemAdhocCostData.Component.Id == 0)
                    {
                        topMasterListFromDB = lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCTREGVIEW, MasterType.PRODUCT);
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(comboAdhocCost, itemAdhocCostData.Component, _viewModel.AdhocCostList, topMasterListFromDB);
                }
            }
        }

        private void comboComponent_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCTREGVIEW, sender as ComboBox, e, _viewModel.AdhocCostList, MasterType.PRODUCT, 0);
        }

        #endregion

        #region Adhoc Cost Events


        private void dgAdhocCost_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            svdgAdhocCost.ScrollToVerticalOffset(svdgAdhocCost.VerticalOffset - e.Delta);
            dgAdhocCost.Focus();
        }

        #endregion

        #region Ingredients Events

        private void dgIngradients_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            svdgIngradients.ScrollToVerticalOffset(svdgIngradients.VerticalOffset - e.Delta);
            dgIngradients.Focus();
        }

        #endregion

        #region Validation

        /// <summary>
        /// Checks every ingredient row except the last one, which is the blank entry row, and stops
        /// at the first failure with a message; a null or empty collection passes. With three rows,
        /// rows 1 and 2 are checked; with one row, nothing is checked.
        /// </summary>
        private bool ValidateIngradientsData()
        {
            if (_viewModel._itemMstData.IngradientDataSource != null && _viewModel._itemMstData.IngradientDataSource.Count > 0)
            {
                int i = 0;
                foreach (ItemIngradientsData ingradientsData in _viewModel._itemMstData.IngradientDataSource)
                {
                    i = i + 1;
                    //the last (blank) row is not validated
                    if (i < _viewModel._itemMstData.IngradientDataSource.Count)
                    {
                        // A row passes with an ingredient Id of at least 1 and either a nonzero
                        // quantity or a nonzero percentage.
                        if ((ingradientsData.Ingradient != null && (ingradientsData.Ingradient.Id >= 1 && (ingradientsData.Qty != 0 || ingradientsData.Percentage != 0)))
                            && ingradientsData.Ingradient != null)
                        { }
                        else
                        {
                            msh.MessageBox(MessageType.Confirmation, "Please Enter Values In Ingredients Tab");
                            return false;
                        }
                        // Rejects the product being saved as its own ingredient; since Id must
                        // already be at least 1, a product whose BaseData.Id is 0 never matches.
                        if (ingradientsData.Ingradient != null && ingradientsData.Ingradient.Id == _viewModel._itemMstData.BaseData.Id)
                        {
                            msh.MessageBox(MessageType.Confirmation, "It is Not Valid To Enter The Product You Are Saving As Ingredient");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Walks the component rows the same way as ValidateIngradientsData, skipping the last row.
        /// </summary>
        private bool ValidateAdhocCostData()
        {
            if (_viewModel._itemMstData.AdhocCostDataSource != null && _viewModel._itemMstData.AdhocCostDataSource.Count > 0)
            {
                int i = 0;
                foreach (ItemAdhocCostData itemAdhocCostData in _viewModel._itemMstData.AdhocCostDataSource)
                {
                    i = i + 1;
                    //the last (blank) row is not validated
                    if (i < _viewModel._itemMstData.AdhocCostDataSource.Count)
                    {
                        // Unlike ingredients, both WeightLoss and StackHeight must be nonzero; a
                        // row with WeightLoss 2 and StackHeight 0 fails.
                        if ((itemAdhocCostData.Component != null && (itemAdhocCostData.Component.Id >= 1 && (itemAdhocCostData.WeightLoss != 0 && itemAdhocCostData.StackHeight != 0)))
                            && itemAdhocCostData.Component != null)
                        { }
                        else
                        {
                            msh.MessageBox(MessageType.Confirmation, "Please enter values in Component tab");
                            return false;
                        }
                        if (itemAdhocCostData.Component != null && itemAdhocCostData.Component.Id == _viewModel._itemMstData.BaseData.Id)
                        {
                            msh.MessageBox(MessageType.Confirmation, "It is not valid to enter the product you are saving as Component");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        #endregion
        #region Menu

        private void DeleteIngradientsMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DeleteIngradientsDataGridRowData();
        }

        private void DeleteAdhocCostMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DeleteAdhocCostDataGridRowData();
        }
        #endregion
    }
}
