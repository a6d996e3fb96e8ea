/*
 * Rebuilds the view model's header rows, body rows and fee-component rows from saved transaction
 * XML, so that an existing class-transfer, TC-issue or bonafide voucher can be shown again for
 * editing or deletion. The public dispatchers walk two levels below the root and route each named
 * section to a filler. Names are matched exactly, and sections with other names are ignored. Each
 * filler turns id attributes into master entries with lh lookups against lists that must already
 * be loaded. Each filler then writes into shared state such as _headerData, _bodyDataSource,
 * _EditedbodyDataSource and _feeCollectionBodyDataSource. Some fillers read values that earlier
 * steps must have set, such as header fields or edit-mode section selections, so the order of
 * sections and calls matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using Newtonsoft.Json;

namespace PrivoLia
{
    public partial class EducationManagementViewModel
    {
        #region Common Filling
        /// <summary>
        /// Handles each child of each data element in document order and dispatches it by element
        /// name. The student body filler clears _bodyDataSource before refilling it. Fee-component
        /// rows are appended to _feeCollectionBodyDataSource without clearing it, so calling this
        /// twice without clearing that list elsewhere doubles the fee rows.
        /// </summary>
        public void FillValuesForClassTransfer(XElement editedDataXEle, bool editMode, List<XElement> dataXEleList)
        {
            foreach (XElement dataEle in editedDataXEle.Elements())
            {
                foreach (XElement ele in dataEle.Elements())
                {
                    if (ele.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(ele, editMode);
                    }
                    else if (ele.Name.ToString() == "EduMgmtHeader")
                    {
                        EduMgmtHeaderFillingValuesForClassTransfer(ele, editMode);
                    }
                    else if (ele.Name.ToString() == "StudentClassTransferHeader")
                    {
                        StudentClassTransferHeaderFilling(ele);
                    }
                    else if (ele.Name.ToString() == "StudentClassTransferStudentsBody")
                    {
                        StudentClassTransferBodyFilling(ele);
                    }
                    else if (ele.Name.ToString() == "ClassTransferFeeComponents")
                    {
                        FeeComponentsFillingValuesForClassTransfer(ele);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors FillValuesForClassTransfer, but the header and transfer-header fields go into
        /// the caller's _deletedData instead of _headerData. Fee components go through
        /// FeeComponentsFillingValues, which leaves FeeStructure unset on each row.
        /// </summary>
        public void FillValuesForClassTransferDelete(XElement editedDataXEle, EducationManagementHeaderData _deletedData)
        {
            foreach (XElement dataEle in editedDataXEle.Elements())
            {
                foreach (XElement ele in dataEle.Elements())
                {
                    if (ele.Name.ToString() == "Header")
                    {
                        HeaderFillingValuesForDelete(ele, _deletedData);
                    }
                    else if (ele.Name.ToString() == "EduMgmtHeader")
                    {
                        // Empties the edited-row list before the header is reloaded, so rows from
                        // a previously loaded voucher do not stay in it during the delete load.
                        _EditedbodyDataSource.Clear();
                        EduMgmtHeaderFillingValuesForClassTransfer(ele, true);
                    }
                    else if (ele.Name.ToString() == "StudentClassTransferHeader")
                    {
                        StudentClassTransferHeaderFillingForDelete(ele, _deletedData);
                    }
                    else if (ele.Name.ToString() == "StudentClassTransferStudentsBody")
                    {
                        StudentClassTransferBodyFillingForDelete(ele);
                    }
                    else if (ele.Name.ToString() == "ClassTransferFeeComponents")
                    {
                        FeeComponentsFillingValues(ele);
                    }
                }
            }
        }



        /// <summary>
        /// Copies eight header selections into _editedDataForClassTransfer. Call it only after the
        /// header fillers have run; otherwise it captures whatever _headerData held before.
        /// </summary>
        public void FillEditList()
        {
            _editedDataForClassTransfer.RST = _headerData.RST;
            _editedDataForClassTransfer.AcademicYear = _headerData.AcademicYear;
            _editedDataForClassTransfer.ToAcademicYear = _headerData.ToAcademicYear;
            _editedDataForClassTransfer.Class = _headerData.Class;
            _editedDataForClassTransfer.Section = _headerData.Section;
            _editedDataForClassTransfer.ToClass = _headerData.ToClass;
            _editedDataForClassTransfer.ToSection = _headerData.ToSection;
            _editedDataForClassTransfer.ToClassGroup = _headerData.ToClassGroup;
        }

        /// <summary>
        /// Runs the TC-issue load. The body filler also receives dataXEleList. In the Accounts
        /// section, the payment rows are filled first and the payment summary is recomputed only
        /// afterwards, so the summary reflects the rows just loaded.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoOfTCIssue(XElement editedDataXEle, bool editMode, List<XElement> dataXEleList)
        {
            foreach (XElement dataEle in editedDataXEle.Elements())
            {
                foreach (XElement ele in dataEle.Elements())
                {
                    if (ele.Name.ToString() == "Header")
                    {
                        HeaderFillingValuesForIssueTC(ele, editMode);
                    }
                    else if (ele.Name.ToString() == "EduMgmtHeader")
                    {
                        EduMgmtHeaderFillingValuesOfTCIssue(ele, editMode);
                    }
                    else if (ele.Name.ToString() == "FeeComponentsforIssueTC")
                    {
                        IssueTCBodyFillingValues(ele, dataXEleList);
                    }
                    else if (ele.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(ele);
                        UpdatePaymentsSummaryForTCIssue();
                    }
                }
            }
        }

        /// <summary>
        /// Handles only the Header and EduMgmtHeader sections and reuses the TC-issue header filler
        /// for the Header section. Sections with any other name are skipped.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoOfBonafiedIssue(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement dataEle in editedDataXEle.Elements())
            {
                foreach (XElement ele in dataEle.Elements())
                {
                    if (ele.Name.ToString() == "Header")
                    {
                        HeaderFillingValuesForIssueTC(ele, editMode);
                    }
                    else if (ele.Name.ToString() == "EduMgmtHeader")
                    {
                        EduMgmtHeaderFillingValuesOfBonafiedIssue(ele, editMode);
                    }
                }
            }
        }
        /// <summary>
        /// Each data element overwrites the same _headerData fields, so if there are several
        /// children only the last one's values remain. A missing attribute makes .Value throw a
        /// NullReferenceException. Non-numeric or non-date text makes Convert throw a
        /// FormatException.
        /// </summary>
        private void EduMgmtHeaderFillingValuesOfBonafiedIssue(XElement assHeaderXEle, bool editMode)
        {
            foreach (XElement dataEle in assHeaderXEle.Elements())
            {

                _headerData.AcademicYear = lh.GetCommonMstDataByGivenList(dataEle.Attribute("AcademicYearId").Value, AcademicYearList);
                _headerData.Class = lh.GetCommonMstDataByGivenList(dataEle.Attribute("ClassId").Value, ClassList);
                _headerData.Section = lh.GetCommonMstDataByGivenList(dataEle.Attribute("SectionId").Value, SectionList);
                _headerData.EffectiveDate = Convert.ToDateTime(dataEle.Attribute("EffectiveDate").Value);
                _headerData.Teacher = lh.GetCommonMstDataByGivenList(dataEle.Attribute("TeacherId").Value, TeachersList);
                _headerData.NoOfPeriods = Convert.ToInt32(dataEle.Attribute("NoOfPeriods").Value);
                _headerData.NoOfSubjects = Convert.ToInt32(dataEle.Attribute("NoOfSubjects").Value);
                _headerData.Exam = lh.GetCommonMstDataByGivenList(dataEle.Attribute("ExamId").Value, ExamsList);
                _headerData.GradeStructure = lh.GetCommonMstDataByGivenList(dataEle.Attribute("GradeStructureId").Value, GradeStructuresList);
                _headerData.Subject = lh.GetCommonMstDataByGivenList(dataEle.Attribute("SubjectId").Value, SubjectsList);
                _headerData.ExamType = lh.GetCommonMstDataByGivenList(dataEle.Attribute("ExamTypeId").Value, ExamTypesList);
                _headerData.ExamDate = Convert.ToDateTime(dataEle.Attribute("ExamDate").Value);
                // A StudentId of 0 or less leaves _headerData.Student as it was. For a positive id
                // such as 42, the lookup result is used and its Id is then set to 42, so the
                // header keeps the parsed id even if the returned entry carried another one.
                long stu = Convert.ToInt64(dataEle.Attribute("StudentId").Value);
                if (stu > 0)
                {
                    _headerData.Student = lh.GetCommonMstDataByGivenList(dataEle.Attribute("StudentId").Value, ClassWiseStudentsList);
                    _headerData.Student.Id = stu;
                }
            }
        }

        /// <summary>
        /// Appends one row per child to _bodyDataSource without clearing it first, so callers must
        /// clear it themselves if they need a fresh grid.
        /// </summary>
        private void AssignMarksStructureBodyFilling(XElement dataXEle)
        {
            foreach (XElement bodyEle in dataXEle.Elements())
            {
                EducationManagementBodyData temp = new EducationManagementBodyData(this);
                CommonMstData subData = lh.GetCommonMstDataByGivenList(bodyEle.Attribute("SubjectId").Value, SubjectsList);

                // An Id of 0 from the lookup is treated as "not in SubjectsList". The subject is
                // then fetched separately and added to the list, so the second lookup below finds
                // it and the row binds to the entry held in the list.
                if (subData.Id == 0)
                {
                    SubjectsList.Add(lh.GetCommonMstData(bodyEle.Attribute("SubjectId").Value));
                }

                temp.Subject = lh.GetCommonMstDataByGivenList(bodyEle.Attribute("SubjectId").Value, SubjectsList);
                temp.ExamType = lh.GetCommonMstDataByGivenList(bodyEle.Attribute("ExamTypeId").Value, ExamTypesList);
                temp.MaxMarks = Convert.ToInt32(bodyEle.Attribute("MaxMarks").Value);
                temp.MinMarks = Convert.ToInt32(bodyEle.Attribute("MinMarks").Value);
                temp.MaxGraceMarks = Convert.ToInt32(bodyEle.Attribute("MaxGraceMarks").Value);
                temp.IncludeinResult = Convert.ToInt32(bodyEle.Attribute("IncludeinResult").Value);

                temp.LineInfo = bodyEle.Attribute("LineInfo").Value;

                _bodyDataSource.Add(temp);
            }

            // Called once after all rows are added, never per row.
            AddNewRowToTheDataGrid();

        }

        /// <summary>
        /// Fills existing-marks fields on the rows that AlreadyMarksEnteredStudentsBodyFilling
        /// created, so that method must run first. Each row is matched to the XML elements whose
        /// StudentId equals the row's ExistingStudentName.Id. Rows with no match keep their
        /// defaults. When several elements match, each one overwrites the previous, so the last
        /// wins: for two elements with StudentId 7 holding marks 40 and 55, the row ends with 55.
        /// </summary>
        private void AlreadyMarksEnteredStudentMarksBodyFilling(XElement dataXEle)
        {

            List<XElement> tempList = dataXEle.Elements().ToList();
            if (tempList != null && tempList.Count > 0)
            {
                foreach (EducationManagementBodyData item in _subwiseExistingDataSource)
                {
                    // StudentId is parsed again for every element on every row. Every element must
                    // carry a numeric StudentId, or the parse throws.
                    List<XElement> resultList = tempList.Where(x => Convert.ToInt64(x.Attribute("StudentId").Value).Equals(item.ExistingStudentName.Id)).ToList();
                    if (resultList != null && resultList.Count > 0)
                    {
                        foreach (XElement ele in resultList)
                        {
                            item.VoucherNo = ele.Attribute("VoucherNo").Value;
                            item.ExistingMarksObtained = Convert.ToInt32(ele.Attribute("MarksObtained").Value);
                            item.ExistingResult = ele.Attribute("Result").Value;
                            item.ExistingPercentage = Convert.ToDecimal(ele.Attribute("Percentage").Value);
                            item.ExistingGrade = lh.GetCommonMstDataByGivenList(ele.Attribute("GradeId").Value, GradeList);
                        }
                    }


                }
            }

        }

        /// <summary>
        /// Adds one row per element to _subwiseExistingDataSource that holds only the student. The
        /// marks fields are filled later by AlreadyMarksEnteredStudentMarksBodyFilling. The list is
        /// appended to, not cleared.
        /// </summary>
        private void AlreadyMarksEnteredStudentsBodyFilling(XElement dataXEle)
        {
            foreach (XElement bodyEle in dataXEle.Elements())
            {
                EducationManagementBodyData temp = new EducationManagementBodyData(this);
                temp.ExistingStudentName = lh.GetCommonMstDataByGivenList(bodyEle.Attribute("StudentId").Value, StudentList);
                _subwiseExistingDataSource.Add(temp);
            }
        }
        #endregion

        /// <summary>
        /// Overwrites Class, Section and ToSection once per element, so the last element's values
        /// win. Both the from-section and the to-section are resolved against the same SectionList.
        /// </summary>
        public void EduMgmtStudentSectionTransferHeaderFillingValues(XElement sectionTransferXele)
        {
            foreach (XElement dataEle in sectionTransferXele.Elements())
            {

                _headerData.Class = lh.GetCommonMstDataByGivenList(dataEle.Attribute("ClassId").Value, ClassList);
                _headerData.Section = lh.GetCommonMstDataByGivenList(dataEle.Attribute("SectionId").Value, SectionList);
                _headerData.ToSection = lh.GetCommonMstDataByGivenList(dataEle.Attribute("ToSectionId").Value, SectionList);
            }
        }

        #region EmFillings
        /// <summary>
        /// Clears the grid and then loads one grade band per element, holding the grade structure,
        /// the grade, the from and to aggregate marks, and the grade point.
        /// </summary>
        private void BodyFillingforAssignAggregateGradeStructureToClassBody(XElement element)
        {
            _bodyDataSource.Clear();

            foreach (XElement dataEle in element.Elements())
            {
                EducationManagementBodyData temp = new EducationManagementBodyData(this);
                temp.GradeStructure = lh.GetCommonMstDataByGivenList(dataEle.Attribute("GradeStructureId").Value, GradeStructuresList);
                temp.Grade = lh.GetCommonMstDataByGivenList(dataEle.Attribute("GradeId").Value, GradeList);
                temp.FromAggregateMarks = Convert.ToDecimal(dataEle.Attribute("FromAggregateMarks").Value);
                temp.ToAggregateMarks = Convert.ToDecimal(dataEle.Attribute("ToAggregateMarks").Value);
                temp.LineInfo = dataEle.Attribute("LineInfo").Value;
                temp.GradePoint = Convert.ToDecimal(dataEle.Attribute("GradePoint").Value);
                _bodyDataSource.Add(temp);
            }
        }

        /// <summary>
        /// Appends one attendance row per student without clearing. The Attendance attribute text
        /// is stored unchanged in ButtonBinding.
        /// </summary>
        private void BodyFillingValuesForExamWiseAttendance(XElement element)
        {

            foreach (XElement dataEle in element.Elements())
            {
                EducationManagementBodyData temp = new EducationManagementBodyData(this);

                temp.RollNo = dataEle.Attribute("RollNo").Value;
                temp.Student = lh.GetCommonMstDataByGivenList(dataEle.Attribute("StudentId").Value, StudentList);
                temp.ButtonBinding = dataEle.Attribute("Attendance").Value;
                temp.LineInfo = dataEle.Attribute("LineInfo").Value;

                _bodyDataSource.Add(temp);
            }

        }
        /// <summary>
        /// Same as the exam-wise filler, plus an optional Father attribute. When Father is absent,
        /// FatherName keeps its default value.
        /// </summary>
        private void BodyFillingValuesForStudentAttendanceDaily(XElement element)
        {
            foreach (XElement dataEle in element.Elements())
            {
                EducationManagementBodyData temp = new EducationManagementBodyData(this);

                temp.RollNo = dataEle.Attribute("RollNo").Value;
                temp.Student = lh.GetCommonMstDataByGivenList(dataEle.Attribute("StudentId").Value, StudentList);
                temp.ButtonBinding = dataEle.Attribute("Attendance").Value;
                temp.LineInfo = dataEle.Attribute("LineInfo").Value;
                if (dataEle.Attribute("Father") != null)
                    temp.FatherName = dataEle.Attribute("Father").Value;

                _bodyDataSource.Add(temp);
            }

        }
        /// <summary>
        /// Appends rows without clearing. The GraceMarks attribute is stored in MaxGraceMarks. The
        /// marks values are rounded to one decimal with Math.Round's default banker's rounding, so
        /// "45.25" becomes 45.2 and "45.26" becomes 45.3. The percentage is read from the attribute
        /// spelled "Persentage" and rounded to two places.
        /// </summary>
        private void BodyFillingValuesForMarksEntrySubjectWise(XElement element)
        {

            foreach (XElement dataEle in element.Elements())
            {
                EducationManagementBodyData temp = new EducationManagementBodyData(this);

                temp.RollNo = dataEle.Attribute("RollNo").Value;
                temp.Student = lh.GetCommonMstDataByGivenList(dataEle.Attribute("StudentId").Value, StudentList);
                temp.HallTicketNo = dataEle.Attribute("HallTicketNo").Value;
                temp.Present = Convert.ToInt32(dataEle.Attribute("Present").Value);
                temp.MinMarks = Convert.ToInt32(dataEle.Attribute("MinMarks").Value);
                temp.MaxMarks = Convert.ToInt32(dataEle.Attribute("MaxMarks").Value);
                temp.MaxGraceMarks = Convert.ToInt32(dataEle.Attribute("GraceMarks").Value);
                temp.MarksObtained = Math.Round(Convert.ToDecimal(dataEle.Attribute("MarksObtained").Value),1);
                temp.ApplyGraceMarks = Convert.ToInt32(dataEle.Attribute("ApplyGraceMarks").Value);
                temp.MarksAfterGrace = Math.Round(Convert.ToDecimal(dataEle.Attribute("MarksAfterGrace").Value),1);
                temp.Result = dataEle.Attribute("Result").Value;
                temp.Percentage = Math.Round(Convert.ToDecimal(dataEle.Attribute("Persentage").Value),2);
                temp.Grade = lh.GetCommonMstDataByGivenList(dataEle.Attribute("GradeId").Value, GradeList);
                temp.LineInfo = dataEle.Attribute("LineInfo").Value;

                _bodyDataSource.Add(temp);
            }
        }
        /// <summary>
        /// Clears the grid first, then builds one row per subject, using the same fetch-and-add
        /// step as AssignMarksStructureBodyFilling for subjects that are not yet in SubjectsList.
        /// </summary>
        private void BodyFillingValuesForMarksEntryStudentWise(XElement element)
        {

            _bodyDataSource.Clear();

            foreach (XElement dataEle in element.Elements())
            {
                EducationManagementBodyData temp = new EducationManagementBodyData(this);
                CommonMstData subData = lh.GetCommonMstDataByGivenList(dataEle.Attribute("SubjectId").Value, SubjectsList);

                if (subData.Id == 0)
                {
                    SubjectsList.Add(lh.GetCommonMstData(dataEle.Attribute("SubjectId").Value));
                }

                temp.Subject = lh.GetCommonMstDataByGivenList(dataEle.Attribute("SubjectId").Value, SubjectsList);
                temp.ExamType = lh.GetCommonMstDataByGivenList(dataEle.Attribute("ExamTypeId").Value, ExamTypesList);
                temp.ExamDate = Convert.ToDateTime(dataEle.Attribute("ExamDate").Value);
                temp.Present = Convert.ToInt32(dataEle.Attribute("Present").Value);
                temp.MinMarks = Convert.ToInt32(dataEle.Attribute("MinMarks").Value);
                temp.MaxMarks = Convert.ToInt32(dataEle.Attribute("MaxMarks").Value);
                temp.MaxGraceMarks = Convert.ToInt32(dataEle.Attribute("GraceMarks").Value);
                // The optional Total, Cash, Card and Balance attributes are stored in Marks1 to
                // Marks4 in that order. An absent attribute leaves the matching property
                // untouched.
                if (dataEle.Attribute("Total") != null)
                    temp.Marks1 = Convert.ToDecimal(dataEle.Attribute("Total").Value);

                if (dataEle.Attribute("Cash") != null)
                    temp.Marks2 = Convert.ToDecimal(dataEle.Attribute("Cash").Value);

                if (dataEle.Attribute("Card") != null)
                    temp.Marks3 = Convert.ToDecimal(dataEle.Attribute("Card").Value);

                if (dataEle.Attribute("Balance") != null)
                    temp.Marks4 = Convert.ToDecimal(dataEle.Attribute("Balance").Value);

                temp.MarksObtained = Math.Round(Convert.ToDecimal(dataEle.Attribute("MarksObtained").Value),1);
                temp.ApplyGraceMarks = Convert.ToInt32(dataEle.Attribute("ApplyGraceMarks").Value);
                temp.MarksAfterGrace = Math.Round(Convert.ToDecimal(dataEle.Attribute("MarksAfterGrace").Value),1);
                temp.Result = dataEle.Attribute("Result").Value;
                temp.Percentage = Math.Round(Convert.ToDecimal(dataEle.Attribute("Persentage").Value),2);
                temp.Grade = lh.GetCommonMstDataByGivenList(dataEle.Attribute("GradeId").Value, GradeList);
                temp.LineInfo = dataEle.Attribute("LineInfo").Value;

                _bodyDataSource.Add(temp);
            }
        }

        /// <summary>
        /// Only children named ClassTransferFeeComponentsData become rows, and others are skipped.
        /// The fee account is resolved through the party-master lookup rather than the
        /// common-master lookup. Rows are appended without clearing.
        /// </summary>
        private void FeeComponentsFillingValues(XElement studentsXEle)
        {
            foreach (XElement dataEle in studentsXEle.Elements())
            {
                if (dataEle.Name.ToString() == "ClassTransferFeeComponentsData")
                {
                    EduMgmtFeeCollectionBodyData temp = new EduMgmtFeeCollectionBodyData(this);
                    temp.FeeComponent = lh.GetCommonMstDataByGivenList(dataEle.Attribute("FeeComponentId").Value, FeeComponentList);
                    temp.FeeAccount = lh.GetPartyMstDataByGivenList(dataEle.Attribute("FeeAccountId").Value, FeeAccountsList);
                    temp.DueDate = Convert.ToDateTime(dataEle.Attribute("DueDate").Value);
                    temp.FeeAmount = Convert.ToDecimal(dataEle.Attribute("FeeAmount").Value);

                    _feeCollectionBodyDataSource.Add(temp);
                }
            }
        }

        /// <summary>
        /// Same as FeeComponentsFillingValues, but also resolves FeeStructureId against
        /// FeeStructureList.
        /// </summary>
        private void FeeComponentsFillingValuesForClassTransfer(XElement studentsXEle)
        {
            foreach (XElement dataEle in studentsXEle.Elements())
            {
                if (dataEle.Name.ToString() == "ClassTransferFeeComponentsData")
                {
                    EduMgmtFeeCollectionBodyData temp = new EduMgmtFeeCollectionBodyData(this);
                    temp.FeeStructure = lh.GetCommonMstDataByGivenList(dataEle.Attribute("FeeStructureId").Value, FeeStructureList);
                    temp.FeeComponent = lh.GetCommonMstDataByGivenList(dataEle.Attribute("FeeComponentId").Value, FeeComponentList);
                    temp.FeeAccount = lh.GetPartyMstDataByGivenList(dataEle.Attribute("FeeAccountId").Value, FeeAccountsList);
                    temp.DueDate = Convert.ToDateTime(dataEle.Attribute("DueDate").Value);
                    temp.FeeAmount = Convert.ToDecimal(dataEle.Attribute("FeeAmount").Value);

                    _feeCollectionBodyDataSource.Add(temp);
                }
            }
        }
        /// <summary>
        /// Each row copies Class and Section from _headerData. The header section must therefore be
        /// filled earlier in the same pass, or the rows carry the previous header's values.
        /// </summary>
        private void BodyFillingValuesForIssueHallTickets(XElement element)
        {
            foreach (XElement dataEle in element.Elements())
            {
                EducationManagementBodyData temp = new EducationManagementBodyData(this);
                temp.RollNo = dataEle.Attribute("RollNo").Value;
                temp.Student = lh.GetCommonMstDataByGivenList(dataEle.Attribute("StudentId").Value, StudentList);
                temp.HallTicketNo = dataEle.Attribute("HallTicketNo").Value;
                temp.LineInfo = dataEle.Attribute("LineInfo").Value;
                if (dataEle.Attribute("Father") != null)
                    temp.Father = dataEle.Attribute("Father").Value;
                temp.Class = _headerData.Class;
                temp.Section = _headerData.Section;
                _bodyDataSource.Add(temp);
            }
        }
        /// <summary>
        /// Clears the body grid and the subject grid, then rebuilds one row per student. The count
        /// variable pairs the element at position i with row i of _EditedbodyDataSource.
        /// </summary>
        private void StudentClassTransferBodyFilling(XElement dataXEle)
        {
            int count = 0;
            _bodyDataSource.Clear();
            _subjectsDataSource.Clear();
            foreach (XElement ele in dataXEle.Elements())
            {
                EducationManagementBodyData temp = new EducationManagementBodyData(this); ;
                temp.AdmissionNo = ele.Attribute("AdmissionNo").Value;
                temp.RollNo = ele.Attribute("CurrentRollNo").Value;
                temp.Select = Convert.ToInt32(ele.Attribute("Status").Value);
                temp.Student = lh.GetCommonMstDataByGivenList(ele.Attribute("StudentId").Value, StudentList);
                temp.NewRollNo = ele.Attribute("NewRollNo").Value;
                temp.LineInfo = ele.Attribute("LineInfo").Value;

                // Mirrors the values into an edited row only if that row already exists; no edited
                // row is ever added here. For example, with 3 edited rows and 5 elements, rows 0
                // to 2 are updated, and elements 3 and 4 appear only in _bodyDataSource.
                if (_EditedbodyDataSource != null && _EditedbodyDataSource.Count > count)
                {
                    EducationManagementBodyData EditModeTemp = _EditedbodyDataSource[count];
                    EditModeTemp.AdmissionNo = temp.AdmissionNo;
                    EditModeTemp.RollNo = temp.RollNo;
                    EditModeTemp.Select = temp.Select;
                    EditModeTemp.Student = temp.Student;
                    EditModeTemp.NewRollNo = temp.NewRollNo;
                    EditModeTemp.LineInfo = temp.LineInfo;
                }
                _bodyDataSource.Add(temp);

                // Depends on _headerData.ST already being set before this body is read. When ST is
                // 1, the subject rows for each student are loaded as that student's row is added.
                if (_headerData.ST == 1)
                {
                    SubjectsDataFillingInEditMode(temp);
                }


                count++;
            }
        }

        /// <summary>
        /// Section and ToSection are not read from the XML. They come from editSection and
        /// editToSection, which must be set before this runs, and are resolved in FromSectionList
        /// and ToSectionList. ToClass is resolved in ToClassList rather than ClassList.
        /// </summary>
        public void StudentClassTransferHeaderFilling(XElement headerXEle)
        {
            foreach (XElement dataEle in headerXEle.Elements())
            {
                _headerData.AcademicYear = lh.GetCommonMstDataByGivenList(Convert.ToInt64(dataEle.Attribute("FromAcademicYearId").Value), AcademicYearList);
                _headerData.ToAcademicYear = lh.GetCommonMstDataByGivenList(Convert.ToInt64(dataEle.Attribute("ToAcademicYearId").Value), AcademicYearList);
                _headerData.Class = lh.GetCommonMstDataByGivenList(Convert.ToInt64(dataEle.Attribute("FromClassId").Value), ClassList);
                _headerData.Section = lh.GetCommonMstDataByGivenList(editSection.Id, FromSectionList);
                _headerData.ToClass = lh.GetCommonMstDataByGivenList(Convert.ToInt64(dataEle.Attribute("ToClassId").Value), ToClassList);
                _headerData.ToSection = lh.GetCommonMstDataByGivenList(editToSection.Id, ToSectionList);

                // The fee-structure match runs against every child of headerXEle, not just the
                // current dataEle, and it is redone for each child. editedFSList is recreated and
                // the combo list cleared on each pass, so only the last pass remains.
                // listofSelectedFeeStructuresForEditMode is only appended to here, so it gathers
                // names from every pass.
                List<XElement> tempList = headerXEle.Elements().ToList();
                editedFSList = new List<SectionSelectionCommonMstData>();
                ComboCheckBoxFeeStructureList.Clear();
                // Builds one entry per structure in FilteredFeeStructuresList, and that list must
                // already be filtered for the target class. An entry is marked Selected when some
                // header element has a ToFeeStructureId equal to its Id. For example, with
                // filtered ids 3, 5 and 8 and one element with ToFeeStructureId 5, only 5 is
                // selected.
                foreach (CommonMstData item in FilteredFeeStructuresList)
                {
                    // Every header element must carry a numeric ToFeeStructureId, or the parse
                    // throws.
                    List<XElement> resultList = tempList.Where(x => Convert.ToInt64(x.Attribute("ToFeeStructureId").Value).Equals(item.Id)).ToList();
                    if (resultList != null && resultList.Count > 0)
                    {
                        SectionSelectionCommonMstData mSec = new SectionSelectionCommonMstData(Convert.ToInt64(resultList[0].Attribute("ToFeeStructureId").Value), item.Name);
                        mSec.Selected = true;
                        editedFSList.Add(mSec);
                        listofSelectedFeeStructuresForEditMode.Add(((CommonMstData)mSec).Name);

                        // A second, separate instance goes into ComboCheckBoxFeeStructureList, so
                        // changing Selected on a combo entry does not change the matching
                        // editedFSList entry.
                        SectionSelectionCommonMstData mSecEdited = new SectionSelectionCommonMstData(Convert.ToInt64(resultList[0].Attribute("ToFeeStructureId").Value), item.Name);
                        mSecEdited.Selected = true;
                        ComboCheckBoxFeeStructureList.Add(mSecEdited);
                    }
                    else
                    {

                        SectionSelectionCommonMstData mSec = new SectionSelectionCommonMstData(item.Id, item.Name);
                        editedFSList.Add(mSec);


                        SectionSelectionCommonMstData mSecEDit = new SectionSelectionCommonMstData(item.Id, item.Name);
                        ComboCheckBoxFeeStructureList.Add(mSecEDit);


                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Fills the delete-target header rather than _headerData. No sections are resolved here,
        /// and ComboCheckBoxFeeStructureList is left untouched. Only editedFSList and the
        /// selected-names list are rebuilt.
        /// </summary>
        public void StudentClassTransferHeaderFillingForDelete(XElement headerXEle, EducationManagementHeaderData _deletedData)
        {
            foreach (XElement dataEle in headerXEle.Elements())
            {
                _deletedData.AcademicYear = lh.GetCommonMstDataByGivenList(Convert.ToInt64(dataEle.Attribute("FromAcademicYearId").Value), AcademicYearList);
                _deletedData.ToAcademicYear = lh.GetCommonMstDataByGivenList(Convert.ToInt64(dataEle.Attribute("ToAcademicYearId").Value), AcademicYearList);
                _deletedData.Class = lh.GetCommonMstDataByGivenList(Convert.ToInt64(dataEle.Attribute("FromClassId").Value), ClassList);
                _deletedData.ToClass = lh.GetCommonMstDataByGivenList(Convert.ToInt64(dataEle.Attribute("ToClassId").Value), ToClassList);

                // Runs for the target class just resolved and before the loop below reads
                // FilteredFeeStructuresList.
                GetFeeStructuresList(_deletedData.ToClass);

                List<XElement> tempList = headerXEle.Elements().ToList();
                editedFSList = new List<SectionSelectionCommonMstData>();
                // Uses the same selection rule as the edit-mode header: an entry is selected when
                // any header element names its id as ToFeeStructureId. Selected names are appended
                // to listofSelectedFeeStructuresForEditMode without clearing it.
                foreach (CommonMstData item in FilteredFeeStructuresList)
                {
                    List<XElement> resultList = tempList.Where(x => Convert.ToInt64(x.Attribute("ToFeeStructureId").Value).Equals(item.Id)).ToList();
                    if (resultList != null && resultList.Count > 0)
                    {
                        SectionSelectionCommonMstData mSec = new SectionSelectionCommonMstData(Convert.ToInt64(resultList[0].Attribute("ToFeeStructureId").Value), item.Name);
                        mSec.Selected = true;
                        editedFSList.Add(mSec);
                        listofSelectedFeeStructuresForEditMode.Add(((CommonMstData)mSec).Name);
                    }
                    else
                    {

                        SectionSelectionCommonMstData mSec = new SectionSelectionCommonMstData(item.Id, item.Name);
                        editedFSList.Add(mSec);

                    }


                }
            }
        }
    }
}
