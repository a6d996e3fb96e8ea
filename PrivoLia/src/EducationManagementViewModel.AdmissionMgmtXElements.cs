/*
 * Builds the XML payloads that the admission, student and fee screens of this view model hand on.
 * It reads the shared selection state in _headerData, plus _menuItemId and _transId. Most builders
 * wrap one or more "EduMgmtHeaderData" rows in an "EduMgmtHeader" root, and all rows carry the
 * same fixed set of attribute names. The section-transfer builder uses its own smaller element
 * pair. GetEduMgmtHeaderDataXElementForStdAdmission picks between GetEduMgmtHeaderDataXElement and
 * the bulk builder based on BulkStudentAdmission. The additional-fee builder emits one row per
 * selected fee structure, or one fallback row when nothing is selected.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class EducationManagementViewModel
    {
        #region XElement for AdmissionMgmt

        #region //Student Mgmt

        /// <summary>
        /// Builds a one-row header for importing marks student by student, with the student
        /// identity taken from the data argument rather than from _headerData.Student. CourseId,
        /// SpecialisationId, RoomNoId, AcademicPeriodId, NewRoomNoId and AdmissionQuotaTypeId are
        /// written as literal 0, and RollNo and AdmissionNo as empty strings, whatever the header
        /// holds. Every _headerData member reached through .Id or .BaseData must be non-null before
        /// the call, or building the element throws NullReferenceException.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElementForMarksEntryStudentWiseImporting(CommonMstData data)
        {
            // The root is created first and returned, so callers always receive a wrapper with
            // exactly one EduMgmtHeaderData child from this method.
            XElement main = new XElement("EduMgmtHeader");
            // Attributes are serialised in the order they are passed here. RouteId is filled from
            // BulkStudentAdmission, the same value that drives the bulk branch below. XAttribute
            // rejects a null value with ArgumentNullException, so string members such as
            // HallTicketNo and InstrumentNo must not be null.
            XElement header = new XElement("EduMgmtHeaderData",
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
                                new XAttribute("ExamId", _headerData.Exam.Id),
                                new XAttribute("GradeStructureId", _headerData.GradeStructure.Id),

                                new XAttribute("SubjectId", _headerData.Subject.Id),
                                new XAttribute("ExamTypeId", _headerData.ExamType.Id),
                                new XAttribute("ExamDate", _headerData.ExamDateAsString),
                                new XAttribute("StudentId", data.Id),
                                new XAttribute("RollNo", string.Empty),
                                new XAttribute("HTNo", _headerData.HallTicketNo),
                                new XAttribute("AcademicPeriodId", 0),
                                new XAttribute("AttendanceFor", _headerData.AttendanceforAsString),
                                new XAttribute("NewRoomNoId", 0),

                                new XAttribute("AdmissionNo",string.Empty),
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

                                new XAttribute("ProductGroup", _headerData.ProductGroup.Id)
                                );

            // Attaching the row to the root is what makes it part of the returned tree; the row
            // alone is not returned.
            main.Add(header);
            return main;
        }

        /// <summary>
        /// Builds the payload for moving one student from one section to another within a class and
        /// academic year. It uses its own root and row names and only seven attributes. The current
        /// section goes in SectionId and the target section in ToSectionId, so both
        /// _headerData.Section and _headerData.ToSection must be set.
        /// </summary>
        public XElement GetEduMgmtStudentTransferBetweenSectionsDataXElement()
        {
            // This root name differs from the EduMgmtHeader used by the other builders, so this
            // payload cannot be swapped with theirs.
            XElement main = new XElement("EduMgmtTransferBetweenSections");
            // The student comes from _headerData.Student here, unlike the marks-import builder,
            // which takes it from its argument.
            XElement dataelement = new XElement("EduMgmtTransferBetweenSectionsData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                                    new XAttribute("StudentId", _headerData.Student.Id),
                                    new XAttribute("ClassId", _headerData.Class.Id),
                                    new XAttribute("SectionId", _headerData.Section.Id),
                                    new XAttribute("ToSectionId", _headerData.ToSection.Id)
                                    );
            // Only one transfer row is ever produced, so a transfer always covers a single student
            // per call.
            main.Add(dataelement);
            return main;

        }

        #endregion

        #region //Fee Mgmt

        /// <summary>
        /// Builds the additional-fee-receivables header, which may hold several rows. With editMode
        /// true the candidates come from editedFSList, otherwise from
        /// ComboCheckBoxFeeStructureList, and only entries marked Selected count. For example,
        /// three structures of which two are selected give two EduMgmtHeaderData rows whose
        /// FeeStructureId values are those two Ids. With none selected, a single row with
        /// FeeStructureId 0 is produced instead.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElementForAdditionalFeeReceivables(bool editMode)
        {
            XElement main = new XElement("EduMgmtHeader");

            // The empty list is only a starting value; both branches of the editMode test below
            // replace it with a filtered copy.
            List<SectionSelectionCommonMstData> selectedFeeStructureList = new List<SectionSelectionCommonMstData>();
            int FSCount = 0;

            // The choice of source list depends entirely on the flag passed in. The caller must
            // pass true when editing existing data so that the edited selection is used rather
            // than the combo box's selection.
            if (editMode)
            {
                // ToList takes a snapshot, so later changes to Selected flags do not affect the
                // rows being built.
                selectedFeeStructureList = editedFSList.Where(x => x.Selected).ToList();
            }
            else
            {
                selectedFeeStructureList = ComboCheckBoxFeeStructureList.Where(x => x.Selected).ToList();
            }

            // Any positive count takes the per-structure path; a count of zero falls through to
            // the single fallback row, so the root never ends up empty.
            if (selectedFeeStructureList.Count > 0)
            {
                // Rows are added in the order the selected items appear in the source list.
                foreach (SectionSelectionCommonMstData item in selectedFeeStructureList)
                {
                    FSCount = FSCount + 1;
                    // Each row repeats the whole header and differs only in FeeStructureId, which
                    // is item.Id. Unlike the marks and bulk builders, CourseId and
                    // SpecialisationId come from AcdClass and AcdSection. RollNo and AdmissionNo
                    // are empty strings on this path.
                    XElement header = new XElement("EduMgmtHeaderData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                                    new XAttribute("AcademicTermId", _headerData.HolidayList.Id),
                                    new XAttribute("ClassId", _headerData.Class.Id),
                                    new XAttribute("SectionId", _headerData.Section.Id),
                                    new XAttribute("FeeStructureId", item.Id),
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
                                    new XAttribute("AcademicPeriodId", 0),
                                    new XAttribute("AttendanceFor", _headerData.AttendanceforAsString),
                                    new XAttribute("NewRoomNoId", 0),

                                    new XAttribute("AdmissionNo",string.Empty),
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

                                    new XAttribute("ProductGroup", _headerData.ProductGroup.Id)
                            );
                    // Adding inside the loop gives one child per selected structure under the
                    // shared root.
                    main.Add(header);
                }
            }
            else if (selectedFeeStructureList.Count == 0)
            {
                // The fallback row writes FeeStructureId as 0. It also differs from the
                // per-structure rows by filling RollNo and AdmissionNo from _headerData, so those
                // two values, and XAttribute's refusal of null, only matter when nothing is
                // selected.
                XElement header = new XElement("EduMgmtHeaderData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                                    new XAttribute("AcademicTermId", _headerData.HolidayList.Id),
                                    new XAttribute("ClassId", _headerData.Class.Id),
                                    new XAttribute("SectionId", _headerData.Section.Id),
                                    new XAttribute("FeeStructureId", 0),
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
                                    new XAttribute("RollNo", _headerData.RollNo),
                                    new XAttribute("HTNo", _headerData.HallTicketNo),
                                    new XAttribute("AcademicPeriodId", 0),
                                    new XAttribute("AttendanceFor", _headerData.AttendanceforAsString),
                                    new XAttribute("NewRoomNoId", 0),

                                    new XAttribute("AdmissionNo",_headerData.AdmissionNo),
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

                                    new XAttribute("ProductGroup", _headerData.ProductGroup.Id)
                    );
                // This branch adds exactly one row, matching the single-row shape of the other
                // builders.
                main.Add(header);
            }
            // The returned root holds either one row per selected fee structure or the single
            // fallback row.
            return main;
        }
        #endregion

        #endregion

        #region StdAdmission

        /// <summary>
        /// Chooses the header builder for student admission. A BulkStudentAdmission value of 0
        /// selects the single-student path, which ignores the data argument. Any other value,
        /// including negatives, selects the bulk path, which takes the student from data.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElementForStdAdmission(AssignFeeStructureStudentBodyData data)
        {
            // Only exact zero counts as non-bulk, so any non-zero value stored in
            // BulkStudentAdmission switches builders.
            if (_headerData.BulkStudentAdmission == 0)
            {
                // In this branch data is unused, so the student and other details come from
                // whatever GetEduMgmtHeaderDataXElement reads.
                return GetEduMgmtHeaderDataXElement();
            }
            else
            {
                // In the bulk branch data must be non-null with a non-null Student, since its Id
                // is read while building the row.
                return GetEduMgmtHeaderDataXElementForBulk(data);
            }
        }

        /// <summary>
        /// Builds a one-row header for one student of a bulk admission, with StudentId taken from
        /// data.Student. It writes the same attribute names with the same values as the
        /// marks-import builder, apart from where the student comes from. RouteId here is placed
        /// right after StudentId rather than near the end. It is public and does not check
        /// BulkStudentAdmission itself, so a direct call produces a bulk-shaped row regardless of
        /// that flag.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElementForBulk(AssignFeeStructureStudentBodyData data)
        {
            // As in the other single-row builders, the wrapper root is what callers receive.
            XElement main = new XElement("EduMgmtHeader");
            // RollNo and AdmissionNo go out empty and CourseId and SpecialisationId go out as 0,
            // so these values are not carried by this row even if _headerData holds them.
            XElement header = new XElement("EduMgmtHeaderData",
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
                                new XAttribute("ExamId", _headerData.Exam.Id),
                                new XAttribute("GradeStructureId", _headerData.GradeStructure.Id),

                                new XAttribute("SubjectId", _headerData.Subject.Id),
                                new XAttribute("ExamTypeId", _headerData.ExamType.Id),
                                new XAttribute("ExamDate", _headerData.ExamDateAsString),
                                new XAttribute("StudentId", data.Student.Id),
                                new XAttribute("RouteId", _headerData.BulkStudentAdmission),
                                new XAttribute("RollNo", string.Empty),
                                new XAttribute("HTNo", _headerData.HallTicketNo),
                                new XAttribute("AcademicPeriodId", 0),
                                new XAttribute("AttendanceFor", _headerData.AttendanceforAsString),
                                new XAttribute("NewRoomNoId", 0),

                                new XAttribute("AdmissionNo",string.Empty),
                                new XAttribute("AdmissionTypeId", _headerData.AdmissionType.Id),
                                new XAttribute("AdmissionQuotaTypeId", 0),
                                new XAttribute("AccountId", _headerData.PenaltyAccount.BaseData.Id),
                                new XAttribute("AmountPaid", _headerData.AmountPaid),
                                new XAttribute("InstrumentNo", _headerData.InstrumentNo),

                                new XAttribute("Transportation", _headerData.Transportation),
                                new XAttribute("CopyRollNoToHTNo", _headerData.CopyRollNoToHTNo),
                                new XAttribute("ByStudent", _headerData.ByStudent),
                                new XAttribute("ByAdmissionNo", _headerData.ByAdmissionNo),
                                new XAttribute("MonthNo", _headerData.Month),

                                new XAttribute("ProductGroup", _headerData.ProductGroup.Id)
                                );

            // Without this Add the returned root would have no children.
            main.Add(header);
            // The result always has exactly one EduMgmtHeaderData child, so per-student calls must
            // be repeated by the caller for each student in the batch.
            return main;
        }
        #endregion
    }
}
