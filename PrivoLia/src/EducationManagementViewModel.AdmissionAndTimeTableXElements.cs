/*
 * Turns the view model's entered data into XElement fragments for saving. Row grids become a root
 * element holding one attribute-only child per row, the footer totals become a single Summary row,
 * and student admissions become one AdmissionData row per selected fee structure. Every row
 * carries _menuItemId and _transId, so the fragments of one transaction can be tied together. The
 * two grid builders number rows from 1 in RNo and never emit the last item of their source
 * collection. GetAdmissionXElementForStudentAdmission chooses between the single-student and bulk
 * admission builders using _headerData.BulkStudentAdmission, and no builder checks for null nested
 * objects, so a missing one throws while building.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Newtonsoft.Json;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public partial class EducationManagementViewModel
    {
        /// <summary>
        /// Emits one ProductsData element per material issue row, carrying the row's amounts and
        /// tax figures, with fixed zeros or empty strings for every dimension the row does not
        /// supply. It also writes the assigned number back into each emitted body's RNo, so
        /// afterwards the source rows and the XML agree on numbering.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement productsDataElement = new XElement("Products");

            // index counts emitted rows and also guards against the collection size; starting at 0
            // gives the first emitted row RNo 1.
            int index = 0;
            foreach (SchoolMaterialIssueBodyData body in _schoolMaterialIssueBodyDataSource)
            {
                // index only advances when a row is emitted, so this test admits the first Count -
                // 1 items and rejects the last. With three rows, indexes 0 and 1 pass as RNo 1 and
                // 2, and the third sees 2 < 2 and is left out. A source with one item or none
                // yields an empty Products element.
                if (index < _schoolMaterialIssueBodyDataSource.Count - 1)
                {
                    index = index + 1;
                    // The excluded last row keeps whatever RNo it already had.
                    body.RNo = index;
                    // Product and ContraAccount are read through BaseData, while Unit, Executive,
                    // Size and Color are read directly, and each must be non-null for every
                    // emitted row. DueDate is the current local date as a yyyy-MM-dd string. Date1
                    // to Date3 instead pass DateTime.Now itself, which XAttribute writes as a full
                    // XML date-time including the time of day.
                    XElement stockEntryProductDataElement = new XElement("ProductsData",
                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("RNo", index),
                   new XAttribute("PendingId", body.PendingId),
                   new XAttribute("ProductId", body.Product.BaseData.Id),
                   new XAttribute("ContraAccountId", body.ContraAccount.BaseData.Id),
                   new XAttribute("UnitId", body.Unit.Id),
                   new XAttribute("Qty", body.Qty),
                   new XAttribute("CF", body.CF),
                   new XAttribute("FreeUnitId", 0),
                   new XAttribute("FreeCF", 0),
                   new XAttribute("FreeQty", 0),
                   new XAttribute("MRP", body.MRP),
                   new XAttribute("MRPAmount", body.MRPAmount),
                   new XAttribute("Rate", body.Rate),
                   new XAttribute("Gross", body.Gross),
                   new XAttribute("DiscRate", body.DiscRate),
                   new XAttribute("Disc", body.Disc),
                   new XAttribute("AddlDiscRate", 0),
                   new XAttribute("AddlDisc", 0),
                   new XAttribute("GrossMinusDisc", body.GrossMinusDisc),
                   new XAttribute("AssVal", body.AssVal),
                   new XAttribute("ServiceTaxRate", body.STRate),
                   new XAttribute("ServiceTax", body.ST),
                   new XAttribute("BEDRate", 0),
                   new XAttribute("BED", 0),
                   new XAttribute("EdCessRate", body.EdCessRate),
                   new XAttribute("EdCess", body.EdCess),
                   new XAttribute("SHEdCessRate", body.SHEdCessRate),
                   new XAttribute("SHEdCess", body.SHEdCess),
                   new XAttribute("CSTRate", body.CSTRate),
                   new XAttribute("CST", body.CST),
                   new XAttribute("VATRate", body.VATRate),
                   new XAttribute("VAT", body.VAT),
                   new XAttribute("Net", body.Net),
                   new XAttribute("LocationId", 0),
                   new XAttribute("WarehouseId", 0),
                   new XAttribute("AgentId", 0),
                   new XAttribute("TransporterId", 0),
                   new XAttribute("ExecutiveId", body.Executive.Id),
                   new XAttribute("DepartmentId", 0),
                   new XAttribute("DivisionId", 0),
                   new XAttribute("ProjectId", 0),
                   new XAttribute("ProfitCentreId", 0),
                   new XAttribute("CostCentreId", 0),
                   new XAttribute("BinId", 0),
                   new XAttribute("AreaId", 0),
                   new XAttribute("BeatId", 0),
                   new XAttribute("RouteId", 0),
                   new XAttribute("LineInfo", body.LineInfo),
                   new XAttribute("SizeId", body.Size.Id),
                   new XAttribute("ColorId", body.Color.Id),
                   new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                   new XAttribute("Narration1", string.Empty),
                   new XAttribute("Narration2", string.Empty),
                   new XAttribute("Narration3", string.Empty),
                   new XAttribute("Narration4", string.Empty),
                   new XAttribute("Narration5", string.Empty),
                   new XAttribute("Date1", DateTime.Now),
                   new XAttribute("Date2", DateTime.Now),
                   new XAttribute("Date3", DateTime.Now),
                   new XAttribute("CustomsDutyRate", decimal.Zero),
                   new XAttribute("CustomsDuty", decimal.Zero),
                   new XAttribute("AddlDutyRate", decimal.Zero),
                   new XAttribute("AddlDuty", decimal.Zero),
                   new XAttribute("TypeId", 0),
                   new XAttribute("SubTypeId", 0),
                   new XAttribute("StyleId", 0),
                   new XAttribute("VariantId", 0),
                   new XAttribute("MarginRate", decimal.Zero),
                   new XAttribute("SDiscRate", decimal.Zero),
                   new XAttribute("RackId", 0),
                   new XAttribute("StyleNo", string.Empty),
                   new XAttribute("UPLUG", 0)
                   );
                    // Children appear in the enumeration order of the source, which is also their
                    // RNo order.
                    productsDataElement.Add(stockEntryProductDataElement);
                }
            }

            return productsDataElement;

        }


        /// <summary>
        /// Builds the class, section and subject rows of a timetable assignment, one
        /// ClassSectionBodyData per source item, with RNo numbered from 1. It keeps the products
        /// builder's guard, so the last item of _assignTimeTabletoClassSectionBodySource is never
        /// emitted, but it leaves the items' own fields untouched.
        /// </summary>
        public XElement GetAssignTTtoTeacherClassSectionXElement()
        {
            XElement classSectionElement = new XElement("ClassSectionBody");
            int index = 0;

            foreach (AssignTimeTabletoTeacherClassSectionData body in _assignTimeTabletoClassSectionBodySource)
            {
                // With Count items only the first Count - 1 pass; for example, four rows yield RNo
                // 1 to 3.
                if (index < _assignTimeTabletoClassSectionBodySource.Count - 1)
                {
                    index = index + 1;

                    // Class, Section and Subject must be set on every emitted item, since their Id
                    // is read.
                    XElement studentElement = new XElement("ClassSectionBodyData",
                       new XAttribute("MenuItemId", _menuItemId),
                       new XAttribute("TransId", _transId),
                       new XAttribute("RNo", index),
                       new XAttribute("ClassId", body.Class.Id),
                       new XAttribute("SectionId", body.Section.Id),
                       new XAttribute("SubjectId", body.Subject.Id)
                       );
                    classSectionElement.Add(studentElement);
                }
            }
            return classSectionElement;
        }

        /// <summary>
        /// Reads the same source as GetAssignTTtoTeacherClassSectionXElement and applies the same
        /// last-row exclusion. It writes the rows under the FeeCancellationBody and
        /// FeeCancellationBodyData names, placing the teacher, class, section and subject ids in
        /// the FeeStructureId, FeeComponentId, FeeAccountId and ReasonId attributes.
        /// </summary>
        public XElement GetAssignTTtoTeacherClassSectionXElementForAbsentTeachers()
        {
            XElement absentTeacherElement = new XElement("FeeCancellationBody");
            int index = 0;

            foreach (AssignTimeTabletoTeacherClassSectionData body in _assignTimeTabletoClassSectionBodySource)
            {
                if (index < _assignTimeTabletoClassSectionBodySource.Count - 1)
                {
                    index = index + 1;

                    // FeeAmount and Status are fixed at zero and DueDate is the current moment, so
                    // only the ids, RNo and LineInfo vary between rows. Teacher must be non-null
                    // here, which the class-section builder does not require.
                    XElement studentElement = new XElement("FeeCancellationBodyData",
                       new XAttribute("MenuItemId", _menuItemId),
                       new XAttribute("TransId", _transId),
                       new XAttribute("RNo", index),
                       new XAttribute("FeeStructureId", body.Teacher.Id),
                       new XAttribute("FeeComponentId", body.Class.Id),
                       new XAttribute("FeeAccountId", body.Section.Id),
                       new XAttribute("DueDate", DateTime.Now),
                       new XAttribute("FeeAmount", decimal.Zero),
                       new XAttribute("Status", 0),
                       new XAttribute("ReasonId", body.Subject.Id),
                       new XAttribute("LineInfo", body.LineInfo)
                       );
                    absentTeacherElement.Add(studentElement);
                }
            }
            return absentTeacherElement;
        }



        /// <summary>
        /// Wraps the footer totals of the current document in a single SummaryData element under
        /// Summary. Unlike the row builders it has no RNo, because it always produces exactly one
        /// row.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement summaryElement = new XElement("Summary");

            // AddlDisc, BED, AddlVAT, TDS and OtherCosts are always zero, and the Payment
            // attribute takes its value from _footerData.Payments. RoundoffType must be set
            // because its Id is read.
            XElement summaryDataElement = new XElement("SummaryData",
                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("Qty", _footerData.Qty),
                   new XAttribute("QtyInBase", _footerData.QtyInBase),
                   new XAttribute("Gross", _footerData.Gross),
                   new XAttribute("Disc", _footerData.Disc),
                   new XAttribute("AddlDisc", decimal.Zero),
                   new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
                   new XAttribute("AssVal", _footerData.AssVal),
                   new XAttribute("ServiceTax", _footerData.ST),
                   new XAttribute("BED", decimal.Zero),
                   new XAttribute("EdCess", _footerData.EdCess),
                   new XAttribute("SHEdCess", _footerData.SHEdCess),
                   new XAttribute("CST", _footerData.CST),
                   new XAttribute("VAT", _footerData.VAT),
                   new XAttribute("AddlVAT", decimal.Zero),
                   new XAttribute("Net", _footerData.Net),
                   new XAttribute("Charges", _footerData.Charges),
                   new XAttribute("Deductions", _footerData.Deductions),
                   new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                   new XAttribute("Roundoff", _footerData.Roundoff),
                   new XAttribute("BillValue", _footerData.BillValue),
                   new XAttribute("Adjusted", _footerData.Adjusted),
                   new XAttribute("Payment", _footerData.Payments),
                   new XAttribute("Balance", _footerData.Balance),
                   new XAttribute("BillDiscRate", _footerData.BillDiscRate),
                   new XAttribute("BillDisc", _footerData.BillDisc),
                   new XAttribute("TDS", decimal.Zero),
                   new XAttribute("OtherCosts", decimal.Zero)
                   );
            summaryElement.Add(summaryDataElement);

            return summaryElement;
        }

        /// <summary>
        /// Dispatches on the header's bulk flag: zero means one admission built from _headerData,
        /// and any other value means bulk, where the student comes from data. editMode is used only
        /// on the single path and data only on the bulk path, so a bulk caller must pass the row of
        /// the student being admitted.
        /// </summary>
        public XElement GetAdmissionXElementForStudentAdmission(bool editMode, AssignFeeStructureStudentBodyData data)
        {
            // Only the exact value 0 selects the single path; negative values also go to bulk.
            if (this._headerData.BulkStudentAdmission == 0) // normal single student admission
                return GetEduMgmtAdmissionDataXElement(editMode);
            else // bulk student admission
                return GetEduMgmtAdmissionDataXElementForBulk(data);
        }




        /// <summary>
        /// Builds AdmissionData rows for the fee structures ticked in
        /// ComboCheckBoxFeeStructureList, with RNo continuing after the value passed in i. For
        /// example, i = 2 with three ticked structures gives RNo 3, 4 and 5. Because i is passed by
        /// value, the caller does not see the advanced count.
        /// </summary>
        public XElement GetAdmissionXelementForAdditionalFeeReceivables(int i)
        {
            XElement admissionElement = new XElement("Admission");

            List<SectionSelectionCommonMstData> selectedFeeStructuresTobeAssigned = ComboCheckBoxFeeStructureList.Where(x => x.Selected == true).ToList();
            // With nothing ticked, this returns an empty Admission element, whereas the other two
            // admission builders fall back to a placeholder row.
            if (selectedFeeStructuresTobeAssigned.Count > 0)
            {
                foreach (SectionSelectionCommonMstData item in selectedFeeStructuresTobeAssigned)
                {
                    // The increment comes before the element is built, so the first row is
                    // numbered i + 1, never i itself.
                    i = i + 1;
                    // FeeStructureId and CurrentFeeStructureId both take the ticked structure's
                    // id, and the current class and section repeat the header's class and section.
                    XElement admissionDataElement = new XElement("AdmissionData",
                   new XAttribute("MenuItemId", this._menuItemId),
                   new XAttribute("TransId", this._transId),
                   new XAttribute("AcademicYearId", this._headerData.AcademicYear.Id),
                   new XAttribute("AcademicPeriodId", 0), //not applicable
                   new XAttribute("StudentId", this._headerData.Student.Id),
                   new XAttribute("RollNo", this._headerData.RollNo),
                   new XAttribute("AdmissionNo", this._headerData.AdmissionNo),
                   new XAttribute("ClassId", this._headerData.Class.Id),
                   new XAttribute("SectionId", this._headerData.Section.Id),
                   new XAttribute("FeeStructureId", item.Id),
                   new XAttribute("RouteId", 0),
                   new XAttribute("RNo", i),
                   new XAttribute("CurrentFeeStructureId", item.Id),
                   new XAttribute("CurrentClassId", this._headerData.Class.Id),
                   new XAttribute("CurrentSectionId", this._headerData.Section.Id),
                   new XAttribute("Status", this._headerData.Status)
                   );
                    admissionElement.Add(admissionDataElement);
                }

            }
            return admissionElement;
        }



        /// <summary>
        /// Builds the admission rows for one student from _headerData: one row per selected fee
        /// structure, numbered from 1, or a single placeholder row when none is selected. The
        /// result therefore always holds at least one AdmissionData.
        /// </summary>
        public XElement GetEduMgmtAdmissionDataXElement(bool editMode)
        {
            XElement admissionElement = new XElement("Admission");

            int index = 0;
            List<SectionSelectionCommonMstData> selectedFeeStructuresTobeAssigned = new List<SectionSelectionCommonMstData>();

            // In edit mode the selection is read from editedFSList instead of the combo list, so
            // the ticks set while editing decide which structures are written.
            if (editMode)
            {
                selectedFeeStructuresTobeAssigned = editedFSList.Where(x => x.Selected == true).ToList();
            }
            else
                selectedFeeStructuresTobeAssigned = ComboCheckBoxFeeStructureList.Where(x => x.Selected==true).ToList();

            // Two ticked structures, for example, give two rows with RNo 1 and 2 that differ only
            // in FeeStructureId and CurrentFeeStructureId.
            if (selectedFeeStructuresTobeAssigned.Count > 0)
            {
                foreach (SectionSelectionCommonMstData item in selectedFeeStructuresTobeAssigned)
                {
                    index = index + 1;
                    XElement admissionDataElement = new XElement("AdmissionData",
                   new XAttribute("MenuItemId", this._menuItemId),
                   new XAttribute("TransId", this._transId),
                   new XAttribute("AcademicYearId", this._headerData.AcademicYear.Id),
                   new XAttribute("AcademicPeriodId", 0), //not applicable
                   new XAttribute("StudentId", this._headerData.Student.Id),
                   new XAttribute("RollNo", this._headerData.RollNo),
                   new XAttribute("AdmissionNo", this._headerData.AdmissionNo),
                   new XAttribute("ClassId", this._headerData.Class.Id),
                   new XAttribute("SectionId", this._headerData.Section.Id),
                   new XAttribute("FeeStructureId", item.Id),
                   new XAttribute("RouteId", 0),
                   new XAttribute("RNo", index),
                   new XAttribute("CurrentFeeStructureId", item.Id),
                   new XAttribute("CurrentClassId", this._headerData.Class.Id),
                   new XAttribute("CurrentSectionId", this._headerData.Section.Id),
                   new XAttribute("Status", this._headerData.Status)
                   );
                    admissionElement.Add(admissionDataElement);
                }

            }
            else if (selectedFeeStructuresTobeAssigned.Count == 0)
            {
                // Reached whenever the selection is empty. The admission is still written, with
                // FeeStructureId and CurrentFeeStructureId 0 and RNo 1, so a student can be
                // recorded without any fee structure.
                XElement admissionDataElement = new XElement("AdmissionData",
                   new XAttribute("MenuItemId", this._menuItemId),
                   new XAttribute("TransId", this._transId),
                   new XAttribute("AcademicYearId", this._headerData.AcademicYear.Id),
                   new XAttribute("AcademicPeriodId", 0), //not applicable
                   new XAttribute("StudentId", this._headerData.Student.Id),
                   new XAttribute("RollNo", this._headerData.RollNo),
                   new XAttribute("AdmissionNo", this._headerData.AdmissionNo),
                   new XAttribute("ClassId", this._headerData.Class.Id),
                   new XAttribute("SectionId", this._headerData.Section.Id),
                   new XAttribute("FeeStructureId", 0),
                   new XAttribute("RouteId", 0),
                   new XAttribute("RNo", 1),
                   new XAttribute("CurrentFeeStructureId", 0),
                   new XAttribute("CurrentClassId", this._headerData.Class.Id),
                   new XAttribute("CurrentSectionId", this._headerData.Section.Id),
                   new XAttribute("Status", this._headerData.Status)
                   );
                admissionElement.Add(admissionDataElement);
            }

            return admissionElement;
        }




        /// <summary>
        /// Uses the same row layout as GetEduMgmtAdmissionDataXElement, but the student id, roll
        /// number and admission number come from the given bulk row. Academic year, class, section
        /// and status still come from _headerData. The selection always comes from
        /// ComboCheckBoxFeeStructureList, so every student in a bulk run receives the same fee
        /// structures.
        /// </summary>
        public XElement GetEduMgmtAdmissionDataXElementForBulk(AssignFeeStructureStudentBodyData data)
        {
            XElement admissionElement = new XElement("Admission");

            List<SectionSelectionCommonMstData> selectedFeeStructuresTobeAssigned = ComboCheckBoxFeeStructureList.Where(x => x.Selected == true).ToList();
            int index = 0;
            if (selectedFeeStructuresTobeAssigned.Count > 0)
            {
                foreach (SectionSelectionCommonMstData item in selectedFeeStructuresTobeAssigned)
                {
                    index = index + 1;
                    // data and data.Student must be non-null, since the student's Id is read for
                    // every row.
                    XElement admissionDataElement = new XElement("AdmissionData",
                   new XAttribute("MenuItemId", this._menuItemId),
                   new XAttribute("TransId", this._transId),
                   new XAttribute("AcademicYearId", this._headerData.AcademicYear.Id),
                   new XAttribute("AcademicPeriodId", 0), //not applicable
                   new XAttribute("StudentId", data.Student.Id),
                   new XAttribute("RollNo", data.RollNo),
                   new XAttribute("AdmissionNo", data.AdmissionNo),
                   new XAttribute("ClassId", this._headerData.Class.Id),
                   new XAttribute("SectionId", this._headerData.Section.Id),
                   new XAttribute("FeeStructureId", item.Id),
                   new XAttribute("RouteId", 0),
                   new XAttribute("RNo", index),
                   new XAttribute("CurrentFeeStructureId", item.Id),
                   new XAttribute("CurrentClassId", this._headerData.Class.Id),
                   new XAttribute("CurrentSectionId", this._headerData.Section.Id),
                   new XAttribute("Status", this._headerData.Status)
                   );
                    admissionElement.Add(admissionDataElement);
                }

            }
            else if (selectedFeeStructuresTobeAssigned.Count == 0)
            {
                // index goes from 0 to 1 here, so the placeholder row has RNo 1, matching the
                // single-student fallback.
                index = index + 1;
                XElement admissionDataElement = new XElement("AdmissionData",
                   new XAttribute("MenuItemId", this._menuItemId),
                   new XAttribute("TransId", this._transId),
                   new XAttribute("AcademicYearId", this._headerData.AcademicYear.Id),
                   new XAttribute("AcademicPeriodId", 0), //not applicable
                   new XAttribute("StudentId", data.Student.Id),
                   new XAttribute("RollNo", data.RollNo),
                   new XAttribute("AdmissionNo", data.AdmissionNo),
                   new XAttribute("ClassId", this._headerData.Class.Id),
                   new XAttribute("SectionId", this._headerData.Section.Id),
                   new XAttribute("FeeStructureId", 0),
                   new XAttribute("RouteId", 0),
                   new XAttribute("RNo", index),
                   new XAttribute("CurrentFeeStructureId", 0),
                   new XAttribute("CurrentClassId", this._headerData.Class.Id),
                   new XAttribute("CurrentSectionId", this._headerData.Section.Id),
                   new XAttribute("Status", this._headerData.Status)
                   );
                admissionElement.Add(admissionDataElement);
            }

            return admissionElement;
        }




    }
}
