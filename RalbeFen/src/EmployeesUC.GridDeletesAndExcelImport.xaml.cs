/*
 * Supports the employee master screen: tree menu actions, deleting rows from the shift, pay
 * location and import grids, digit-only phone entry, and importing employees from an Excel
 * workbook. Each grid is bound to a collection held by the view model. The fill methods end each
 * collection with one blank row, and the delete methods put that row back when it is the one
 * removed, so a grid keeps an empty row to type into. Checking the import box sets up the import
 * grid's columns and bindings. Browsing then reads the workbook sheet by sheet, and each fill
 * replaces its collection and rebinds its grid before that sheet's verify step runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PrivoLia;
using TalleTor;
using GarlaRex;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using Microsoft.Office.Interop.Excel;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EmployeesUC.xaml
    /// </summary>
    public partial class EmployeesUC : UserControl, IMaster
    {
        #region IMaster Events
        private void inactiveMenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            // Nothing happens to the tree unless a node is selected; otherwise the user is only
            // asked to select one.
            if (((TreeView)this.masterTreeView).SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)((TreeView)this.masterTreeView).SelectedItem;
                // Only a node without child items can be inactivated, so a parent is never
                // inactivated while items remain under it.
                if (((ItemsControl)selectedItem).HasItems == false)
                {
                    if (msh.MessageBox(MessageType.Information, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // The refresh step runs before the inactivation, and both run only when
                        // the confirmation call returns true.
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else { msh.MessageBox(MessageType.Information, "Do not Inactive the Master,Because Child Masters are there"); }
            }
            else msh.MessageBox(MessageType.Information, "Please Select the Master");
        }

        private void moveMenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        private void refreshMenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            // The tree is rebuilt from mstTreeViewItemList after RefreshProcess, so it shows
            // whatever that list holds once the refresh has run.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(this.masterTreeView, mstTreeViewItemList);
        }

        private void renameMenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }
        #endregion

        #region Widget Events

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteShiftsDataGridRowData();
        }

        private void dgShifts_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
        }

        /// <summary>
        /// Deletes the row under the current cell of the shifts grid after confirmation. The grid
        /// is switched to whole-row selection while this runs. At the end it is put back to
        /// cell-or-row-header selection and given focus, whether or not anything was deleted.
        /// </summary>
        private void DeleteShiftsDataGridRowData()
        {
            DataGridCellInfo cellInfo = dgShifts.CurrentCell;
            dgShifts.SelectionUnit = DataGridSelectionUnit.FullRow;

            // An empty collection skips the prompt entirely.
            if (_viewModel._employeeMstData.EmpShiftsInfoDataSource.Count > 0)
            {
                EmployeeEducationalInfoData EducationalInfoDatals = ((DataGrid)dgShifts).CurrentCell.Item as EmployeeEducationalInfoData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // After an import the last item is the blank entry row. If the current row is
                    // that last item, it is removed and a fresh empty item is appended so the grid
                    // keeps an entry row: with 4 items, deleting item 4 leaves 3 and then adds a
                    // new fourth, so the count stays 4.
                    var empEducationalInfoData = _viewModel._employeeMstData.EmpShiftsInfoDataSource[_viewModel._employeeMstData.EmpShiftsInfoDataSource.Count - 1];
                    if (EducationalInfoDatals == empEducationalInfoData)
                    {
                        _viewModel._employeeMstData.EmpShiftsInfoDataSource.Remove(EducationalInfoDatals);
                        _viewModel._employeeMstData.EmpShiftsInfoDataSource.Add(new EmployeeEducationalInfoData());

                    }
                    else
                    {
                        // Any other row is simply removed, and the helper is given the grid and
                        // the new count to refresh row headers; for example, deleting row 2 of 5
                        // passes 4.
                        _viewModel._employeeMstData.EmpShiftsInfoDataSource.Remove(EducationalInfoDatals);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgShifts, _viewModel._employeeMstData.EmpShiftsInfoDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            this.dgShifts.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgShifts.Focus();
        }


        private void txtMobile_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text is blocked by marking the event handled whenever any of its characters is
            // not numeric.
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        private void txtPhone_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        /// <summary>
        /// Returns false at the first character Char.IsNumber rejects. Char.IsNumber accepts the
        /// whole Unicode number category, so characters such as '²' or '½' pass as well as 0-9. An
        /// empty string returns true and is not blocked. For example, "12a" fails on 'a', so the
        /// handler sets Handled to true and the text is dropped.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                if (!Char.IsNumber(c)) return false;
            }

            return true;
        }
        /// <summary>
        /// Clicking the row-number column selects the whole row of the current cell. If that item
        /// is not an EmployeePayLocationData, the cast yields null and the selection is cleared.
        /// </summary>
        private void dgclPayLocationRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgPayLocation.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgPayLocation.SelectedItem = ((DataGrid)dgPayLocation).CurrentCell.Item as EmployeePayLocationData;
        }

        private void DeletePayLocationMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeletePayLocationsDataGridRowData();
        }

        /// <summary>
        /// Applies the same confirmation, last-row and header-refresh rules as the shifts delete,
        /// to the pay location grid and its collection.
        /// </summary>
        private void DeletePayLocationsDataGridRowData()
        {
            DataGridCellInfo cellInfo = dgPayLocation.CurrentCell;
            dgPayLocation.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._employeeMstData.EmpPayLocationDataSource.Count > 0)
            {
                EmployeePayLocationData EducationalInfoDatals = ((DataGrid)dgPayLocation).CurrentCell.Item as EmployeePayLocationData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    var empEducationalInfoData = _viewModel._employeeMstData.EmpPayLocationDataSource[_viewModel._employeeMstData.EmpPayLocationDataSource.Count - 1];
                    if (EducationalInfoDatals == empEducationalInfoData)
                    {
                        _viewModel._employeeMstData.EmpPayLocationDataSource.Remove(EducationalInfoDatals);
                        _viewModel._employeeMstData.EmpPayLocationDataSource.Add(new EmployeePayLocationData());

                    }
                    else
                    {
                        _viewModel._employeeMstData.EmpPayLocationDataSource.Remove(EducationalInfoDatals);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgPayLocation, _viewModel._employeeMstData.EmpPayLocationDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            this.dgPayLocation.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgPayLocation.Focus();
        }
        #endregion

        #region Import
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            // The form is cleared first. Then editMode is turned off and ImportChecked is set on
            // the employee data before the tabs switch.
            ClearAllControls();
            SettingMstTypeIdsToCustomLabelsForConfiguration();

            editMode = false;
            _viewModel._employeeMstData.ImportChecked = true;
            // Only the import tab stays visible, and the three master name columns of the import
            // grid are shown.
            this.importEmployeeTabItem.Visibility = Visibility.Visible;
            this.generalTabItem.Visibility = Visibility.Collapsed;
            this.personalInformationTabItem.Visibility =  Visibility.Collapsed;
            this.permanentAddressTabItem.Visibility = Visibility.Collapsed;
            this.registrationInfoTabItem.Visibility = Visibility.Collapsed;
            this.dgtcMasterName1.Visibility = Visibility.Visible;
            this.dgtcMasterName2.Visibility = Visibility.Visible;
            this.dgtcMasterName3.Visibility = Visibility.Visible; 

            ch.AddHeaderFieldsToBodyWhenImportingNew(this.wpRegistrationInfo, this.dgImportEmployee, null, null);
            ch.AddHeaderFieldsToBodyWhenImportingNew(this.wpPermanentAddress, this.dgImportEmployee, null, null);
            ch.AddHeaderFieldsToBodyWhenImportingNew(this.wpPersonalInformation, this.dgImportEmployee, null, null);
            ch.AddHeaderFieldsToBodyWhenImportingNew(this.wpMaster, this.dgImportEmployee, null, null);
            // Once the four panels have been passed in, columns are adjusted by header. The Name,
            // Code and Description text columns get a binding path equal to their header, and the
            // column sorted by GroupData is retitled "Group". Branches are tested in order, so a
            // column headed Name is never retitled even if it sorts by GroupData. Every column
            // needs a non-null Header, or ToString throws a NullReferenceException.
            foreach (DataGridColumn item in this.dgImportEmployee.Columns)
            {

                if (item.Header.ToString() == "Name")
                {
                    EntryDataGridTextColumn textEntryDGDrawer = item as EntryDataGridTextColumn;
                    if (textEntryDGDrawer != null)
                    {
                        System.Windows.Data.Binding binding = textEntryDGDrawer.Binding as System.Windows.Data.Binding;
                        if (binding != null)
                            binding.Path.Path = "Name";
                    }
                }

                else if (item.SortMemberPath == "GroupData")
                {
                    item.Header = "Group";
                }
                else if (item.Header.ToString() == "Code")
                {
                    EntryDataGridTextColumn textEntryDGDrawer = item as EntryDataGridTextColumn;
                    if (textEntryDGDrawer != null)
                    {
                        System.Windows.Data.Binding binding = textEntryDGDrawer.Binding as System.Windows.Data.Binding;
                        if (binding != null)
                            binding.Path.Path = "Code";
                    }
                }
                else if (item.Header.ToString() == "Description")
                {
                    EntryDataGridTextColumn textEntryDGDrawer = item as EntryDataGridTextColumn;
                    if (textEntryDGDrawer != null)
                    {
                        System.Windows.Data.Binding binding = textEntryDGDrawer.Binding as System.Windows.Data.Binding;
                        if (binding != null)
                            binding.Path.Path = "Description";
                    }
                }
   

            }

            // These handlers are added each time the box is checked. A second check adds a second
            // subscription, which for LoadingRow only writes the same header again.
            dgImportEmployee.LoadingRow += dgImportEmployee_LoadingRow;
            dgImportEmployee.RowEditEnding += dgImportEmployee_RowEditEnding;

            // The grid is bound to the view model's employee list, which
            // FillingValuesToGeneralBody later replaces and rebinds on import.
            dgImportEmployee.ItemsSource = _viewModel._employeeMstDataSource;
            btnGSF.Visibility = System.Windows.Visibility.Visible;
            btnBrowse.Visibility = System.Windows.Visibility.Visible;
            this.importEmployeeTabItem.Focus();
        }
        /// <summary>
        /// Row headers show one-based positions, so index 0 shows "1". The header is set whenever a
        /// row is loaded, which includes rows reused while scrolling.
        /// </summary>
        private void dgImportEmployee_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            //Auto numbering
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        } 
      
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
        }


        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            FreshScreen();
        }
        private void FreshScreen()
        {
            // The menu item for the employee master type is looked up by the integer value of
            // MstTypeId.FromEmployee. The screen is reopened through it only when one is found;
            // otherwise unchecking does nothing.
            FusilMenuItemData FilMenuItem = lh.GetFusilMenuItemData(Convert.ToInt32(MstTypeId.FromEmployee));
            if (FilMenuItem != null)
                ch.NewMenuCallingWhenRefreshTransaction(FilMenuItem);
        }
        #endregion

        #region ImportEvents
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            GenerateSampleFile gsf = new GenerateSampleFile();
            // The sample workbook is built from the screen's tab control under the given title.
            gsf.GenerateMastersSampleFile(employeeUCTabControl, "Employees Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Focus returns to the import tab after the import, including after an error has been
            // shown.
            ImportFromExcelProcess();
            this.importEmployeeTabItem.Focus();
        }

        /// <summary>
        /// Imports each recognised sheet in workbook order and runs its verify step right after
        /// filling that grid. Sheets with any other name are skipped. After the loop the workbook is
        /// closed and Excel quit; if an exception is thrown, the Excel instance is left open.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                // A cancelled or empty file choice skips all Excel work, so no Excel instance is
                // started.
                string filename = ih.OpenDialogBox();

                if (!string.IsNullOrEmpty(filename))
                {
                    Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook wkbk = xlApp.Workbooks.Open(filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    // Sheet names are matched exactly and case-sensitively. Each matched sheet is
                    // fetched again by name from Sheets, which yields the same sheet as the loop
                    // item, and only its UsedRange is passed on.
                    foreach (Microsoft.Office.Interop.Excel.Worksheet item in wkbk.Worksheets)
                    {
                        if (item.Name == "General")
                        {
                            Worksheet k = (Worksheet)wkbk.Sheets["General"];
                            Range xlRange = k.UsedRange;
                            FillingValuesToGeneralBody(xlRange, filename, item.Name);
                            VerifytheEmployeeDataSource();
                        }
                        else if (item.Name == "Educational Info")
                        {

                            Worksheet k = (Worksheet)wkbk.Sheets["Educational Info"];
                            Range xlRange = k.UsedRange;

                            FillingValuesToEduInfoBody(xlRange, filename, item.Name);
                            VerifyEmployeeEducationDataForImport();
                        }

                        else if (item.Name == "Shifts")
                        {

                            Worksheet k = (Worksheet)wkbk.Sheets["Shifts"];
                            Range xlRange = k.UsedRange;

                            FillingValuesShiftsBody(xlRange, filename, item.Name);
                            VerifytheShiftsDataForImport();
                        }
                        else if(item.Name == "Pay Location")
                        {

                            Worksheet k = (Worksheet)wkbk.Sheets["Pay Location"];
                            Range xlRange = k.UsedRange;

                            FillingValuesToPayLocBody(xlRange, filename, item.Name);
                            VerifyPayLocationsDataForImport();
                        }

                    }
                    // Passing true as the first argument to Close saves the workbook, so any
                    // change made to it during the read is written back to the file.
                    wkbk.Close(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    xlApp.Quit();
                }
            }
            catch (Exception f) { msh.MessageBox(MessageType.Error, f.Message); }
        }
        /// <summary>
        /// Replaces the pay location rows with those read from the sheet. The old collection is
        /// cleared first, so a sheet that yields no rows leaves the grid with only the blank row
        /// added at the end. For example, 5 rows read give 6 items, the last one blank.
        /// </summary>
        private void FillingValuesToPayLocBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._employeeMstData.EmpPayLocationDataSource.Clear();

            List<EmployeePayLocationData> DataList = new List<EmployeePayLocationData>();

            DataList = ih.GetDataFromExcelBranchWise(fileName, range, this.dgPayLocation, new EmployeePayLocationData(), null, sheetName, null, 0, 0).Cast<EmployeePayLocationData>().ToList();


            if (DataList != null && DataList.Count > 0)
            {
                _viewModel._employeeMstData.EmpPayLocationDataSource = new ObservableCollection<EmployeePayLocationData>(DataList.ToList());
            }
            // When rows were read, the view model now holds a new collection instance. The grid is
            // set to null and then reassigned so that it binds to that new instance rather than
            // the cleared one.
            this.dgPayLocation.ItemsSource = null;
            this.dgPayLocation.ItemsSource = _viewModel._employeeMstData.EmpPayLocationDataSource;
            _viewModel._employeeMstData.EmpPayLocationDataSource.Add(new EmployeePayLocationData());
        }
        /// <summary>
        /// Applies the same clear, replace, rebind and blank-row steps as the pay location fill to
        /// the import grid's employee list, and also resolves each row's group and employee type.
        /// </summary>
        public void FillingValuesToGeneralBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._employeeMstDataSource.Clear();

            List<EmployeeMstData> DataList = new List<EmployeeMstData>();

            DataList = ih.GetDataFromExcelBranchWise(fileName, range, this.dgImportEmployee, new EmployeeMstData(), null, sheetName, null, 0, 0).Cast<EmployeeMstData>().ToList();


            if (DataList != null && DataList.Count > 0)
            {
                _viewModel._employeeMstDataSource = new ObservableCollection<EmployeeMstData>(DataList.ToList());
            }
            if (_viewModel._employeeMstDataSource != null && _viewModel._employeeMstDataSource.Count > 0)
            {
                foreach (EmployeeMstData eData in _viewModel._employeeMstDataSource)
                {

                 
                    // Each imported row's GroupData and EmployeeType are swapped for the object
                    // with the same Id in GroupList and EmployeeTypeList, so the row holds the
                    // list's own instance. Where there is no match, the imported object is kept.
                    // Both properties must be non-null, because their Id is read.
                    List<MstType> mstType = _viewModel.GroupList.Where(y => y.Id.Equals(eData.GroupData.Id)).ToList();
                    {
                        if (mstType != null && mstType.Count > 0)
                        {
                          
                            eData.GroupData = mstType[0];
                        }
                    }

                    List<MstType> mstType1 = _viewModel.EmployeeTypeList.Where(y => y.Id.Equals(eData.EmployeeType.Id)).ToList();
                    {
                        if (mstType1 != null && mstType1.Count > 0)
                        {

                            eData.EmployeeType = mstType1[0];
                        }
                    }
                }



            }
            this.dgImportEmployee.ItemsSource = null;
            this.dgImportEmployee.ItemsSource = _viewModel._employeeMstDataSource;
            // The blank entry row is appended after the lookup loop, so it is never matched
            // against the lists.
            _viewModel._employeeMstDataSource.Add(new EmployeeMstData());

        }
        /// <summary>
        /// Applies the same clear, replace, rebind and blank-row steps to the educational
        /// information grid, using EmployeeEducationalInfoData items read from the sheet.
        /// </summary>
        public void FillingValuesToEduInfoBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._employeeMstData.EmpEducationalInfoDataSource.Clear();

            List<EmployeeEducationalInfoData> DataList = new List<EmployeeEducationalInfoData>();

            DataList = ih.GetDataFromExcelBranchWise(fileName, range, this.dgEducationalInformation, new EmployeeEducationalInfoData(), null, sheetName, null, 0, 0).Cast<EmployeeEducationalInfoData>().ToList();


            if (DataList != null && DataList.Count > 0)
            {
                _viewModel._employeeMstData.EmpEducationalInfoDataSource = new ObservableCollection<EmployeeEducationalInfoData>(DataList.ToList());
            }
            this.dgEducationalInformation.ItemsSource = null;
            this.dgEducationalInformation.ItemsSource = _viewModel._employeeMstData.EmpEducationalInfoDataSource;
            _viewModel._employeeMstData.EmpEducationalInfoDataSource.Add(new EmployeeEducationalInfoData());
        }

        /// <summary>
        /// Reads the Shifts sheet into EmployeeEducationalInfoData items, using the shifts grid,
        /// and then applies the same clear, replace, rebind and blank-row steps as the other fills.
        /// </summary>
        public void FillingValuesShiftsBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._employeeMstData.EmpShiftsInfoDataSource.Clear();

            List<EmployeeEducationalInfoData> DataList = new List<EmployeeEducationalInfoData>();

            DataList = ih.GetDataFromExcelBranchWise(fileName, range, this.dgShifts, new EmployeeEducationalInfoData(), null, sheetName, null, 0, 0).Cast<EmployeeEducationalInfoData>().ToList();


            if (DataList != null && DataList.Count > 0)
            {
                _viewModel._employeeMstData.EmpShiftsInfoDataSource = new ObservableCollection<EmployeeEducationalInfoData>(DataList.ToList());
            }
            this.dgShifts.ItemsSource = null;
            this.dgShifts.ItemsSource = _viewModel._employeeMstData.EmpShiftsInfoDataSource;
            _viewModel._employeeMstData.EmpShiftsInfoDataSource.Add(new EmployeeEducationalInfoData());
        }
        #endregion
        #region Import Employee Events
        private void dgclImportEmployeeRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgImportEmployee.SelectionUnit = DataGridSelectionUnit.FullRow;
            // Clicking the row-number column selects the current cell's whole row. A current item
            // that is not an EmployeeMstData clears the selection.
            dgImportEmployee.SelectedItem = ((DataGrid)dgImportEmployee).CurrentCell.Item as EmployeeMstData;
        }
        #endregion
        #region Import Employee Events
        private void DeleteImportEmployeeMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteImportEmployeeDataGridRowData();
        }

        /// <summary>
        /// Deletes the current import row after confirmation. Nothing is asked or removed when the
        /// current cell's item is not an EmployeeMstData. Otherwise the last-row and header-refresh
        /// rules match the shifts delete: removing the last row appends a new blank
        /// EmployeeMstData, and removing any other row refreshes the headers with the new count.
        /// </summary>
        private void DeleteImportEmployeeDataGridRowData()
        {
            DataGridCellInfo cellInfo = dgImportEmployee.CurrentCell;
            dgImportEmployee.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._employeeMstDataSource.Count > 0)
            {
                EmployeeMstData machineItemData = ((DataGrid)dgImportEmployee).CurrentCell.Item as EmployeeMstData;

                if (machineItemData != null)
                {
                    if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        var machineemployeeData = _viewModel._employeeMstDataSource[_viewModel._employeeMstDataSource.Count - 1];
                        if (machineItemData == machineemployeeData)
                        {
                            _viewModel._employeeMstDataSource.Remove(machineItemData);
                            _viewModel._employeeMstDataSource.Add(new EmployeeMstData());

                        }
                        else
                        {
                            _viewModel._employeeMstDataSource.Remove(machineItemData);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgImportEmployee, _viewModel._employeeMstDataSource.Count);
                        }
                        msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    }
                }
            }
            // Whole-row selection lasts only for the delete; the grid returns to
            // cell-or-row-header selection and is given focus even when nothing was removed.
            this.dgImportEmployee.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgImportEmployee.Focus();
        }


        #endregion
    }
}
