/*
 * Handles editing, inactivation and the menu commands of an employee master screen. Its records
 * are PayRollYearMstTreeViewItem nodes shown in masterTreeView and also held in
 * mstTreeViewItemList. EditMasterProcess copies the selected node's data into
 * _viewModel._employeeMstData and appends one blank row to the position and salary lists.
 * UpdateProcessForTheEditedMst then validates and saves that view model, copies it back onto the
 * node without the blank rows, and moves the node if its parent changed. The editMode and isMaster
 * flags and the comboGroup list carry state between these steps, and inactive masters go through a
 * modal dialog, a bulk database call and a tree reload.
 */
using PrivoLia;
using PrivoLia.PayRollModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class EmployeesUCNew : UserControl, IMaster
    {
        /// <summary>
        /// Saves the record being edited and updates its tree node. It expects
        /// _viewModel._employeeMstData to hold an existing node's data, matched by BaseData.Id in
        /// mstTreeViewItemList. The node is only changed after the save returns an empty result, so
        /// a rejected save leaves the tree as it was and the form open for correction.
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // Indexing [0] on the filtered list requires a node with the edited Id to exist;
                // with no match it throws, and the catch below passes that on.
                PayRollYearMstTreeViewItem existingPayRollYearMstTreeViewItem = (from x in mstTreeViewItemList
                                                                                 where x.EmployeeMstData.BaseData.Id.Equals(_viewModel._employeeMstData.BaseData.Id) select x).ToList()[0];

                // EditMasterProcess does not load the view model's ParentId, so it is decided
                // here. A node whose GroupId is 1 keeps its current parent, and any other node
                // takes the group chosen in the form (GroupData.Id). Because the GroupId 1 case
                // copies the node's own ParentId, the move step after the save never fires for
                // such a node.
                if (!existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.GroupId.Equals(1))
                {
                    _viewModel._employeeMstData.BaseData.ParentId = _viewModel._employeeMstData.GroupData.Id;
                }
                else
                {
                    _viewModel._employeeMstData.BaseData.ParentId = existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.ParentId;
                }

                // Each check runs before the save and its result goes to
                // SaveMasterAndPropertiesXElementData as a flag. The bank, joining, ESI and PF
                // checks all read the same JoiningData object, and nothing in this method stops
                // the save on a false result.
                var isValidEmpPersonalInfo = _viewModel.EnteredPersonalInfoDataIsValid(_viewModel._employeeMstData.EmpPersonalInfoData);
                var isValidEmpPermanentAddress = _viewModel.EnteredAddressDataIsValid(_viewModel._employeeMstData.EmpPermanentAddressData);
                var isValidEmpBankData = _viewModel.EnteredBAnkAccountDataIsValid(_viewModel._employeeMstData.JoiningData);
                var isValidEmpJoining = _viewModel.EnteredJoiningDataIsValid(_viewModel._employeeMstData.JoiningData);
                var isValidEmpESI = _viewModel.EnteredESIAccountDataIsValid(_viewModel._employeeMstData.JoiningData);
                var isValidEmpPF = _viewModel.EnteredPFAccountDataIsValid(_viewModel._employeeMstData.JoiningData);

                var employeesXElement = _viewModel.SaveMasterAndPropertiesXElementData(isValidEmpPersonalInfo, isValidEmpPermanentAddress, isValidEmpBankData,
                                                                                           isValidEmpJoining, isValidEmpESI, isValidEmpPF);

                // The code series element is added only when _maxCode is positive; at zero or
                // below the XML is sent without it.
                if (_maxCode > 0)
                    employeesXElement.Add(_viewModel.EmpMaxCodeDataXElement(_maxCode, _empSeries));

                // The edit is sent under TransType.MstEdit to the routine named
                // spdb_PayRollProcessOperations. A null or empty reply is treated as success, and
                // any other text means the save did not go through.
                var resultMessage = dch.GetResultFromDataBase(SPName.spdb_PayRollProcessOperations.ToString(), employeesXElement, TransType.MstEdit.ToString());

                if (string.IsNullOrEmpty(resultMessage))
                {
                    // Copies the saved values back onto the node field by field. Name, Code and
                    // Description are trimmed before they are stored, which needs all three to be
                    // non-null, and the Header shows the trimmed name.
                    existingPayRollYearMstTreeViewItem.Header = _viewModel._employeeMstData.BaseData.Name.Trim();
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.Id = _viewModel._employeeMstData.BaseData.Id;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.TypeId = _viewModel._employeeMstData.BaseData.TypeId;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.Name = _viewModel._employeeMstData.BaseData.Name.Trim();
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.Code = _viewModel._employeeMstData.BaseData.Code.Trim();
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.Description = _viewModel._employeeMstData.BaseData.Description.Trim();
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.Group = _viewModel._employeeMstData.BaseData.Group;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.GroupId = _viewModel._employeeMstData.BaseData.GroupId;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmployeeType = _viewModel._employeeMstData.EmployeeType;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.FirstName = _viewModel._employeeMstData.EmpPersonalInfoData.FirstName;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.LastName = _viewModel._employeeMstData.EmpPersonalInfoData.LastName;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.FatherName = _viewModel._employeeMstData.EmpPersonalInfoData.FatherName;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.Gender = _viewModel._employeeMstData.EmpPersonalInfoData.Gender;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.MartialStatus = _viewModel._employeeMstData.EmpPersonalInfoData.MartialStatus;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.DOB = _viewModel._employeeMstData.EmpPersonalInfoData.DOB;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.BloodGroup = _viewModel._employeeMstData.EmpPersonalInfoData.BloodGroup;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.MarriageDate = _viewModel._employeeMstData.EmpPersonalInfoData.MarriageDate;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.Spouse = _viewModel._employeeMstData.EmpPersonalInfoData.Spouse;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.Nationality = _viewModel._employeeMstData.EmpPersonalInfoData.Nationality;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.ResidentialStatus = _viewModel._employeeMstData.EmpPersonalInfoData.ResidentialStatus;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.PlaceOfBirth = _viewModel._employeeMstData.EmpPersonalInfoData.PlaceOfBirth;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.MobileNo = _viewModel._employeeMstData.EmpPersonalInfoData.MobileNo;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.Email = _viewModel._employeeMstData.EmpPersonalInfoData.Email;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.Address1 = _viewModel._employeeMstData.EmpPermanentAddressData.Address1;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.Address2 = _viewModel._employeeMstData.EmpPermanentAddressData.Address2;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.City = _viewModel._employeeMstData.EmpPermanentAddressData.City;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.State = _viewModel._employeeMstData.EmpPermanentAddressData.State;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.Country = _viewModel._employeeMstData.EmpPermanentAddressData.Country;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.PinCode = _viewModel._employeeMstData.EmpPermanentAddressData.PinCode;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.Phone = _viewModel._employeeMstData.EmpPermanentAddressData.Phone;
                    // ImagePath is copied back here, while EditMasterProcess does not copy it out
                    // and loads it through GetImagePathData instead.
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.ImagePath = _viewModel._employeeMstData.JoiningData.ImagePath;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.JoinedOn = _viewModel._employeeMstData.JoiningData.JoinedOn;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.ConfirmationDate = _viewModel._employeeMstData.JoiningData.ConfirmationDate;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.Status = _viewModel._employeeMstData.JoiningData.Status;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.ProbationPeriod = _viewModel._employeeMstData.JoiningData.ProbationPeriod;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.NoticePeriod = _viewModel._employeeMstData.JoiningData.NoticePeriod;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.Department = _viewModel._employeeMstData.JoiningData.Department;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.Designation = _viewModel._employeeMstData.JoiningData.Designation;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.AccountType = _viewModel._employeeMstData.JoiningData.AccountType;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.BankName = _viewModel._employeeMstData.JoiningData.BankName;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.BankBranch = _viewModel._employeeMstData.JoiningData.BankBranch;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.AccountNo = _viewModel._employeeMstData.JoiningData.AccountNo;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.AccountName = _viewModel._employeeMstData.JoiningData.AccountName;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.IFSCCode = _viewModel._employeeMstData.JoiningData.IFSCCode;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.MICRCode = _viewModel._employeeMstData.JoiningData.MICRCode;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.BranchDetails = _viewModel._employeeMstData.JoiningData.BranchDetails;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.NoneedESI = _viewModel._employeeMstData.JoiningData.NoneedESI;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.ESINo = _viewModel._employeeMstData.JoiningData.ESINo;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.ESIName = _viewModel._employeeMstData.JoiningData.ESIName;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.ESIJoiningDate = _viewModel._employeeMstData.JoiningData.ESIJoiningDate;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.ESIDetails = _viewModel._employeeMstData.JoiningData.ESIDetails;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.UAN = _viewModel._employeeMstData.JoiningData.UAN;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.PANNo = _viewModel._employeeMstData.JoiningData.PANNo;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.PFNumber = _viewModel._employeeMstData.JoiningData.PFNumber;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.NoneedPF = _viewModel._employeeMstData.JoiningData.NoneedPF;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.PFJoinDate = _viewModel._employeeMstData.JoiningData.PFJoinDate;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.FamilyPFNo = _viewModel._employeeMstData.JoiningData.FamilyPFNo;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.Category = _viewModel._employeeMstData.JoiningData.Category;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.Periodicity = _viewModel._employeeMstData.JoiningData.Periodicity;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.LWFJoinDate = _viewModel._employeeMstData.JoiningData.LWFJoinDate;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.Payment = _viewModel._employeeMstData.JoiningData.Payment;
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.JoiningData.OtherDetails = _viewModel._employeeMstData.JoiningData.OtherDetails;

                    // The view model's list ends with the blank row that EditMasterProcess
                    // appended, so only elements that are != the last element are copied. For
                    // example, [A, B, blank] becomes [A, B] on the node. An empty list runs no
                    // iteration, so the Count - 1 index is never evaluated.
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.PositionDataSource.Clear();
                    foreach (var item in _viewModel._employeeMstData.PositionDataSource)
                    {
                        if (_viewModel._employeeMstData.PositionDataSource[_viewModel._employeeMstData.PositionDataSource.Count - 1] != item)
                            existingPayRollYearMstTreeViewItem.EmployeeMstData.PositionDataSource.Add(item);
                    }

                    // Uses the same trailing-row rule as the position list, here for the blank
                    // EmpJoiningDetailsData row.
                    existingPayRollYearMstTreeViewItem.EmployeeMstData.SalaryDataSource.Clear();
                    foreach (var item in _viewModel._employeeMstData.SalaryDataSource)
                    {
                        if (_viewModel._employeeMstData.SalaryDataSource[_viewModel._employeeMstData.SalaryDataSource.Count - 1] != item)
                            existingPayRollYearMstTreeViewItem.EmployeeMstData.SalaryDataSource.Add(item);
                    }

                    // The node's ParentId still holds the old parent here, which is how a move is
                    // detected. For example, a node under parent 5 saved with group 8 gives 5 !=
                    // 8. It is removed from the Items of the node with Id 5, or from the tree root
                    // when no node has that Id, and is then added to the Items of the node with Id
                    // 8.
                    if (!existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.ParentId.Equals(_viewModel._employeeMstData.BaseData.ParentId))
                    {
                        var _tempPayRollYearMstTreeViewItemList_ExistingPayRollYearMstTreeViewItem_ParentId = (from x in mstTreeViewItemList
                                                                                                               where x.EmployeeMstData.BaseData.Id.Equals(existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.ParentId) select x).ToList();

                        // The removal has to come before the add, because a WPF element can have
                        // only one logical parent and adding it while it is still attached
                        // elsewhere throws.
                        if (_tempPayRollYearMstTreeViewItemList_ExistingPayRollYearMstTreeViewItem_ParentId.Count > 0)
                        {
                            _tempPayRollYearMstTreeViewItemList_ExistingPayRollYearMstTreeViewItem_ParentId[0].Items.Remove(existingPayRollYearMstTreeViewItem);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(existingPayRollYearMstTreeViewItem);
                        }

                        // The new parent is looked up by the view model's ParentId among all nodes
                        // in mstTreeViewItemList, not only the visible roots.
                        var _tempPayRollYearMstTreeViewItemList_PayRollYearMstTreeViewItem_SelectedGroupId
                            = (from x in mstTreeViewItemList where x.EmployeeMstData.BaseData.Id.Equals(_viewModel._employeeMstData.BaseData.ParentId) select x).ToList();

                        if (_tempPayRollYearMstTreeViewItemList_PayRollYearMstTreeViewItem_SelectedGroupId.Count > 0)
                        {
                            _tempPayRollYearMstTreeViewItemList_PayRollYearMstTreeViewItem_SelectedGroupId[0].Items.Add(existingPayRollYearMstTreeViewItem);
                        }
                        else if (_viewModel._employeeMstData.GroupData.Id == 0)
                        {
                            // When no node matches, the item goes to the root only if no group was
                            // chosen (GroupData.Id is 0). For any other unmatched Id it is left
                            // detached from the tree.
                            masterTreeView.Items.Add(existingPayRollYearMstTreeViewItem);
                        }

                    }

                    // ParentId is updated only after the move, because the lookup above needed the
                    // old value. The GroupId tested here is the one just copied from the view
                    // model.
                    if (!existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.GroupId.Equals(1))
                    {
                        existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.ParentId = _viewModel._employeeMstData.GroupData.Id;
                    }

                    // For a node with GroupId 1, the GroupList entry with the same Id is renamed.
                    // The list must contain that Id, or the [0] index throws.
                    if (existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.GroupId.Equals(1))
                    {
                        var _mstType = (from x in _viewModel.GroupList where x.Id.Equals(existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.Id) select x).ToList()[0];
                        _mstType.Name = existingPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.Name;

                        // Clearing ItemsSource and then assigning the same list again makes the
                        // combo rebuild its items so the new name appears. Assigning the same
                        // reference alone would leave the property value unchanged.
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }

                    if (isMaster)
                    {
                        msh.MessageBox(MessageType.Information, "Master Updated Successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Group Updated Successfully.");
                    }
                    // Returns the form to its idle state: editMode off, isMaster back to true, the
                    // node deselected and the inputs cleared.
                    editMode = false;
                    isMaster = true;
                    existingPayRollYearMstTreeViewItem.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                    // On a non-empty reply the node and form are left untouched and focus goes
                    // back to the name box.
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the failed lookups above, is rethrown to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Refreshes the tree, asks the database for the masters of masterTypeId and lists them in
        /// a modal ShowInactiveMastersWindow. How the dialog was closed decides the next step: a
        /// bulk inactivation request, a call to ShowInactiveMasters, or nothing.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                // RefreshProcess runs before anything else, just as it does ahead of
                // InactivationProcess and ahead of the tree reload in the refresh handler.
                RefreshProcess();

                // Builds an Mst element that wraps one MstData element. Its TypeId attribute
                // carries masterTypeId, the only filter that is sent.
                XElement filterServerXElement = new XElement("Mst",
                                                    new XElement("MstData",
                                                        new XAttribute("TypeId", masterTypeId)));

                // The reply is XML text, and a null or empty reply means there is nothing to list.
                string showInactiveMasters_XElementToString = dch.GetResultFromDataBase(SPName.spdb_PayRollProcessSelects.ToString(), filterServerXElement, TransType.GetMstTreeViewItemListFilteredByTypeId.ToString());

                if (!string.IsNullOrEmpty(showInactiveMasters_XElementToString))
                {
                    // XElement.Parse throws on malformed text, and the catch below passes that on.
                    XElement _showInactiveMasters_XElementToString = XElement.Parse(showInactiveMasters_XElementToString);

                    ShowInactiveMastersWindow showInactiveMastersWindow = new ShowInactiveMastersWindow(_showInactiveMasters_XElementToString, masterTypeId);
                    // ShowDialog blocks until the window closes, so the flags read below reflect
                    // how the user left it.
                    showInactiveMastersWindow.cwin.ShowDialog();

                    // inactiveClicked is checked first, and OKClicked is only looked at when
                    // inactiveClicked is false.
                    if (showInactiveMastersWindow.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> baseMstTreeViewItemList = showInactiveMastersWindow.BaseMstTreeViewItemList;
                        // A null or empty selection ends the method without a database call.
                        if (baseMstTreeViewItemList != null && baseMstTreeViewItemList.Count > 0)
                        {
                            XElement dataXElement = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(baseMstTreeViewItemList);

                            // All selected masters go out in one BulkInactivation request, and a
                            // null or empty reply counts as success.
                            string resultMessage = dch.GetResultFromDataBase(SPName.spdb_PayRollProcessSelects.ToString(), dataXElement, TransType.BulkInactivation.ToString());

                            if (string.IsNullOrEmpty(resultMessage))
                            {
                                // Each selected item is matched by Id to a node in
                                // mstTreeViewItemList, and that node's Inactive field is set to 0.
                                // Every selected Id must have a node, or the [0] index throws.
                                foreach (var item in baseMstTreeViewItemList)
                                {
                                    PayRollYearMstTreeViewItem tempPayRollYearMstTreeViewItem = (from x in mstTreeViewItemList
                                                                                                 where x.EmployeeMstData.BaseData.Id.Equals(item.BaseData.Id) select x).ToList()[0];
                                    tempPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.Inactive = 0;
                                }
                                // The tree is rebuilt from the updated list. GroupList is then
                                // reloaded and rebound with the same null-then-assign step used
                                // after a rename.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);

                                _viewModel.GroupList = GetGroupList();

                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        // When the dialog was closed with OK but without the inactivate action,
                        // control passes to ShowInactiveMasters.
                        if (showInactiveMastersWindow.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The menu handlers only delegate, and the checks live in the methods they call; the
        /// inactivate handler below is the one exception.
        /// </summary>
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditMasterProcess();
        }

        /// <summary>
        /// Inactivates the selected node only after three checks pass: a node is selected, it has
        /// no child nodes, and the confirmation prompt returns true.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                var existingPayRollYearMstTreeViewItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                // This handler refuses a node that still has child nodes in the tree and shows a
                // message instead.
                if (!existingPayRollYearMstTreeViewItem.HasItems)
                {
                    if (msh.MessageBox(MessageType.Information, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        RefreshProcess();
                        InactivationProcess(existingPayRollYearMstTreeViewItem);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }
        }

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// Refreshing takes two steps: RefreshProcess, then rebuilding masterTreeView from
        /// mstTreeViewItemList. ShowInactiveMastersProcess uses the same pair, with the rebuild
        /// coming after its bulk update.
        /// </summary>
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }

        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }

        #region IMaster Members

        /// <summary>
        /// Starts a new group with editMode false. When a node is selected, its name is put in
        /// comboGroup before GroupCreationORUpdationProcess runs, so that name is in the combo
        /// during that call.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;

            if (masterTreeView.SelectedItem != null)
            {
                var selectedPayRollYearMstTreeViewItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.Name;
            }

            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Prepares the form for a new master. The selected node's name is written to comboGroup as
        /// the last step, after ApplyCreateNewMasterData, so it is what the combo holds when the
        /// method returns.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();

            if (masterTreeView.SelectedItem != null)
            {
                var selectedPayRollYearMstTreeViewItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedPayRollYearMstTreeViewItem.EmployeeMstData.BaseData.Name;
            }
        }

        /// <summary>
        /// Loads the selected node into the form for editing, and UpdateProcessForTheEditedMst
        /// later saves it. A node with GroupId 0 is edited as a master, with its fields copied into
        /// _viewModel._employeeMstData. Any other node is passed to GroupCreationORUpdationProcess
        /// with editMode still true. With nothing selected the method does nothing.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();

                    editMode = true;
                    var rowSelectedPayRollRolHeadMstTreeViewItem = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;

                    if (rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.BaseData.GroupId.Equals(0))
                    {
                        isMaster = true;
                        // In master mode the group combo is editable and marked mandatory, while
                        // the employee type combo is locked.
                        comboGroup.IsEnabled = true;
                        comboEmployeeType.IsEnabled = false;
                        lblGroupMandatory.Text = "*";
                        lblMessage.Text = "Edit Master";

                        // BaseData.ParentId is not copied, because UpdateProcessForTheEditedMst
                        // works it out from GroupData.Id before saving.
                        _viewModel._employeeMstData.BaseData.Id = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.BaseData.Id;
                        _viewModel._employeeMstData.BaseData.TypeId = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.BaseData.TypeId;
                        _viewModel._employeeMstData.BaseData.Inactive = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.BaseData.Inactive;
                        _viewModel._employeeMstData.BaseData.Name = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.BaseData.Name;
                        _viewModel._employeeMstData.BaseData.Code = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.BaseData.Code;
                        _viewModel._employeeMstData.BaseData.Description = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.BaseData.Description;
                        _viewModel._employeeMstData.BaseData.GroupId = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.BaseData.GroupId;

                        // The node's parent goes into GroupData.Id. The save later writes that
                        // value back as ParentId for any node whose GroupId is not 1.
                        _viewModel._employeeMstData.GroupData.Id = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.BaseData.ParentId;
                        // EmployeeType is looked up through GetBasisBasedOnId from the stored Id
                        // rather than taken from the node.
                        _viewModel._employeeMstData.EmployeeType = _viewModel.GetBasisBasedOnId(rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmployeeType.Id);
                        _viewModel._employeeMstData.EmpPersonalInfoData.FirstName = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.FirstName;
                        _viewModel._employeeMstData.EmpPersonalInfoData.LastName = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.LastName;
                        _viewModel._employeeMstData.EmpPersonalInfoData.FatherName = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.FatherName;
                        _viewModel._employeeMstData.EmpPersonalInfoData.Gender = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.Gender;
                        _viewModel._employeeMstData.EmpPersonalInfoData.MartialStatus = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.MartialStatus;
                        _viewModel._employeeMstData.EmpPersonalInfoData.DOB = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.DOB;
                        _viewModel._employeeMstData.EmpPersonalInfoData.BloodGroup = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.BloodGroup;
                        _viewModel._employeeMstData.EmpPersonalInfoData.MarriageDate = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.MarriageDate;
                        _viewModel._employeeMstData.EmpPersonalInfoData.Spouse = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.Spouse;
                        _viewModel._employeeMstData.EmpPersonalInfoData.Nationality = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.Nationality;
                        _viewModel._employeeMstData.EmpPersonalInfoData.ResidentialStatus = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.ResidentialStatus;
                        _viewModel._employeeMstData.EmpPersonalInfoData.PlaceOfBirth = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.PlaceOfBirth;
                        _viewModel._employeeMstData.EmpPersonalInfoData.MobileNo = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.MobileNo;
                        _viewModel._employeeMstData.EmpPersonalInfoData.Email = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPersonalInfoData.Email;
                        _viewModel._employeeMstData.EmpPermanentAddressData.Address1 = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.Address1;
                        _viewModel._employeeMstData.EmpPermanentAddressData.Address2 = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.Address2;
                        _viewModel._employeeMstData.EmpPermanentAddressData.City = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.City;
                        _viewModel._employeeMstData.EmpPermanentAddressData.State = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.State;
                        _viewModel._employeeMstData.EmpPermanentAddressData.Country = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.Country;
                        _viewModel._employeeMstData.EmpPermanentAddressData.PinCode = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.PinCode;
                        _viewModel._employeeMstData.EmpPermanentAddressData.Phone = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.EmpPermanentAddressData.Phone;
                        // JoiningData.ImagePath is left out of this copy and is loaded separately
                        // by GetImagePathData at the end.
                        _viewModel._employeeMstData.JoiningData.JoinedOn = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.JoinedOn;
                        _viewModel._employeeMstData.JoiningData.ConfirmationDate = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.ConfirmationDate;
                        _viewModel._employeeMstData.JoiningData.Status = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.Status;
                        _viewModel._employeeMstData.JoiningData.ProbationPeriod = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.ProbationPeriod;
                        _viewModel._employeeMstData.JoiningData.NoticePeriod = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.NoticePeriod;
                        _viewModel._employeeMstData.JoiningData.Department = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.Department;
                        _viewModel._employeeMstData.JoiningData.Designation = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.Designation;

                        _viewModel._employeeMstData.JoiningData.AccountType = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.AccountType;
                        _viewModel._employeeMstData.JoiningData.BankName = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.BankName;
                        _viewModel._employeeMstData.JoiningData.BankBranch = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.BankBranch;
                        _viewModel._employeeMstData.JoiningData.AccountNo = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.AccountNo;
                        _viewModel._employeeMstData.JoiningData.AccountName = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.AccountName;
                        _viewModel._employeeMstData.JoiningData.IFSCCode = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.IFSCCode;
                        _viewModel._employeeMstData.JoiningData.MICRCode = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.MICRCode;
                        _viewModel._employeeMstData.JoiningData.BranchDetails = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.BranchDetails;

                        _viewModel._employeeMstData.JoiningData.NoneedESI = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.NoneedESI;
                        _viewModel._employeeMstData.JoiningData.ESINo = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.ESINo;
                        _viewModel._employeeMstData.JoiningData.ESIName = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.ESIName;
                        _viewModel._employeeMstData.JoiningData.ESIJoiningDate = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.ESIJoiningDate;
                        _viewModel._employeeMstData.JoiningData.ESIDetails = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.ESIDetails;
                        _viewModel._employeeMstData.JoiningData.UAN = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.UAN;

                        _viewModel._employeeMstData.JoiningData.PANNo = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.PANNo;
                        _viewModel._employeeMstData.JoiningData.NoneedPF = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.NoneedPF;
                        _viewModel._employeeMstData.JoiningData.PFNumber = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.PFNumber;
                        _viewModel._employeeMstData.JoiningData.PFJoinDate = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.PFJoinDate;
                        _viewModel._employeeMstData.JoiningData.FamilyPFNo = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.FamilyPFNo;

                        _viewModel._employeeMstData.JoiningData.Category = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.Category;
                        _viewModel._employeeMstData.JoiningData.Periodicity = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.Periodicity;
                        _viewModel._employeeMstData.JoiningData.LWFJoinDate = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.LWFJoinDate;
                        _viewModel._employeeMstData.JoiningData.Payment = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.Payment;
                        _viewModel._employeeMstData.JoiningData.OtherDetails = rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.JoiningData.OtherDetails;

                        // The node's position rows are added, then one blank EmployeePositionData
                        // is appended as an entry row. The save drops that last element when it
                        // copies the list back.
                        _viewModel._employeeMstData.PositionDataSource.Clear();
                        foreach (var item in rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.PositionDataSource)
                        {
                            _viewModel._employeeMstData.PositionDataSource.Add(item);
                        }
                        _viewModel._employeeMstData.PositionDataSource.Add(new EmployeePositionData());

                        // Follows the same pattern for salary rows, with a blank
                        // EmpJoiningDetailsData as the trailing entry.
                        _viewModel._employeeMstData.SalaryDataSource.Clear();
                        foreach (var item in rowSelectedPayRollRolHeadMstTreeViewItem.EmployeeMstData.SalaryDataSource)
                        {
                            _viewModel._employeeMstData.SalaryDataSource.Add(item);
                        }
                        _viewModel._employeeMstData.SalaryDataSource.Add(new EmpJoiningDetailsData());

                        // Uses the Id just copied into the view model, so this call must come
                        // after the BaseData copy.
                        GetImagePathData(_viewModel._employeeMstData.BaseData.Id);
                    }
                    else
                    {
                        // A non-zero GroupId goes to the shared group routine. isMaster is left as
                        // it was, and only editMode being true tells this call apart from the one
                        // in CreateNewGroup.
                        GroupCreationORUpdationProcess();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is rethrown to the caller.
                throw ex;
            }
        }

        #endregion
    }
}
