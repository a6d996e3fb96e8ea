/*
 * Checks the employee master form before it is saved, and runs the tree view's menu actions:
 * inactivate, list and restore inactive masters, create a group or master, and edit. The checks
 * read the view model's _employeeMstData, or _employeeMstDataSource when importing. They compare
 * names against mstTreeViewItemList and LoginUserSession._LoginMstDataList. On failure they
 * usually show a message and focus the control to fix. Database changes go through
 * dch.GetResultFromDataBase with an XElement payload and a TransType name, and an empty result
 * counts as success. The tree, group combo and in-memory items change only after that success.
 * Several loops skip the last grid row, matching the empty row EditMasterProcess appends to each
 * grid.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using System.Data;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class EmployeesUC : UserControl, TalleTor.Rules.IMaster
    {
        /// <summary>
        /// Resets the form for a fresh entry. GroupData is set to null so no group stays selected,
        /// then the new-master defaults are applied again.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._employeeMstData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// Returns whether the form may be saved. With ImportChecked off it checks the single form
        /// record. With it on it checks every imported row except the last. Checks run in a fixed
        /// order and the first failure returns false. Any exception is passed on to the caller
        /// unchanged.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                if (!_viewModel._employeeMstData.ImportChecked)
                {
                    if (!String.IsNullOrEmpty(_viewModel._employeeMstData.BaseData.Name.Trim()))
                    {
                        // GroupId 0 marks a master that must sit under a group. GroupId 1 marks a
                        // group, which is also how InactivationProcess decides whether to update
                        // GroupList. Any other GroupId falls through to return true once the name
                        // is non-empty.
                        if (_viewModel._employeeMstData.BaseData.GroupId == 0)
                        {
                            if (_viewModel._employeeMstData.GroupData != null && _viewModel._employeeMstData.GroupData.Id > 0)
                            {
                                // MasterExists shows its own duplicate message, so this branch
                                // only moves focus back to the name box.
                                if (MasterExists())
                                {
                                    txtName.Focus();
                                    return false;
                                }
                                else if (_viewModel._employeeMstData.EmployeeType != null && _viewModel._employeeMstData.EmployeeType.Id > 0)
                                {
                                        // The remaining checks run in order: education rows
                                        // complete, no two pay locations with the same effective
                                        // date, a pay location chosen. Each failure focuses the
                                        // tab that holds the bad grid.
                                        if (EmployeeEductionValidation())
                                        {
                                            if (PayLocatioDataSourceValid())
                                            {
                                                if (PayLocationSaveValidation())
                                                    return true;
                                                else
                                                {
                                                    msh.MessageBox(MessageType.Message,
                                                        "Pay Location is required.");
                                                    payLocationTabItem.Focus();
                                                    return false;
                                                }

                                                }
                                            else
                                            {
                                                msh.MessageBox(MessageType.Message,
                                                    "please enter valid data in Pay Location");
                                                payLocationTabItem.Focus();
                                                return false;
                                            }

                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Message, "please enter all fields in Employee Eductional Information");
                                            educationalInformationTabItem.Focus();
                                            return false;
                                        }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Message, "Please select Employee Type");
                                    comboEmployeeType.Focus();
                                    return false;
                                }
                            }
                            else if(_viewModel._employeeMstData.GroupData == null || _viewModel._employeeMstData.GroupData.Id <= 0)
                            {
                                // The else-if condition is the exact opposite of the if above, so
                                // a GroupId 0 record always returns from one of these two branches
                                // and never reaches the final return true.
                                msh.MessageBox(MessageType.Message, "Select Group");
                                comboGroup.Focus();
                                return false;
                            }
                        }
                        else if (_viewModel._employeeMstData.BaseData.GroupId == 1)
                        {
                            // A group needs only a non-empty name that is not a duplicate. Group,
                            // type, education and pay-location checks do not apply.
                            if (MasterExists())
                                return false;
                        }
                        // Reached only for a group whose name is free, or for a GroupId other than
                        // 0 or 1.
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Name should not be Empty");
                        txtName.Focus();
                        return false;
                    }
                }
                else
                {
                    // result starts false and becomes true only when a checked row passes. An
                    // empty source, or one holding a single row that is skipped as last, therefore
                    // returns false. Example: with 3 rows, rows 1 and 2 are checked and row 3 is
                    // skipped.
                    bool result = false;
                    if (_viewModel._employeeMstDataSource != null && _viewModel._employeeMstDataSource.Count > 0)
                    {
                        int index = 0;
                        foreach (EmployeeMstData data in _viewModel._employeeMstDataSource)
                        {
                            index++;
                            // index is 1-based, so the row where index equals Count is the last
                            // one, and it is skipped.
                            if (index != _viewModel._employeeMstDataSource.Count)
                            {
                                if (!String.IsNullOrEmpty(data.Name.Trim()))
                                {
                                    // Failures for an empty name, a missing group or a missing
                                    // type return false without any message. Only the duplicate
                                    // name and missing pay location cases tell the user.
                                    if (data.GroupData.Id > 0)
                                    {
                                        // The string overload shows no message, so the message is
                                        // built here with the 1-based row number. Example: a
                                        // duplicate in the second row reads "in the row 2.".
                                        if (!MasterExists(data.Name))
                                        {
                                            if (data.EmployeeType != null && data.EmployeeType.Id > 0)
                                            {
                                                    // Pay-location and education rows are found by
                                                    // matching the row's Name, ignoring case, in the
                                                    // form's own _employeeMstData grids rather than in
                                                    // the imported row.
                                                    if (PayLocatioDataSourceValidForImport(data.Name))
                                                    {
                                                        if (EmployeeEductionValidationForImport(data.Name))
                                                        {
                                                            // This checks the form's pay-location grid as a
                                                            // whole, not the rows for data.Name, so it gives the
                                                            // same answer for every imported row.
                                                            if (PayLocationSaveValidation())
                                                                result = true;
                                                            else
                                                            {
                                                                msh.MessageBox(MessageType.Message,
                                                                    "Pay Location is required.");
                                                                payLocationTabItem.Focus();
                                                                return false;
                                                            }

                                                        }
                                                        else
                                                            return false;
                                                    }
                                                    else
                                                        return false;
                                            }
                                            else
                                                return false;
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Message, "Already Master Exists With Name " + data.Name + " in the row " + index.ToString() + ".");
                                            return false;
                                        }
                                    }
                                    else
                                        return false;
                                }
                                else
                                    return false;
                            }
                        }
                    }
                    return result;
                }
            }
            catch (Exception ex)
            { 
                throw ex;
            }
        }

        /// <summary>
        /// Returns true only if the second-to-last pay-location row has a pay location with Id
        /// above 0. Each checked row overwrites result, and the last row is skipped. Example: rows
        /// [A(Id 5), B(none), blank] give true, then false, then skip, so the result is false.
        /// [A(none), B(Id 3), blank] give true. A null or empty grid returns false, and so does a
        /// grid of one row, because index 1 is not less than Count 1.
        /// </summary>
        private bool PayLocationSaveValidation()
        {
            bool result = false;
            int index = 0;
            if(_viewModel._employeeMstData.EmpPayLocationDataSource!=null && _viewModel._employeeMstData.EmpPayLocationDataSource.Count>0)
            {
                foreach (EmployeePayLocationData data in _viewModel._employeeMstData.EmpPayLocationDataSource)
                {
                    index++;
                    if (index < _viewModel._employeeMstData.EmpPayLocationDataSource.Count)
                    {
                        if(data.PayLocation!=null && data.PayLocation.Id>0)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Checks the education rows whose Name matches the given name, ignoring case. An employee
        /// with no such rows passes. Otherwise every matching row needs a qualification,
        /// university, specialisation, a passing year above 0 and a percentage above 0, and the
        /// first incomplete row returns false.
        /// </summary>
        private bool EmployeeEductionValidationForImport(string name)
        {
            bool result = false;
            List<EmployeeEducationalInfoData> employeeEducationalInfoDatalist = _viewModel._employeeMstData.EmpEducationalInfoDataSource.Where(x => x.Name.ToLower().Equals(name.ToLower())).ToList();
            if (employeeEducationalInfoDatalist != null && employeeEducationalInfoDatalist.Count > 0)
            {
                foreach (EmployeeEducationalInfoData data in employeeEducationalInfoDatalist)
                {
                    if (!string.IsNullOrEmpty(data.Qualification) && !string.IsNullOrEmpty(data.University) && data.PassingYear > 0 && !String.IsNullOrEmpty(data.Specialisation) && data.Percentage > 0)
                    {
                        result = true;
                    }
                    else
                        return false;
                }
            }
            else
                return true;
            return result;
        }

        /// <summary>
        /// Checks the pay-location rows for one imported employee, matched by Name ignoring case.
        /// For each row it counts the rows that share its EffectiveFrom date and have a pay
        /// location with Id above 0. A count above 1 returns false. Example: two rows dated the
        /// same day, both with a location, give a count of 2, so false. No matching rows also
        /// returns false, unlike the education check, which passes in that case.
        /// </summary>
        private bool PayLocatioDataSourceValidForImport(string name)
        {
            List<EmployeePayLocationData> employeePayLocationDatalist = _viewModel._employeeMstData.EmpPayLocationDataSource.Where(x => x.Name.ToLower().Equals(name.ToLower())).ToList();
            if(employeePayLocationDatalist!=null && employeePayLocationDatalist.Count>0)
            {
                if(employeePayLocationDatalist !=null && employeePayLocationDatalist.Count>0)
                {
                    foreach(EmployeePayLocationData data in employeePayLocationDatalist)
                    {
                        List<EmployeePayLocationData> employeePayLocationDataDublicate = employeePayLocationDatalist.Where(x => x.EffectiveFrom.Date.Equals(data.EffectiveFrom.Date) && x.PayLocation != null && x.PayLocation.Id > 0).ToList();
                        if (employeePayLocationDataDublicate != null && employeePayLocationDataDublicate.Count > 1)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Applies the same duplicate-date rule to the whole form grid. Each row except the last is
        /// used as a key, and the last row is found by reference. The count still includes the last
        /// row if it has a pay location. A null or empty grid returns false.
        /// </summary>
        private bool PayLocatioDataSourceValid()
        {
            if (_viewModel._employeeMstData.EmpPayLocationDataSource != null && _viewModel._employeeMstData.EmpPayLocationDataSource.Count > 0)
            {
                foreach (EmployeePayLocationData data in _viewModel._employeeMstData.EmpPayLocationDataSource)
                {
                    if (data != _viewModel._employeeMstData.EmpPayLocationDataSource[_viewModel._employeeMstData.EmpPayLocationDataSource.Count - 1])
                    {
                        List<EmployeePayLocationData> employeePayLocationDataDublicate = _viewModel._employeeMstData.EmpPayLocationDataSource.Where(x => x.EffectiveFrom.Date.Equals(data.EffectiveFrom.Date) && x.PayLocation != null && x.PayLocation.Id > 0).ToList();
                        if (employeePayLocationDataDublicate != null && employeePayLocationDataDublicate.Count > 1)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Name-based duplicate check used during import. It has no edit-mode exception and shows
        /// no message.
        /// </summary>
        private bool MasterExists(string name)
        {
            bool result = false;
            result = DuplicateMasterExists(name);
            return result;
        }
        /// <summary>
        /// Compares the trimmed name, ignoring case, with the names in the tree items and in the
        /// session's master list. Both branches need a tree match, so the result is true exactly
        /// when some tree item has that name, whatever the session list holds.
        /// </summary>
        private bool DuplicateMasterExists(string name)
        {
            List<PayRollYearMstTreeViewItem> mstTreeViewItemListUniqueName = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Name.ToLower().Equals(name.ToLower().Trim())).ToList();
            List<CommonMstData> mstDataListUniqueName = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(name.ToLower().Trim())).ToList();
            if (mstDataListUniqueName != null && mstDataListUniqueName.Count > 0 && mstTreeViewItemListUniqueName != null && mstTreeViewItemListUniqueName.Count > 0)
                return true;
            else if (mstTreeViewItemListUniqueName != null && mstTreeViewItemListUniqueName.Count > 0)
                return true;
            return false;
        }
        /// <summary>
        /// In new mode every duplicate name is rejected. In edit mode the tree item with the same
        /// Id is found, and the duplicate check runs only when its stored name differs from the
        /// trimmed form name. An unchanged name, or no tree item with that Id, returns false.
        /// </summary>
        private bool MasterExists()
        {
            bool result = false;
            if (!editMode)
            {
                result = DuplicateMasterExists();
            }
            else
            {
                List<PayRollYearMstTreeViewItem> mstTreeViewItemListEdit = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Id.Equals(_viewModel._employeeMstData.BaseData.Id)).ToList();
                if (mstTreeViewItemListEdit != null && mstTreeViewItemListEdit.Count > 0)
                {
                    if (mstTreeViewItemListEdit[0].EmployeeMstData.BaseData.Name != _viewModel._employeeMstData.BaseData.Name.Trim())
                    {
                        result = DuplicateMasterExists();
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Same matching as the string overload, but on the form's name. It shows a message and
        /// focuses the name box when a duplicate is found. The wording says "in this Master Type"
        /// only when the session master list also has the name.
        /// </summary>
        private bool DuplicateMasterExists()
        {
            List<PayRollYearMstTreeViewItem> mstTreeViewItemListUniqueName = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Name.ToLower().Equals(_viewModel._employeeMstData.BaseData.Name.ToLower().Trim())).ToList();
            List<CommonMstData> mstDataListUniqueName = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(_viewModel._employeeMstData.BaseData.Name.ToLower().Trim())).ToList();
            if (mstDataListUniqueName != null && mstDataListUniqueName.Count > 0 && mstTreeViewItemListUniqueName != null && mstTreeViewItemListUniqueName.Count > 0)
            {
                msh.MessageBox(MessageType.Message, "Already Master Exists With this Name in this Master Type.");
                txtName.Focus();
                return true;
            }
            else if (mstTreeViewItemListUniqueName != null && mstTreeViewItemListUniqueName.Count > 0)
            {
                msh.MessageBox(MessageType.Message, "Already Master Exists With this Name.");
                txtName.Focus();
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// With 0 or 1 education rows, only the trailing blank row, the check passes. Otherwise
        /// every row except the last must have all five fields filled, and the first incomplete row
        /// returns false. Example: 3 rows means rows 1 and 2 must be complete.
        /// </summary>
        private bool EmployeeEductionValidation()
        {
            bool result = false;
            int index = 0;
            if (_viewModel._employeeMstData.EmpEducationalInfoDataSource.Count > 1)
            {
                foreach (EmployeeEducationalInfoData data in _viewModel._employeeMstData.EmpEducationalInfoDataSource)
                {
                    index++;
                    if (index < _viewModel._employeeMstData.EmpEducationalInfoDataSource.Count)
                    {
                        if (!string.IsNullOrEmpty(data.Qualification) && !string.IsNullOrEmpty(data.University) && data.PassingYear > 0 && !String.IsNullOrEmpty(data.Specialisation) && data.Percentage > 0)
                        {
                            result = true;
                        }
                        else
                            return false;
                    }
                }
            }
            else
            {
                return true;
            } 
          
            return result;
        }

        /// <summary>
        /// Only a tree item without children can be inactivated, and only after the user answers
        /// Yes. With no selection a message is shown instead.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(MessageType.Message, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please Select the Master");
            }
        }
        /// <summary>
        /// Sends an Mst element holding one MstData element with a MstId attribute for the item's
        /// Id, using the DELETE transaction type. Only an empty result changes anything locally:
        /// the item is marked Inactive = 1, removed from the group list if it is a group, and
        /// detached from the tree. A non-empty result leaves the form unchanged and shows no
        /// message.
        /// </summary>
        private void InactivationProcess(PayRollYearMstTreeViewItem selectedItem)
        {
            try
            {
                long selectedTreeViewItemId = selectedItem.EmployeeMstData.BaseData.Id;
                XElement xElement = new XElement("Mst",
                                    new XElement("MstData", new XAttribute("MstId", selectedTreeViewItemId)));
                string Result = dch.GetResultFromDataBase(SPName.ExecuteMstProcedure.ToString(), xElement, TransType.DELETE.ToString());
                if (string.IsNullOrEmpty(Result))
                {
                    selectedItem.EmployeeMstData.BaseData.Inactive = 1;
                    if (selectedItem.EmployeeMstData.BaseData.GroupId == 1)
                    {
                        // Setting ItemsSource to null and then back to the same list makes the
                        // combo read the list again. Without it the combo could keep showing the
                        // removed group.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.EmployeeMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // An item with ParentId above 0 is nested under a parent tree item, so it is
                    // removed from that parent's Items. Otherwise it is a root item of
                    // masterTreeView.
                    if (selectedItem.EmployeeMstData.BaseData.ParentId > 0)
                    {
                        PayRollYearMstTreeViewItem parentItem =
                            (PayRollYearMstTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);

                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            } 
           
        }
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }
        /// <summary>
        /// Asks for the inactive masters of MasterTypeId with INACTIVATEDMASTERS and shows them in
        /// a modal window. An empty answer shows "There is no Inactive Masters" instead. If the
        /// user picks items and clicks the inactive action, the picks are sent back with TransType
        /// INACTIVE. On an empty result the tree and group list are rebuilt.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                RefreshProcess();
                XElement xElement = new XElement("Mst",
                                     new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));
                string resultXML = dch.GetResultFromDataBase(SPName.ExecuteMstProcedure.ToString(), xElement, TransType.INACTIVATEDMASTERS.ToString());
                if (!string.IsNullOrEmpty(resultXML))
                {
                    XElement sQLResult = XElement.Parse(resultXML);
                    ShowInactiveMastersWindow showInactiveMastersWindow = new ShowInactiveMastersWindow(sQLResult, MasterTypeId);
                    showInactiveMastersWindow.cwin.ShowDialog();
                    if (showInactiveMastersWindow.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> baseList = showInactiveMastersWindow.BaseMstTreeViewItemList;
                        if (baseList != null && baseList.Count > 0)
                        {
                            XElement xNode = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(baseList);
                            string Result = dch.GetResultFromDataBase(SPName.ExecuteMstProcedure.ToString(), xNode, TransType.INACTIVE.ToString());
                            if (string.IsNullOrEmpty(Result))
                            {
                                foreach (BaseMstTreeViewItem item in baseList)
                                {
                                    // Each restored item is found by Id in mstTreeViewItemList and
                                    // its Inactive flag is set to 0 before the tree is reloaded
                                    // from that list.
                                    mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].EmployeeMstData.BaseData.Inactive = 0;
                                }
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
                                // GroupList is rebuilt rather than edited, so restored groups come
                                // back, and the combo is rebound through null so it shows them.
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        if (showInactiveMastersWindow.cwin.OKClicked)
                        {
                            // OK without the inactive action runs the whole process again, so the
                            // list is queried anew and the window reopens.
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            } 
        }
        /// <summary>
        /// Starts a new group in create mode. If a tree item is selected, its name is put in the
        /// group combo before the group dialog opens.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.EmployeeMstData.BaseData.Name;

            }
            GroupCreationORUpdationProcess();
        }
        /// <summary>
        /// Like CreateNewGroup, but it applies the new-master defaults and leaves the form open for
        /// entry instead of opening the group dialog.
        /// </summary>
        public void CreateNewMaster()
        {

            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.EmployeeMstData.BaseData.Name;


            }
        }
        /// <summary>
        /// Runs RefreshProcess and clears the tree selection instead of copying the selected name
        /// into the group combo. It does not set editMode.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }
        /// <summary>
        /// Master counterpart of CreateGroup: refresh, deselect, then apply the new-master
        /// defaults.
        /// </summary>
        public void CreateMaster()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();

        }

        /// <summary>
        /// Warns with a standard WPF MessageBox when nothing is selected, unlike the other menu
        /// handlers, which use msh.MessageBox.
        /// </summary>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EditMasterProcess();
            }
            else
            {
                MessageBox.Show("Please Select the Master", "msg", MessageBoxButton.OK);
            }
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // No selection check is needed here because EditMasterProcess returns at once when
            // nothing is selected.
            EditMasterProcess();
        }
        /// <summary>
        /// Loads the selected tree item into the form in edit mode. Nothing happens while import
        /// mode is on. A GroupId 0 item is copied into the view model field by field, and any other
        /// item is handed to the group dialog.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null && !_viewModel._employeeMstData.ImportChecked)
                {
                    ClearAndFocus();
                    editMode = true;
                    PayRollYearMstTreeViewItem selectedItem = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
                    if (selectedItem.EmployeeMstData.BaseData.GroupId == 0)
                    {
                        isMaster = true;
                        comboGroup.IsEnabled = true;
                        // The employee type cannot be changed while editing an existing master.
                        comboEmployeeType.IsEnabled = false;
                        lblGroupMandatory.Text = "*";
                        lblMessage.Text = "Edit Master";
                        _viewModel._employeeMstData.BaseData.Id = selectedItem.EmployeeMstData.BaseData.Id;
                        _viewModel._employeeMstData.BaseData.TypeId = selectedItem.EmployeeMstData.BaseData.TypeId;
                        _viewModel._employeeMstData.BaseData.Inactive = selectedItem.EmployeeMstData.BaseData.Inactive;
                        _viewModel._employeeMstData.BaseData.Name = selectedItem.EmployeeMstData.BaseData.Name;
                        _viewModel._employeeMstData.BaseData.Code = selectedItem.EmployeeMstData.BaseData.Code;
                        _viewModel._employeeMstData.BaseData.Description = selectedItem.EmployeeMstData.BaseData.Description;
                        _viewModel._employeeMstData.BaseData.GroupId = selectedItem.EmployeeMstData.BaseData.GroupId;
                        // The stored ParentId becomes GroupData.Id, which is the value
                        // EnteredDataIsValid checks as the selected group.
                        _viewModel._employeeMstData.GroupData.Id = selectedItem.EmployeeMstData.BaseData.ParentId;
                        _viewModel._employeeMstData.EmployeeType = selectedItem.EmployeeMstData.EmployeeType;
                        _viewModel._employeeMstData.EmpPersonalInfoData.FirstName = selectedItem.EmployeeMstData.EmpPersonalInfoData.FirstName;
                        _viewModel._employeeMstData.EmpPersonalInfoData.LastName = selectedItem.EmployeeMstData.EmpPersonalInfoData.LastName;
                        _viewModel._employeeMstData.EmpPersonalInfoData.FatherName = selectedItem.EmployeeMstData.EmpPersonalInfoData.FatherName;
                        _viewModel._employeeMstData.EmpPersonalInfoData.Gender = selectedItem.EmployeeMstData.EmpPersonalInfoData.Gender;
                        _viewModel._employeeMstData.EmpPersonalInfoData.MartialStatus = selectedItem.EmployeeMstData.EmpPersonalInfoData.MartialStatus;
                        _viewModel._employeeMstData.EmpPersonalInfoData.DOB = selectedItem.EmployeeMstData.EmpPersonalInfoData.DOB;
                        _viewModel._employeeMstData.EmpPersonalInfoData.BloodGroup = selectedItem.EmployeeMstData.EmpPersonalInfoData.BloodGroup;
                        _viewModel._employeeMstData.EmpPersonalInfoData.MobileNo = selectedItem.EmployeeMstData.EmpPersonalInfoData.MobileNo;
                        _viewModel._employeeMstData.EmpPermanentAddressData.Address1 = selectedItem.EmployeeMstData.EmpPermanentAddressData.Address1;
                        _viewModel._employeeMstData.EmpPermanentAddressData.Address2 = selectedItem.EmployeeMstData.EmpPermanentAddressData.Address2;
                        _viewModel._employeeMstData.EmpPermanentAddressData.City = selectedItem.EmployeeMstData.EmpPermanentAddressData.City;
                        _viewModel._employeeMstData.EmpPermanentAddressData.State = selectedItem.EmployeeMstData.EmpPermanentAddressData.State;
                        _viewModel._employeeMstData.EmpPermanentAddressData.Country = selectedItem.EmployeeMstData.EmpPermanentAddressData.Country;
                        _viewModel._employeeMstData.EmpPermanentAddressData.PostCode = selectedItem.EmployeeMstData.EmpPermanentAddressData.PostCode;
                        _viewModel._employeeMstData.EmpPermanentAddressData.Phone = selectedItem.EmployeeMstData.EmpPermanentAddressData.Phone;
                        _viewModel._employeeMstData.EmpPermanentAddressData.Email = selectedItem.EmployeeMstData.EmpPermanentAddressData.Email;
                        _viewModel._employeeMstData.EmpRegistrationInfoData.PAN = selectedItem.EmployeeMstData.EmpRegistrationInfoData.PAN;
                        _viewModel._employeeMstData.EmpRegistrationInfoData.TIN = selectedItem.EmployeeMstData.EmpRegistrationInfoData.TIN;
                        _viewModel._employeeMstData.EmpRegistrationInfoData.GST = selectedItem.EmployeeMstData.EmpRegistrationInfoData.GST;
                        _viewModel._employeeMstData.EmpRegistrationInfoData.CST = selectedItem.EmployeeMstData.EmpRegistrationInfoData.CST;
                        _viewModel._employeeMstData.EmpRegistrationInfoData.LicenceNo = selectedItem.EmployeeMstData.EmpRegistrationInfoData.LicenceNo;
                        _viewModel._employeeMstData.EmpRegistrationInfoData.CEDivision = selectedItem.EmployeeMstData.EmpRegistrationInfoData.CEDivision;
                        _viewModel._employeeMstData.EmpRegistrationInfoData.CENo = selectedItem.EmployeeMstData.EmpRegistrationInfoData.CENo;
                        // Each grid is rebuilt from copies of the tree item's rows and ends with a
                        // new empty row. That empty row is the last row the validators skip.
                        _viewModel._employeeMstData.EmpEducationalInfoDataSource.Clear();
                        foreach (EmployeeEducationalInfoData data in selectedItem.EmployeeMstData.EmpEducationalInfoDataSource)
                        {
                            _viewModel._employeeMstData.EmpEducationalInfoDataSource.Add(CopyRow(data));
                        }
                        _viewModel._employeeMstData.EmpEducationalInfoDataSource.Add(new EmployeeEducationalInfoData());
                        _viewModel._employeeMstData.EmpShiftsInfoDataSource.Clear();
                        // Shift rows use EmployeeEducationalInfoData as their row type. Only rows
                        // with a shift name are copied.
                        foreach (EmployeeEducationalInfoData data in selectedItem.EmployeeMstData.EmpShiftsInfoDataSource)
                        {
                            if(!string.IsNullOrEmpty(data.Shifts.Name))
                            _viewModel._employeeMstData.EmpShiftsInfoDataSource.Add(CopyRow(data));
                        }
                        _viewModel._employeeMstData.EmpShiftsInfoDataSource.Add(new EmployeeEducationalInfoData());
                        _viewModel._employeeMstData.EmpPayLocationDataSource.Clear();
                        foreach(EmployeePayLocationData data in selectedItem.EmployeeMstData.EmpPayLocationDataSource)
                        {
                            // Pay-location rows whose PayLocation has an empty name are left out
                            // of the edit grid.
                            if(!string.IsNullOrEmpty(data.PayLocation.Name))
                            _viewModel._employeeMstData.EmpPayLocationDataSource.Add(CopyRow(data));
                        }
                        _viewModel._employeeMstData.EmpPayLocationDataSource.Add(new EmployeePayLocationData());
                    }
                    else
                    {
                        GroupCreationORUpdationProcess();
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            } 
          
        }

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// Makes a new T and copies each readable and writable non-indexed public property from
        /// source by reflection. The copy is shallow: a property holding an object, such as
        /// PayLocation, points to the same object in both rows, while the copied rows themselves
        /// are separate from the tree item's list.
        /// </summary>
        private static T CopyRow<T>(T source) where T : new()
        {
            T copy = new T();
            foreach (System.Reflection.PropertyInfo property in typeof(T).GetProperties())
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(copy, property.GetValue(source, null), null);
            }
            return copy;
        }
    }
}
