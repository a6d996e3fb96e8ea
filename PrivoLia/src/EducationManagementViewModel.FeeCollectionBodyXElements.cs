/*
 * Builds the LINQ to XML fragments that describe fee collection, exam fee collection and fee
 * cancellation rows, plus the header elements used on import. Each element is stamped with the
 * view model's _menuItemId and _transId. The body builders walk _feeCollectionBodyDataSource or a
 * list passed in and keep only rows that pass a filter: AmountPaid above zero for collections,
 * Status equal to 1 for cancellation. They number the kept rows 1, 2, 3 in RNo, and the exam and
 * cancellation builders also write that number back onto each row. The row-wise split methods emit
 * a single row numbered 1, and the header builders fill the columns they do not use with 0, an
 * empty string or LoginUserSession._defaultDate.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class EducationManagementViewModel
    {

        /// <summary>
        /// Returns an ExamFeeCollectionBody root with one ExamFeeCollectionBodyData per paid row of
        /// _feeCollectionBodyDataSource, plus one SubjectsData element for each selected subject of
        /// that row. All of these are direct children of the root and are tied to their row only
        /// through the shared RNo value.
        /// </summary>
        public XElement GetExamFeeCollectionBodyXele()
        {
            XElement bodyRootEle = new XElement("ExamFeeCollectionBody");
            // rNo counts only the rows that are kept. subjectId counts the selected subjects
            // within the current row and is reset after each row.
            var rNo = 0;
            var subjectId = 0;

            foreach (var data in this._feeCollectionBodyDataSource)
            {
                // Rows whose AmountPaid is zero or negative are skipped, get no RNo and keep
                // whatever RNo they already held. Example: AmountPaid values 0, 50, 20 give the
                // second row RNo 1 and the third row RNo 2.
                if (data.AmountPaid > 0)
                {
                    rNo += 1;
                    // Writes the serialized row number back onto the row object, so after this
                    // call the data source carries the same numbering as the XML.
                    data.RNo = rNo;
                    // Here ReasonId is taken from data.Subject.Id, whereas the other fee body
                    // builders in this class take it from data.Reason.Id. ClassId is written only
                    // by this builder.
                    XElement bodyEle = new XElement("ExamFeeCollectionBodyData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("RNo", rNo),
                            new XAttribute("FeeComponentId", data.FeeComponent.Id),
                            new XAttribute("FeeAccountId", data.FeeAccount.BaseData.Id),
                            new XAttribute("DueDate", data.DueDateAsString),
                            new XAttribute("FeeAmount", data.FeeAmount),
                            new XAttribute("LateFeeAmount", data.LateFeeAmount),
                            new XAttribute("PayableAmount", data.PayableAmount),
                            new XAttribute("AmountPaid", data.AmountPaid),
                            new XAttribute("Discount", data.Discount),
                            new XAttribute("BalanceDue", data.BalanceDue),
                            new XAttribute("ReasonId", data.Subject.Id),
                            new XAttribute("FeeStructureId", data.FeeStructure.Id),
                            new XAttribute("LineInfo", data.LineInfo),
                            new XAttribute("ClassId", data.Class.Id)
                        );

                    // Each selected subject becomes a SubjectsData element. MstId holds the
                    // subject item's Id, and SubjectId is its 1-based position among the selected
                    // subjects only. Example: if items 2 and 4 of the list are selected, they get
                    // SubjectId 1 and 2. Description is the row-level SubjectName, so every
                    // subject of one row gets the same text.
                    foreach (var item in data.SubjectList)
                    {
                        if (item.Selected)
                        {
                            subjectId += 1;
                            // for subject wise
                            XElement subjectsDataEle = new XElement("SubjectsData",
                                    new XAttribute("MenuItemId", this._menuItemId),
                                    new XAttribute("TransId", this._transId),
                                    new XAttribute("MstId", item.Id),
                                    new XAttribute("RNo", rNo),
                                    new XAttribute("SubjectId", subjectId),
                                    new XAttribute("Description", data.SubjectName)
                                 );

                            // The subject element goes onto the root before the row's own body
                            // element, which is added after this loop. In document order, a row's
                            // SubjectsData siblings therefore come before its
                            // ExamFeeCollectionBodyData.
                            bodyRootEle.Add(subjectsDataEle);
                        }
                    }

                    // Resetting the counter makes each row's subject numbering start again at 1.
                    // Without the reset, SubjectId would keep climbing across rows.
                    subjectId = 0;
                    bodyRootEle.Add(bodyEle);


                }
                

            }

            // If no row has a positive AmountPaid, the root is returned with no children.
            return bodyRootEle;

        }

        /// <summary>
        /// Builds a FeeCollectionBody holding exactly one FeeCollectionBodyData for the given row.
        /// It applies no AmountPaid filter and does not touch data.RNo. The attribute set matches
        /// the type-wise split builder.
        /// </summary>
        public XElement GetFeeCollectionBodyXeleForRowWiseSplit(EduMgmtFeeCollectionBodyData data)
        {
            // RNo is fixed at 1 because the element always holds a single row. The linked-data
            // builder for the same row uses 1 as well, so the two agree.
            var rNo = 1;
            XElement bodyRootEle = new XElement("FeeCollectionBody");
            

            XElement bodyEle = new XElement("FeeCollectionBodyData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("FeeComponentId", data.FeeComponent.Id),
                    new XAttribute("FeeAccountId", data.FeeAccount.BaseData.Id),
                    new XAttribute("DueDate", data.DueDateAsString),
                    new XAttribute("FeeAmount", data.FeeAmount),
                    new XAttribute("LateFeeAmount", data.LateFeeAmount),
                    new XAttribute("PayableAmount", data.PayableAmount),
                    new XAttribute("AmountPaid", data.AmountPaid),
                    new XAttribute("Discount", data.Discount),
                    new XAttribute("BalanceDue", data.BalanceDue),
                    new XAttribute("ReasonId", data.Reason.Id),
                    new XAttribute("FeeStructureId", data.FeeStructure.Id),
                    new XAttribute("LineInfo", data.LineInfo)
                );

            bodyRootEle.Add(bodyEle);

            return bodyRootEle;

        }
        /// <summary>
        /// Companion to GetFeeCollectionBodyXeleForRowWiseSplit. It emits one
        /// FeeCollectionLinkedBodyData with RNo 1 that links the row's FeeRecTransId to its
        /// FeeComponentId.
        /// </summary>
        public XElement GetFeeCollectionLinkedDataXeleForRowWiseSplit(EduMgmtFeeCollectionBodyData data)
        {
            var rNo = 1;
            XElement bodyRootEle = new XElement("FeeCollectionLinkedData");


            XElement bodyEle = new XElement("FeeCollectionLinkedBodyData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("FeeRecTransId", data.FeeRecTransId),
                    new XAttribute("FeeComponentId", data.FeeComponent.Id)
                );

            bodyRootEle.Add(bodyEle);

            return bodyRootEle;

        }

        /// <summary>
        /// Walks the given list rather than the data source and emits a FeeCollectionBodyData for
        /// each row with a positive AmountPaid. Unlike the exam builder, it does not write the
        /// number back to data.RNo.
        /// </summary>
        public XElement GetFeeCollectionBodyXeleForTypeWiseSplit(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            var rNo = 0;
            XElement bodyRootEle = new XElement("FeeCollectionBody");


            foreach (var data in filterList)
            {
                // The linked-data builder below uses the same filter and the same counting. Given
                // the same list, RNo n here and RNo n there refer to the same row. Example:
                // AmountPaid 10, 0, 5 yields RNo 1 and 2 for the first and third rows in both
                // outputs.
                if (data.AmountPaid > 0)
                {
                    rNo += 1;
                    XElement bodyEle = new XElement("FeeCollectionBodyData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("RNo", rNo),
                            new XAttribute("FeeComponentId", data.FeeComponent.Id),
                            new XAttribute("FeeAccountId", data.FeeAccount.BaseData.Id),
                            new XAttribute("DueDate", data.DueDateAsString),
                            new XAttribute("FeeAmount", data.FeeAmount),
                            new XAttribute("LateFeeAmount", data.LateFeeAmount),
                            new XAttribute("PayableAmount", data.PayableAmount),
                            new XAttribute("AmountPaid", data.AmountPaid),
                            new XAttribute("Discount", data.Discount),
                            new XAttribute("BalanceDue", data.BalanceDue),
                            new XAttribute("ReasonId", data.Reason.Id),
                            new XAttribute("FeeStructureId", data.FeeStructure.Id),
                            new XAttribute("LineInfo", data.LineInfo)
                        );

                 bodyRootEle.Add(bodyEle);

                }


            }

            // If every row in the list has a zero or negative AmountPaid, or the list is empty,
            // the root has no children.
            return bodyRootEle;

        }
        /// <summary>
        /// Builds the FeeCollectionLinkedBodyData counterpart for each paid row of the list. Each
        /// element carries FeeRecTransId and FeeComponentId under the same RNo sequence as
        /// GetFeeCollectionBodyXeleForTypeWiseSplit.
        /// </summary>
        public XElement GetFeeCollectionLinkedDataXeleForTypeWiseSplit(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            var rNo = 0;
            XElement bodyRootEle = new XElement("FeeCollectionLinkedData");


            foreach (var data in filterList)
            {
                if (data.AmountPaid > 0)
                {
                    rNo += 1;
                    XElement bodyEle = new XElement("FeeCollectionLinkedBodyData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("RNo", rNo),
                            new XAttribute("FeeRecTransId", data.FeeRecTransId),
                            new XAttribute("FeeComponentId", data.FeeComponent.Id)
                        );

                    bodyRootEle.Add(bodyEle);

                }


            }

            return bodyRootEle;

        }

        /// <summary>
        /// Builds a FeeCancellationBody from _feeCollectionBodyDataSource. It keeps only rows whose
        /// Status is exactly 1 and writes no payment amounts, only FeeAmount and Status.
        /// </summary>
        public XElement TransportationFeeCancellationBodyXele()
        {
            XElement bodyRootEle = new XElement("FeeCancellationBody");
            var rNo = 0;

            foreach (var data in this._feeCollectionBodyDataSource)
            {
                // Any other Status value is skipped and consumes no number. Example: statuses 1,
                // 0, 1 give the first and third rows RNo 1 and 2.
                if (data.Status == 1)
                {

                    rNo += 1;
                    // As in the exam builder, the row keeps the number it was serialized with.
                    data.RNo = rNo;
                    XElement bodyEle = new XElement("FeeCancellationBodyData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("RNo", rNo),
                            new XAttribute("FeeStructureId", data.FeeStructure.Id),
                            new XAttribute("FeeComponentId", data.FeeComponent.Id),
                            new XAttribute("FeeAccountId", data.FeeAccount.BaseData.Id),
                            new XAttribute("DueDate", data.DueDateAsString),
                            new XAttribute("FeeAmount", data.FeeAmount),
                            new XAttribute("Status", data.Status),
                            new XAttribute("ReasonId", data.Reason.Id),
                            new XAttribute("LineInfo", data.LineInfo)
                        );

                    bodyRootEle.Add(bodyEle);

                }

            }

            return bodyRootEle;

        }

        /// <summary>
        /// Builds a Header root with one HeaderData element for an import row. The branch comes
        /// from _headerData, while date, due date, voucher type, executive, reference bill and
        /// remarks come from the row. Ledger, tax and dimension ids are written as 0, and LRDate
        /// and BRSClearDate both take LoginUserSession._defaultDate.
        /// </summary>
        public XElement GetHeaderDataXElementForImportNew(EducationManagementBodyData data)
        {
            XElement headerNode = new XElement("Header");

            XElement headerDataEle = new XElement("HeaderData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("Date", data.DateAsyyyyMMdd),
                        new XAttribute("DueDate", data.DueDateAsString),
                        new XAttribute("BranchId", this._headerData.Branch.BaseData.Id),
                        new XAttribute("LocationId", 0),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AccountId", 0),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("VATAccountId", 0),
                        new XAttribute("RoundoffAccountId", 0),
                        new XAttribute("TaxTypeId", 0),
                        new XAttribute("PriceListId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("VoucherTypeId", data.VoucherType.Id),
                        new XAttribute("ExecutiveId", data.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("OrderVNoId", 0),
                        new XAttribute("MRVNoId", 0),
                        new XAttribute("RefBillNo", data.RefBillNo),
                        new XAttribute("RefBillDate", data.RefBillDateAsString),
                        new XAttribute("LRNo", string.Empty),
                        new XAttribute("LRDate", LoginUserSession._defaultDate),
                        new XAttribute("Remarks", data.Remarks),
                        new XAttribute("CSTAccountId", 0),
                        new XAttribute("TaxClassId", 0),
                        new XAttribute("ServiceTaxAccountId", 0),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0),
                        new XAttribute("Broker", string.Empty),
                        new XAttribute("Waybill", string.Empty),
                        new XAttribute("Vehicle", string.Empty),
                        new XAttribute("Driver", string.Empty),
                        new XAttribute("CurrencyId", 0),
                        new XAttribute("ExchangeRateTypeId", 0),
                        new XAttribute("ExchangeRate", 0.0M),
                        new XAttribute("BinId", 0),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                    );
            // The header holds a single HeaderData child.
            headerNode.Add(headerDataEle);

            return headerNode;
        }

        /// <summary>
        /// Builds the EduMgmtHeader element for an import row. The academic year comes from
        /// _headerData and the class, section, exam, subject, student and teacher ids come from the
        /// row. AcademicPeriodId is taken from ExamType.ParentId and HTNo from HallTicketNo.
        /// ByStudent is fixed at 1 and ByAdmissionNo at 0, and unused ids are written as 0 or empty
        /// strings.
        /// </summary>
        public XElement GetEduMgmtHeaderDataXElementForImportNew(EducationManagementBodyData data)
        {
            XElement headerNode = new XElement("EduMgmtHeader");

            XElement headerDataEle = new XElement("EduMgmtHeaderData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("AcademicYearId", this._headerData.AcademicYear.Id),
                        new XAttribute("AcademicTermId", 0),
                        new XAttribute("ClassId", data.Class.Id),
                        new XAttribute("SectionId", data.Section.Id),
                        new XAttribute("FeeStructureId", data.FeeStructure.Id),
                        new XAttribute("LateFeeStructureId", 0),
                        new XAttribute("EffectiveDate", LoginUserSession._defaultDate),
                        new XAttribute("CourseId", 0),
                        new XAttribute("SpecialisationId", 0),
                        new XAttribute("TeacherId", data.Teacher.Id),
                        new XAttribute("NoOfPeriods", 0),
                        new XAttribute("NoOfSubjects", 0),
                        new XAttribute("RoomNoId", 0),
                        new XAttribute("ExamId", data.Exam.Id),
                        new XAttribute("GradeStructureId", data.GradeStructure.Id),
                        new XAttribute("SubjectId", data.Subject.Id),
                        new XAttribute("ExamTypeId", data.ExamType.Id),
                        new XAttribute("ExamDate", data.ExamDateAsString),
                        new XAttribute("StudentId", data.Student.Id),
                        new XAttribute("RollNo", string.Empty),
                        new XAttribute("HTNo", data.HallTicketNo),
                        new XAttribute("AcademicPeriodId", data.ExamType.ParentId),
                        new XAttribute("AttendanceFor", data.AttendanceforAsString),
                        new XAttribute("NewRoomNoId", 0),
                        new XAttribute("AdmissionNo", string.Empty),
                        new XAttribute("AdmissionTypeId", 0),
                        new XAttribute("AdmissionQuotaTypeId", 0),
                        new XAttribute("AccountId", 0),
                        new XAttribute("AmountPaid", data.AmountPaid),
                        new XAttribute("InstrumentNo", string.Empty),
                        new XAttribute("RouteId", 0),
                        new XAttribute("Transportation", 0.0M),
                        new XAttribute("CopyRollNoToHTNo", 0),
                        new XAttribute("ByStudent", 1),
                        new XAttribute("ByAdmissionNo", 0),
                        new XAttribute("MonthNo", 0),
                        new XAttribute("ProductGroup", 0)
                    );

            // The header holds a single EduMgmtHeaderData child.
            headerNode.Add(headerDataEle);

            return headerNode;
        }

        /// <summary>
        /// Same column layout as GetHeaderDataXElementForImportNew, but filled for a fee collection
        /// row. AccountId comes from IncomeAccount, ContraAccountId from CashCardAccount and
        /// AgentId from BankName. The instrument fields are carried in generic columns:
        /// InstrumentNo in LRNo, ChequeDate in LRDate, InstrumentType in Broker and
        /// InstrumentDetails in Waybill.
        /// </summary>
        public XElement GetHeaderDataXElementForImportFeeCollectionNew(EduMgmtFeeCollectionBodyData data)
        {
            XElement headerNode = new XElement("Header");

            XElement headerDataEle = new XElement("HeaderData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("Date", data.DateAsyyyyMMdd),
                        new XAttribute("DueDate", data.DueDateAsString),
                        new XAttribute("BranchId", this._headerData.Branch.BaseData.Id),
                        new XAttribute("LocationId", 0),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AccountId", data.IncomeAccount.BaseData.Id),
                        new XAttribute("ContraAccountId", data.CashCardAccount.BaseData.Id),
                        new XAttribute("VATAccountId", 0),
                        new XAttribute("RoundoffAccountId", 0),
                        new XAttribute("TaxTypeId", 0),
                        new XAttribute("PriceListId", 0),
                        new XAttribute("AgentId", data.BankName.Id),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("VoucherTypeId", data.VoucherType.Id),
                        new XAttribute("ExecutiveId", data.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("OrderVNoId", 0),
                        new XAttribute("MRVNoId", 0),
                        new XAttribute("RefBillNo", data.RefBillNo),
                        new XAttribute("RefBillDate", data.RefBillDateAsString),
                        new XAttribute("LRNo", data.InstrumentNo),
                        new XAttribute("LRDate", data.ChequeDate),
                        new XAttribute("Remarks", data.Remarks),
                        new XAttribute("CSTAccountId", 0),
                        new XAttribute("TaxClassId", 0),
                        new XAttribute("ServiceTaxAccountId", 0),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0),
                        new XAttribute("Broker", data.InstrumentType),
                        new XAttribute("Waybill", data.InstrumentDetails),
                        new XAttribute("Vehicle", string.Empty),
                        new XAttribute("Driver", string.Empty),
                        new XAttribute("CurrencyId", 0),
                        new XAttribute("ExchangeRateTypeId", 0),
                        new XAttribute("ExchangeRate", 0.0M),
                        new XAttribute("BinId", 0),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                    );
            // The header holds a single HeaderData child.
            headerNode.Add(headerDataEle);

            return headerNode;
        }

        /// <summary>
        /// The body of the whole fee collection, written as the type-wise split writes its list.
        /// </summary>
        public XElement GetFeeCollectionBodyXele()
        {
            // The data source is copied into a new list before the call, so the type-wise builder
            // works on a separate list rather than on _feeCollectionBodyDataSource itself. The
            // result holds the paid rows numbered by their position among paid rows, and this path
            // does not write RNo back onto the rows.
            return GetFeeCollectionBodyXeleForTypeWiseSplit(new List<EduMgmtFeeCollectionBodyData>(_feeCollectionBodyDataSource));
        }
    }
}
