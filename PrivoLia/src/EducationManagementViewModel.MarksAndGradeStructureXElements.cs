/*
 * Builds the XML that the education-management screen passes on when saving grade structures,
 * marks structures, exam time tables, hall ticket numbers and marks entries. The two header
 * builders each wrap one EduMgmtHeaderData element in an EduMgmtHeader root. Each fills that
 * element mostly from the shared _headerData, plus one id taken from its argument. The body
 * builders walk the shared _bodyDataSource, or a list passed in, and write one child element per
 * row, stamped with _menuItemId and _transId. Most of them also write the running row number back
 * into each row's RNo.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class EducationManagementViewModel
    {
        #region HeaderData XElement
        /// <summary>
        /// The attribute set matches the marks-structure header below, except that ClassId comes
        /// from the passed data's Id rather than _headerData.Class, and ExamId is read from
        /// _headerData.Exam. CourseId, SpecialisationId, RoomNoId, AcademicPeriodId, NewRoomNoId
        /// and AdmissionQuotaTypeId are fixed at 0, and RollNo and AdmissionNo at an empty string,
        /// whatever the header holds.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElementForAssignGradeStructure(CommonMstData data)
        {
            XElement rootEle = new XElement("EduMgmtHeader");
            // XAttribute turns each value into text as it is built and throws on a null value, so
            // every header value read here must be set before the call; later changes to
            // _headerData do not reach the returned element.
            XElement hdrEle = new XElement("EduMgmtHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                new XAttribute("AcademicTermId", _headerData.HolidayList.Id),
                new XAttribute("ClassId", data.Id),
                new XAttribute("SectionId", _headerData.Section.Id),
                new XAttribute("FeeStructureId", _headerData.FeeStructure.Id),
                new XAttribute("LateFeeStructureId", _headerData.LateFeeStructure.Id),
                new XAttribute("EffectiveDate", _headerData.EffectiveDateAsString),
                new XAttribute("CourseId", 0),
                new XAttribute("SpecialisationId", 0),
                new XAttribute("TeacherId", _headerData.Teacher.Id),
                new XAttribute("NoOfPeriods", _headerData.NoOfPeriods),
                new XAttribute("NoOfSubjects", _headerData.NoOfSubjects),
                new XAttribute("RoomNoId", 0),
                new XAttribute("ExamId", _headerData.Exam.Id),
                new XAttribute("GradeStructureId", _headerData.GradeStructure.Id),
                new XAttribute("SubjectId", _headerData.Subject.Id),
                new XAttribute("ExamTypeId", _headerData.ExamType.Id),
                new XAttribute("ExamDate", _headerData.ExamDateAsString),
                new XAttribute("StudentId", _headerData.Student.Id),
                new XAttribute("RollNo", string.Empty),
                new XAttribute("HTNo", _headerData.HallTicketNo),
                new XAttribute("AcademicPeriodId", 0),
                new XAttribute("AttendanceFor", _headerData.AttendanceforAsString),
                new XAttribute("NewRoomNoId", 0),
                new XAttribute("AdmissionNo", string.Empty),
                new XAttribute("AdmissionTypeId", _headerData.AdmissionType.Id),
                new XAttribute("AdmissionQuotaTypeId", 0),
                new XAttribute("AccountId", _headerData.PenaltyAccount.BaseData.Id),
                new XAttribute("AmountPaid", _headerData.AmountPaid),
                new XAttribute("InstrumentNo", _headerData.InstrumentNo),
                new XAttribute("RouteId", _headerData.BulkStudentAdmission),
                new XAttribute("Transportation", _headerData.Transportation),
                new XAttribute("CopyRollNoToHTNo", _headerData.CopyRollNoToHTNo),
                new XAttribute("ByStudent", _headerData.ByStudent),
                new XAttribute("ByAdmissionNo", _headerData.ByAdmissionNo),
                new XAttribute("MonthNo", _headerData.Month),
                new XAttribute("ProductGroup", _headerData.ProductGroup.Id));
            // The result is a root that always holds exactly one EduMgmtHeaderData child.
            rootEle.Add(hdrEle);

            return rootEle;
        }
        /// <summary>
        /// Same header shape as the grade-structure version; here ClassId comes from
        /// _headerData.Class and ExamId from the passed selData, so the exam written can differ
        /// from _headerData.Exam.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElementForAssignMarksStructure(SectionSelectionCommonMstData selData)
        {
            XElement rootEle = new XElement("EduMgmtHeader");
            XElement hdrEle = new XElement("EduMgmtHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                new XAttribute("AcademicTermId", _headerData.HolidayList.Id),
                new XAttribute("ClassId", _headerData.Class.Id),
                new XAttribute("SectionId", _headerData.Section.Id),
                new XAttribute("FeeStructureId", _headerData.FeeStructure.Id),
                new XAttribute("LateFeeStructureId", _headerData.LateFeeStructure.Id),
                new XAttribute("EffectiveDate", _headerData.EffectiveDateAsString),
                new XAttribute("CourseId", 0),
                new XAttribute("SpecialisationId", 0),
                new XAttribute("TeacherId", _headerData.Teacher.Id),
                new XAttribute("NoOfPeriods", _headerData.NoOfPeriods),
                new XAttribute("NoOfSubjects", _headerData.NoOfSubjects),
                new XAttribute("RoomNoId", 0),
                new XAttribute("ExamId", selData.Id),
                new XAttribute("GradeStructureId", _headerData.GradeStructure.Id),
                new XAttribute("SubjectId", _headerData.Subject.Id),
                new XAttribute("ExamTypeId", _headerData.ExamType.Id),
                new XAttribute("ExamDate", _headerData.ExamDateAsString),
                new XAttribute("StudentId", _headerData.Student.Id),
                new XAttribute("RollNo", string.Empty),
                new XAttribute("HTNo", _headerData.HallTicketNo),
                new XAttribute("AcademicPeriodId", 0),
                new XAttribute("AttendanceFor", _headerData.AttendanceforAsString),
                new XAttribute("NewRoomNoId", 0),
                new XAttribute("AdmissionNo", string.Empty),
                new XAttribute("AdmissionTypeId", _headerData.AdmissionType.Id),
                new XAttribute("AdmissionQuotaTypeId", 0),
                new XAttribute("AccountId", _headerData.PenaltyAccount.BaseData.Id),
                new XAttribute("AmountPaid", _headerData.AmountPaid),
                new XAttribute("InstrumentNo", _headerData.InstrumentNo),
                new XAttribute("RouteId", _headerData.BulkStudentAdmission),
                new XAttribute("Transportation", _headerData.Transportation),
                new XAttribute("CopyRollNoToHTNo", _headerData.CopyRollNoToHTNo),
                new XAttribute("ByStudent", _headerData.ByStudent),
                new XAttribute("ByAdmissionNo", _headerData.ByAdmissionNo),
                new XAttribute("MonthNo", _headerData.Month),
                new XAttribute("ProductGroup", _headerData.ProductGroup.Id));
            rootEle.Add(hdrEle);

            return rootEle;
        }
        #endregion

        #region SP Body Data
        /// <summary>
        /// Writes one AssignExamTimeTableBodyData per grid row except the last, because the guard
        /// compares n with Count - 1: with 5 rows only the first 4 are written, with RNo 1 to 4,
        /// and a grid of zero or one rows gives an empty root.
        /// </summary>
        public XElement GetAssignExamTimeTableBodyData()
        {
            XElement rootEle = new XElement("AssignExamTimeTableBody");

            // n counts only the rows actually written, and serves both as the guard and as the RNo
            // value.
            int n = 0;
            foreach (var item in _bodyDataSource)
            {
                if (n < _bodyDataSource.Count - 1)
                {
                    n = n + 1;
                    // The row's own RNo is overwritten with the number sent in the XML, so grid
                    // and record agree; the row left out keeps whatever RNo it had.
                    item.RNo = n;
                    XElement ele = new XElement("AssignExamTimeTableBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", n),
                        new XAttribute("SubjectId", item.Subject.Id),
                        new XAttribute("ExamTypeId", item.ExamType.Id),
                        new XAttribute("ExamDate", item.ExamDateAsString),
                        new XAttribute("StartTime", item.StartTime),
                        new XAttribute("EndTime", item.EndTime),
                        new XAttribute("LineInfo", item.LineInfo));
                    rootEle.Add(ele);
                }
            }

            return rootEle;
        }
        
        /// <summary>
        /// Unlike the time-table and marks-structure builders, this one writes every row with no
        /// guard, so 3 rows give RNo 1, 2 and 3, and each row's RNo is updated to match.
        /// </summary>
        public XElement GetAggregateGradeStructureToClassBodyData()
        {
            XElement rootEle = new XElement("AssignAggregateGradeStructureToClassBody");

            int n = 0;
            foreach (var item in _bodyDataSource)
            {
                n = n + 1;
                item.RNo = n;
                // FromAggregateMarks, ToAggregateMarks and GradePoint are copied as they stand; no
                // range or overlap check between rows is made here.
                XElement ele = new XElement("AssignAggregateGradeStructureToClassBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", n),
                        new XAttribute("GradeStructureId", item.GradeStructure.Id),
                        new XAttribute("GradeId", item.Grade.Id),
                        new XAttribute("FromAggregateMarks", item.FromAggregateMarks),
                        new XAttribute("ToAggregateMarks", item.ToAggregateMarks),
                        new XAttribute("GradePoint", item.GradePoint),
                        new XAttribute("LineInfo", item.LineInfo));
                rootEle.Add(ele);
            }

            return rootEle;
        }

        /// <summary>
        /// Uses the same Count - 1 guard as the time-table builder, so the last grid row is left
        /// out and RNo runs from 1 to Count - 1; the root and child names repeat "Assign" as
        /// written.
        /// </summary>
        public XElement GetAssignMarksStructureBodyData()
        {
            XElement rootEle = new XElement("AssignAssignMarksStructureBody");

            int n = 0;
            foreach (var item in _bodyDataSource)
            {
                if (n < _bodyDataSource.Count - 1)
                {
                    n = n + 1;
                    item.RNo = n;
                    // MaxMarks, MinMarks, MaxGraceMarks and IncludeinResult pass through
                    // unchanged; nothing here checks that MinMarks is below MaxMarks.
                    XElement ele = new XElement("AssignAssignMarksStructureBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", n),
                        new XAttribute("SubjectId", item.Subject.Id),
                        new XAttribute("ExamTypeId", item.ExamType.Id),
                        new XAttribute("MaxMarks", item.MaxMarks),
                        new XAttribute("MinMarks", item.MinMarks),
                        new XAttribute("MaxGraceMarks", item.MaxGraceMarks),
                        new XAttribute("IncludeinResult", item.IncludeinResult),
                        new XAttribute("LineInfo", item.LineInfo));
                    rootEle.Add(ele);
                }
            }

            return rootEle;
        }

        /// <summary>
        /// Writes every row with no guard and no counter: each record's RNo attribute is the
        /// constant 1, and the rows' own RNo is not touched, so the records differ only in their
        /// row values.
        /// </summary>
        public XElement GetIssueHallTicketNoBodyDataXele()
        {
            XElement rootEle = new XElement("IssueHallTicketNoBody");
            foreach (var item in _bodyDataSource)
            {
                XElement ele = new XElement("IssueHallTicketNoBodyData",
                       new XAttribute("MenuItemId", _menuItemId),
                       new XAttribute("TransId", _transId),
                       new XAttribute("RNo", 1),
                       new XAttribute("RollNo", item.RollNo),
                       new XAttribute("StudentId", item.Student.Id),
                       new XAttribute("HallTicketNo", item.HallTicketNo),
                       new XAttribute("LineInfo", item.LineInfo));
                rootEle.Add(ele);
            }

            return rootEle;
        }

        /// <summary>
        /// One record per student row, with every row written. SubjectId, ExamTypeId and ExamDate
        /// come from the header, so all records share the subject and exam chosen there, while roll
        /// number, student, hall ticket and marks come from each row. Root and child names match
        /// the student-wise builder's, so the two outputs cannot be told apart by element name.
        /// </summary>
        public XElement GetMarksEntrySubjectWiseBodyDataXele()
        {
            XElement rootEle = new XElement("MarksEntryStudentWiseBody");
            int n = 0;
            foreach (var item in _bodyDataSource)
            {

                n = n + 1;
                item.RNo = n;
                // GraceMarks is filled from the row's MaxGraceMarks and Persentage from
                // Percentage; the attribute names are kept as written.
                XElement ele = new XElement("MarksEntryStudentWiseBodyData",
                       new XAttribute("MenuItemId", _menuItemId),
                       new XAttribute("TransId", _transId),
                       new XAttribute("RNo", n),
                       new XAttribute("RollNo", item.RollNo),
                       new XAttribute("StudentId", item.Student.Id),
                       new XAttribute("SubjectId", _headerData.Subject.Id),
                       new XAttribute("ExamTypeId", _headerData.ExamType.Id),
                       new XAttribute("ExamDate", _headerData.ExamDateAsString),
                       new XAttribute("HallTicketNo", item.HallTicketNo),
                       new XAttribute("Present", item.Present),
                       new XAttribute("MinMarks", item.MinMarks),
                       new XAttribute("MaxMarks", item.MaxMarks),
                       new XAttribute("GraceMarks", item.MaxGraceMarks),
                       new XAttribute("MarksObtained", item.MarksObtained),
                       new XAttribute("ApplyGraceMarks", item.ApplyGraceMarks),
                       new XAttribute("MarksAfterGrace", item.MarksAfterGrace),
                       new XAttribute("Result", item.Result),
                       new XAttribute("Persentage", item.Percentage),
                       new XAttribute("GradeId", item.Grade.Id),
                       new XAttribute("LineInfo", item.LineInfo));
                rootEle.Add(ele);
            }

            return rootEle;
        }

        /// <summary>
        /// Mirrors the subject-wise builder: RollNo, StudentId and HallTicketNo come from the
        /// header for every record, while subject, exam type, date and marks come from each row.
        /// The Count - 1 guard leaves out the last row, so 4 rows give 3 records with RNo 1 to 3.
        /// </summary>
        public XElement GetMarksEntryStudentWiseBodyDataXele()
        {
            XElement rootEle = new XElement("MarksEntryStudentWiseBody");
            int n = 0;
            foreach (var item in _bodyDataSource)
            {
                if (n < _bodyDataSource.Count - 1)
                {
                    n = n + 1;
                    // Only the written rows are renumbered from 1; the last row's RNo is left as
                    // it was.
                    item.RNo = n;
                    XElement ele = new XElement("MarksEntryStudentWiseBodyData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("RNo", n),
                           new XAttribute("RollNo", _headerData.RollNo),
                           new XAttribute("StudentId", _headerData.Student.Id),
                           new XAttribute("SubjectId", item.Subject.Id),
                           new XAttribute("ExamTypeId", item.ExamType.Id),
                           new XAttribute("ExamDate", item.ExamDateAsString),
                           new XAttribute("HallTicketNo", _headerData.HallTicketNo),
                           new XAttribute("Present", item.Present),
                           new XAttribute("MinMarks", item.MinMarks),
                           new XAttribute("MaxMarks", item.MaxMarks),
                           new XAttribute("GraceMarks", item.MaxGraceMarks),
                           new XAttribute("MarksObtained", item.MarksObtained),
                           new XAttribute("ApplyGraceMarks", item.ApplyGraceMarks),
                           new XAttribute("MarksAfterGrace", item.MarksAfterGrace),
                           new XAttribute("Result", item.Result),
                           new XAttribute("Persentage", item.Percentage),
                           new XAttribute("GradeId", item.Grade.Id),
                           new XAttribute("LineInfo", item.LineInfo));
                    rootEle.Add(ele);
                }
            }

            return rootEle;
        }

        /// <summary>
        /// Uses the same Count - 1 guard as the other guarded builders but leaves the rows' RNo
        /// unchanged. Values go under the attribute names as written: the header's Student.Id goes
        /// into BranchId, the row's Subject.Id into PriceListId, the header roll number into
        /// RegistrationNo, the row's ExamType.Id into GenderId, the running count into Age, and
        /// Marks1 to Marks4 into Total, Cash, Card and Balance.
        /// </summary>
        public XElement GetMarksEntryStudentWiseBodyDataWithExtraMarksXele()
        {
            // The root is IRHeader and the children IRHeaderData, not a ...Body pair like the
            // other body builders.
            XElement rootEle = new XElement("IRHeader");
            int n = 0;
            foreach (var item in _bodyDataSource)
            {
                if (n < _bodyDataSource.Count - 1)
                {
                    n = n + 1;
                    // Date and DueDate both take the header's DateAsyyyyMMdd. The name, mobile,
                    // address and delivery-time fields are always empty strings, and ReferedById
                    // and TechnicianId are always 0.
                    XElement ele = new XElement("IRHeaderData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                           new XAttribute("DueDate", _headerData.DateAsyyyyMMdd),
                           new XAttribute("BranchId", _headerData.Student.Id),
                           new XAttribute("PriceListId", item.Subject.Id),
                           new XAttribute("RegistrationNo", _headerData.RollNo),
                           new XAttribute("PatientName", string.Empty),
                           new XAttribute("MobileNo", string.Empty),
                           new XAttribute("GenderId", item.ExamType.Id),
                           new XAttribute("Age", n),
                           new XAttribute("Address1", string.Empty),
                           new XAttribute("Address2", string.Empty),
                           new XAttribute("ReferedById", 0),
                           new XAttribute("DeliveryDate", item.ExamDateAsString),
                           new XAttribute("DeliveryTime", string.Empty),
                           new XAttribute("TechnicianId", 0),
                           new XAttribute("Remarks", _headerData.Remarks),
                           new XAttribute("Total", item.Marks1),
                           new XAttribute("Cash", item.Marks2),
                           new XAttribute("Card", item.Marks3),
                           new XAttribute("Balance", item.Marks4));
                    rootEle.Add(ele);
                }
            }

            return rootEle;
        }

        /// <summary>
        /// Same mapping as the parameterless overload, but rows are taken from eduDataSource, and
        /// every row passed in is written, as the other list-taking exports do. For example, 10
        /// rows passed in give 10 records whatever the grid holds. The rows passed in are read but
        /// their RNo is not changed.
        /// </summary>
        public XElement GetMarksEntryStudentWiseBodyDataWithExtraMarksXele(List<EducationManagementBodyData> eduDataSource)
        {
            XElement rootEle = new XElement("IRHeader");
            int n = 0;
            foreach (var item in eduDataSource)
            {
                // The limit is taken from eduDataSource, not from the grid, so no passed row is
                // dropped.
                if (n < eduDataSource.Count)
                {
                    n = n + 1;
                    // The mapping repeats the parameterless version field for field, with Age
                    // running from 1 to eduDataSource.Count. Student.Id, RollNo, Remarks and the
                    // date are still read from _headerData, so they are the same in every record.
                    XElement ele = new XElement("IRHeaderData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                           new XAttribute("DueDate", _headerData.DateAsyyyyMMdd),
                           new XAttribute("BranchId", _headerData.Student.Id),
                           new XAttribute("PriceListId", item.Subject.Id),
                           new XAttribute("RegistrationNo", _headerData.RollNo),
                           new XAttribute("PatientName", string.Empty),
                           new XAttribute("MobileNo", string.Empty),
                           new XAttribute("GenderId", item.ExamType.Id),
                           new XAttribute("Age", n),
                           new XAttribute("Address1", string.Empty),
                           new XAttribute("Address2", string.Empty),
                           new XAttribute("ReferedById", 0),
                           new XAttribute("DeliveryDate", item.ExamDateAsString),
                           new XAttribute("DeliveryTime", string.Empty),
                           new XAttribute("TechnicianId", 0),
                           new XAttribute("Remarks", _headerData.Remarks),
                           new XAttribute("Total", item.Marks1),
                           new XAttribute("Cash", item.Marks2),
                           new XAttribute("Card", item.Marks3),
                           new XAttribute("Balance", item.Marks4));
                    rootEle.Add(ele);
                }
            }

            // An empty list gives a bare IRHeader root with no children.
            return rootEle;
        }
        #endregion
    }
}
