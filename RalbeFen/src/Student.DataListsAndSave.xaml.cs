/*
 * Turns XML elements into the student record's data objects and saves a new student master, then
 * places it in the master tree. Each Get reader takes one element and copies its attributes into a
 * new or passed-in object, resolving id attributes against lookup lists on _viewModel; the list
 * readers make one entry per child element. The tree methods rebuild a TreeView from a flat item
 * list by ParentId and record every attached item in _treeList. SaveMaster runs field,
 * admission-number and further checks in order before editMode picks insert or update, and a
 * successful insert updates EducationManagementTreeViewItemList, the tree, the group combo and
 * admissionNosList so later checks see the new record.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml.Linq;
using Window = System.Windows.Window;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class Student : UserControl, IMaster, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Builds one SubjectData per child element of dataXEle, in document order; an element with
        /// no children yields an empty collection. SubjectId is resolved against
        /// _viewModel.OptionalSubjectsList, so that list must be filled first. A child lacking
        /// SubjectId or Description makes Attribute return null and .Value throw
        /// NullReferenceException, which nothing here catches.
        /// </summary>
        public ObservableCollection<SubjectData> GetSubjectDataList(XElement dataXEle)
        {
            ObservableCollection<SubjectData> dataList = new ObservableCollection<SubjectData>();
            foreach (XElement xEle in dataXEle.Elements())
            {
                SubjectData data = new SubjectData();
                data.Subject = lh.GetCommonMstDataByGivenList(xEle.Attribute("SubjectId").Value, _viewModel.OptionalSubjectsList);
                data.Description = xEle.Attribute("Description").Value;
                dataList.Add(data);
            }
            return dataList;
        }

        /// <summary>
        /// Copies four attributes into a new BankDetailsData; the Branch attribute fills
        /// BankBranch. All four must be present on the element, since a missing one makes .Value
        /// throw.
        /// </summary>
        public BankDetailsData GetStudentBankDetails(XElement xele)
        {
            BankDetailsData data = new BankDetailsData();
            data.BankName = xele.Attribute("BankName").Value;
            data.AccountNo = xele.Attribute("AccountNo").Value;
            data.BankBranch = xele.Attribute("Branch").Value;
            data.IFSCCode = xele.Attribute("IFSCCode").Value;
            return data;
        }

        /// <summary>
        /// DOJ is parsed with Convert.ToDateTime under the current culture, so a malformed or empty
        /// date throws FormatException. The four id attributes are resolved against the academic
        /// year, course, class and section lists on _viewModel.
        /// </summary>
        public CurrentAcademicInfoData GetCurrentAcademicInfoData(XElement xele)
        {
            CurrentAcademicInfoData data = new CurrentAcademicInfoData();
            data.DOJ = Convert.ToDateTime(xele.Attribute("DOJ").Value);
            data.AcademicYear = lh.GetCommonMstDataByGivenList(xele.Attribute("AcademicYearId").Value, _viewModel.AcademicYearList);
            data.Course = lh.GetCommonMstDataByGivenList(xele.Attribute("CourseId").Value, _viewModel.CourseList);
            data.Class = lh.GetCommonMstDataByGivenList(xele.Attribute("ClassId").Value, _viewModel.ClassList);
            data.Section = lh.GetCommonMstDataByGivenList(xele.Attribute("SectionId").Value, _viewModel.SectionList);
            data.AdmissionNo = xele.Attribute("AdmissionNo").Value;
            data.RollNo = xele.Attribute("RollNo").Value;
            // RegVNo is filled from the BranchId attribute through Convert.ToInt64; an empty or
            // non-numeric value throws FormatException.
            data.RegVNo = Convert.ToInt64(xele.Attribute("BranchId").Value);
            return data;
        }

        /// <summary>
        /// Reads the fifteen slots Attendance1 to Attendance15 as raw strings with no parsing;
        /// every one of the fifteen attributes must exist on the element.
        /// </summary>
        public ManualAttendanceData GetManualAttendanceData(XElement xele)
        {
            ManualAttendanceData data = new ManualAttendanceData();
            data.Attendance1 = xele.Attribute("Attendance1").Value;
            data.Attendance2 = xele.Attribute("Attendance2").Value;
            data.Attendance3 = xele.Attribute("Attendance3").Value;
            data.Attendance4 = xele.Attribute("Attendance4").Value;
            data.Attendance5 = xele.Attribute("Attendance5").Value;
            data.Attendance6 = xele.Attribute("Attendance6").Value;
            data.Attendance7 = xele.Attribute("Attendance7").Value;
            data.Attendance8 = xele.Attribute("Attendance8").Value;
            data.Attendance9 = xele.Attribute("Attendance9").Value;
            data.Attendance10 = xele.Attribute("Attendance10").Value;
            data.Attendance11 = xele.Attribute("Attendance11").Value;
            data.Attendance12 = xele.Attribute("Attendance12").Value;
            data.Attendance13 = xele.Attribute("Attendance13").Value;
            data.Attendance14 = xele.Attribute("Attendance14").Value;
            data.Attendance15 = xele.Attribute("Attendance15").Value;
            return data;
        }

        /// <summary>
        /// DOB, Age, Height and Weight are parsed, and the other fields stay strings. Gender and
        /// Caste are resolved against GenderList and CasteList. Parsing is not guarded, so an Age
        /// of "12.5" makes Convert.ToInt32 throw FormatException and the call fails as a whole.
        /// </summary>
        public StudentGeneralInfoData GetStudentGeneralInfoData(XElement stdXEle)
        {
            StudentGeneralInfoData data = new StudentGeneralInfoData();
            data.DOB = Convert.ToDateTime(stdXEle.Attribute("DOB").Value);
            data.Age = Convert.ToInt32(stdXEle.Attribute("Age").Value);
            data.Gender = lh.GetCommonMstDataByGivenList(stdXEle.Attribute("Gender").Value, _viewModel.GenderList);
            data.Father = stdXEle.Attribute("Father").Value;
            data.Guardian = stdXEle.Attribute("Guardian").Value;
            data.Mother = stdXEle.Attribute("Mother").Value;
            data.Profession = stdXEle.Attribute("Profession").Value;
            data.BloodGroup = stdXEle.Attribute("BloodGroup").Value;
            data.IdentityMark1 = stdXEle.Attribute("IdentityMark1").Value;
            data.IdentityMark2 = stdXEle.Attribute("IdentityMark2").Value;
            data.Document1 = stdXEle.Attribute("Document1").Value;
            data.Document2 = stdXEle.Attribute("Document2").Value;
            // Convert.ToDecimal uses the current culture, so whether "1.5" or "1,5" parses depends
            // on the machine's settings.
            data.Height = Convert.ToDecimal(stdXEle.Attribute("Height").Value);
            data.Weight = Convert.ToDecimal(stdXEle.Attribute("Weight").Value);
            data.MotherTongue = stdXEle.Attribute("MotherTongue").Value;
            data.Sibblings = stdXEle.Attribute("Sibblings").Value;
            data.Nationality = stdXEle.Attribute("Nationality").Value;
            data.Caste = lh.GetCommonMstDataByGivenList(stdXEle.Attribute("Caste").Value, _viewModel.CasteList);
            return data;
        }

        /// <summary>
        /// Writes the address fields into the object it receives and returns that same instance, so
        /// a null data argument throws at the first assignment.
        /// </summary>
        public StudentGeneralInfoData GetStudentAddressData(XElement stdXEle, StudentGeneralInfoData data)
        {
            data.Address1 = stdXEle.Attribute("Address1").Value;
            data.Address2 = stdXEle.Attribute("Address2").Value;
            data.City = stdXEle.Attribute("City").Value;
            data.PIN = stdXEle.Attribute("PIN").Value;
            data.MobileNo = stdXEle.Attribute("MobileNo").Value;
            data.Email = stdXEle.Attribute("Email").Value;
            data.Address3 = stdXEle.Attribute("Address3").Value;
            data.State = stdXEle.Attribute("State").Value;
            data.Country = stdXEle.Attribute("Country").Value;
            // From here the source attribute names differ from the properties they fill (OfficeNo
            // into AadharCardNo, ResidenceNo into CertificateNo, and so on); the pairs are fixed
            // line by line, so renaming either side must keep each pair together.
            data.AadharCardNo = stdXEle.Attribute("OfficeNo").Value;
            data.CertificateNo = stdXEle.Attribute("ResidenceNo").Value;
            data.IncomeCertificateNo = stdXEle.Attribute("ContactPerson").Value;
            data.PreviousClass = stdXEle.Attribute("AltMobileNo").Value;
            data.PassedInOneAttempt = stdXEle.Attribute("AltEmail").Value;
            return data;
        }

        /// <summary>
        /// Makes one entry per child element. ClassId and AcademicYear are resolved via ClassList
        /// and AcademicYearList, and Marks must parse as a decimal or the whole call throws.
        /// </summary>
        public ObservableCollection<PreviousEducationInfoData> GetPreviousEducationDataList(XElement stdXEle)
        {
            ObservableCollection<PreviousEducationInfoData> dataList = new ObservableCollection<PreviousEducationInfoData>();
            foreach (XElement xEle in stdXEle.Elements())
            {
                PreviousEducationInfoData data = new PreviousEducationInfoData();
                data.Class = lh.GetCommonMstDataByGivenList(xEle.Attribute("ClassId").Value, _viewModel.ClassList);
                data.Institute = xEle.Attribute("Institute").Value;
                data.Board = xEle.Attribute("Board").Value;
                data.AcademicYear = lh.GetCommonMstDataByGivenList(xEle.Attribute("AcademicYear").Value, _viewModel.AcademicYearList);
                data.Marks = Convert.ToDecimal(xEle.Attribute("Marks").Value);
                data.Grade = xEle.Attribute("Grade").Value;
                dataList.Add(data);
            }
            return dataList;
        }

        /// <summary>
        /// One entry per child element; the Details attribute feeds Info.
        /// </summary>
        public ObservableCollection<OtherActivitiesData> GetOtherActivitiesDataList(XElement stdXEle)
        {
            ObservableCollection<OtherActivitiesData> dataList = new ObservableCollection<OtherActivitiesData>();
            foreach (XElement xEle in stdXEle.Elements())
            {
                OtherActivitiesData data = new OtherActivitiesData();
                data.Activity = xEle.Attribute("Activity").Value;
                data.Info = xEle.Attribute("Details").Value;
                dataList.Add(data);
            }
            return dataList;
        }

        /// <summary>
        /// Only the first child element is read, because the loop breaks after one pass; with no
        /// children the object comes back unchanged. The attribute names differ from the properties
        /// they fill, and those pairs must stay as written.
        /// </summary>
        public StudentGeneralInfoData StudentGeneralOtherInfoFillingValues(XElement headerXEle, StudentGeneralInfoData otherInfoData)
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                otherInfoData.NameOfCollege = xEle.Attribute("FatherName").Value;
                otherInfoData.MartialStatus = xEle.Attribute("MartialStatus").Value;
                otherInfoData.AnnualIncome = xEle.Attribute("AccountNo").Value;
                otherInfoData.TestHTNo = xEle.Attribute("PAN").Value;
                otherInfoData.MarksinEntranceTest = xEle.Attribute("DrivingLicenseNo").Value;
                otherInfoData.ExtraActivity = xEle.Attribute("FirstName").Value;
                otherInfoData.GamesAndSports = xEle.Attribute("LastName").Value;
                otherInfoData.SSCHTNo = xEle.Attribute("PFNumber").Value;
                otherInfoData.InterHTNo = xEle.Attribute("ESINumber").Value;
                otherInfoData.QualifyingExam = xEle.Attribute("Spouse").Value;
                otherInfoData.PreviousGroup = xEle.Attribute("BloodGroup").Value;
                otherInfoData.Medium = xEle.Attribute("Nationality").Value;
                // MarksPercentage and MarksInEnglish come from the Height and Weight attributes
                // via Convert.ToDecimal; a non-numeric value throws here with no try around it.
                otherInfoData.MarksPercentage = Convert.ToDecimal(xEle.Attribute("Height").Value);
                otherInfoData.MarksInEnglish = Convert.ToDecimal(xEle.Attribute("Weight").Value);
                break;
            }
            return otherInfoData;
        }

        /// <summary>
        /// _treeList is reset before anything else, so it is empty even when the incoming list is
        /// null or empty; in that case the TreeView keeps whatever items it already shows.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<ControlFactory.EducationManagementTreeViewItem> mstTreeViewList)
        {
            _treeList.Clear();
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }
        }

        /// <summary>
        /// Roots are the items with ParentId 0, and each active root is attached along with its
        /// descendants. Items whose Inactive is not 0 are skipped together with their whole
        /// subtree, since children are only looked up under parents that were added. An exception
        /// stops the build part way and is caught here, so a partly filled tree stays on screen.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<ControlFactory.EducationManagementTreeViewItem> mstTreeViewList)
        {
            try
            {
                treeView.Items.Clear();
                List<ControlFactory.EducationManagementTreeViewItem> parentItemsList = mstTreeViewList.Where(x => x._studentMstData.BaseData.ParentId.Equals(0)).ToList();
                foreach (ControlFactory.EducationManagementTreeViewItem parentItem in parentItemsList)
                {
                    if (parentItem._studentMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        _treeList.Add(parentItem);
                        // Every attached item triggers one full scan of mstTreeViewList for its
                        // children, so with 100 items there are 100 scans of 100 entries.
                        List<ControlFactory.EducationManagementTreeViewItem> childItemsList = mstTreeViewList.Where(x => x._studentMstData.BaseData.ParentId.Equals(parentItem._studentMstData.BaseData.Id)).ToList();
                        if (childItemsList != null && childItemsList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childItemsList, mstTreeViewList);
                        }
                        // GroupId 0 renders Normal and any other GroupId renders Bold, so group
                        // entries with GroupId 1 appear bold.
                        if (parentItem._studentMstData.BaseData.GroupId == 0)
                        {
                            parentItem.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            parentItem.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Clears parentItem's Items, attaches its active children in list order, and recurses into
        /// each one, passing the full list so it can find its own children; recursion depth matches
        /// tree depth.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(ControlFactory.EducationManagementTreeViewItem parentItem, List<ControlFactory.EducationManagementTreeViewItem> childList, List<ControlFactory.EducationManagementTreeViewItem> list)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (ControlFactory.EducationManagementTreeViewItem item in childList)
                {
                    if (item._studentMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        _treeList.Add(item);
                        List<ControlFactory.EducationManagementTreeViewItem> childItemsList = list.Where(x => x._studentMstData.BaseData.ParentId.Equals(item._studentMstData.BaseData.Id)).ToList();
                        // childList is the list being iterated, so this condition holds on every
                        // pass and the call runs for every active child; with no grandchildren it
                        // gets an empty list and only clears that child's Items.
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childItemsList, list);
                        }
                        if (item._studentMstData.BaseData.GroupId == 0)
                        {
                            item.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            item.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// The value set here is stamped as BaseData.TypeId on each newly saved master.
        /// </summary>
        public int MasterTypeId
        {
            get
            {
                return this.masterTypeId;
            }
            set
            {
                this.masterTypeId = value;
            }
        }

        /// <summary>
        /// Delegates to the virtual SaveMechanism, which a subclass can override to change the save
        /// flow.
        /// </summary>
        public int SaveMaster()
        {
            return SaveMechanism();
        }

        /// <summary>
        /// The checks run in a fixed order, and each failure stops the chain: field validation,
        /// admission-number uniqueness, then UserRequiredMasterValidation; only after all three
        /// pass does editMode choose insert or update. It returns 1 on every path, failed checks
        /// included, and the outcome reaches the user only through the messages shown on the way.
        /// </summary>
        public virtual int SaveMechanism()
        {
            if (EnteredDataIsValid())
            {
                if(AdmissionNoValidation())
                {
                    if(UserRequiredMasterValidation())
                    {
                        if (!editMode)
                        {
                            // Holds the insert's return value: the new id, the id of an existing
                            // master found by the duplicate lookup, or 0.
                            _newlyCreatedMstId = SaveProcessForTheNewlyCreatedMst();
                        }
                        else
                        {
                            // editMode is cleared before the update runs, so the form is back in
                            // create mode afterwards even if the update throws.
                            editMode = false;
                            UpdateProcessForTheEditedMst();
                        }
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// Runs only after EnteredDataIsValid has passed, and shows the warning itself when the
        /// number is taken.
        /// </summary>
        private bool AdmissionNoValidation()
        {
            if (AdmissionNoNotExists())
            {
                return true;
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Given Admission No already exists.");
                return false;
            }
        }

        /// <summary>
        /// In create mode, any admission number already in admissionNosList fails. In edit mode,
        /// the number fails only when it differs from admissionNo, the value held for the record
        /// being edited, and the new value is in the list. For example, editing a record numbered
        /// "A12" and keeping "A12" passes even though "A12" is listed, while changing it to an
        /// existing "A15" fails.
        /// </summary>
        private bool AdmissionNoNotExists()
        {
            if(!editMode)
            {
                if(admissionNosList.Contains(_viewModel._studentMstData.CurrentAcademicInfoData.AdmissionNo))
                {
                    return false;
                }
            }
            else
            {
                string updatedAdmNo = _viewModel._studentMstData.CurrentAcademicInfoData.AdmissionNo;
                if(admissionNo!= updatedAdmNo)
                {
                    if (admissionNosList.Contains(updatedAdmNo))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// With GroupId 0, the master needs a group and a branch selected and a name that does not
        /// already exist; with GroupId 1, only the name check applies. Any other GroupId falls
        /// through to false with no message. A null Name makes Trim throw, and the catch below
        /// reports the exception and returns false.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                // Trimming first means a name made only of spaces counts as empty.
                if (!string.IsNullOrEmpty(_viewModel._studentMstData.BaseData.Name.Trim()))
                {
                    if (_viewModel._studentMstData.BaseData.GroupId == 0)
                    {
                        // A group Id above 0 means a group was chosen;
                        // SaveProcessForTheNewlyCreatedMst later uses it as the new master's
                        // ParentId.
                        if (_viewModel._studentMstData.GroupData.Id > 0)
                        {
                            if (_viewModel._studentMstData.Branch != null && _viewModel._studentMstData.Branch.Id > 0)
                            {
                                if (MasterExists())
                                {
                                    txtName.Focus();
                                    return false;
                                }
                                return true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "Select Branch");
                                comboBranch.Focus();
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                    }
                    else if (_viewModel._studentMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }
                        return true;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Name Should not be Empty.");
                    txtName.Focus();
                }
                return false;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Passes the name, type, editMode and record Id to MstHelper.DuplicateMasterExists; a true
        /// result blocks the save.
        /// </summary>
        private bool MasterExists()
        {
            return new MstHelper().DuplicateMasterExists(_viewModel._studentMstData.BaseData.Name, _viewModel._studentMstData.BaseData.TypeId, editMode, _viewModel._studentMstData.BaseData.Id);
        }

        /// <summary>
        /// Sends the view model's record as XML with an Insert transaction and the attendance data
        /// as a second call, then reads resVal as the new id. A positive id builds a tree item that
        /// mirrors the entered data and hangs it under its group or at the root. A result of 0 runs
        /// a lookup for an existing master, and anything non-numeric is reported as invalid data.
        /// </summary>
        protected virtual long SaveProcessForTheNewlyCreatedMst()
        {
            ControlFactory.EducationManagementTreeViewItem rootItem, newItem;
            long parentId = 0;
            // With no group selected the new master becomes a root with ParentId 0, the value the
            // tree builder treats as top level.
            if (_viewModel._studentMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._studentMstData.GroupData.Id;
            }
            _viewModel._studentMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._studentMstData.BaseData.TypeId = MasterTypeId;
            _viewModel._studentMstData.BaseData.ParentId = parentId;

            // These two flags decide whether the general/address and bank sections go into the
            // XML, and later whether they are copied onto the tree item.
            bool addedCommonInfo = _viewModel.EnteredStudentDataIsValid();
            bool addedBankInfo = _viewModel.EnteredBanktDataIsValid();
            XElement stdXEle = _viewModel.StudentMstXElementData(addedCommonInfo, addedBankInfo);
            string resVal = dch.GetResultFromDataBase(SPName.sp_SaveMasterDetails.ToString(), stdXEle, TransType.Insert.ToString());
            // The attendance XML is sent right after the master insert and its result is never
            // read, so it goes out whatever resVal turns out to be.
            XElement attnXEle = _viewModel.GetManualAttendanceData();
            string attResVal = dch.GetResultFromDataBase(SPName.sp_SaveManualAttendance.ToString(), attnXEle, TransType.SaveTransaction.ToString());
            long mstId;
            // resVal chooses the branch: "57" leads to a successful insert with id 57, "0" to the
            // existing-master lookup, and "abc" makes TryParse set mstId to 0 and leads to the
            // invalid-data message.
            bool isNumber = long.TryParse(resVal, out mstId);
            if (isNumber && mstId > 0)
            {
                // The tree item's record is filled field by field from the view model, with Name,
                // Code and Description trimmed; a null Code or Description would throw at its
                // Trim.
                newItem = new ControlFactory.EducationManagementTreeViewItem();
                newItem._studentMstData.BaseData.Id = mstId;
                newItem._studentMstData.BaseData.Name = _viewModel._studentMstData.BaseData.Name.Trim();
                newItem.Header = _viewModel._studentMstData.BaseData.Name.Trim();
                newItem._studentMstData.BaseData.TypeId = _viewModel._studentMstData.BaseData.TypeId;
                newItem._studentMstData.BaseData.ParentId = _viewModel._studentMstData.BaseData.ParentId;
                newItem._studentMstData.BaseData.Code = _viewModel._studentMstData.BaseData.Code.Trim();
                newItem._studentMstData.BaseData.Description = _viewModel._studentMstData.BaseData.Description.Trim();
                newItem._studentMstData.BaseData.GroupId = _viewModel._studentMstData.BaseData.GroupId;
                newItem._studentMstData.BaseData.RoleId = _viewModel._studentMstData.BaseData.RoleId;
                newItem._studentMstData.WebLoginInfoData.LoginName = _viewModel._studentMstData.WebLoginInfoData.LoginName;
                newItem._studentMstData.WebLoginInfoData.LoginPassword = _viewModel._studentMstData.WebLoginInfoData.LoginPassword;
                newItem._studentMstData.ImagePath = _viewModel._studentMstData.ImagePath;
                newItem._studentMstData.FatherImagePath = _viewModel._studentMstData.FatherImagePath;
                newItem._studentMstData.SignaturePath = _viewModel._studentMstData.SignaturePath;
                if(addedCommonInfo)
                {
                    newItem._studentMstData.StudentGenInfo = _viewModel.GetStudentGeneralInfoAndAddressData();
                }
                if (addedBankInfo)
                {
                    newItem._studentMstData.BankDetails = _viewModel.GetBankDetailsData();
                }
                newItem._studentMstData.CurrentAcademicInfoData = _viewModel.GeCurrentAcademicDetailsData();
                if(_viewModel._studentMstData.PreviousEduInfoDataSource.Count>0)
                {
                    int i = 0;
                    foreach (PreviousEducationInfoData info in _viewModel._studentMstData.PreviousEduInfoDataSource)
                    {
                        i++;
                        if(i< _viewModel._studentMstData.PreviousEduInfoDataSource.Count)
                        {
                            newItem._studentMstData.PreviousEduInfoDataSource.Add(info);
                        }                        
                    }                    
                }
                if (_viewModel._studentMstData.OtherActivitiesDataSource.Count > 0)
                {
                    int i = 0;
                    foreach (OtherActivitiesData info in _viewModel._studentMstData.OtherActivitiesDataSource)
                    {
                        i++;
                        if (i < _viewModel._studentMstData.OtherActivitiesDataSource.Count)
                        {
                            newItem._studentMstData.OtherActivitiesDataSource.Add(info);
                        }
                    }
                }
                if (_viewModel._studentMstData.OptionalSubjectsDataSource.Count > 0)
                {
                    int i = 0;
                    foreach (SubjectData info in _viewModel._studentMstData.OptionalSubjectsDataSource)
                    {
                        i++;
                        if (i < _viewModel._studentMstData.OptionalSubjectsDataSource.Count)
                        {
                            newItem._studentMstData.OptionalSubjectsDataSource.Add(info);
                        }
                    }
                }
                // Adding the item to EducationManagementTreeViewItemList first lets the parent
                // lookup below, and later saves, find it.
                EducationManagementTreeViewItemList.Add(newItem);
                if (_viewModel._studentMstData.GroupData.Id > 0)
                {
                    // The parent is the first item in EducationManagementTreeViewItemList whose Id
                    // matches the selected group; if none matches, indexing with [0] throws
                    // ArgumentOutOfRangeException.
                    rootItem = EducationManagementTreeViewItemList.Where(x => x._studentMstData.BaseData.Id.Equals(_viewModel._studentMstData.GroupData.Id)).ToList()[0];
                    rootItem.Items.Add(newItem);
                    // A new group (GroupId 1) can be picked as a parent right away: it is appended
                    // to GroupList, and ItemsSource is set to null and then back so the combo
                    // reads the list again.
                    if (newItem._studentMstData.BaseData.GroupId == 1)
                    {
                        newItem.FontWeight = FontWeights.Bold;
                        MstType groupName = new MstType();
                        groupName.Id = mstId;
                        groupName.Name = newItem._studentMstData.BaseData.Name;
                        _viewModel.GroupList.Add(groupName);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        newItem.FontWeight = FontWeights.Normal;
                    }
                }
                else
                {
                    // A root item goes straight into masterTreeView with Normal weight, whatever
                    // its GroupId.
                    newItem.FontWeight = FontWeights.Normal;
                    masterTreeView.Items.Add(newItem);
                }
                // Recording the admission number lets AdmissionNoNotExists reject it on the next
                // save without reloading; empty numbers are not recorded.
                string admNo = newItem._studentMstData.CurrentAcademicInfoData.AdmissionNo;
                if(!string.IsNullOrEmpty(admNo))
                    admissionNosList.Add(admNo);
                msh.MessageBox(MessageType.Warning, "Master Created Successfully.");
                newItem.IsSelected = false;
                // The form is cleared only on this success branch; on the other branches the
                // entered values stay for correction.
                ClearAllControls();
            }
            else if (isNumber && mstId == 0)
            {
                // When the insert returns 0, the validation procedure is called with the same XML;
                // mstId takes the MstId of the last returned child element, and the message
                // appears only when that id is above 0. That id is also what the method returns,
                // so a caller gets a positive value for an existing master as well as for a new
                // one.
                string val = dch.GetResultFromDataBase(SPName.sp_StmMstDataValidation.ToString(), stdXEle, TransType.Select.ToString());
                if (!string.IsNullOrEmpty(val))
                {
                    XElement existingXElement = XElement.Parse(val);
                    foreach (XElement xEle in existingXElement.Elements())
                    {
                        // Convert.ToInt32 throws OverflowException for an id beyond the int range,
                        // even though mstId is a long.
                        mstId = Convert.ToInt32(xEle.Attribute("MstId").Value);
                    }
                    if (mstId > 0)
                    {
                        msh.MessageBox(MessageType.Information, "Master Already Exists.");
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Enter Data Is Invalid.");
                txtName.Focus();

            }
            // The result is the new id, the existing id found by the lookup, or 0 when resVal was
            // non-numeric or the lookup found nothing.
            return mstId;
        }
    }
}
