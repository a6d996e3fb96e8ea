/*
 * Builds the XML fragments the view model hands on when saving education-management entries: one
 * manual-attendance row, the header row in four variants, and an advance pending record with its
 * matching set-off record. Each method reads the shared fields _menuItemId, _transId and
 * _headerData (plus _manualAttendanceData for attendance), puts the values into a single data-row
 * element, wraps that row in a root element and returns a new tree. No field is changed. Every
 * nested object, such as AcademicYear, Class or PenaltyAccount.BaseData, is read straight through,
 * so each must be non-null before any builder is called. The four header builders write the same
 * attribute names in the same order. They differ only in which objects fill ClassId/SectionId and
 * CourseId/SpecialisationId, and in where AmountPaid and InstrumentNo come from.
 */
using TalleTor;
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class EducationManagementViewModel
    {
        /// <summary>
        /// Produces ManualAttendance wrapping one ManualAttendanceData row that carries the menu,
        /// transaction, year, class, section and student ids, followed by slots Attendance1 through
        /// Attendance15 copied one-to-one from _manualAttendanceData. XAttribute rejects a null
        /// value, so none of those fifteen properties may be null.
        /// </summary>
        public XElement GetStudentManualAttendanceDataXElement()
        {
            XElement data = new XElement("ManualAttendance");

            XElement dataRow = new XElement("ManualAttendanceData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                new XAttribute("ClassId", _headerData.Class.Id),
                new XAttribute("SectionId", _headerData.Section.Id), // Section Mandatary for display data
                new XAttribute("StudentId", _headerData.Student.Id),
                new XAttribute("Attendance1", _manualAttendanceData.Attendance1),
                new XAttribute("Attendance2", _manualAttendanceData.Attendance2),
                new XAttribute("Attendance3", _manualAttendanceData.Attendance3),
                new XAttribute("Attendance4", _manualAttendanceData.Attendance4),
                new XAttribute("Attendance5", _manualAttendanceData.Attendance5),
                new XAttribute("Attendance6", _manualAttendanceData.Attendance6),
                new XAttribute("Attendance7", _manualAttendanceData.Attendance7),
                new XAttribute("Attendance8", _manualAttendanceData.Attendance8),
                new XAttribute("Attendance9", _manualAttendanceData.Attendance9),
                new XAttribute("Attendance10", _manualAttendanceData.Attendance10),
                new XAttribute("Attendance11", _manualAttendanceData.Attendance11),
                new XAttribute("Attendance12", _manualAttendanceData.Attendance12),
                new XAttribute("Attendance13", _manualAttendanceData.Attendance13),
                new XAttribute("Attendance14", _manualAttendanceData.Attendance14),
                new XAttribute("Attendance15", _manualAttendanceData.Attendance15
                ));
            // The root always holds exactly one row here; consumers that expect several rows still
            // get the same ManualAttendance/ManualAttendanceData shape.
            data.Add(dataRow);
            return data;
        }

        /// <summary>
        /// General header: ClassId and SectionId come from Class and Section, and CourseId and
        /// SpecialisationId from AcdClass and AcdSection. AmountPaid and InstrumentNo are taken
        /// from _headerData. RoomNoId and NewRoomNoId are fixed at 0, and RollNo and AdmissionNo at
        /// empty strings. Several attributes are filled from properties with other names as they
        /// stand: AcademicTermId from HolidayList, AcademicPeriodId from ExamTypeStr,
        /// AdmissionQuotaTypeId from ExamSequence, RouteId from BulkStudentAdmission and
        /// Transportation from PPD.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElement()
        {
            XElement data = new XElement("EduMgmtHeader");
            // Attribute order and names must stay in step across all four header builders, because
            // each one emits the same EduMgmtHeaderData shape.
            XElement dataRow = new XElement("EduMgmtHeaderData",
                new XAttribute("MenuItemId", this._menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                new XAttribute("AcademicTermId", _headerData.HolidayList.Id),
                new XAttribute("ClassId", _headerData.Class.Id),
                new XAttribute("SectionId", _headerData.Section.Id),
                new XAttribute("FeeStructureId", _headerData.FeeStructure.Id),
                new XAttribute("LateFeeStructureId", _headerData.LateFeeStructure.Id),
                new XAttribute("EffectiveDate", _headerData.EffectiveDateAsString),
                new XAttribute("CourseId", _headerData.AcdClass.Id),
                new XAttribute("SpecialisationId", _headerData.AcdSection.Id),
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
                new XAttribute("AcademicPeriodId", _headerData.ExamTypeStr),
                new XAttribute("AttendanceFor", _headerData.AttendanceforAsString),
                new XAttribute("NewRoomNoId", 0),
                new XAttribute("AdmissionNo", string.Empty),
                new XAttribute("AdmissionTypeId", _headerData.AdmissionType.Id),
                new XAttribute("AdmissionQuotaTypeId", _headerData.ExamSequence),
                // FeeCollection
                new XAttribute("AccountId", _headerData.PenaltyAccount.BaseData.Id), // PenaltyAccount
                new XAttribute("AmountPaid", _headerData.AmountPaid),
                new XAttribute("InstrumentNo", _headerData.InstrumentNo),
                new XAttribute("RouteId", _headerData.BulkStudentAdmission),
                new XAttribute("Transportation", _headerData.PPD),
                new XAttribute("CopyRollNoToHTNo", _headerData.CopyRollNoToHTNo),
                new XAttribute("ByStudent", _headerData.ByStudent),
                new XAttribute("ByAdmissionNo", _headerData.ByAdmissionNo),
                new XAttribute("MonthNo", _headerData.Month),
                new XAttribute("ProductGroup", _headerData.ProductGroup.Id)
                );

            // One header row per call; the root element name is the same as in the other header
            // builders.
            data.Add(dataRow);
            return data;
        }

        /// <summary>
        /// Same output as GetEduMgmtHeaderDataXElement except that the class pairs are swapped.
        /// ClassId/SectionId take AcdClass/AcdSection, and CourseId/SpecialisationId take
        /// Class/Section. For example, with Class.Id 3 and AcdClass.Id 8, the general builder
        /// writes ClassId 3 and CourseId 8, while this one writes ClassId 8 and CourseId 3.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElementForCollections()
        {
            XElement data = new XElement("EduMgmtHeader");
            XElement dataRow = new XElement("EduMgmtHeaderData",
                new XAttribute("MenuItemId", this._menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                new XAttribute("AcademicTermId", _headerData.HolidayList.Id),
                new XAttribute("ClassId", _headerData.AcdClass.Id),
                new XAttribute("SectionId", _headerData.AcdSection.Id),
                new XAttribute("FeeStructureId", _headerData.FeeStructure.Id),
                new XAttribute("LateFeeStructureId", _headerData.LateFeeStructure.Id),
                new XAttribute("EffectiveDate", _headerData.EffectiveDateAsString),
                new XAttribute("CourseId", _headerData.Class.Id),
                new XAttribute("SpecialisationId", _headerData.Section.Id),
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
                new XAttribute("AcademicPeriodId", _headerData.ExamTypeStr),
                new XAttribute("AttendanceFor", _headerData.AttendanceforAsString),
                new XAttribute("NewRoomNoId", 0),
                new XAttribute("AdmissionNo", string.Empty),
                new XAttribute("AdmissionTypeId", _headerData.AdmissionType.Id),
                new XAttribute("AdmissionQuotaTypeId", _headerData.ExamSequence),
                // FeeCollection
                new XAttribute("AccountId", _headerData.PenaltyAccount.BaseData.Id), // PenaltyAccount
                new XAttribute("AmountPaid", _headerData.AmountPaid),
                new XAttribute("InstrumentNo", _headerData.InstrumentNo),
                new XAttribute("RouteId", _headerData.BulkStudentAdmission),
                new XAttribute("Transportation", _headerData.PPD),
                new XAttribute("CopyRollNoToHTNo", _headerData.CopyRollNoToHTNo),
                new XAttribute("ByStudent", _headerData.ByStudent),
                new XAttribute("ByAdmissionNo", _headerData.ByAdmissionNo),
                new XAttribute("MonthNo", _headerData.Month),
                new XAttribute("ProductGroup", _headerData.ProductGroup.Id)
                );

            // Every other attribute, including AmountPaid and InstrumentNo from _headerData,
            // matches the general builder value for value.
            data.Add(dataRow);
            return data;
        }
        /// <summary>
        /// Header for one fee-collection body row: it uses the same swapped class mapping as the
        /// collections builder, but AmountPaid comes from the given row and InstrumentNo is
        /// blanked. For example, a row with AmountPaid 500 gives a header AmountPaid of 500
        /// whatever _headerData.AmountPaid holds. A null row throws as soon as data.AmountPaid is
        /// read.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElementForRowWsieSplit(EduMgmtFeeCollectionBodyData data)
        {
            // Named data1 because the parameter already uses the name data; the parameter is only
            // read for its AmountPaid.
            XElement data1 = new XElement("EduMgmtHeader");
            XElement dataRow = new XElement("EduMgmtHeaderData",
                new XAttribute("MenuItemId", this._menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                new XAttribute("AcademicTermId", _headerData.HolidayList.Id),
                new XAttribute("ClassId", _headerData.AcdClass.Id),
                new XAttribute("SectionId", _headerData.AcdSection.Id),
                new XAttribute("FeeStructureId", _headerData.FeeStructure.Id),
                new XAttribute("LateFeeStructureId", _headerData.LateFeeStructure.Id),
                new XAttribute("EffectiveDate", _headerData.EffectiveDateAsString),
                new XAttribute("CourseId", _headerData.Class.Id),
                new XAttribute("SpecialisationId", _headerData.Section.Id),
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
                new XAttribute("AcademicPeriodId", _headerData.ExamTypeStr),
                new XAttribute("AttendanceFor", _headerData.AttendanceforAsString),
                new XAttribute("NewRoomNoId", 0),
                new XAttribute("AdmissionNo", string.Empty),
                new XAttribute("AdmissionTypeId", _headerData.AdmissionType.Id),
                new XAttribute("AdmissionQuotaTypeId", _headerData.ExamSequence),
                // FeeCollection
                new XAttribute("AccountId", _headerData.PenaltyAccount.BaseData.Id), // PenaltyAccount
                new XAttribute("AmountPaid", data.AmountPaid),
                new XAttribute("InstrumentNo", string.Empty),
                new XAttribute("RouteId", _headerData.BulkStudentAdmission),
                new XAttribute("Transportation", _headerData.PPD),
                new XAttribute("CopyRollNoToHTNo", _headerData.CopyRollNoToHTNo),
                new XAttribute("ByStudent", _headerData.ByStudent),
                new XAttribute("ByAdmissionNo", _headerData.ByAdmissionNo),
                new XAttribute("MonthNo", _headerData.Month),
                new XAttribute("ProductGroup", _headerData.ProductGroup.Id)
                );

            // The result has one header row per body row, so a caller splitting by row calls this
            // once for each row it wants saved separately.
            data1.Add(dataRow);
            return data1;
        }
        /// <summary>
        /// Header for a group of body rows: it keeps the general mapping (ClassId from Class,
        /// CourseId from AcdClass), blanks InstrumentNo and sets AmountPaid to the sum over
        /// filterList. For example, rows paying 300 and 200 give 500. An empty list sums to 0, and
        /// a null list makes the LINQ Sum call throw ArgumentNullException.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElementForTypeWiseSplit(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            XElement data = new XElement("EduMgmtHeader");
            XElement dataRow = new XElement("EduMgmtHeaderData",
                new XAttribute("MenuItemId", this._menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                new XAttribute("AcademicTermId", _headerData.HolidayList.Id),
                new XAttribute("ClassId", _headerData.Class.Id),
                new XAttribute("SectionId", _headerData.Section.Id),
                new XAttribute("FeeStructureId", _headerData.FeeStructure.Id),
                new XAttribute("LateFeeStructureId", _headerData.LateFeeStructure.Id),
                new XAttribute("EffectiveDate", _headerData.EffectiveDateAsString),
                new XAttribute("CourseId", _headerData.AcdClass.Id),
                new XAttribute("SpecialisationId", _headerData.AcdSection.Id),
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
                new XAttribute("AcademicPeriodId", _headerData.ExamTypeStr),
                new XAttribute("AttendanceFor", _headerData.AttendanceforAsString),
                new XAttribute("NewRoomNoId", 0),
                new XAttribute("AdmissionNo", string.Empty),
                new XAttribute("AdmissionTypeId", _headerData.AdmissionType.Id),
                new XAttribute("AdmissionQuotaTypeId", _headerData.ExamSequence),
                // FeeCollection
                new XAttribute("AccountId", _headerData.PenaltyAccount.BaseData.Id), // PenaltyAccount
                new XAttribute("AmountPaid", filterList.Sum(x => x.AmountPaid)),                
                new XAttribute("InstrumentNo", string.Empty),
                new XAttribute("RouteId", _headerData.BulkStudentAdmission),
                new XAttribute("Transportation", _headerData.PPD),
                new XAttribute("CopyRollNoToHTNo", _headerData.CopyRollNoToHTNo),
                new XAttribute("ByStudent", _headerData.ByStudent),
                new XAttribute("ByAdmissionNo", _headerData.ByAdmissionNo),
                new XAttribute("MonthNo", _headerData.Month),
                new XAttribute("ProductGroup", _headerData.ProductGroup.Id)
                );

            // Only the amount and instrument number differ from the general builder, so the
            // grouping of rows is entirely the caller's choice of filterList.
            data.Add(dataRow);
            return data;
        }

        /// <summary>
        /// Builds the Pending/PendingData record for a balance-due amount owed by the selected
        /// student in the selected academic year. The record uses PendingTypeId BalanceDue as its
        /// integer value, a fixed RNo of "1", PendingToBranchId 0 and PendingValue taken from
        /// _headerData.AmountPaid.
        /// </summary>
        public XElement GetAdvancePendingDataXElement(long pendingId)
        {
            XElement data = new XElement("Pending");

            // The id is chosen before the row is built so that both the new-record and the
            // existing-record cases write the same attribute set.
            long newPendingId = 0;
            // A positive PendingId already on the header is reused, and the pendingId argument is
            // then ignored. For example, header PendingId 17 gives 17. Otherwise the argument is
            // incremented, so header 0 with argument 41 gives 42. A negative header PendingId also
            // takes this second branch.
            if (this._headerData.PendingId > 0)
            {
                newPendingId = this._headerData.PendingId;
            }
            else
                newPendingId = pendingId + 1;

            // PendingBaseId holds the academic year id and PendingItemId the student id, so the
            // pair ties this pending amount to one student in one year.
            XElement dataRow = new XElement("PendingData",
                new XAttribute("MenuItemId", this._menuItemId),
                new XAttribute("TransId", this._transId),
                new XAttribute("PendingId", newPendingId),
                new XAttribute("RNo", "1"),
                new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.BalanceDue)), // Balance Due
                new XAttribute("PendingBranchId", this._headerData.Branch.BaseData.Id),
                new XAttribute("PendingBaseId", this._headerData.AcademicYear.Id),
                new XAttribute("PendingItemId", this._headerData.Student.Id), // Student
                new XAttribute("PendingValue", this._headerData.AmountPaid),
                new XAttribute("PendingToBranchId", 0)
                );
            // As with the other builders, exactly one data row is placed under the root.
            data.Add(dataRow);
            return data;
        }

        /// <summary>
        /// Builds the PendingSetoff element, which applies _headerData.AdvanceAmount against an
        /// existing pending record. Unlike the other builders, the root itself carries MenuItemId
        /// and TransId, so it is meaningful even with no child row.
        /// </summary>
        public XElement GetAdvancePendingSetoffDataXElement()
        {
            XElement data = new XElement("PendingSetoff",
                new XAttribute("MenuItemId", this._menuItemId),
                new XAttribute("TransId", this._transId)
                );

            // A set-off row is added only when the header already holds a positive PendingId. With
            // 0 or less, the result is just the bare root with its two attributes. An id newly
            // derived in GetAdvancePendingDataXElement is never used here.
            if (this._headerData.PendingId > 0)
            {
                // The row repeats MenuItemId and TransId from the root and uses the fixed RNo "1",
                // matching the single pending row that the pending builder writes.
                XElement dataRow = new XElement("PendingSetoffData",
                    new XAttribute("PendingId", this._headerData.PendingId),
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", "1"),
                    new XAttribute("PendingSetoffValue", this._headerData.AdvanceAmount)
                    );
                data.Add(dataRow);
            }
            // Callers get the root back in both cases, so they need not test for null; they should
            // instead check whether it has any child rows.
            return data;
        }
    }
}
