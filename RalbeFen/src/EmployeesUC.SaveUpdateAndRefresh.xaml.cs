/*
 * Saves new and edited employee records through a stored procedure and mirrors each result into
 * the in-memory tree of masters and groups; it also holds the screen reset helpers.
 * SaveProcessForTheNewlyCreatedMst and UpdateProcessForTheEditedMst both read
 * _viewModel._employeeMstData, serialize it with SaveMasterAndPropertiesXElementData, and on
 * success copy its fields into a PayRollYearMstTreeViewItem. mstTreeViewItemList is a flat index
 * of the tree items and is searched by Id to find a parent group, while masterTreeView holds only
 * root items. A GroupId of 1 marks a group, which is also added to _viewModel.GroupList and
 * comboGroup, and 0 marks an ordinary master. The education, shift and pay location collections
 * end in a blank entry that the copy loops leave out and that ClearAllControlsAfterImportSave puts
 * back.
 */
namespace RalbeFen {
    using PrivoLia;
    using GarlaRex.Helpers;
    using TalleTor.Constants;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using TalleTor.Rules;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Controls;
    using System.Xml.Linq;
using TransType = TalleTor.LandevelEnums.TransType;


    public partial class EmployeesUC : UserControl, IMaster {

        /// <summary>
        /// Sets the new record's Id, parent and type, saves it, and on a positive returned Id adds
        /// either one tree item for the form entry or one per imported row. Any other result leaves
        /// the tree and the form untouched and shows no message.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst() {
            // Parent stays 0, meaning a root item, unless a group with a positive Id is chosen;
            // e.g. GroupData null or GroupData.Id 0 gives ParentId 0.
            long _groupId = 0;
            if (_viewModel._employeeMstData.GroupData != null && _viewModel._employeeMstData.GroupData.Id > 0) {
                _groupId = _viewModel._employeeMstData.GroupData.Id;
            }
            // Assigned before the XML is built from the view model on the next step, so the saved
            // record carries Id, parent and type.
            _viewModel._employeeMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._employeeMstData.BaseData.ParentId = _groupId;
            _viewModel._employeeMstData.BaseData.TypeId = MasterTypeId;

