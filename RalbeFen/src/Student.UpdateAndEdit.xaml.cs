/*
 * Saves edits to a student master record, loads a selected record into the edit form, and restores
 * inactive masters for the student control. Editing is a round trip. EditMasterProcess copies the
 * selected tree item's data into _viewModel._studentMstData and fetches branch and academic data
 * from the database. UpdateProcessForTheEditedMst sends the view model to stored procedures,
 * copies the saved values back onto the same tree item, and may move the item to a new parent
 * node. The editMode flag, the tree selection and the view model are shared between these steps.
 * The tree item holds its own row objects, so edits only reach it when the update succeeds.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Education = PrivoLia;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class Student : UserControl, IMaster
    {
        #region UpdateProcessForTheEditedMst
        /// <summary>
        /// Saves the record currently loaded in the form and then mirrors the saved values onto the
        /// selected tree item. The tree item is updated only when the master update returns an
        /// empty string, which this code treats as success. Any exception from the data calls or
        /// from a missing object is caught and shown as an error message.
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // The `as` cast gives null when nothing is selected or the selection is another
                // item type. In that case the first member access on item throws, and the catch
                // shows the message.
                EducationManagementTreeViewItem item = masterTreeView.SelectedItem as EducationManagementTreeViewItem;
                // The view model's ParentId is set from the chosen group before the XML is built,
                // so the saved data carries the new parent. The tree item still holds its old
                // ParentId at this point, which lets the comparison below detect a move between
                // groups.
                _viewModel._studentMstData.BaseData.ParentId = _viewModel._studentMstData.GroupData.Id;
                // These two flags decide which sections go into the saved XML. They are reused
                // later to give the tree item either fresh general and bank data or empty objects.
                bool studGenInfoAndBankInfoEntered = _viewModel.EnteredStudentDataIsValid();
                bool bankDataEntered = _viewModel.EnteredBanktDataIsValid();
                XElement saveStudMstData = _viewModel.StudentMstXElementData(studGenInfoAndBankInfoEntered, bankDataEntered);
                XElement saveManualAttenadance = _viewModel.GetManualAttendanceData();
                // The master update and the manual attendance save both run before the result is
                // checked. The attendance save therefore happens even when the master update
                // reports an error.
                string result2 = dch.GetResultFromDataBase(SPName.MstSP.ToString(), saveStudMstData, TransType.Update.ToString());
                string result = dch.GetResultFromDataBase(SPName.StudentSP.ToString(), saveManualAttenadance, TransType.StudManualAttSetting.ToString());
                // A non-empty result means the update failed. Nothing is copied to the tree item
                // and focus returns to the name box.
                if (string.IsNullOrEmpty(result2))
                {
                    // Name, code and description are trimmed before they are stored, so the tree
                    // header and the cached data match what the form shows without edge spaces.
                    item.Header = _viewModel._studentMstData.BaseData.Name.Trim();
                    item._studentMstData.BaseData.Name = _viewModel._studentMstData.BaseData.Name.Trim();
                    item._studentMstData.BaseData.Code = _viewModel._studentMstData.BaseData.Code.Trim();
                    item._studentMstData.BaseData.Description = _viewModel._studentMstData.BaseData.Description.Trim();
                    item._studentMstData.BaseData.GroupId = _viewModel._studentMstData.BaseData.GroupId;
                    item._studentMstData.BaseData.RoleId = _viewModel._studentMstData.BaseData.RoleId;
                    item._studentMstData.WebLoginInfoData.LoginName = _viewModel._studentMstData.WebLoginInfoData.LoginName;
                    item._studentMstData.WebLoginInfoData.LoginPassword = _viewModel._studentMstData.WebLoginInfoData.LoginPassword;
                    item._studentMstData.ImagePath = _viewModel._studentMstData.ImagePath;
                    item._studentMstData.FatherImagePath = _viewModel._studentMstData.FatherImagePath;
                    item._studentMstData.SignaturePath = _viewModel._studentMstData.SignaturePath;
                    // The three row lists are emptied first, because the loops below refill them
                    // from the view model and would otherwise add duplicates.
                    item._studentMstData.PreviousEduInfoDataSource.Clear();
                    item._studentMstData.OtherActivitiesDataSource.Clear();
                    item._studentMstData.OptionalSubjectsDataSource.Clear();
                    // This runs when the record moved to another group. The item is taken out of
                    // its old group node, or out of the root when no old group node is found. It
                    // is then added under the new group node, or at the root only when
                    // BaseData.Group.Id is zero.
                    if (item._studentMstData.BaseData.ParentId != _viewModel._studentMstData.BaseData.ParentId)
                    {
                        // The old parent is found by matching the item's stored ParentId against
                        // the Id of every cached tree item. The first match is used.
                        List<EducationManagementTreeViewItem> groupListexistingMst = EducationManagementTreeViewItemList
                                                                                    .Where(x => x._studentMstData.BaseData.Id.Equals(item._studentMstData.BaseData.ParentId)).ToList();
                        if (groupListexistingMst.Count > 0)
                        {
                            groupListexistingMst[0].Items.Remove(item);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(item);
                        }
                        List<EducationManagementTreeViewItem> groupListnewMst = EducationManagementTreeViewItemList
                                                                                    .Where(x => x._studentMstData.BaseData.Id.Equals(_viewModel._studentMstData.BaseData.ParentId)).ToList();
                        if (groupListnewMst.Count > 0)
                        {
                            groupListnewMst[0].Items.Add(item);
                        }
                        else if (_viewModel._studentMstData.BaseData.Group.Id == 0)
                        {
                            masterTreeView.Items.Add(item);
                        }
                    }

                    // ParentId is updated only after the move logic has used the old value.
                    // Setting it earlier would make both parents look equal and the move would be
                    // skipped.
                    item._studentMstData.BaseData.ParentId = _viewModel._studentMstData.GroupData.Id;
                    // Every row except the last is copied. This matches the blank entry row that
                    // EditMasterProcess appends for new input. For example, with three rows (two
                    // real and one blank), i becomes 1, 2 and 3, and only rows 1 and 2 are added.
                    // With only the blank row, nothing is copied.
                    if (_viewModel._studentMstData.PreviousEduInfoDataSource.Count > 0)
                    {
                        int i = 0;
                        foreach (PreviousEducationInfoData previousEduInfoData in _viewModel._studentMstData.PreviousEduInfoDataSource)
                        {
                            i++;
                            if (i < _viewModel._studentMstData.PreviousEduInfoDataSource.Count)
                            {
                                item._studentMstData.PreviousEduInfoDataSource.Add(previousEduInfoData);
                            }
                        }
                    }
                    // Optional subjects follow the same rule as previous education: the trailing
                    // blank row is left out by stopping before i reaches Count.
                    if (_viewModel._studentMstData.OptionalSubjectsDataSource.Count > 0)
                    {
                        int i = 0;
                        foreach (Education.SubjectData optional in _viewModel._studentMstData.OptionalSubjectsDataSource)
                        {
                            i++;

                            if (i < _viewModel._studentMstData.OptionalSubjectsDataSource.Count)
                            {
                                item._studentMstData.OptionalSubjectsDataSource.Add(optional);
                            }

                        }
                    }
                    // Other activities also drop the final blank row. The row objects are added by
                    // reference from the view model's list.
                    if (_viewModel._studentMstData.OtherActivitiesDataSource.Count > 0)
                    {
                        int i = 0;
                        foreach (OtherActivitiesData otherActivitiesData in _viewModel._studentMstData.OtherActivitiesDataSource)
                        {
                            i++;
                            if (i < _viewModel._studentMstData.OtherActivitiesDataSource.Count)
                            {
                                item._studentMstData.OtherActivitiesDataSource.Add(otherActivitiesData);
                            }
                        }
                    }
                    // When the general-info validation did not pass, the tree item gets a new
                    // empty StudentGeneralInfoData. This keeps the cache from holding values that
                    // were not included in the save.
                    if (studGenInfoAndBankInfoEntered)
                    {
                        item._studentMstData.StudentGenInfo = _viewModel.GetStudentGeneralInfoAndAddressData();
                    }
                    else
                    {
                        item._studentMstData.StudentGenInfo = new StudentGeneralInfoData();
                    }
                    // Bank details follow the same pattern. The item receives freshly built data
                    // only when the bank section passed validation, and an empty BankDetailsData
                    // otherwise.
                    if (bankDataEntered)
                    {
                        item._studentMstData.BankDetails = _viewModel.GetBankDetailsData();
                    }
                    else
                    {
                        item._studentMstData.BankDetails = new BankDetailsData();
                    }
                    // The current academic data must be on the item before
                    // UpdateDetailsInAdmission runs, because that method reads admission number,
                    // roll number and section from the item.
                    item._studentMstData.CurrentAcademicInfoData = _viewModel.GeCurrentAcademicDetailsData();
                    item._studentMstData.ManualAttendanceData = _viewModel.GetManualAttendanceDataAtUpdate();

                    // Admission details are sent in a separate stored-procedure call after the
                    // master update. Its result is not checked here.
                    UpdateDetailsInAdmission(item);
                    string admnoFromAdmn = item._studentMstData.CurrentAcademicInfoData.AdmissionNo;
                    // The saved admission number is added to admissionNosList when it is not
                    // empty. An empty number is skipped.
                    if (!string.IsNullOrEmpty(admnoFromAdmn)) admissionNosList.Add(admnoFromAdmn);
                    msh.MessageBox(MessageType.OK, "Master Updated Successfully.");
                    // Edit mode is left, the selection is cleared and the form is emptied. The
                    // next double click or edit action then starts a clean load.
                    editMode = false;
                    item.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion
        #region CreateDataInAdmission
        /// <summary>
        /// Builds a Student/StudentData element holding the student id, admission number, roll
        /// number and current section id, and sends it with the CreateStudentAdmnDetails
        /// transaction. A null Section on the academic data throws here, and the caller's catch
        /// handles it.
        /// </summary>
        private void UpdateDetailsInAdmission(EducationManagementTreeViewItem item)
        {
            XElement saveData = new XElement("Student", new XElement("StudentData", new XAttribute("StudentId", item._studentMstData.BaseData.Id),
                                                                                         new XAttribute("AdmissionNo", item._studentMstData.CurrentAcademicInfoData.AdmissionNo),
                                                                                        new XAttribute("RollNo", item._studentMstData.CurrentAcademicInfoData.RollNo),
                                                                                         new XAttribute("CurrentSectionId", item._studentMstData.CurrentAcademicInfoData.Section.Id)));
            string result = dch.GetResultFromDataBase(SPName.MstSP.ToString(), saveData, TransType.CreateStudentAdmnDetails.ToString());
        }
        #endregion
        #region masterTreeView_MouseDoubleClick
        /// <summary>
        /// The context-menu edit and the tree double click both go through EditMasterProcess, so
        /// there is one loading path for the form.
        /// </summary>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditMasterProcess();
        }
        private void masterTreeView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            EditMasterProcess();
        }
        #endregion
        /// <summary>
        /// Loads the selected tree item into the form for editing. Items with GroupId zero are
        /// treated as student records and copied field by field into the view model. Any other item
        /// goes to GroupCreationORUpdationProcess. Nothing happens when the tree has no selection.
        /// </summary>
        private void EditMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                try
                {
                    // The form is cleared before editMode is set and values are copied in, so
                    // leftovers from an earlier record cannot mix with the selected one.
                    ClearAndFocus();
                    editMode = true;
                    EducationManagementTreeViewItem item = masterTreeView.SelectedItem as EducationManagementTreeViewItem;
                    if (item._studentMstData.BaseData.GroupId == 0)
                    {
                        lblGroupMandatory.Text = "*";
                        comboGroup.IsEnabled = true;
                        lblMessage.Text = "Edit Master";
                        long groupid = item._studentMstData.BaseData.Id;
                        _viewModel._studentMstData.BaseData.Id = item._studentMstData.BaseData.Id;
                        _viewModel._studentMstData.BaseData.TypeId = item._studentMstData.BaseData.TypeId;
                        _viewModel._studentMstData.BaseData.Name = item._studentMstData.BaseData.Name;
                        _viewModel._studentMstData.BaseData.Code = item._studentMstData.BaseData.Code;
                        _viewModel._studentMstData.BaseData.Description = item._studentMstData.BaseData.Description;
                        _viewModel._studentMstData.BaseData.GroupId = item._studentMstData.BaseData.GroupId;
                        _viewModel._studentMstData.WebLoginInfoData.LoginName = item._studentMstData.WebLoginInfoData.LoginName;
                        _viewModel._studentMstData.WebLoginInfoData.LoginPassword = item._studentMstData.WebLoginInfoData.LoginPassword;
                        // A MstId query asks whether this master already has an admission. A
                        // non-empty answer locks the academic year, class and branch panels so
                        // those choices cannot be changed on the edit form.
                        XElement stdDetails = new XElement("Student", new XElement("StudentData", new XAttribute("MstId", item._studentMstData.BaseData.Id)));
                        string admnExists = dch.GetResultFromDataBase(SPName.StudentAdmissionSP.ToString(), stdDetails, TransType.AdmittedStudentOrNot.ToString());
                        if (!string.IsNullOrEmpty(admnExists))
                        {
                            spAcademicYear.IsEnabled = false; spClass.IsEnabled = false; spBranch.IsEnabled = false;
                        }
                        // The image path is copied only when it is set. The bitmap is built only
                        // when the file exists on disk, because a missing file would make the
                        // BitmapImage load fail. Otherwise the photo is cleared.
                        if (!string.IsNullOrEmpty(item._studentMstData.ImagePath))
                        {
                            _viewModel._studentMstData.ImagePath = item._studentMstData.ImagePath;
                            if (File.Exists(_viewModel._studentMstData.ImagePath))
                            {
                                BitmapImage image = new BitmapImage(new Uri(_viewModel._studentMstData.ImagePath));

                                imgPhoto.Source = image;
                            }
                            else
                            {
                                ClearImage();
                            }
                        }
                        else
                        {
                            ClearImage();
                        }
                        // The second image uses the same checks as the first, with its own clear
                        // method for the second photo control.
                        if (!string.IsNullOrEmpty(item._studentMstData.FatherImagePath))
                        {
                            _viewModel._studentMstData.FatherImagePath = item._studentMstData.FatherImagePath;

                            if (File.Exists(_viewModel._studentMstData.FatherImagePath))
                            {
                                BitmapImage image = new BitmapImage(new Uri(_viewModel._studentMstData.FatherImagePath));

                                img2Photo.Source = image;
                            }
                            else
                            {
                                ClearImage2();
                            }
                        }
                        else
                        {
                            ClearImage2();
                        }

                        // The view model lists are emptied before copying. Each row is rebuilt as
                        // a new object, so edits in the grids do not touch the tree item's rows
                        // until an update succeeds.
                        _viewModel._studentMstData.PreviousEduInfoDataSource.Clear();
                        _viewModel._studentMstData.OtherActivitiesDataSource.Clear();
                        _viewModel._studentMstData.OptionalSubjectsDataSource.Clear();

                        if (item._studentMstData.PreviousEduInfoDataSource.Count > 0)
                        {
                            foreach (PreviousEducationInfoData previousEduInfoData in item._studentMstData.PreviousEduInfoDataSource)
                            {
                                PreviousEducationInfoData inf = new PreviousEducationInfoData();
                                inf.AcademicYear = previousEduInfoData.AcademicYear;
                                inf.Board = previousEduInfoData.Board;
                                inf.Class = previousEduInfoData.Class;
                                inf.Grade = previousEduInfoData.Grade;
                                inf.Institute = previousEduInfoData.Institute;
                                inf.Marks = previousEduInfoData.Marks;
                                _viewModel._studentMstData.PreviousEduInfoDataSource.Add(inf);
                            }
                            // A blank row is appended after the copied rows so the grid has an
                            // empty line for new input. The update path leaves this last row out
                            // when copying back.
                            _viewModel._studentMstData.PreviousEduInfoDataSource.Add(new PreviousEducationInfoData());
                        }
                        else
                        {
                            _viewModel._studentMstData.PreviousEduInfoDataSource.Add(new PreviousEducationInfoData());
                        }

                        if (item._studentMstData.OtherActivitiesDataSource.Count > 0)
                        {
                            foreach (OtherActivitiesData otherActivitiesData in item._studentMstData.OtherActivitiesDataSource)
                            {
                                OtherActivitiesData otherInfo = new OtherActivitiesData();
                                otherInfo.Activity = otherActivitiesData.Activity;
                                otherInfo.Info = otherActivitiesData.Info;
                                _viewModel._studentMstData.OtherActivitiesDataSource.Add(otherInfo);
                            }
                            _viewModel._studentMstData.OtherActivitiesDataSource.Add(new OtherActivitiesData());
                        }
                        else
                        {
                            _viewModel._studentMstData.OtherActivitiesDataSource.Add(new OtherActivitiesData());
                        }

                        if (item._studentMstData.OptionalSubjectsDataSource.Count > 0)
                        {
                            foreach (Education.SubjectData subjectData in item._studentMstData.OptionalSubjectsDataSource)
                            {
                                Education.SubjectData optionalInfo = new Education.SubjectData();
                                optionalInfo.Subject = subjectData.Subject;

                                // The subject type is not copied from the stored row. It is looked
                                // up again from the subject id through
                                // FillSubjectTypeBasedonSubject.
                                string type = FillSubjectTypeBasedonSubject(optionalInfo.Subject.Id);
                                optionalInfo.SubjectType = type;

                                optionalInfo.Description = subjectData.Description;
                                _viewModel._studentMstData.OptionalSubjectsDataSource.Add(optionalInfo);
                            }
                            _viewModel._studentMstData.OptionalSubjectsDataSource.Add(new Education.SubjectData());
                        }
                        else
                        {
                            _viewModel._studentMstData.OptionalSubjectsDataSource.Add(new Education.SubjectData());
                        }
                        // General info and bank details are copied value by value into the view
                        // model's existing objects, not by replacing the objects. Any bindings
                        // held on those objects therefore stay attached.
                        _viewModel._studentMstData.StudentGenInfo.Address1 = item._studentMstData.StudentGenInfo.Address1;
                        _viewModel._studentMstData.StudentGenInfo.Address2 = item._studentMstData.StudentGenInfo.Address2;
                        _viewModel._studentMstData.StudentGenInfo.Address3 = item._studentMstData.StudentGenInfo.Address3;
                        _viewModel._studentMstData.StudentGenInfo.Age = item._studentMstData.StudentGenInfo.Age;
                        _viewModel._studentMstData.StudentGenInfo.BloodGroup = item._studentMstData.StudentGenInfo.BloodGroup;
                        _viewModel._studentMstData.StudentGenInfo.Caste = item._studentMstData.StudentGenInfo.Caste;
                        _viewModel._studentMstData.StudentGenInfo.City = item._studentMstData.StudentGenInfo.City;
                        _viewModel._studentMstData.StudentGenInfo.Country = item._studentMstData.StudentGenInfo.Country;
                        _viewModel._studentMstData.StudentGenInfo.DOB = item._studentMstData.StudentGenInfo.DOB;
                        _viewModel._studentMstData.StudentGenInfo.Document1 = item._studentMstData.StudentGenInfo.Document1;
                        _viewModel._studentMstData.StudentGenInfo.Document2 = item._studentMstData.StudentGenInfo.Document2;
                        _viewModel._studentMstData.StudentGenInfo.Email = item._studentMstData.StudentGenInfo.Email;
                        _viewModel._studentMstData.StudentGenInfo.Father = item._studentMstData.StudentGenInfo.Father;
                        _viewModel._studentMstData.StudentGenInfo.Gender = item._studentMstData.StudentGenInfo.Gender;
                        _viewModel._studentMstData.StudentGenInfo.Guardian = item._studentMstData.StudentGenInfo.Guardian;
                        _viewModel._studentMstData.StudentGenInfo.Height = item._studentMstData.StudentGenInfo.Height;
                        _viewModel._studentMstData.StudentGenInfo.IdentityMark1 = item._studentMstData.StudentGenInfo.IdentityMark1;
                        _viewModel._studentMstData.StudentGenInfo.IdentityMark2 = item._studentMstData.StudentGenInfo.IdentityMark2;
                        _viewModel._studentMstData.StudentGenInfo.MobileNo = item._studentMstData.StudentGenInfo.MobileNo;
                        _viewModel._studentMstData.StudentGenInfo.Mother = item._studentMstData.StudentGenInfo.Mother;
                        _viewModel._studentMstData.StudentGenInfo.MotherTongue = item._studentMstData.StudentGenInfo.MotherTongue;
                        _viewModel._studentMstData.StudentGenInfo.Nationality = item._studentMstData.StudentGenInfo.Nationality;
                        _viewModel._studentMstData.StudentGenInfo.PIN = item._studentMstData.StudentGenInfo.PIN;
                        _viewModel._studentMstData.StudentGenInfo.Profession = item._studentMstData.StudentGenInfo.Profession;
                        _viewModel._studentMstData.StudentGenInfo.Sibblings = item._studentMstData.StudentGenInfo.Sibblings;
                        _viewModel._studentMstData.StudentGenInfo.State = item._studentMstData.StudentGenInfo.State;
                        _viewModel._studentMstData.StudentGenInfo.Weight = item._studentMstData.StudentGenInfo.Weight;

                        _viewModel._studentMstData.BankDetails.BankName = item._studentMstData.BankDetails.BankName;
                        _viewModel._studentMstData.BankDetails.AccountNo = item._studentMstData.BankDetails.AccountNo;
                        _viewModel._studentMstData.BankDetails.BankBranch = item._studentMstData.BankDetails.BankBranch;
                        _viewModel._studentMstData.BankDetails.IFSCCode = item._studentMstData.BankDetails.IFSCCode;

                        _viewModel._studentMstData.StudentGenInfo.AadharCardNo = item._studentMstData.StudentGenInfo.AadharCardNo;
                        _viewModel._studentMstData.StudentGenInfo.CertificateNo = item._studentMstData.StudentGenInfo.CertificateNo;
                        _viewModel._studentMstData.StudentGenInfo.IncomeCertificateNo = item._studentMstData.StudentGenInfo.IncomeCertificateNo;
                        _viewModel._studentMstData.StudentGenInfo.PreviousClass = item._studentMstData.StudentGenInfo.PreviousClass;
                        _viewModel._studentMstData.StudentGenInfo.PassedInOneAttempt = item._studentMstData.StudentGenInfo.PassedInOneAttempt;
                        _viewModel._studentMstData.StudentGenInfo.NameOfCollege = item._studentMstData.StudentGenInfo.NameOfCollege;
                        _viewModel._studentMstData.StudentGenInfo.MartialStatus = item._studentMstData.StudentGenInfo.MartialStatus;
                        _viewModel._studentMstData.StudentGenInfo.AnnualIncome = item._studentMstData.StudentGenInfo.AnnualIncome;
                        _viewModel._studentMstData.StudentGenInfo.TestHTNo = item._studentMstData.StudentGenInfo.TestHTNo;
                        _viewModel._studentMstData.StudentGenInfo.MarksinEntranceTest = item._studentMstData.StudentGenInfo.MarksinEntranceTest;
                        _viewModel._studentMstData.StudentGenInfo.ExtraActivity = item._studentMstData.StudentGenInfo.ExtraActivity;
                        _viewModel._studentMstData.StudentGenInfo.GamesAndSports = item._studentMstData.StudentGenInfo.GamesAndSports;
                        _viewModel._studentMstData.StudentGenInfo.SSCHTNo = item._studentMstData.StudentGenInfo.SSCHTNo;
                        _viewModel._studentMstData.StudentGenInfo.InterHTNo = item._studentMstData.StudentGenInfo.InterHTNo;
                        _viewModel._studentMstData.StudentGenInfo.QualifyingExam = item._studentMstData.StudentGenInfo.QualifyingExam;
                        _viewModel._studentMstData.StudentGenInfo.PreviousGroup = item._studentMstData.StudentGenInfo.PreviousGroup;
                        _viewModel._studentMstData.StudentGenInfo.Medium = item._studentMstData.StudentGenInfo.Medium;
                        _viewModel._studentMstData.StudentGenInfo.MarksPercentage = item._studentMstData.StudentGenInfo.MarksPercentage;
                        _viewModel._studentMstData.StudentGenInfo.MarksInEnglish = item._studentMstData.StudentGenInfo.MarksInEnglish;

                        // One MstId element is reused for both the branch query and the current
                        // academic data query below.
                        XElement stdMstId = new XElement("Student", new XElement("StudentData", new XAttribute("MstId", item._studentMstData.BaseData.Id)));

                        // The branch is resolved from the BranchId attribute of each returned
                        // element. Each element overwrites the previous one, so the last element
                        // with a BranchId wins. The branch is then matched against BranchList. An
                        // empty result clears the branch.
                        string resultforgetbranchwithgroup = dch.GetResultFromDataBase(SPName.MstSP.ToString(), stdMstId, TransType.GetBranchDataBasedOnGroup.ToString());
                        if (!string.IsNullOrEmpty(resultforgetbranchwithgroup))
                        {
                            XElement xelementofresult2 = XElement.Parse(resultforgetbranchwithgroup);
                            foreach (XElement xele in xelementofresult2.Elements())
                            {
                                if (xele.Attribute("BranchId") != null)
                                {
                                    CommonMstData foundbranchlist = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("BranchId").Value);
                                    _viewModel._studentMstData.Branch = lh.ValidateWithGivenIdAndList(foundbranchlist, _viewModel.BranchList);                                   
                                }
                            }
                        }
                        else
                        {
                            _viewModel._studentMstData.Branch = null;
                        }
                        // Current academic data is read from every returned element, and each
                        // element overwrites the previous values. The AcademicYearId, ClassId,
                        // SectionId, AdmissionNo, RollNo, DOJ and BranchId attributes must all be
                        // present; a missing one throws and the catch reports it. When the query
                        // returns nothing, the academic fields keep whatever the earlier clear
                        // left in them.
                        string result = dch.GetResultFromDataBase(SPName.AcademicDataSP.ToString(), stdMstId, TransType.GetCurrentAcademicData.ToString());
                        if (!string.IsNullOrEmpty(result))
                        {
                            XElement xelementofresult = XElement.Parse(result);
                            foreach (XElement xele in xelementofresult.Elements())
                            {
                                _viewModel._studentMstData.CurrentAcademicInfoData.AcademicYear = lh.GetCommonMstDataByGivenList(xele.Attribute("AcademicYearId").Value, _viewModel.AcademicYearList);
                                _viewModel._studentMstData.CurrentAcademicInfoData.Class = lh.GetCommonMstDataByGivenList(xele.Attribute("ClassId").Value, _viewModel.ClassList);
                                _viewModel._studentMstData.CurrentAcademicInfoData.Section = lh.GetCommonMstDataByGivenList(xele.Attribute("SectionId").Value, _viewModel.SectionList);
                                _viewModel._studentMstData.CurrentAcademicInfoData.AdmissionNo = xele.Attribute("AdmissionNo").Value;
                                _viewModel._studentMstData.CurrentAcademicInfoData.RollNo = xele.Attribute("RollNo").Value;
                                // DOJ is parsed with Convert.ToDateTime, which uses the current
                                // culture's date format.
                                _viewModel._studentMstData.CurrentAcademicInfoData.DOJ = Convert.ToDateTime(xele.Attribute("DOJ").Value);
                                _viewModel._studentMstData.CurrentAcademicInfoData.RegVNo = Convert.ToInt64(xele.Attribute("BranchId").Value);

                                // The loaded admission number is also kept in the admissionNo
                                // field, outside the view model, for use elsewhere in the control.
                                admissionNo = _viewModel._studentMstData.CurrentAcademicInfoData.AdmissionNo;
                            }

                        }                      
                        // All fifteen manual attendance values are copied from the tree item so
                        // the attendance inputs show the stored figures.
                        _viewModel._studentMstData.ManualAttendanceData.Attendance1 = item._studentMstData.ManualAttendanceData.Attendance1;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance2 = item._studentMstData.ManualAttendanceData.Attendance2;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance3 = item._studentMstData.ManualAttendanceData.Attendance3;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance4 = item._studentMstData.ManualAttendanceData.Attendance4;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance5 = item._studentMstData.ManualAttendanceData.Attendance5;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance6 = item._studentMstData.ManualAttendanceData.Attendance6;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance7 = item._studentMstData.ManualAttendanceData.Attendance7;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance8 = item._studentMstData.ManualAttendanceData.Attendance8;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance9 = item._studentMstData.ManualAttendanceData.Attendance9;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance10 = item._studentMstData.ManualAttendanceData.Attendance10;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance11 = item._studentMstData.ManualAttendanceData.Attendance11;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance12 = item._studentMstData.ManualAttendanceData.Attendance12;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance13 = item._studentMstData.ManualAttendanceData.Attendance13;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance14 = item._studentMstData.ManualAttendanceData.Attendance14;
                        _viewModel._studentMstData.ManualAttendanceData.Attendance15 = item._studentMstData.ManualAttendanceData.Attendance15;
                    }
                    else
                    {
                        GroupCreationORUpdationProcess();
                    }
                }
                catch (Exception ex)
                {
                    msh.MessageBox(MessageType.Error, ex.Message);
                }
            }
        }
        #region ShowInactiveMaster
        /// <summary>
        /// Public entry point that only forwards to ShowInactiveMastersProcess. It is also what the
        /// dialog path calls again to reopen the list.
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }
        /// <summary>
        /// The master list is refreshed first, and then the inactive masters of this control's
        /// MasterTypeId are fetched and shown in a dialog. If the user marks items to restore, they
        /// are updated in the database and in the cached tree items, and the tree is reloaded. An
        /// empty query result only shows a message.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                RefreshProcess();
                XElement saveData = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));
                string result = dch.GetResultFromDataBase(SPName.MasterTypeSelectDataSP.ToString(), saveData, TransType.GetInactiveMasters.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xmlRoot = XElement.Parse(result);
                    ShowInactiveMastersWindow inactiveMstWin = new ShowInactiveMastersWindow(xmlRoot, MasterTypeId);
                    inactiveMstWin.cwin.ShowDialog();
                    // The restore path runs only when the dialog reports that its inactive action
                    // was used and at least one item was returned. An empty or null list leaves
                    // everything unchanged.
                    if (inactiveMstWin.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> lst = inactiveMstWin.BaseMstTreeViewItemList;
                        if (lst != null && lst.Count > 0)
                        {
                            // One XML element built from the chosen items is used for both the
                            // UpdateInactiveMasters call and the follow-up MstSP call.
                            XElement xe = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(lst);
                            string xx = dch.GetResultFromDataBase(SPName.MasterTypeSelectDataSP.ToString(), xe, TransType.UpdateInactiveMasters.ToString());
                            // The second call and the local changes run only when the first update
                            // returns an empty string, which this code treats as success.
                            if (string.IsNullOrEmpty(xx))
                            {
                                string xy = dch.GetResultFromDataBase(SPName.MstSP.ToString(), xe, TransType.MakeMasterInActiveFromInactiveMst.ToString());

                                // Each restored item is matched by Id against the cached tree
                                // items, and the first match gets Inactive set to 0. Items without
                                // a match in the cache are skipped.
                                foreach (BaseMstTreeViewItem item in lst)
                                {

                                    List<EducationManagementTreeViewItem> collegeMstList = EducationManagementTreeViewItemList
                                                                                .Where(x => x._studentMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList();

                                    if (collegeMstList != null && collegeMstList.Count > 0)
                                        collegeMstList[0]._studentMstData.BaseData.Inactive = 0;
                                    else { }
                                }
                                // The tree is rebuilt from the cached item list, so the changed
                                // Inactive values decide what is shown.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, EducationManagementTreeViewItemList);
                            }
                        }
                    }
                    else
                    {
                        // When the dialog closes through OK without the inactive action,
                        // ShowInactiveMasters is called again. This refreshes and reopens the
                        // list, and it can repeat as long as the user keeps choosing OK.
                        if (inactiveMstWin.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.OK, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion
        #region renameMenuItem_Click
        /// <summary>
        /// The rename menu item forwards to RenameProcess.
        /// </summary>
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }
        #endregion
       
    }
}
