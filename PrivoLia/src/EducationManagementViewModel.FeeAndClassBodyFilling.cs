/*
 * Rebuilds the view model's shared header and its grid row collections from saved XML records.
 * Each filler walks the child elements of the XElement it is given and reads attributes by name.
 * It converts ids, dates and amounts with Convert and resolves ids against the view model's master
 * lists. The rows go to _bodyDataSource, _feeCollectionBodyDataSource or
 * _assignTimeTabletoClassSectionBodySource; some fillers clear their target first, others only
 * append, and several end with a blank trailing row. The header filler sets _headerData.Student,
 * which the issue-TC and fee-collection fillers read when matching paid amounts, so the header is
 * filled before those bodies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using Application = System.Windows.Application;
using System.Windows;
using IOPath = System.IO.Path;

namespace PrivoLia
{
    public partial class EducationManagementViewModel
    {
        #region EducationManagement
        #region StructureView Filling

        /// <summary>
        /// Copies a saved header record into _headerData and builds the edit-mode selection lists.
        /// Every child element overwrites the same _headerData fields, so with several elements the
        /// last one's values stand. Three selection lists follow: fee structures, classes and
        /// exams, each with one entry per master item, Selected when any element names that id.
        /// Every attribute read straight through .Value must exist; a missing one throws
        /// NullReferenceException and leaves the header partly filled.
        /// </summary>
        public void EduMgmtHeaderFillingValuesOfTCIssue(XElement assHeaderXEle, bool editMode)
        {
            foreach (XElement quantity in assHeaderXEle.Elements())
            {
                // Each id attribute is passed as raw text together with the master list it belongs
                // to.
                _headerData.AcademicYear = lh.GetCommonMstDataByGivenList(quantity.Attribute("AcademicYearId").Value, AcademicYearList);
                _headerData.Class = lh.GetCommonMstDataByGivenList(quantity.Attribute("ClassId").Value, ClassList);
                _headerData.Section = lh.GetCommonMstDataByGivenList(quantity.Attribute("SectionId").Value, SectionList);
                // Convert.ToDateTime, ToInt32 and ToDecimal parse with the current culture, so the
                // stored text must be in a form that culture accepts.
                _headerData.EffectiveDate = Convert.ToDateTime(quantity.Attribute("EffectiveDate").Value);
                _headerData.FeeStructure = lh.GetCommonMstDataByGivenList(quantity.Attribute("FeeStructureId").Value, FeeStructureList);
                _headerData.LateFeeStructure = lh.GetCommonMstDataByGivenList(quantity.Attribute("LateFeeStructureId").Value, LateFeeStructureList);
                _headerData.Teacher = lh.GetCommonMstDataByGivenList(quantity.Attribute("TeacherId").Value, TeachersList);
                _headerData.NoOfPeriods = Convert.ToInt32(quantity.Attribute("NoOfPeriods").Value);
                _headerData.NoOfSubjects = Convert.ToInt32(quantity.Attribute("NoOfSubjects").Value);
                _headerData.Exam = lh.GetCommonMstDataByGivenList(quantity.Attribute("ExamId").Value, ExamsList);
                _headerData.GradeStructure = lh.GetCommonMstDataByGivenList(quantity.Attribute("GradeStructureId").Value, GradeStructuresList);
                _headerData.Subject = lh.GetCommonMstDataByGivenList(quantity.Attribute("SubjectId").Value, SubjectsList);
                _headerData.ExamType = lh.GetCommonMstDataByGivenList(quantity.Attribute("ExamTypeId").Value, ExamTypesList);
                _headerData.ExamDate = Convert.ToDateTime(quantity.Attribute("ExamDate").Value);
                var editStudentId = Convert.ToInt64(quantity.Attribute("StudentId").Value);
                // A StudentId of 0 or less leaves _headerData.Student as it was before this
                // element.
                if (editStudentId > 0)
                {
                    var fetchStudentsPresence = StudentList.Where(x => x.Id.Equals(editStudentId)).ToList();
                    // When the id is not in StudentList, the record from
                    // GetMasterDataFromDataBaseUsingMstId is kept in StudentsListforEditMode and
                    // then used as Student.
                    if (fetchStudentsPresence != null && fetchStudentsPresence.Count > 0)
                    {
                        _headerData.Student = lh.GetCommonMstDataByGivenList(quantity.Attribute("StudentId").Value, StudentList);

                    }
                    else
                    {
                        var studentInformation = lh.GetMasterDataFromDataBaseUsingMstId(quantity.Attribute("StudentId").Value);
                        StudentsListforEditMode.Add(studentInformation);
                        _headerData.Student = studentInformation;
                    }
                   
                }
                
                _headerData.HallTicketNo = quantity.Attribute("HTNo").Value;
                _headerData.Attendancefor = Convert.ToDateTime(quantity.Attribute("AttendanceFor").Value);
                _headerData.AdmissionType = lh.GetCommonMstDataByGivenList(quantity.Attribute("AdmissionTypeId").Value, AdmissionTypeList);
                _headerData.PenaltyAccount = lh.GetPartyMstDataByGivenList(quantity.Attribute("AccountId").Value, PenaltyAccountList);
                _headerData.AmountPaid = Convert.ToDecimal(quantity.Attribute("AmountPaid").Value);
                // Subtracts this element's AmountPaid from the running AlreadyReceivedAmount, once
                // per element; starting at 2000 with two elements paying 500 each leaves 1000.
                _headerData.AlreadyReceivedAmount = _headerData.AlreadyReceivedAmount-_headerData.AmountPaid;
                // InstrumentNo and Transportation are optional attributes; PPD is parsed only when
                // Transportation exists and is non-empty, since Convert.ToDecimal throws
                // FormatException on an empty string.
                if(quantity.Attribute("InstrumentNo")!=null)
                {
                    _headerData.InstrumentNo = quantity.Attribute("InstrumentNo").Value;
                }
                if(quantity.Attribute("Transportation")!=null)
                {
                    if (!string.IsNullOrEmpty(quantity.Attribute("Transportation").Value))
                        _headerData.PPD = Convert.ToDecimal(quantity.Attribute("Transportation").Value);
                }
                _headerData.ByStudent = Convert.ToInt32(quantity.Attribute("ByStudent").Value);
                _headerData.ByAdmissionNo = Convert.ToInt32(quantity.Attribute("ByAdmissionNo").Value);
                _headerData.Month = Convert.ToInt32(quantity.Attribute("MonthNo").Value);
                _headerData.CopyRollNoToHTNo = Convert.ToInt32(quantity.Attribute("CopyRollNoToHTNo").Value);
                // The null-conditional reads store null instead of throwing when InstrumentNo or
                // Transportation is absent.
                _headerData.InstrumentNo = quantity.Attribute("InstrumentNo")?.Value;
                _headerData.Transportation = quantity.Attribute("Transportation")?.Value;

                // ProductGroup is parsed to a long and passed to GetMstTypeDataByGivenList as a
                // number, unlike the text ids passed above.
                var prodGroupIdValue = Convert.ToInt64(quantity.Attribute("ProductGroup").Value);
                _headerData.ProductGroup = lh.GetMstTypeDataByGivenList(prodGroupIdValue, GetProductGroupList);

                // Snapshot of all header elements, rebuilt on each pass; it is used both to spot
                // the last element and to search for fee structure ids.
                var dataXEleLst = assHeaderXEle.Elements().ToList();

                // This sits inside the per-element loop but runs only for the last header element,
                // so editedFSList gets one entry per filtered fee structure. A structure is marked
                // Selected when any element names its id.
                if (quantity == dataXEleLst[dataXEleLst.Count - 1])
                foreach (CommonMstData data in FilteredFeeStructuresList)
                {
                    // The filter makes result[0]'s FeeStructureId equal to data.Id, so both
                    // branches build the entry from the structure's own id and name and differ
                    // only in Selected.
                    var result = dataXEleLst.Where(x => Convert.ToInt64(x.Attribute("FeeStructureId").Value).Equals(data.Id)).ToList();
                    if (result != null && result.Count > 0)
                    {
                        var sectionSelection = new SectionSelectionCommonMstData(Convert.ToInt64(result[0].Attribute("FeeStructureId").Value), data.Name);
                        sectionSelection.Selected = true;
                        editedFSList.Add(sectionSelection);
                    }
                    else
                    {
                        var sectionSelection = new SectionSelectionCommonMstData(data.Id, data.Name);
                        editedFSList.Add(sectionSelection);
                    }
                }
            }

            var classdataXEleList = assHeaderXEle.Elements().ToList();
            foreach (CommonMstData data in ClassList)
            {
                var result = classdataXEleList.Where(x => Convert.ToInt64(x.Attribute("ClassId").Value).Equals(data.Id)).ToList();
                if (result != null && result.Count > 0)
                {
                    var sectionSelection = new SectionSelectionCommonMstData(Convert.ToInt64(result[0].Attribute("ClassId").Value), data.Name);
                    sectionSelection.Selected = true;
                    editedClassList.Add(sectionSelection);
                    listofSelectedSectionForEditMode.Add(sectionSelection.Name);
                }
                else
                {
                    var classs = new SectionSelectionCommonMstData(data.Id, data.Name);
                    editedClassList.Add(classs);
                }
            }

            // Same matching against ExamsList by ExamId; the names of matched exams also go to
            // listofSelectedExamsForEditMode.
            var examsdataXEleList = assHeaderXEle.Elements().ToList();
            foreach (CommonMstData data in ExamsList)
            {
                var result = examsdataXEleList.Where(x => Convert.ToInt64(x.Attribute("ExamId").Value).Equals(data.Id)).ToList();
                if (result != null && result.Count > 0)
                {
                    var sectionSelection = new SectionSelectionCommonMstData(Convert.ToInt64(result[0].Attribute("ExamId").Value), data.Name);
                    sectionSelection.Selected = true;
                    editedExamsList.Add(sectionSelection);
                    listofSelectedExamsForEditMode.Add(sectionSelection.Name);
                }
                else
                {
                    var classs = new SectionSelectionCommonMstData(data.Id, data.Name);
                    editedExamsList.Add(classs);
                }
            }
        }

        /// <summary>
        /// Builds timetable rows from fee-style attribute names: FeeStructureId goes through
        /// TeachersList into Teacher, FeeComponentId through ClassList into Class, FeeAccountId
        /// through SectionList into Section and ReasonId through SubjectsList into Subject. Rows
        /// are appended to _assignTimeTabletoClassSectionBodySource without clearing it.
        /// </summary>
        public void TransportationFeeCancellationFillingForAbsentTeachers(XElement dataXEle)
        {
            foreach (XElement data in dataXEle.Elements())
            {
                var dataobj = new AssignTimeTabletoTeacherClassSectionData();
                dataobj.Teacher = lh.GetCommonMstDataByGivenList(data.Attribute("FeeStructureId").Value, TeachersList);
                dataobj.Class = lh.GetCommonMstDataByGivenList(data.Attribute("FeeComponentId").Value, ClassList);
                dataobj.Section = lh.GetCommonMstDataByGivenList(data.Attribute("FeeAccountId").Value, SectionList);
                dataobj.Subject = lh.GetCommonMstDataByGivenList(data.Attribute("ReasonId").Value, SubjectsList);
                dataobj.LineInfo = data.Attribute("LineInfo").Value;

                _assignTimeTabletoClassSectionBodySource.Add(dataobj);
            }
        }

        /// <summary>
        /// Appends one fee collection row per element to _feeCollectionBodyDataSource without
        /// clearing it. FeeAccount comes from GetPartyMstDataByGivenList with FeeAccountsList, and
        /// Status keeps the raw integer from the attribute.
        /// </summary>
        public void TransportationFeeCancellationFilling(XElement dataXEle)
        {
            foreach (XElement data in dataXEle.Elements())
            {
                var dataobj = new EduMgmtFeeCollectionBodyData(this);
                dataobj.FeeStructure = lh.GetCommonMstDataByGivenList(data.Attribute("FeeStructureId").Value, FeeStructureList);
                dataobj.FeeComponent = lh.GetCommonMstDataByGivenList(data.Attribute("FeeComponentId").Value, FeeComponentList);
                dataobj.FeeAccount = lh.GetPartyMstDataByGivenList(data.Attribute("FeeAccountId").Value, FeeAccountsList);
                dataobj.DueDate = Convert.ToDateTime(data.Attribute("DueDate").Value);
                dataobj.FeeAmount = Convert.ToDecimal(data.Attribute("FeeAmount").Value);
                dataobj.Status = Convert.ToInt32(data.Attribute("Status").Value);
                dataobj.Reason = lh.GetCommonMstDataByGivenList(data.Attribute("ReasonId").Value, ReasonsList);
                dataobj.LineInfo = data.Attribute("LineInfo").Value;

                _feeCollectionBodyDataSource.Add(dataobj);
            }
        }

        /// <summary>
        /// Appends a class, section and subject row per element to
        /// _assignTimeTabletoClassSectionBodySource. It then adds one empty row, so the collection
        /// ends with a blank entry even when the element has no children.
        /// </summary>
        public void ClassSectionBodyFilling(XElement classSectionBodyDataXEle)
        {

            foreach (XElement classSectionBodyData in classSectionBodyDataXEle.Elements())
            {
                var prodDataViewObj = new AssignTimeTabletoTeacherClassSectionData();
                prodDataViewObj.Class = lh.GetCommonMstDataByGivenList(classSectionBodyData.Attribute("ClassId").Value, ClassList);
                prodDataViewObj.Section = lh.GetCommonMstDataByGivenList(classSectionBodyData.Attribute("SectionId").Value, SectionList);
                prodDataViewObj.Subject = lh.GetCommonMstDataByGivenList(classSectionBodyData.Attribute("SubjectId").Value, SubjectsList);

                _assignTimeTabletoClassSectionBodySource.Add(prodDataViewObj);
            }
            _assignTimeTabletoClassSectionBodySource.Add(new AssignTimeTabletoTeacherClassSectionData());
        }


        /// <summary>
        /// Appends roll number and student rows to _bodyDataSource, then a blank row through
        /// AddNewRowToTheDataGrid. RollNo keeps the raw attribute text.
        /// </summary>
        public void AssignStudentToClassBodyFillingValues(XElement productsXEle)
        {
            foreach (XElement product in productsXEle.Elements())
            {
                var prodDataViewObj = new EducationManagementBodyData(this);
                prodDataViewObj.RollNo = product.Attribute("RollNo").Value;
                prodDataViewObj.Student = lh.GetCommonMstDataByGivenList(product.Attribute("StudentId").Value, StudentList);
                _bodyDataSource.Add(prodDataViewObj);
            }

            AddNewRowToTheDataGrid();
        }

        /// <summary>
        /// Appends fee structure, component, account, due date and amount rows to _bodyDataSource
        /// without clearing it and without a trailing blank row.
        /// </summary>
        private void EduMgmtAdditionalFeeReceivablesFilling(XElement element)
        {
            foreach (XElement data in element.Elements())
            {
                var dataobj = new EducationManagementBodyData(this);
                dataobj.FeeStructure = lh.GetCommonMstDataByGivenList(data.Attribute("FeeStructureId").Value, FeeStructureList);
                dataobj.FeeComponent = lh.GetCommonMstDataByGivenList(data.Attribute("FeeComponentId").Value, FeeComponentList);
                dataobj.FeeAccount = lh.GetPartyMstDataByGivenList(data.Attribute("FeeAccountId").Value, FeeAccountsList);
                dataobj.DueDate = Convert.ToDateTime(data.Attribute("DueDate").Value);
                dataobj.FeeAmount = Convert.ToDecimal(data.Attribute("FeeAmount").Value);
                _bodyDataSource.Add(dataobj);
            }
        }

        /// <summary>
        /// Clearing _bodyDataSource first makes this filler replace earlier rows rather than add to
        /// them; a blank trailing row follows the subject rows.
        /// </summary>
        private void BodyFillingforAssignClasswiseSubjectsBody(XElement element)
        {
            _bodyDataSource.Clear();
            foreach (XElement data in element.Elements())
            {
                var dataobj = new EducationManagementBodyData(this);
                dataobj.Subject = lh.GetCommonMstDataByGivenList(data.Attribute("SubjectId").Value, SubjectsList);
                dataobj.SubjectType = lh.GetCommonMstDataByGivenList(data.Attribute("SubjectTypeId").Value, SubjectTypeList);
                dataobj.LineInfo = data.Attribute("LineInfo").Value;

                _bodyDataSource.Add(dataobj);
            }

            AddNewRowToTheDataGrid();
        }

        /// <summary>
        /// Clears _bodyDataSource and rebuilds exam timetable rows; unlike the subject filler, it
        /// adds no trailing blank row. StartTime and EndTime are stored as the attribute text.
        /// </summary>
        private void BodyFillingforAssignExamTimeTableBody(XElement element)
        {
            _bodyDataSource.Clear();
            foreach (XElement data in element.Elements())
            {
                var dataobj = new EducationManagementBodyData(this);
                var subjectval = lh.GetCommonMstDataByGivenList(data.Attribute("SubjectId").Value, SubjectsList);
                // When the returned subject has Id 0, the entry from GetCommonMstData for the same
                // id text is appended to SubjectsList, and the call below is repeated against the
                // enlarged list.
                if (subjectval.Id == 0)
                {
                    SubjectsList.Add(lh.GetCommonMstData(data.Attribute("SubjectId").Value));
                }
                dataobj.Subject = lh.GetCommonMstDataByGivenList(data.Attribute("SubjectId").Value, SubjectsList);
                dataobj.ExamType = lh.GetCommonMstDataByGivenList(data.Attribute("ExamTypeId").Value, ExamTypesList);
                dataobj.ExamDate = Convert.ToDateTime(data.Attribute("ExamDate").Value);
                dataobj.StartTime = data.Attribute("StartTime").Value;
                dataobj.EndTime = data.Attribute("EndTime").Value;
                dataobj.LineInfo = data.Attribute("LineInfo").Value;
                _bodyDataSource.Add(dataobj);
            }
        }

        /// <summary>
        /// Appends issue-TC fee rows to _feeCollectionBodyDataSource without clearing it.
        /// ReceivedAmount comes from dataXEleList elements with the same FeeComponentId and the
        /// header student's id, so _headerData.Student must be set before this runs.
        /// </summary>
        private void IssueTCBodyFillingValues(XElement dataXEle, List<XElement> dataXEleList)
        {
            foreach (XElement data in dataXEle.Elements())
            {
                var dataobj = new EduMgmtFeeCollectionBodyData(this);
                dataobj.Class = lh.GetCommonMstDataByGivenList(data.Attribute("ClassId").Value, ClassList);
                dataobj.FeeStructure = lh.GetCommonMstDataByGivenList(data.Attribute("FeeStructureId").Value, FeeStructureList);

                dataobj.FeeComponent = lh.GetCommonMstDataByGivenList(data.Attribute("FeeComponentId").Value, FeeComponentList);
                dataobj.FeeAccount = lh.GetPartyMstDataByGivenList(data.Attribute("FeeAccountId").Value, FeeAccountsList);
                dataobj.DueDate = Convert.ToDateTime(data.Attribute("DueDate").Value);
                dataobj.FeeAmount = Convert.ToDecimal(data.Attribute("FeeAmount").Value);
                dataobj.LateFeeAmount = Convert.ToDecimal(data.Attribute("LateFeeAmount").Value);
                dataobj.PayableAmount = Convert.ToDecimal(data.Attribute("PayableAmount").Value);
                dataobj.AmountPaid = Convert.ToDecimal(data.Attribute("AmountPaid").Value);
                dataobj.Discount = Convert.ToDecimal(data.Attribute("Discount").Value);
                dataobj.Reason = lh.GetCommonMstDataByGivenList(data.Attribute("ReasonId").Value, ReasonsList);
                dataobj.LineInfo = data.Attribute("LineInfo").Value;
                // With an empty dataXEleList, ReceivedAmount is not assigned here.
                if (dataXEleList.Count > 0)
                {
                    var result = dataXEleList.Where(x => Convert.ToInt64(x.Attribute("FeeComponentId").Value).Equals(dataobj.FeeComponent.Id) && Convert.ToInt64(x.Attribute("StudentId").Value).Equals(_headerData.Student.Id)).ToList();
                    if (result != null && result.Count > 0)
                    {
                        // With several matches the last one decides. Example: PaidAmount 1500
                        // against AmountPaid 500 gives 1000, and 500 against 1500 also gives 1000
                        // because of Math.Abs.
                        foreach (XElement xelele in result)
                        {
                            var paidAmt = Convert.ToDecimal(xelele.Attribute("PaidAmount").Value);
                            dataobj.ReceivedAmount = Math.Abs(paidAmt - dataobj.AmountPaid);
                        }
                    }
                }
                _feeCollectionBodyDataSource.Add(dataobj);
            }

        }

        /// <summary>
        /// Fills the same fee fields as the issue-TC filler, but into _bodyDataSource as
        /// EducationManagementBodyData rows, with no Class and no received-amount matching.
        /// </summary>
        private void StudentAdmissionFeeCollectionFillingValues(XElement dataXEle)
        {
            foreach (XElement data in dataXEle.Elements())
            {
                var dataobj = new EducationManagementBodyData(this);
                dataobj.FeeStructure = lh.GetCommonMstDataByGivenList(data.Attribute("FeeStructureId").Value, FeeStructureList);

                dataobj.FeeComponent = lh.GetCommonMstDataByGivenList(data.Attribute("FeeComponentId").Value, FeeComponentList);
                dataobj.FeeAccount = lh.GetPartyMstDataByGivenList(data.Attribute("FeeAccountId").Value, FeeAccountsList);
                dataobj.DueDate = Convert.ToDateTime(data.Attribute("DueDate").Value);
                dataobj.FeeAmount = Convert.ToDecimal(data.Attribute("FeeAmount").Value);
                dataobj.LateFeeAmount = Convert.ToDecimal(data.Attribute("LateFeeAmount").Value);
                dataobj.PayableAmount = Convert.ToDecimal(data.Attribute("PayableAmount").Value);
                dataobj.AmountPaid = Convert.ToDecimal(data.Attribute("AmountPaid").Value);
                dataobj.Discount = Convert.ToDecimal(data.Attribute("Discount").Value);
                dataobj.Reason = lh.GetCommonMstDataByGivenList(data.Attribute("ReasonId").Value, ReasonsList);
                dataobj.LineInfo = data.Attribute("LineInfo").Value;
                _bodyDataSource.Add(dataobj);
            }
        }

        /// <summary>
        /// ReasonId is parsed as an integer into Select instead of going through ReasonsList into
        /// Reason.
        /// </summary>
        private void AdditionalFeeReceivablesBodyFilling(XElement dataXEle)
        {
            foreach (XElement data in dataXEle.Elements())
            {
                var dataobj = new EducationManagementBodyData(this);
                dataobj.FeeStructure = lh.GetCommonMstDataByGivenList(data.Attribute("FeeStructureId").Value, FeeStructureList);
                dataobj.FeeComponent = lh.GetCommonMstDataByGivenList(data.Attribute("FeeComponentId").Value, FeeComponentList);
                dataobj.FeeAccount = lh.GetPartyMstDataByGivenList(data.Attribute("FeeAccountId").Value, FeeAccountsList);
                dataobj.DueDate = Convert.ToDateTime(data.Attribute("DueDate").Value);
                dataobj.FeeAmount = Convert.ToDecimal(data.Attribute("FeeAmount").Value);
                dataobj.Select = Convert.ToInt32(data.Attribute("ReasonId").Value);
                _bodyDataSource.Add(dataobj);
            }
        }

        /// <summary>
        /// Clears _feeCollectionBodyDataSource and rebuilds it, one row per element, matching
        /// received amounts against dataXEleList for the header's student.
        /// </summary>
        private void FeeCollectionBodyFilling(XElement dataXEle, List<XElement> dataXEleList)
        {
            _feeCollectionBodyDataSource.Clear();
            foreach (XElement data in dataXEle.Elements())
            {
                var dataobj = new EduMgmtFeeCollectionBodyData(this);
                dataobj.FeeStructure = lh.GetCommonMstDataByGivenList(data.Attribute("FeeStructureId").Value, FeeStructureList);

                dataobj.FeeComponent = lh.GetCommonMstDataByGivenList(data.Attribute("FeeComponentId").Value, FeeComponentList);
                dataobj.FeeAccount = lh.GetPartyMstDataByGivenList(data.Attribute("FeeAccountId").Value, FeeAccountsList);
                dataobj.DueDate = Convert.ToDateTime(data.Attribute("DueDate").Value);
                dataobj.FeeAmount = Convert.ToDecimal(data.Attribute("FeeAmount").Value);
                dataobj.PayableAmount = Convert.ToDecimal(data.Attribute("PayableAmount").Value);
                dataobj.LateFeeAmount = Convert.ToDecimal(data.Attribute("LateFeeAmount").Value);

                dataobj.Discount = Convert.ToDecimal(data.Attribute("Discount").Value);
                // For the admission fee collection menu item, ReasonId goes through ClassList into
                // Class; for any other menu it goes through ReasonsList into Reason.
                if (_menuItemId == Convert.ToInt32(MenuItemId.AdmissionFeeCollection))
                    dataobj.Class = lh.GetCommonMstDataByGivenList(data.Attribute("ReasonId").Value, ClassList);
                else
                    dataobj.Reason = lh.GetCommonMstDataByGivenList(data.Attribute("ReasonId").Value, ReasonsList);
                dataobj.LineInfo = data.Attribute("LineInfo").Value;

                if (dataXEleList.Count > 0)
                {
                    var result = dataXEleList.Where(x => Convert.ToInt64(x.Attribute("FeeComponentId").Value).Equals(dataobj.FeeComponent.Id) && Convert.ToInt64(x.Attribute("StudentId").Value).Equals(_headerData.Student.Id)).ToList();
                    if (result != null && result.Count > 0)
                    {
                        foreach (XElement xelele in result)
                        {
                            decimal PaidAmt = Convert.ToDecimal(xelele.Attribute("PaidAmount").Value);
                            // Reads AmountPaid from the element rather than from dataobj, because
                            // dataobj.AmountPaid is assigned only after this block. The last
                            // matching element decides, and Math.Abs keeps the result
                            // non-negative.
                            dataobj.ReceivedAmount = Math.Abs(PaidAmt - Convert.ToDecimal(data.Attribute("AmountPaid").Value));
                        }
                    }
                }
                dataobj.AmountPaid = Convert.ToDecimal(data.Attribute("AmountPaid").Value);
                // FeeRecTransId is optional; when it is absent, the row's FeeRecTransId is not
                // assigned here.
                if (data.Attribute("FeeRecTransId") != null)
                    dataobj.FeeRecTransId = Convert.ToInt64(data.Attribute("FeeRecTransId").Value);


                _feeCollectionBodyDataSource.Add(dataobj);
            }
        }

        /// <summary>
        /// Clears _feeCollectionBodyDataSource and rebuilds exam fee rows. For each row the class
        /// is resolved first, and GetSubjectlistAndComponentsList runs with its id before the fee
        /// fields and before the subject loop that searches the row's SubjectList.
        /// </summary>
        private void ExamFeeCollectionBodyFilling(XElement dataXEle)
        {
            _feeCollectionBodyDataSource.Clear();
            foreach (XElement data in dataXEle.Elements())
            {
                var prodDataViewObj = new EduMgmtFeeCollectionBodyData(this);
                prodDataViewObj.Class = lh.GetCommonMstDataByGivenList(data.Attribute("ClassId").Value, ClassList);

                GetSubjectlistAndComponentsList(prodDataViewObj.Class.Id, prodDataViewObj);



                prodDataViewObj.FeeStructure = lh.GetCommonMstDataByGivenList(data.Attribute("FeeStructureId").Value, FeeStructureList);

                prodDataViewObj.FeeComponent = lh.GetCommonMstDataByGivenList(data.Attribute("FeeComponentId").Value, FeeComponentList);
                prodDataViewObj.FeeAccount = lh.GetPartyMstDataByGivenList(data.Attribute("FeeAccountId").Value, FeeAccountsList);
                prodDataViewObj.DueDate = Convert.ToDateTime(data.Attribute("DueDate").Value);
                prodDataViewObj.FeeAmount = Convert.ToDecimal(data.Attribute("FeeAmount").Value);
                prodDataViewObj.LineInfo = data.Attribute("LineInfo").Value;
                prodDataViewObj.AmountPaid = Convert.ToDecimal(data.Attribute("AmountPaid").Value);
                if (data.HasAttributes)
                {
                    // Each child element's MstId that matches a SubjectList entry moves that entry
                    // to the end of the list, marked Selected. Example: [A,B,C] with a child
                    // naming B becomes [A,C,B] with B selected.
                    foreach (XElement xelele in data.Elements())
                    {
                        var temp = prodDataViewObj.SubjectList.Where(x => x.Id.Equals(Convert.ToInt64(xelele.Attribute("MstId").Value))).ToList();
                        if (temp != null && temp.Count > 0)
                        {
                            prodDataViewObj.SubjectList.Remove(temp[0]);
                            temp[0].Selected = true;
                            prodDataViewObj.SubjectList.Add(temp[0]);
                        }
                    }
                    // Rebuilds the row's SubjectName from the reordered list, so selected names
                    // follow the order of the child elements.
                    SubjectNameText(prodDataViewObj);
                }
                _feeCollectionBodyDataSource.Add(prodDataViewObj);
            }
           
        }

        /// <summary>
        /// Joins the names of Selected subjects with commas and no spaces, in list order; Maths and
        /// Physics selected give "Maths,Physics". A null or empty list, or one with nothing
        /// selected, leaves SubjectName empty.
        /// </summary>
        public void SubjectNameText(EduMgmtFeeCollectionBodyData data)
        {
            data.SubjectName = string.Empty;
            if (data.SubjectList != null && data.SubjectList.Count > 0)
            {

                foreach (CommonMstData temp in data.SubjectList)
                {
                    if (temp.Selected)
                    {
                        // Only names after the first get a leading comma.
                        if (!string.IsNullOrEmpty(data.SubjectName))
                        {
                            data.SubjectName = data.SubjectName + "," + temp.Name;
                        }
                        else
                        {
                            data.SubjectName = temp.Name;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one blank EducationManagementBodyData that holds this view model. The assignment
        /// fillers call it after their rows so _bodyDataSource ends with an empty row.
        /// </summary>
        public void AddNewRowToTheDataGrid()
        {
            var prodDataViewObj = new EducationManagementBodyData(this);
            _bodyDataSource.Add(prodDataViewObj);
        }

        #endregion

        #endregion
    }
}