            XElement xElement = _viewModel.SaveMasterAndPropertiesXElementData();
            // Saved with TransType Save; the returned string is treated as the new record's Id
            // only if it parses as a long above zero.
            string result1 = dch.GetResultFromDataBase(SPName.SpNameTransMasterInTwoTables.ToString(), xElement, TransType.Save.ToString());
            long intParseValue;
            // E.g. "57" gives 57 and continues; "0", "-3", an empty string or plain text fails the
            // test, and the method ends with nothing added.
            if (long.TryParse(result1, out intParseValue) && intParseValue > 0) {
                // Without the import flag, a single tree item is built from the form; with it, the
                // rows of _employeeMstDataSource are added instead.
                if (!_viewModel._employeeMstData.ImportChecked) {
                    PayRollYearMstTreeViewItem item = new PayRollYearMstTreeViewItem();
                    // The tree item takes the Id returned by the save. Name, Code and Description
                    // are trimmed, so none of them may be null here.
                    item.EmployeeMstData.BaseData.TypeId = MasterTypeId;
                    item.EmployeeMstData.BaseData.Id = intParseValue;
                    item.EmployeeMstData.BaseData.Name = _viewModel._employeeMstData.BaseData.Name.Trim();
                    item.Header = _viewModel._employeeMstData.BaseData.Name.Trim();
                    item.EmployeeMstData.BaseData.ParentId = _groupId;
                    item.EmployeeMstData.BaseData.Code = _viewModel._employeeMstData.BaseData.Code.Trim();
                    item.EmployeeMstData.BaseData.Description = _viewModel._employeeMstData.BaseData.Description.Trim();
                    item.EmployeeMstData.BaseData.GroupId = _viewModel._employeeMstData.BaseData.GroupId;

                    item.EmployeeMstData.EmployeeType = _viewModel._employeeMstData.EmployeeType;
                    item.EmployeeMstData.EmpPersonalInfoData.FirstName = _viewModel._employeeMstData.EmpPersonalInfoData.FirstName;
                    item.EmployeeMstData.EmpPersonalInfoData.LastName = _viewModel._employeeMstData.EmpPersonalInfoData.LastName;
                    item.EmployeeMstData.EmpPersonalInfoData.FatherName = _viewModel._employeeMstData.EmpPersonalInfoData.FatherName;
                    item.EmployeeMstData.EmpPersonalInfoData.Gender = _viewModel._employeeMstData.EmpPersonalInfoData.Gender;
                    item.EmployeeMstData.EmpPersonalInfoData.MartialStatus = _viewModel._employeeMstData.EmpPersonalInfoData.MartialStatus;
                    item.EmployeeMstData.EmpPersonalInfoData.DOB = _viewModel._employeeMstData.EmpPersonalInfoData.DOB;
                    item.EmployeeMstData.EmpPersonalInfoData.BloodGroup = _viewModel._employeeMstData.EmpPersonalInfoData.BloodGroup;
                    item.EmployeeMstData.EmpPersonalInfoData.MobileNo = _viewModel._employeeMstData.EmpPersonalInfoData.MobileNo;

                    item.EmployeeMstData.EmpPermanentAddressData.Address1 = _viewModel._employeeMstData.EmpPermanentAddressData.Address1;
                    item.EmployeeMstData.EmpPermanentAddressData.Address2 = _viewModel._employeeMstData.EmpPermanentAddressData.Address2;
                    item.EmployeeMstData.EmpPermanentAddressData.City = _viewModel._employeeMstData.EmpPermanentAddressData.City;
                    item.EmployeeMstData.EmpPermanentAddressData.State = _viewModel._employeeMstData.EmpPermanentAddressData.State; 
                    item.EmployeeMstData.EmpPermanentAddressData.Country = _viewModel._employeeMstData.EmpPermanentAddressData.Country;
                    item.EmployeeMstData.EmpPermanentAddressData.PostCode = _viewModel._employeeMstData.EmpPermanentAddressData.PostCode;
                    item.EmployeeMstData.EmpPermanentAddressData.Phone = _viewModel._employeeMstData.EmpPermanentAddressData.Phone;
                    item.EmployeeMstData.EmpPermanentAddressData.Email = _viewModel._employeeMstData.EmpPermanentAddressData.Email;

                    item.EmployeeMstData.EmpRegistrationInfoData.PAN = _viewModel._employeeMstData.EmpRegistrationInfoData.PAN;
                    item.EmployeeMstData.EmpRegistrationInfoData.TIN = _viewModel._employeeMstData.EmpRegistrationInfoData.TIN;
                    item.EmployeeMstData.EmpRegistrationInfoData.GST = _viewModel._employeeMstData.EmpRegistrationInfoData.GST;
                    item.EmployeeMstData.EmpRegistrationInfoData.CST = _viewModel._employeeMstData.EmpRegistrationInfoData.CST;
                    item.EmployeeMstData.EmpRegistrationInfoData.LicenceNo = _viewModel._employeeMstData.EmpRegistrationInfoData.LicenceNo;
                    item.EmployeeMstData.EmpRegistrationInfoData.CENo = _viewModel._employeeMstData.EmpRegistrationInfoData.CENo;
                    item.EmployeeMstData.EmpRegistrationInfoData.CEDivision = _viewModel._employeeMstData.EmpRegistrationInfoData.CEDivision;

                    // Copies every entry except the last one, which is the blank input row. An
                    // entry is left out only when != says it is that last entry. With an empty
                    // collection the loop body never runs, so the Count - 1 index is never read.
                    foreach (EmployeeEducationalInfoData ED in _viewModel._employeeMstData.EmpEducationalInfoDataSource) {
                        if (ED != _viewModel._employeeMstData.EmpEducationalInfoDataSource[_viewModel._employeeMstData.EmpEducationalInfoDataSource.Count - 1])
                            item.EmployeeMstData.EmpEducationalInfoDataSource.Add(ED);
                    }

                    // Shift rows use the same element type as education rows and follow the same
                    // skip-last rule.
                    foreach (EmployeeEducationalInfoData S in _viewModel._employeeMstData.EmpShiftsInfoDataSource) {
                        if (S != _viewModel._employeeMstData.EmpShiftsInfoDataSource[_viewModel._employeeMstData.EmpShiftsInfoDataSource.Count - 1])
                            item.EmployeeMstData.EmpShiftsInfoDataSource.Add(S);
                    }

                    // Pay locations follow the same rule, leaving the trailing blank row out.
                    foreach (EmployeePayLocationData PL in _viewModel._employeeMstData.EmpPayLocationDataSource) {
                        if (PL != _viewModel._employeeMstData.EmpPayLocationDataSource[_viewModel._employeeMstData.EmpPayLocationDataSource.Count - 1])
                            item.EmployeeMstData.EmpPayLocationDataSource.Add(PL);
                    }

                    // Every item goes into the flat index before it is placed, so later lookups by
                    // Id, including lookups for a group's own children, can find it.
                    mstTreeViewItemList.Add(item);

                    if (_viewModel._employeeMstData.GroupData != null && _viewModel._employeeMstData.GroupData.Id > 0) {
                        // The chosen group must already be in the flat index; ToList()[0] throws
                        // ArgumentOutOfRangeException when no item has that Id.
                        PayRollYearMstTreeViewItem item1 = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Id.Equals(_viewModel._employeeMstData.GroupData.Id)).ToList()[0];
                        item1.Items.Add(item);
                        // A new group also becomes a choice in comboGroup. Its MstType Id is the
                        // saved Id, so masters created later can point at it. Groups are shown
                        // bold and masters normal.
                        if (item.EmployeeMstData.BaseData.GroupId == 1) {
                            item.FontWeight = System.Windows.FontWeights.Bold;
                            MstType mt = new MstType();
                            mt.Id = intParseValue;
                            mt.Name = item.EmployeeMstData.BaseData.Name;
                            _viewModel.GroupList.Add(mt);
                            // Clearing ItemsSource before assigning the same list again makes the
                            // combo rebind and show the added entry.
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }else {
                            item.FontWeight = System.Windows.FontWeights.Normal;
                        }
                    } else {
                        // Without a parent group, the item becomes a root node of masterTreeView;
                        // the group-versus-master handling matches the nested case.
                        if (item.EmployeeMstData.BaseData.GroupId == 1) {
                            item.FontWeight = System.Windows.FontWeights.Bold;
                            MstType mt = new MstType();
                            mt.Id = intParseValue;
                            mt.Name = item.EmployeeMstData.BaseData.Name;
                            _viewModel.GroupList.Add(mt);
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }else {
                            item.FontWeight = System.Windows.FontWeights.Normal;
                        }
                        masterTreeView.Items.Add(item);
                    }

                     
                    // isMaster chooses the wording; ApplyCreateNewMasterData sets it to true and
                    // ApplyCreateNewGroupData sets it to false.
                    if (isMaster) {
                        msh.MessageBox(MessageType.Information, "Master Created Successfully.");
                    }else {
                        msh.MessageBox(MessageType.Information, "Group Created Successfully.");
                    }
                    // Deselected before the form is cleared, so no selection remains on the new
                    // node.
                    item.IsSelected = false;
                    ClearAllControls();
                } else {
                    // Each imported row gets its own tree item keyed by the row's BaseData.Id, not
                    // by the Id returned by the save. Its name, code and description come from the
                    // row's top-level properties and must not be null.
                    foreach (EmployeeMstData empData in _viewModel._employeeMstDataSource) {
                        PayRollYearMstTreeViewItem item = new PayRollYearMstTreeViewItem();
                        item.EmployeeMstData.BaseData.TypeId = MasterTypeId;
                        item.EmployeeMstData.BaseData.Id = empData.BaseData.Id;
                        item.EmployeeMstData.BaseData.Name = empData.Name.Trim();
                        item.Header = empData.Name.Trim();
                        // GroupData must be non-null on every imported row, since its Id is read
                        // here and again below.
                        item.EmployeeMstData.BaseData.ParentId = empData.GroupData.Id;
                        item.EmployeeMstData.BaseData.Code = empData.Code.Trim();
                        item.EmployeeMstData.BaseData.Description = empData.Description.Trim();
                        // Imported rows are always masters: with GroupId forced to 0, the group
                        // branch below is never taken and the font stays Normal.
                        item.EmployeeMstData.BaseData.GroupId = 0;
                        item.EmployeeMstData.EmployeeType = empData.EmployeeType;
                        item.EmployeeMstData.EmpPersonalInfoData.FirstName = empData.FirstName;
                        item.EmployeeMstData.EmpPersonalInfoData.LastName = empData.LastName;
                        item.EmployeeMstData.EmpPersonalInfoData.FatherName = empData.FatherName;
                        item.EmployeeMstData.EmpPersonalInfoData.Gender = empData.Gender;
                        item.EmployeeMstData.EmpPersonalInfoData.MartialStatus = empData.MartialStatus;
                        item.EmployeeMstData.EmpPersonalInfoData.DOB = empData.DOB;
                        item.EmployeeMstData.EmpPersonalInfoData.BloodGroup = empData.BloodGroup;
                        item.EmployeeMstData.EmpPersonalInfoData.MobileNo = empData.MobileNo;

                        item.EmployeeMstData.EmpPermanentAddressData.Address1 = empData.Address1;
                        item.EmployeeMstData.EmpPermanentAddressData.Address2 = empData.Address2;
                        item.EmployeeMstData.EmpPermanentAddressData.City = empData.City;
                        item.EmployeeMstData.EmpPermanentAddressData.State = empData.State;
                        item.EmployeeMstData.EmpPermanentAddressData.Country = empData.Country;
                        item.EmployeeMstData.EmpPermanentAddressData.PostCode = empData.PostCode;
                        item.EmployeeMstData.EmpPermanentAddressData.Phone = empData.Phone;
                        item.EmployeeMstData.EmpPermanentAddressData.Email = empData.Email;

                        item.EmployeeMstData.EmpRegistrationInfoData.PAN = empData.PAN;
                        item.EmployeeMstData.EmpRegistrationInfoData.TIN = empData.TIN;
                        item.EmployeeMstData.EmpRegistrationInfoData.GST = empData.GST;
                        item.EmployeeMstData.EmpRegistrationInfoData.CST = empData.CST;
                        item.EmployeeMstData.EmpRegistrationInfoData.LicenceNo = empData.LicenceNo;
                        item.EmployeeMstData.EmpRegistrationInfoData.CENo = empData.CENo;
                        item.EmployeeMstData.EmpRegistrationInfoData.CEDivision = empData.CEDivision;


                        // Child entries are matched to the employee by name, ignoring case through
                        // ToLower; e.g. an entry named "abc" goes to the row named "ABC". Name
                        // must be non-null on each child entry and on the row.
                        List<EmployeeEducationalInfoData> LEdu = _viewModel._employeeMstData.EmpEducationalInfoDataSource.Where(x => x.Name.ToLower().Equals(empData.Name.ToLower())).ToList();
                        if (LEdu != null && LEdu.Count > 0) {
                            foreach (EmployeeEducationalInfoData ed in LEdu) {
                                item.EmployeeMstData.EmpEducationalInfoDataSource.Add(ed);
                            }
                        }
                        List<EmployeeEducationalInfoData> LShifts = _viewModel._employeeMstData.EmpShiftsInfoDataSource.Where(x => x.Name.ToLower().Equals(empData.Name.ToLower())).ToList();
                        if (LShifts != null && LShifts.Count > 0) {
                            foreach (EmployeeEducationalInfoData ed in LShifts) {
                                item.EmployeeMstData.EmpShiftsInfoDataSource.Add(ed);
                            }
                        }
                        List<EmployeePayLocationData> LPay = _viewModel._employeeMstData.EmpPayLocationDataSource.Where(x => x.Name.ToLower().Equals(empData.Name.ToLower())).ToList();
                        if (LPay != null && LPay.Count > 0) {
                            foreach (EmployeePayLocationData ed in LPay) {
                                item.EmployeeMstData.EmpPayLocationDataSource.Add(ed);
                            }
                        }
                        // Added to the flat index even when the row has no group.
                        mstTreeViewItemList.Add(item);
                        // Only rows with a positive group Id are nested; rows with group Id 0 are
                        // recorded in the flat index but not added to masterTreeView by this loop.
                        if (empData.GroupData.Id > 0) {
                            // The group must already exist in the flat index, or ToList()[0]
                            // throws.
                            PayRollYearMstTreeViewItem item1 = mstTreeViewItemList.
                                Where(x => x.EmployeeMstData.BaseData.Id.Equals(empData.GroupData.Id)).ToList()[0];
                            item1.Items.Add(item);
                            if (item.EmployeeMstData.BaseData.GroupId == 1) {
                                item.FontWeight = System.Windows.FontWeights.Bold;
                                MstType mt = new MstType();
                                mt.Id = intParseValue;
                                mt.Name = item.EmployeeMstData.BaseData.Name;
                                _viewModel.GroupList.Add(mt);
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }else {
                                item.FontWeight = System.Windows.FontWeights.Normal;
                            }
                        } 
                        item.IsSelected = false;
                    }


                    // One message covers the whole import, and the grids are then reset for the
                    // next import.
                    msh.MessageBox(MessageType.Information, "Masters Imported Successfully.");
                    ClearAllControlsAfterImportSave();
                }
            }
        }

        /// <summary>
        /// Empties the import grid and the three child collections, then seeds each with a single
        /// new blank object so every grid shows an empty row to type into. That trailing blank is
        /// the entry the save and update loops leave out. ItemsSource is set again after the
        /// collections are refilled.
        /// </summary>
        private void ClearAllControlsAfterImportSave() {
            _viewModel._employeeMstData.EmpShiftsInfoDataSource.Clear();
            _viewModel._employeeMstData.EmpEducationalInfoDataSource.Clear();
            _viewModel._employeeMstData.EmpPayLocationDataSource.Clear();
            _viewModel._employeeMstDataSource.Clear();
            _viewModel._employeeMstDataSource.Add(new EmployeeMstData());        
            _viewModel._employeeMstData.EmpEducationalInfoDataSource.Add(new EmployeeEducationalInfoData());
            _viewModel._employeeMstData.EmpShiftsInfoDataSource.Add(new EmployeeEducationalInfoData());
            _viewModel._employeeMstData.EmpPayLocationDataSource.Add(new EmployeePayLocationData());
            dgImportEmployee.ItemsSource = _viewModel._employeeMstDataSource;
            dgPayLocation.ItemsSource = _viewModel._employeeMstData.EmpPayLocationDataSource;
            dgShifts.ItemsSource = _viewModel._employeeMstData.EmpShiftsInfoDataSource;
            dgEducationalInformation.ItemsSource = _viewModel._employeeMstData.EmpEducationalInfoDataSource;
        }

        /// <summary>
        /// Saves the edited record with TransType Update. When the result string is empty, it
        /// refreshes the matching tree item, moves the item if its parent changed and renames its
        /// combo entry if it is a group. A non-empty result keeps the form as it is and focuses the
        /// name box.
        /// </summary>
        private void UpdateProcessForTheEditedMst() {
            try {
                // The edited record must be in the flat index by Id, or ToList()[0] throws.
                PayRollYearMstTreeViewItem item = mstTreeViewItemList
                .Where(x => x.EmployeeMstData.BaseData.Id.Equals(_viewModel._employeeMstData.BaseData.Id)).ToList()[0];
                // Groups keep the parent stored on their tree item; masters take the chosen
                // group's Id, so GroupData must not be null for them. The tree item's own ParentId
                // keeps its old value until after the move check below.
                if (item.EmployeeMstData.BaseData.GroupId != 1) {
                    _viewModel._employeeMstData.BaseData.ParentId = _viewModel._employeeMstData.GroupData.Id;
                }else {
                    _viewModel._employeeMstData.BaseData.ParentId = item.EmployeeMstData.BaseData.ParentId;
                }

                // Serialized only after ParentId is set, so the update carries the chosen parent.
                XElement xElement = _viewModel.SaveMasterAndPropertiesXElementData();       
                string result1 = dch.GetResultFromDataBase(SPName.SpNameTransMasterInTwoTables.ToString(), xElement, TransType.Update.ToString());
                // An empty or null result counts as success for an update, unlike the numeric Id
                // expected from a save.
                if (string.IsNullOrEmpty(result1)) {
                    // Name, Code and Description are trimmed here as in the save path, so they
                    // must not be null.
                    item.Header = _viewModel._employeeMstData.BaseData.Name.Trim();
                    item.EmployeeMstData.BaseData.Id = _viewModel._employeeMstData.BaseData.Id;
                    item.EmployeeMstData.BaseData.Name = _viewModel._employeeMstData.BaseData.Name.Trim();
                    item.EmployeeMstData.BaseData.Code = _viewModel._employeeMstData.BaseData.Code.Trim();
                    item.EmployeeMstData.BaseData.Description = _viewModel._employeeMstData.BaseData.Description.Trim();
                    item.EmployeeMstData.BaseData.Group = _viewModel._employeeMstData.BaseData.Group;
                    item.EmployeeMstData.BaseData.GroupId = _viewModel._employeeMstData.BaseData.GroupId;

                    item.EmployeeMstData.EmployeeType = _viewModel._employeeMstData.EmployeeType;
                    item.EmployeeMstData.EmpPersonalInfoData.FirstName = _viewModel._employeeMstData.EmpPersonalInfoData.FirstName;
                    item.EmployeeMstData.EmpPersonalInfoData.LastName = _viewModel._employeeMstData.EmpPersonalInfoData.LastName;
                    item.EmployeeMstData.EmpPersonalInfoData.FatherName = _viewModel._employeeMstData.EmpPersonalInfoData.FatherName;
                    item.EmployeeMstData.EmpPersonalInfoData.Gender = _viewModel._employeeMstData.EmpPersonalInfoData.Gender;
                    item.EmployeeMstData.EmpPersonalInfoData.MartialStatus = _viewModel._employeeMstData.EmpPersonalInfoData.MartialStatus;
                    item.EmployeeMstData.EmpPersonalInfoData.DOB = _viewModel._employeeMstData.EmpPersonalInfoData.DOB;
                    item.EmployeeMstData.EmpPersonalInfoData.BloodGroup = _viewModel._employeeMstData.EmpPersonalInfoData.BloodGroup;
                    item.EmployeeMstData.EmpPersonalInfoData.MobileNo = _viewModel._employeeMstData.EmpPersonalInfoData.MobileNo;

                    item.EmployeeMstData.EmpPermanentAddressData.Address1 = _viewModel._employeeMstData.EmpPermanentAddressData.Address1;
                    item.EmployeeMstData.EmpPermanentAddressData.Address2 = _viewModel._employeeMstData.EmpPermanentAddressData.Address2;
                    item.EmployeeMstData.EmpPermanentAddressData.City = _viewModel._employeeMstData.EmpPermanentAddressData.City;
                    item.EmployeeMstData.EmpPermanentAddressData.State = _viewModel._employeeMstData.EmpPermanentAddressData.State;
                    item.EmployeeMstData.EmpPermanentAddressData.Country = _viewModel._employeeMstData.EmpPermanentAddressData.Country;
                    item.EmployeeMstData.EmpPermanentAddressData.PostCode = _viewModel._employeeMstData.EmpPermanentAddressData.PostCode;
                    item.EmployeeMstData.EmpPermanentAddressData.Phone = _viewModel._employeeMstData.EmpPermanentAddressData.Phone;
                    item.EmployeeMstData.EmpPermanentAddressData.Email = _viewModel._employeeMstData.EmpPermanentAddressData.Email;

                    item.EmployeeMstData.EmpRegistrationInfoData.PAN = _viewModel._employeeMstData.EmpRegistrationInfoData.PAN;
                    item.EmployeeMstData.EmpRegistrationInfoData.TIN = _viewModel._employeeMstData.EmpRegistrationInfoData.TIN;
                    item.EmployeeMstData.EmpRegistrationInfoData.GST = _viewModel._employeeMstData.EmpRegistrationInfoData.GST;
                    item.EmployeeMstData.EmpRegistrationInfoData.CST = _viewModel._employeeMstData.EmpRegistrationInfoData.CST;
                    item.EmployeeMstData.EmpRegistrationInfoData.LicenceNo = _viewModel._employeeMstData.EmpRegistrationInfoData.LicenceNo;
                    item.EmployeeMstData.EmpRegistrationInfoData.CENo = _viewModel._employeeMstData.EmpRegistrationInfoData.CENo;
                    item.EmployeeMstData.EmpRegistrationInfoData.CEDivision = _viewModel._employeeMstData.EmpRegistrationInfoData.CEDivision;


                    // Rebuilt from scratch, keeping all but the last entry: with three entries rNo
                    // runs 1, 2, 3, and only 1 and 2 pass rNo < 3.
                    item.EmployeeMstData.EmpEducationalInfoDataSource.Clear();
                    int rNo = 0;
                    foreach (EmployeeEducationalInfoData ED in _viewModel._employeeMstData.EmpEducationalInfoDataSource) {
                        rNo++;
                        if (rNo < _viewModel._employeeMstData.EmpEducationalInfoDataSource.Count()) {
                            item.EmployeeMstData.EmpEducationalInfoDataSource.Add(ED);
                        }
                    }

                    item.EmployeeMstData.EmpShiftsInfoDataSource.Clear();
                    rNo = 0;
                    foreach (EmployeeEducationalInfoData S in _viewModel._employeeMstData.EmpShiftsInfoDataSource) {
                        rNo++;
                        if (rNo < _viewModel._employeeMstData.EmpShiftsInfoDataSource.Count()) {
                            item.EmployeeMstData.EmpShiftsInfoDataSource.Add(S);
                        }
                    }

                    item.EmployeeMstData.EmpPayLocationDataSource.Clear();
                    rNo = 0;
                    foreach (EmployeePayLocationData PL in _viewModel._employeeMstData.EmpPayLocationDataSource) {
                        rNo++;
                        if (rNo < _viewModel._employeeMstData.EmpPayLocationDataSource.Count()) {
                            item.EmployeeMstData.EmpPayLocationDataSource.Add(PL);
                        }
                    }

                    // Shifts are cleared and filled again by the same all-but-last rule, which
                    // gives the same list as the pass above.
                    item.EmployeeMstData.EmpShiftsInfoDataSource.Clear();
                    if (_viewModel._employeeMstData.EmpShiftsInfoDataSource.Count > 0) {
                        int rno = 0;
                        foreach (EmployeeEducationalInfoData sdData in _viewModel._employeeMstData.EmpShiftsInfoDataSource) {
                            rno++;
                            if (rno < _viewModel._employeeMstData.EmpShiftsInfoDataSource.Count) {
                                item.EmployeeMstData.EmpShiftsInfoDataSource.Add(sdData);
                            }
                        }
                    }
                    // The tree item still holds the old parent, so a difference means a master
                    // changed group. For a group item both sides hold the same value, so a group
                    // never moves here.
                    if (item.EmployeeMstData.BaseData.ParentId != _viewModel._employeeMstData.BaseData.ParentId) {
                        // Detaches the item from the old group node, or from the root when the old
                        // parent is not in the index, as with ParentId 0.
                        List<PayRollYearMstTreeViewItem> lprevGroup = mstTreeViewItemList.
                            Where(x => x.EmployeeMstData.BaseData.Id.Equals(item.EmployeeMstData.BaseData.ParentId)).
                            ToList();
                        if (lprevGroup.Count > 0) {
                            lprevGroup[0].Items.Remove(item);
                        } else {
                            masterTreeView.Items.Remove(item);
                        }
                        // Attaches the item under the new group if it is found; otherwise the item
                        // goes to the root only when the chosen group Id is 0.
                        List<PayRollYearMstTreeViewItem> lCurrGroup = mstTreeViewItemList.
                            Where(x => x.EmployeeMstData.BaseData.Id.Equals(_viewModel._employeeMstData.BaseData.ParentId)).
                            ToList();
                        if (lCurrGroup.Count > 0) {
                            lCurrGroup[0].Items.Add(item);
                        } else {
                            if (_viewModel._employeeMstData.GroupData.Id == 0)
                                masterTreeView.Items.Add(item);
                        }
                    }

                    // The new parent is stored only after the move, because the comparison above
                    // needs the old value.
                    if (item.EmployeeMstData.BaseData.GroupId != 1) {
                        item.EmployeeMstData.BaseData.ParentId = _viewModel._employeeMstData.GroupData.Id;
                    }

                    // The group's MstType must already be in GroupList by Id. Its name is changed
                    // in place and the combo is rebound to show it.
                    if (item.EmployeeMstData.BaseData.GroupId == 1) {
                        MstType mt = _viewModel.GroupList.Where(x => x.Id.Equals(item.EmployeeMstData.BaseData.Id)).ToList()[0];
                        mt.Name = item.EmployeeMstData.BaseData.Name;
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    if (isMaster) {
                        msh.MessageBox(MessageType.Information, "Master Updated Successfully.");
                    }
                    else {
                        msh.MessageBox(MessageType.Information, "Group Updated Successfully.");
                    }
                    // Returns to master mode, so the next save starts as a new master rather than
                    // an edit.
                    editMode = false;
                    isMaster = true;
                    item.IsSelected = false;
                    ClearAllControls();
                } else {
                    // On a non-empty result nothing is copied to the tree, so the user can correct
                    // the entry.
                    txtName.Focus();
                }
            } catch (Exception ex) {
                 throw ex;
            }
        }

        /// <summary>
        /// Runs the master configuration for masterTypeId and returns false in every case.
        /// </summary>
        public bool SaveConfiguration() {
            RalbeFen.Helpers.ConfigHelperForTrans configHelperForTrans = new RalbeFen.Helpers.ConfigHelperForTrans();
            configHelperForTrans.ConfigurationInMaster(masterTypeId);
            return false;
        }

        #region Functions
        public void Refresh() {
            FreshScreen();
        }

        /// <summary>
        /// Clears the form, drops the chosen group and leaves edit mode before switching the labels
        /// to master creation. ApplyCreateNewMasterData runs last, so its GroupId of 0 is the value
        /// that remains.
        /// </summary>
        private void RefreshProcess() {
            ClearAndFocus();
            _viewModel._employeeMstData.GroupData = null;
            editMode = false;
            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// Both SelectedValue and Text are emptied on each combo, so neither a selection nor typed
        /// text survives. The group and employee type combos are enabled again, and focus returns
        /// to the name box.
        /// </summary>
        public void ClearAndFocus() {
            _viewModel.ClearingValues();
            comboEmployeeType.SelectedValue = string.Empty;
            comboEmployeeType.Text = string.Empty;
            comboGroup.IsEnabled = true;
            comboEmployeeType.IsEnabled = true;
            comboMaritalStatus.SelectedValue = string.Empty;
            comboMaritalStatus.Text = string.Empty;      
            txtName.Focus();
        }

        /// <summary>
        /// Master mode: GroupId 0 marks an ordinary record, and the asterisk marks the group field
        /// as required.
        /// </summary>
        public void ApplyCreateNewMasterData() {
            isMaster = true;
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._employeeMstData.BaseData.GroupId = 0;
        }

        /// <summary>
        /// Group mode: GroupId 1 marks the record as a group, so a save adds it to GroupList and
        /// shows it bold, and the group field loses its required mark.
        /// </summary>
        public void ApplyCreateNewGroupData() {
            isMaster = false;
            lblGroupMandatory.Text = string.Empty;
            lblMessage.Text = "Create New Group";
            _viewModel._employeeMstData.BaseData.GroupId = 1;
        }

        #endregion  

    }
}
