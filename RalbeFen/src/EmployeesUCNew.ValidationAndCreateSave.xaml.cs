/*
 * Checks an employee master entered in the form and, for a new record, saves it and adds it to the
 * master tree. DoMasterValidation first runs EnteredDataIsValid, which chains Validation, the
 * MstHelper duplicate check, the employee type check, IsValidBankInfo and the position and salary
 * checks, stopping at the first failure. It then runs required-header checks over each visible tab
 * panel. SaveProcessForTheNewlyCreatedMst assigns id, parent and type, sends the built data to the
 * Upsert_EmployeeMst procedure, and on a positive id copies the entry into a new tree item.
 * Everything reads and writes _viewModel._employeeMstData, mstTreeViewItemList and the tree and
 * group combo.
 */
using PrivoLia.PayRollModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    ///     Interaction logic for EmployeesUCNew.xaml
    /// </summary>
    public partial class EmployeesUCNew : UserControl, IMaster
    {
        /// <summary>
        /// Returns true only when the field-level checks pass and every collected panel passes
        /// mch.DoUserRequiredHeaderValidation. The header checks never run if EnteredDataIsValid
        /// fails.
        /// </summary>
        private bool DoMasterValidation()
        {
            var isValid = false;
            if (EnteredDataIsValid())
            {
                // wpMaster is always checked. Each tab panel is added only while its tab item is
                // Visible, so required fields on hidden or collapsed tabs cannot block a save.
                var wpElementList = new List<object> {wpMaster};

                if (personalInformationTabItem.Visibility == Visibility.Visible) wpElementList.Add(wpPersonalInformation);

                if (imageTabItem.Visibility == Visibility.Visible) wpElementList.Add(wpImage);

                if (permanentAddressTabItem.Visibility == Visibility.Visible) wpElementList.Add(wpPermanentAddress);

                if (JoiningDetailsTabItem.Visibility == Visibility.Visible) wpElementList.Add(wpJoiningDetails);

                if (BankAccountTabItem.Visibility == Visibility.Visible) wpElementList.Add(wpBankAccount);

                if (ESIAccountTabItem.Visibility == Visibility.Visible) wpElementList.Add(wpESIAccount);

                if (PFAccountTabItem.Visibility == Visibility.Visible) wpElementList.Add(wpPFAccount);

                if (LWFAccountTabItem.Visibility == Visibility.Visible) wpElementList.Add(wpLWFAccount);

                // Panels are checked in the order added, and the first failing one ends validation
                // at once.
                foreach (var wp in wpElementList)
                {
                    if (!mch.DoUserRequiredHeaderValidation(wp)) return false;
                }

                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Requires a non-blank name, then branches on BaseData.GroupId. Each branch that fails
        /// because of a field shows a message and focuses that field before returning false.
        /// </summary>
        private bool Validation()
        {
            // Trim makes a name of only spaces count as empty. Name must not be null here, because
            // Trim is called before the emptiness test.
            if (!string.IsNullOrEmpty(_viewModel._employeeMstData.BaseData.Name.Trim()))
            {
                // For GroupId 0 the record must have a selected group with a positive Id and a
                // non-empty email. Both are checked here and nowhere else in this method.
                if (_viewModel._employeeMstData.BaseData.GroupId == 0)
                {
                    if (_viewModel._employeeMstData.GroupData != null && _viewModel._employeeMstData.GroupData.Id > 0)
                    {
                        if (!string.IsNullOrEmpty(_viewModel._employeeMstData.EmpPersonalInfoData.Email))
                        {
                            return true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Please Enter EmailId");
                            txtEmail.Focus();
                            return false;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Select Group");
                        comboGroup.Focus();
                        return false;
                    }
                }
                else
                {
                    // GroupId 1 runs the MstHelper duplicate check here, and EnteredDataIsValid
                    // runs it again afterwards. Any other non-zero GroupId passes without further
                    // checks.
                    if (_viewModel._employeeMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Name should not be Empty");
                txtName.Focus();
                return false;
            }
        }

        /// <summary>
        /// Bank details are all-or-nothing. Because &amp;&amp; binds tighter than ||, the first
        /// branch runs when either AccountNo or IFSCCode is filled, or when AccountType.Id is 1. It
        /// then needs AccountNo, IFSCCode and a positive AccountType. Example: AccountNo "123" with
        /// an empty IFSC code stops at the IFSC message. Both fields empty with AccountType Id 2
        /// returns true.
        /// </summary>
        private bool IsValidBankInfo()
        {
            if (!((string.IsNullOrEmpty(_viewModel._employeeMstData.JoiningData.AccountNo)) && (string.IsNullOrEmpty(_viewModel._employeeMstData.JoiningData.IFSCCode))) || _viewModel._employeeMstData.JoiningData.AccountType != null && _viewModel._employeeMstData.JoiningData.AccountType.Id == 1)
            {
                if (string.IsNullOrEmpty(_viewModel._employeeMstData.JoiningData.AccountNo))
                {
                    msh.MessageBox(MessageType.Error, "please enter Account No");
                    txtAccountNo.Focus();
                    return false;
                }
                else if (string.IsNullOrEmpty(_viewModel._employeeMstData.JoiningData.IFSCCode))
                {
                    msh.MessageBox(MessageType.Error, "please enter IFSC Code");
                    txtIfscCode.Focus();
                    return false;
                }
                else if (_viewModel._employeeMstData.JoiningData.AccountType == null || _viewModel._employeeMstData.JoiningData.AccountType.Id <= 0)
                {
                    msh.MessageBox(MessageType.Error, "please Select Account Type");
                    txtIfscCode.Focus();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (_viewModel._employeeMstData.JoiningData.AccountType != null && _viewModel._employeeMstData.JoiningData.AccountType.Id == 2)
            {
                return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Runs the checks in a fixed order: basic fields, duplicate name, employee type, bank
        /// info, then position and salary rows. It returns false at the first failure. When
        /// Validation or IsValidBankInfo fails, control falls through to the final return false,
        /// and the message comes from that method.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            if (Validation())
            {
                if (!MasterExists())
                {
                    if (_viewModel._employeeMstData.EmployeeType != null && _viewModel._employeeMstData.EmployeeType.Id > 0)
                    {
                        if (IsValidBankInfo())
                        {
                            // Each counter is zeroed just before its Verify call. A non-zero value
                            // afterwards is read as a failure, so a count left over from an
                            // earlier attempt cannot fail this one.
                            positionErrorCount = 0;
                            VerifythePositionData();
                            salaryErrorCount = 0;
                            VerifytheSalaryData();

                            // Position errors are reported before salary errors, so only the
                            // position message appears when both grids have errors.
                            if (positionErrorCount == 0)
                            {
                                if (salaryErrorCount == 0)
                                {
                                    return true;
                                }
                                msh.MessageBox(MessageType.Error, "Please Enter Valid Data in Salary Data");
                                SalaryTabItem.Focus();
                                return false;
                            }
                            msh.MessageBox(MessageType.Error, "Please Enter Valid Data in Position Data");
                            PositionTabItem.Focus();
                            return false;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please select Employee Type");
                        comboEmployeeType.Focus();
                        return false;
                    }
                }
                else
                {
                    // No message is shown here. The user only sees focus move to the name box.
                    txtName.Focus();
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Thin wrapper that returns DuplicateMasterExists(name) for an explicitly given name
        /// instead of the view model's name.
        /// </summary>
        private bool MasterExists(string name)
        {
            var isMstNameAlreadyExist = false;
            isMstNameAlreadyExist = DuplicateMasterExists(name);
            return isMstNameAlreadyExist;
        }

        /// <summary>
        /// Compares names case-insensitively through ToLower. Only the incoming name is trimmed, so
        /// a stored name with surrounding spaces will not match. The first test also needs a tree
        /// match, so the result is true exactly when mstTreeViewItemList holds a matching name.
        /// </summary>
        private bool DuplicateMasterExists(string name)
        {
            var masterList = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Name.ToLower().Equals(name.ToLower().Trim())).ToList();
            var localDBList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(name.ToLower().Trim())).ToList();
            if (localDBList != null && localDBList.Count > 0 && masterList != null && masterList.Count > 0)
            {
                return true;
            }
            if (masterList != null && masterList.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Delegates the duplicate check to MstHelper with the current name, type id, edit mode and
        /// record id. The result decides whether Validation and EnteredDataIsValid reject the
        /// entry.
        /// </summary>
        private bool MasterExists()
        {
            return new MstHelper().DuplicateMasterExists(_viewModel._employeeMstData.BaseData.Name, _viewModel._employeeMstData.BaseData.TypeId, editMode,_viewModel._employeeMstData.BaseData.Id);
        }

        /// <summary>
        /// Same matching as the name-taking overload, but shows a message and focuses the name box.
        /// The wording depends on whether the login-session list also matches. As in that overload,
        /// a match in the login list alone returns false.
        /// </summary>
        private bool DuplicateMasterExists()
        {
            var masterList = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Name.ToLower().Equals(_viewModel._employeeMstData.BaseData.Name.ToLower().Trim())).ToList();
            var localDBList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(_viewModel._employeeMstData.BaseData.Name.ToLower().Trim())).ToList();
            if (localDBList != null && localDBList.Count > 0 && masterList != null && masterList.Count > 0)
            {
                msh.MessageBox(MessageType.Error, "Already Master Exists With this Name in this Master Type.");
                txtName.Focus();
                return true;
            }
            else if (masterList != null && masterList.Count > 0)
            {
                msh.MessageBox(MessageType.Error, "Already Master Exists With this Name.");
                txtName.Focus();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Persists a newly entered master. Run it only after validation has passed: it sets ids on
        /// the shared view-model data before saving, and clears the form when the save succeeds.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            // Stays 0 when no group is selected. That root-level parent id is saved with the
            // record and also stored on the tree item.
            long foundParentMstId = 0;
            if (_viewModel._employeeMstData.GroupData != null && _viewModel._employeeMstData.GroupData.Id > 0)
            {
                foundParentMstId = _viewModel._employeeMstData.GroupData.Id;
            }

            // The id, parent and type are written into BaseData before the data is built.
            // SaveMasterAndPropertiesXElementData can then read them from the view model.
            _viewModel._employeeMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._employeeMstData.BaseData.ParentId = foundParentMstId;
            _viewModel._employeeMstData.BaseData.TypeId = masterTypeId;

            // Each section's validity is worked out separately and passed as a flag, so the data
            // builder gets one flag per personal, address, bank, joining, ESI and PF section.
            var isPersonalInfoDataValid = _viewModel.EnteredPersonalInfoDataIsValid(_viewModel._employeeMstData.EmpPersonalInfoData);
            var isPermnntAddrsDataValid = _viewModel.EnteredAddressDataIsValid(_viewModel._employeeMstData.EmpPermanentAddressData);
            var isBnkActSalryInfoValid = _viewModel.EnteredBAnkAccountDataIsValid(_viewModel._employeeMstData.JoiningData);
            var isJoiningDataValid = _viewModel.EnteredJoiningDataIsValid(_viewModel._employeeMstData.JoiningData);
            var isESIDataValid = _viewModel.EnteredESIAccountDataIsValid(_viewModel._employeeMstData.JoiningData);
            var isPFDataValid = _viewModel.EnteredPFAccountDataIsValid(_viewModel._employeeMstData.JoiningData);

            var data = _viewModel.SaveMasterAndPropertiesXElementData(isPersonalInfoDataValid, isPermnntAddrsDataValid, isBnkActSalryInfoValid, isJoiningDataValid, isESIDataValid, isPFDataValid);
            // The employee code series element is added only when _maxCode is positive. With
            // _maxCode 0 the record is saved without it.
            if (_maxCode > 0)
                data.Add(_viewModel.EmpMaxCodeDataXElement(_maxCode, _empSeries));

            // The procedure returns its result as a string. Only a value that parses to a long
            // above 0 counts as success.
            var result = dch.GetResultFromDataBase(SPName.Upsert_EmployeeMst.ToString(), data, TransType.IUPwithoutAdt.ToString());
            long mstId;
            // On a failed parse or a result of 0 or less, nothing below runs: the tree is
            // unchanged, no message is shown and the form keeps its values.
            if (long.TryParse(result, out mstId) && mstId > 0)
            {
                // The tree item gets the database-returned id instead of the one from GetMasterId.
                // Name, Code and Description are stored trimmed, while the other fields are
                // assigned as they are.
                var singleMstTree = new PayRollYearMstTreeViewItem();
                singleMstTree.EmployeeMstData.BaseData.TypeId = masterTypeId;
                singleMstTree.EmployeeMstData.BaseData.Id = mstId;
                singleMstTree.EmployeeMstData.BaseData.Name = _viewModel._employeeMstData.BaseData.Name.Trim();
                singleMstTree.Header = _viewModel._employeeMstData.BaseData.Name.Trim();
                singleMstTree.EmployeeMstData.BaseData.ParentId = foundParentMstId;
                singleMstTree.EmployeeMstData.BaseData.Code = _viewModel._employeeMstData.BaseData.Code.Trim();
                singleMstTree.EmployeeMstData.BaseData.Description = _viewModel._employeeMstData.BaseData.Description.Trim();
                singleMstTree.EmployeeMstData.BaseData.GroupId = _viewModel._employeeMstData.BaseData.GroupId;
                singleMstTree.EmployeeMstData.EmployeeType = _viewModel._employeeMstData.EmployeeType;

                singleMstTree.EmployeeMstData.EmpPersonalInfoData.FirstName = _viewModel._employeeMstData.EmpPersonalInfoData.FirstName;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.LastName = _viewModel._employeeMstData.EmpPersonalInfoData.LastName;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.FatherName = _viewModel._employeeMstData.EmpPersonalInfoData.FatherName;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.Gender = _viewModel._employeeMstData.EmpPersonalInfoData.Gender;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.MartialStatus = _viewModel._employeeMstData.EmpPersonalInfoData.MartialStatus;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.DOB = _viewModel._employeeMstData.EmpPersonalInfoData.DOB;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.BloodGroup = _viewModel._employeeMstData.EmpPersonalInfoData.BloodGroup;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.MarriageDate = _viewModel._employeeMstData.EmpPersonalInfoData.MarriageDate;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.Spouse = _viewModel._employeeMstData.EmpPersonalInfoData.Spouse;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.Nationality = _viewModel._employeeMstData.EmpPersonalInfoData.Nationality;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.ResidentialStatus = _viewModel._employeeMstData.EmpPersonalInfoData.ResidentialStatus;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.PlaceOfBirth = _viewModel._employeeMstData.EmpPersonalInfoData.PlaceOfBirth;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.MobileNo = _viewModel._employeeMstData.EmpPersonalInfoData.MobileNo;
                singleMstTree.EmployeeMstData.EmpPersonalInfoData.Email = _viewModel._employeeMstData.EmpPersonalInfoData.Email;

                singleMstTree.EmployeeMstData.EmpPermanentAddressData.Address1 = _viewModel._employeeMstData.EmpPermanentAddressData.Address1;
                singleMstTree.EmployeeMstData.EmpPermanentAddressData.Address2 = _viewModel._employeeMstData.EmpPermanentAddressData.Address2;
                singleMstTree.EmployeeMstData.EmpPermanentAddressData.City = _viewModel._employeeMstData.EmpPermanentAddressData.City;
                singleMstTree.EmployeeMstData.EmpPermanentAddressData.State = _viewModel._employeeMstData.EmpPermanentAddressData.State;
                singleMstTree.EmployeeMstData.EmpPermanentAddressData.Country = _viewModel._employeeMstData.EmpPermanentAddressData.Country;
                singleMstTree.EmployeeMstData.EmpPermanentAddressData.PinCode = _viewModel._employeeMstData.EmpPermanentAddressData.PinCode;
                singleMstTree.EmployeeMstData.EmpPermanentAddressData.Phone = _viewModel._employeeMstData.EmpPermanentAddressData.Phone;
                singleMstTree.EmployeeMstData.JoiningData.ImagePath = _viewModel._employeeMstData.JoiningData.ImagePath;
                singleMstTree.EmployeeMstData.JoiningData.JoinedOn = _viewModel._employeeMstData.JoiningData.JoinedOn;
                singleMstTree.EmployeeMstData.JoiningData.ConfirmationDate = _viewModel._employeeMstData.JoiningData.ConfirmationDate;
                singleMstTree.EmployeeMstData.JoiningData.Status = _viewModel._employeeMstData.JoiningData.Status;
                singleMstTree.EmployeeMstData.JoiningData.ProbationPeriod = _viewModel._employeeMstData.JoiningData.ProbationPeriod;
                singleMstTree.EmployeeMstData.JoiningData.NoticePeriod = _viewModel._employeeMstData.JoiningData.NoticePeriod;
                singleMstTree.EmployeeMstData.JoiningData.Department = _viewModel._employeeMstData.JoiningData.Department;
                singleMstTree.EmployeeMstData.JoiningData.Designation = _viewModel._employeeMstData.JoiningData.Designation;
                singleMstTree.EmployeeMstData.JoiningData.AccountType = _viewModel._employeeMstData.JoiningData.AccountType;
                singleMstTree.EmployeeMstData.JoiningData.BankName = _viewModel._employeeMstData.JoiningData.BankName;
                singleMstTree.EmployeeMstData.JoiningData.BankBranch = _viewModel._employeeMstData.JoiningData.BankBranch;
                singleMstTree.EmployeeMstData.JoiningData.AccountNo = _viewModel._employeeMstData.JoiningData.AccountNo;
                singleMstTree.EmployeeMstData.JoiningData.AccountName = _viewModel._employeeMstData.JoiningData.AccountName;
                singleMstTree.EmployeeMstData.JoiningData.IFSCCode = _viewModel._employeeMstData.JoiningData.IFSCCode;
                singleMstTree.EmployeeMstData.JoiningData.MICRCode = _viewModel._employeeMstData.JoiningData.MICRCode;
                singleMstTree.EmployeeMstData.JoiningData.BranchDetails = _viewModel._employeeMstData.JoiningData.BranchDetails;

                singleMstTree.EmployeeMstData.JoiningData.NoneedESI = _viewModel._employeeMstData.JoiningData.NoneedESI;
                singleMstTree.EmployeeMstData.JoiningData.ESINo = _viewModel._employeeMstData.JoiningData.ESINo;
                singleMstTree.EmployeeMstData.JoiningData.ESIName = _viewModel._employeeMstData.JoiningData.ESIName;
                singleMstTree.EmployeeMstData.JoiningData.ESIJoiningDate = _viewModel._employeeMstData.JoiningData.ESIJoiningDate;
                singleMstTree.EmployeeMstData.JoiningData.ESIDetails = _viewModel._employeeMstData.JoiningData.ESIDetails;

                singleMstTree.EmployeeMstData.JoiningData.UAN = _viewModel._employeeMstData.JoiningData.UAN;
                singleMstTree.EmployeeMstData.JoiningData.PANNo = _viewModel._employeeMstData.JoiningData.PANNo;
                singleMstTree.EmployeeMstData.JoiningData.NoneedPF = _viewModel._employeeMstData.JoiningData.NoneedPF;
                singleMstTree.EmployeeMstData.JoiningData.PFNumber = _viewModel._employeeMstData.JoiningData.PFNumber;
                singleMstTree.EmployeeMstData.JoiningData.PFJoinDate = _viewModel._employeeMstData.JoiningData.PFJoinDate;
                singleMstTree.EmployeeMstData.JoiningData.FamilyPFNo = _viewModel._employeeMstData.JoiningData.FamilyPFNo;

                singleMstTree.EmployeeMstData.JoiningData.Category = _viewModel._employeeMstData.JoiningData.Category;
                singleMstTree.EmployeeMstData.JoiningData.Periodicity = _viewModel._employeeMstData.JoiningData.Periodicity;
                singleMstTree.EmployeeMstData.JoiningData.LWFJoinDate = _viewModel._employeeMstData.JoiningData.LWFJoinDate;
                singleMstTree.EmployeeMstData.JoiningData.Payment = _viewModel._employeeMstData.JoiningData.Payment;
                singleMstTree.EmployeeMstData.JoiningData.OtherDetails = _viewModel._employeeMstData.JoiningData.OtherDetails;

                // Copies every position row except the last; the last row is never copied.
                // Example: with three rows, the first two are added. An empty list skips the loop,
                // so the Count - 1 index is never evaluated.
                foreach (var item in _viewModel._employeeMstData.PositionDataSource)
                {
                    if (item != _viewModel._employeeMstData.PositionDataSource[_viewModel._employeeMstData.PositionDataSource.Count - 1])
                        singleMstTree.EmployeeMstData.PositionDataSource.Add(item);
                }
                // Same rule for salary rows: the final element of SalaryDataSource is not copied.
                foreach (var item in _viewModel._employeeMstData.SalaryDataSource)
                {
                    if (item != _viewModel._employeeMstData.SalaryDataSource[_viewModel._employeeMstData.SalaryDataSource.Count - 1])
                        singleMstTree.EmployeeMstData.SalaryDataSource.Add(item);
                }

                // Adding the item to the flat list makes the duplicate-name checks above see the
                // new name from now on.
                mstTreeViewItemList.Add(singleMstTree);
                if (_viewModel._employeeMstData.GroupData != null && _viewModel._employeeMstData.GroupData.Id > 0)
                {
                    // The parent is looked up in the flat list by the selected group's Id, and
                    // index 0 is used. A group id with no match in the list would throw at this
                    // point.
                    var parentMstTree = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Id.Equals(_viewModel._employeeMstData.GroupData.Id)).ToList();
                    parentMstTree[0].Items.Add(singleMstTree);
                    // A new group (GroupId 1) is shown in bold and added to GroupList, so it can
                    // be picked as a parent right away.
                    if (singleMstTree.EmployeeMstData.BaseData.GroupId == 1)
                    {
                        singleMstTree.FontWeight = FontWeights.Bold;
                        var dbMstType = new MstType();
                        dbMstType.Id = mstId;
                        dbMstType.Name = singleMstTree.EmployeeMstData.BaseData.Name;
                        _viewModel.GroupList.Add(dbMstType);
                        // ItemsSource is set to null before being set again. Setting the same list
                        // instance again would not be a property change, so the combo would not
                        // pick up the added group.
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;

                    }
                    else
                    {
                        singleMstTree.FontWeight = FontWeights.Normal;
                    }
                }
                else
                {
                    // Without a selected group the item goes straight onto the tree view's root
                    // Items. A group created here gets the same bold style and combo refresh as
                    // above.
                    if (singleMstTree.EmployeeMstData.BaseData.GroupId == 1)
                    {
                        singleMstTree.FontWeight = FontWeights.Bold;
                        var dbMstType = new MstType();
                        dbMstType.Id = mstId;
                        dbMstType.Name = singleMstTree.EmployeeMstData.BaseData.Name;
                        _viewModel.GroupList.Add(dbMstType);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        singleMstTree.FontWeight = FontWeights.Normal;
                    }
                    masterTreeView.Items.Add(singleMstTree);
                }

                // The isMaster flag alone chooses the success text. Both texts are shown with
                // MessageType.Error.
                if (isMaster)
                {
                    msh.MessageBox(MessageType.Error, "Master Created Successfully.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Group Created Successfully.");
                }
                // The new item is left unselected, and ClearAllControls then resets the form for
                // the next entry.
                singleMstTree.IsSelected = false;
                ClearAllControls();
            }
        }
    }
}
