/*
 * Turns edited rows of fee collection, daily attendance and marks entry into XML elements for an
 * import: a header, numbered body rows, ledger postings and a single collection record. It also
 * sums body amounts back into the shared header totals, and routes each table of a loaded
 * transaction's XML to the method that refills the screen from it. The builders read the shared
 * _menuItemId, _transId and _headerData. The two fee collection body grids feed the totals. Every
 * body and ledger builder numbers its rows from 1 on each call, and the body builders also write
 * that number back into RNo on the row objects passed in.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Windows.Controls;
using System.Windows;

namespace PrivoLia
{
    #region EducationManagement

    public partial class EducationManagementViewModel
    {
        #region Xelement Related Methods

        //for import
        public XElement GetEduMgmtHeaderDataXElementForImportFeeCollectionNew(EduMgmtFeeCollectionBodyData data)
        {
            // The returned element is the wrapper EduMgmtHeader, holding exactly one
            // EduMgmtHeaderData child, so callers get both levels in one piece.
            XElement headerXele = new XElement("EduMgmtHeader");

            // Only a few values come from the fee row: class, section, fee structure, student,
            // hall ticket number, penalty account (sent as AccountId), amount paid, PPD (sent as
            // Transportation) and month. The academic year comes from the shared header, ByStudent
            // is fixed at 1, and every other id is 0, text is empty and dates use the session
            // default date. A null Class, Section, FeeStructure, Student or PenaltyAccount on the
            // row throws NullReferenceException before anything is returned.
            XElement dataXEle = new XElement("EduMgmtHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                new XAttribute("AcademicTermId", 0),
                new XAttribute("ClassId",data.Class.Id),
                new XAttribute("SectionId", data.Section.Id),
                new XAttribute("FeeStructureId", data.FeeStructure.Id),
                new XAttribute("LateFeeStructureId", 0),
                new XAttribute("EffectiveDate", TalleTor.Constants.LoginUserSession._defaultDate),
                new XAttribute("CourseId", 0),
                new XAttribute("SpecialisationId",0),
                new XAttribute("TeacherId", 0),
                new XAttribute("NoOfPeriods", 0),
                new XAttribute("NoOfSubjects", 0),
                new XAttribute("RoomNoId", 0),
                new XAttribute("ExamId", 0),
                new XAttribute("GradeStructureId", 0),
                new XAttribute("SubjectId", 0),
                new XAttribute("ExamTypeId", 0),
                new XAttribute("ExamDate", TalleTor.Constants.LoginUserSession._defaultDate),
                new XAttribute("StudentId", data.Student.Id),
                new XAttribute("RollNo", string.Empty),
                new XAttribute("HTNo", data.HallTicketNo),
                new XAttribute("AcademicPeriodId", 0),
                new XAttribute("AttendanceFor", TalleTor.Constants.LoginUserSession._defaultDate),
                new XAttribute("NewRoomNoId", 0),
                new XAttribute("AdmissionNo", string.Empty),
                new XAttribute("AdmissionTypeId",0),
                new XAttribute("AdmissionQuotaTypeId",0),
                new XAttribute("AccountId", data.PenaltyAccount.BaseData.Id),
                new XAttribute("AmountPaid", data.AmountPaid),
                new XAttribute("InstrumentNo", string.Empty),
                new XAttribute("RouteId", 0),
                new XAttribute("Transportation",data.PPD),
                new XAttribute("CopyRollNoToHTNo", 0),
                new XAttribute("ByStudent", 1),
                new XAttribute("ByAdmissionNo", 0),
                new XAttribute("MonthNo", data.Month),
                new XAttribute("ProductGroup", 0)
                );

            // The data element is attached only after it is fully built, so the header never holds
            // a half-built child.
            headerXele.Add(dataXEle);
            return headerXele;
        }
        /// <summary>
        /// Writes every row of filterList, in list order, as a StudentAttendanceDailyBodyData child
        /// of a StudentAttendanceDailyBody element. An empty list gives an element with no
        /// children.
        /// </summary>
        public XElement GetStudentAttendanceDailyBodyDataXeleForImportNew(List<EducationManagementBodyData> filterList)
        {
            XElement bodyXele = new XElement("StudentAttendanceDailyBody");

            int cntr = 0;
            foreach (EducationManagementBodyData data in filterList)
            {
                // The counter starts at 0 and goes up before use, so the rows are numbered 1 to n.
                // For a list of three rows, RNo runs 1, 2, 3.
                cntr++;
                // The same number is stored on the row object, so after the call the in-memory
                // rows carry the RNo values written into the XML, not the ones they had before.
                data.RNo = cntr;

                // The Attendance attribute takes its value from ButtonBinding, and the date is
                // sent as the row's AttendanceDateAsString text, not as a DateTime.
                XElement dataXele = new XElement("StudentAttendanceDailyBodyData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", cntr),
                    new XAttribute("RollNo", data.RollNo),
                    new XAttribute("StudentId", data.Student.Id),
                    new XAttribute("AttendanceDate", data.AttendanceDateAsString),
                    new XAttribute("Attendance", data.ButtonBinding),
                    new XAttribute("LineInfo", data.LineInfo)
                    );

                bodyXele.Add(dataXele);
            }

            return bodyXele;
        }
        /// <summary>
        /// Writes every row of filterList, in list order, as a MarksEntryStudentWiseBodyData child
        /// of a MarksEntryStudentWiseBody element, with the same 1 to n numbering and RNo
        /// write-back as the attendance builder.
        /// </summary>
        public XElement GetMarksEntrySubjectWiseBodyDataXeleForImportNew(List<EducationManagementBodyData> filterList)
        {
            XElement bodyXele = new XElement("MarksEntryStudentWiseBody");

            int cntr = 0;
            foreach (EducationManagementBodyData data in filterList)
            {
                // The counter goes up before each row is built, so the first row is RNo 1. The
                // same value goes into both the XML attribute and the row object.
                cntr++;
                data.RNo = cntr;

                // GraceMarks takes the row's MaxGraceMarks, and the percentage is written under
                // the attribute name Persentage. Anything that reads this XML back has to use
                // those names as written. Subject, ExamType and Grade are read through .Id, so
                // each must be set on every row.
                XElement dataXele = new XElement("MarksEntryStudentWiseBodyData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", cntr),
                    new XAttribute("RollNo", data.RollNo),
                    new XAttribute("StudentId", data.Student.Id),
                    new XAttribute("SubjectId", data.Subject.Id),
                    new XAttribute("ExamTypeId", data.ExamType.Id),
                    new XAttribute("ExamDate", data.ExamDateAsString),
                    new XAttribute("HallTicketNo", data.HallTicketNo),
                    new XAttribute("Present", data.Present),
                    new XAttribute("MinMarks", data.MinMarks),
                    new XAttribute("MaxMarks", data.MaxMarks),
                    new XAttribute("GraceMarks", data.MaxGraceMarks),
                    new XAttribute("MarksObtained", data.MarksObtained),
                    new XAttribute("ApplyGraceMarks", data.ApplyGraceMarks),
                    new XAttribute("MarksAfterGrace", data.MarksAfterGrace),
                    new XAttribute("Result", data.Result),
                    new XAttribute("Persentage", data.Percentage),
                    new XAttribute("GradeId", data.Grade.Id),
                    new XAttribute("LineInfo", data.LineInfo)
                    );

                bodyXele.Add(dataXele);
            }

            return bodyXele;
        }
        /// <summary>
        /// Builds a FeeCollectionBody element from the fee rows, but keeps only the rows where
        /// something was paid.
        /// </summary>
        public XElement GetFeeCollectionBodyXeleForImportFeeCollectionNew(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            XElement bodyXele = new XElement("FeeCollectionBody");

            int cntr = 0;
            foreach (EduMgmtFeeCollectionBodyData data in filterList)
            {
                // Rows with AmountPaid of zero or less are skipped completely: they produce no XML
                // and their RNo is left as it was.
                if (data.AmountPaid > 0)
                {
                    // Because the counter only goes up for rows that are kept, the numbers have no
                    // gaps. For amounts paid of 500, 0 and 300, the first row gets RNo 1, the
                    // second is skipped and keeps its old RNo, and the third gets RNo 2.
                    cntr++;
                    data.RNo = cntr;

                    // Each kept row sends its own FeeStructureId, separate from the one in the
                    // header, along with the amounts as they stand on the row: fee, late fee,
                    // payable, paid, discount and balance due.
                    XElement dataXele = new XElement("FeeCollectionBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", cntr),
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

                    bodyXele.Add(dataXele);
                }
            }

            return bodyXele;
        }
        /// <summary>
        /// Builds a Ledger element with one or two postings for each row that has a positive
        /// AmountPaid. The late fee is settled first from the amount paid, and only what is left
        /// goes to the fee account.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForImportFeeCollectionNew(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            XElement bodyXele = new XElement("Ledger");

            int cntr = 0;
            foreach (EduMgmtFeeCollectionBodyData data in filterList)
            {

                if (data.AmountPaid > 0)
                {
                    // One counter value is shared by every posting made from the same row, so two
                    // postings from one row carry the same number.
                    cntr++;
                    // If the late fee is larger than the amount paid, the whole payment goes to
                    // the penalty account. For example, a late fee of 100 with 60 paid gives a
                    // single penalty posting of 60.
                    if (data.LateFeeAmount - data.AmountPaid > 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(bodyXele, _menuItemId, _transId, cntr, data.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, data.Student.Id, data.PenaltyAccount.BaseData.Id, 0, data.AmountPaid, data.LineInfo, 0, 0, data.AmountPaid);
                    }
                    else {
                        // Otherwise the late fee is posted in full to the penalty account, but
                        // only when it is not zero. For a late fee of 100 with 600 paid, the
                        // penalty posting is 100.
                        if(data.LateFeeAmount != 0)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(bodyXele, _menuItemId, _transId, cntr, data.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, data.Student.Id, data.PenaltyAccount.BaseData.Id, 0, data.LateFeeAmount, data.LineInfo, 0, 0, data.LateFeeAmount);
                        }
                        // The rest of the payment goes to the fee account, so 600 paid with a 100
                        // late fee posts 500 here. If the late fee equals the amount paid, this
                        // posting is still added, with an amount of 0. If there is no late fee,
                        // the full amount paid goes here.
                        new VoucherDataHelper().AddLedgerDataXElement(bodyXele, _menuItemId, _transId, cntr, data.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, data.Student.Id, data.FeeAccount.BaseData.Id, 0, data.AmountPaid - data.LateFeeAmount, data.LineInfo, 0, 0, data.AmountPaid - data.LateFeeAmount);
                    }
                }
            }

            return bodyXele;
        }
        /// <summary>
        /// Builds the same split of late fee first and remainder second as the ledger builder
        /// above, but with different account pairs. Each call passes the student id as text where
        /// the other builder passes LineInfo.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForImportFeeCollectionNewBasedOnOption(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            XElement bodyXele = new XElement("Ledger");

            int cntr = 0;
            foreach (EduMgmtFeeCollectionBodyData data in filterList)
            {

                if (data.AmountPaid > 0)
                {
                    // The account paired with the income account depends on the FCWFP flag in the
                    // shared header data.
                    long accountToUse = 0;
                    if (_headerData.FCWFP)
                    {
                        // When FCWFP is true, the remainder posting pairs the income account with
                        // the row's fee account.
                        accountToUse = data.FeeAccount.BaseData.Id;
                    }
                    else {
                        // When FCWFP is false, it pairs the income account with the row's cash or
                        // card account. CashCardAccount must then be set on every row that has a
                        // payment.
                        accountToUse = data.CashCardAccount.BaseData.Id;
                    }

                    cntr++;
                    // A late fee larger than the amount paid sends the whole payment to the
                    // penalty account, paired with the cash or card account. This happens whatever
                    // FCWFP is set to.
                    if (data.LateFeeAmount - data.AmountPaid > 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(bodyXele, _menuItemId, _transId, cntr, data.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, data.PenaltyAccount.BaseData.Id,data.CashCardAccount.BaseData.Id, 0, data.AmountPaid,data.Student.Id.ToString(), 0, 0, data.AmountPaid);
                    }
                    else {
                        // A late fee that is not zero, and is covered by the payment, is posted in
                        // full against the penalty account and the cash or card account.
                        if (data.LateFeeAmount != 0)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(bodyXele, _menuItemId, _transId, cntr, data.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, data.PenaltyAccount.BaseData.Id, data.CashCardAccount.BaseData.Id, 0, data.LateFeeAmount, data.Student.Id.ToString(), 0, 0, data.LateFeeAmount);
                        }
                        // The remainder, which is the amount paid minus the late fee, is posted to
                        // the income account paired with the account chosen above. For 600 paid
                        // with a 100 late fee, this posts 500. When the late fee equals the amount
                        // paid, this posting is added with an amount of 0.
                        new VoucherDataHelper().AddLedgerDataXElement(bodyXele, _menuItemId, _transId, cntr, data.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, data.IncomeAccount.BaseData.Id, accountToUse, 0, data.AmountPaid - data.LateFeeAmount, data.Student.Id .ToString(), 0, 0, data.AmountPaid - data.LateFeeAmount);
                    }
                }
            }

            return bodyXele;
        }
        /// <summary>
        /// Builds one Collection element from a single fee row. Only the cash and card split, the
        /// student (sent as Customer), the mobile number and AmounttobePaid (sent as
        /// CreditVoucherAmount) come from the row. Every account id and every other amount is fixed
        /// at 0 or empty text.
        /// </summary>
        public XElement GetCollectionDataXElementForImportFeeCollectionNew(EduMgmtFeeCollectionBodyData data)
        {
            XElement collectionXele = new XElement("Collection");

            XElement dataXEle = new XElement("CollectionData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CashAccountId", 0),
                new XAttribute("CardAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("Cash", data.Cash),
                new XAttribute("Card", data.Card),
                new XAttribute("Roundoff", 0),
                new XAttribute("AfterRoundoff", 0),
                new XAttribute("BillDiscount", 0),
                new XAttribute("BillValue", 0),
                new XAttribute("Refund", 0),
                new XAttribute("BillNo", string.Empty),
                new XAttribute("InstrumentNo", string.Empty),
                new XAttribute("InstrumentDetails", string.Empty),
                new XAttribute("Customer", data.Student.Id),
                new XAttribute("MobileNo", data.Mobile),
                new XAttribute("Email", string.Empty),
                new XAttribute("DOB", string.Empty),
                new XAttribute("CreditVoucherAmount", data.AmounttobePaid),
                new XAttribute("ExchangeAmount", 0),
                new XAttribute("RedimValue", 0),
                new XAttribute("LoyalityAccId", 0),
                new XAttribute("CouponAccId", 0),
                new XAttribute("CouponsAmount", 0)
                );

            collectionXele.Add(dataXEle);
            return collectionXele;
        }

        #endregion

        #region Amounts

        //if any edit on the screen we need to change the footer amounts, this calledd in butoon events.
        public void UpdateAmountPaidInBody()
        {
            // Sets the header's AmountPaid to the sum of AmountPaid over _bodyDataSource. An empty
            // source gives 0. Any code that changes the body amounts has to call this again, or
            // the footer keeps the old total.
            _headerData.AmountPaid = _bodyDataSource.Sum(x => x.AmountPaid);
        }
        /// <summary>
        /// Recomputes both footer figures of the fee collection screen from
        /// _feeCollectionBodyDataSource. It has to run after any edit to amount paid, discount or
        /// fee values.
        /// </summary>
        public void UpdateAmountPaidInBodyForFeeCollection()
        {
            _headerData.AmountPaid = _feeCollectionBodyDataSource.Sum(x => x.AmountPaid);
            // The amount still to be paid is total fee plus total late fee, minus total paid,
            // total discount and total received earlier. For example, fees of 1000 and late fees
            // of 50, against 600 paid, 100 discount and 200 received, give 1050 − 900 = 150. The
            // result is not limited to zero or more, so it goes negative when the payments are
            // larger than what is owed.
            _headerData.AmounttobePaid = _feeCollectionBodyDataSource.Sum(x => x.FeeAmount) + _feeCollectionBodyDataSource.Sum(x => x.LateFeeAmount) - (_feeCollectionBodyDataSource.Sum(x => x.AmountPaid) + _feeCollectionBodyDataSource.Sum(x => x.Discount)+ _feeCollectionBodyDataSource.Sum(x => x.ReceivedAmount));
        }

        #endregion

        #region Values filling

        /// <summary>
        /// Loads a saved transaction into the screen. The XML is read as root, then dataset
        /// elements, then table elements. Each table is handed, in document order, to the filling
        /// method that matches its name. Tables that appear earlier have already changed the view
        /// model's state by the time later ones are filled. Tables with unknown names are skipped
        /// without any error.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode, List<XElement> dataXEleList)
        {
            // Only the second level below the root is checked. A table nested any deeper, or one
            // sitting directly under the root, is never looked at.
            foreach (XElement dataSetXEle in editedDataXEle.Elements())
            {
                foreach (XElement tableXele in dataSetXEle.Elements())
                {
                    // Names are matched with an exact, case-sensitive string comparison of
                    // XName.ToString(). An element in an XML namespace turns into the
                    // "{namespace}name" form and so matches none of these branches.
                    if (tableXele.Name.ToString() == "Header")
                    {
                        // Only the Header, EduMgmtHeader, EduMgmtPending and Pendingsetoff
                        // handlers receive editMode.
                        HeaderFillingValues(tableXele,editMode);
                    }
                    else if (tableXele.Name.ToString() == "EduMgmtHeader")
                    {
                        EduMgmtHeaderFillingValues(tableXele, editMode);
                    }
                    else if (tableXele.Name.ToString() == "EduMgmtPending")
                    {
                        EduMgmtPendingFillingValues(tableXele, editMode);
                    }
                    else if (tableXele.Name.ToString() == "Pendingsetoff")
                    {
                        EduMgmtPendingsetoffFillingValues(tableXele, editMode);
                    }
                    else if (tableXele.Name.ToString() == "EduStudentSectionTransfer")
                    {
                        EduMgmtStudentSectionTransferHeaderFillingValues(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "FeeReceivables")
                    {
                        EduMgmtAdditionalFeeReceivablesFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AssignStudentToClassBody")
                    {
                        AssignStudentToClassBodyFillingValues(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AssignExamTimeTableBody")
                    {
                        BodyFillingforAssignExamTimeTableBody(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AssignAggregateGradeStructureToClassBody")
                    {
                        BodyFillingforAssignAggregateGradeStructureToClassBody(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "FeeCollectionBody")
                    {
                        // dataXEleList is passed on only for FeeCollectionBody and, further down,
                        // FeeComponentsforIssueTC. No other table handler here uses it.
                        FeeCollectionBodyFilling(tableXele, dataXEleList);
                    }
                    else if (tableXele.Name.ToString() == "Admission")
                    {
                        FeeStructureFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "Section")
                    {
                        SectionFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "StudentAdmissionFeeCollection")
                    {
                        StudentAdmissionFeeCollectionFillingValues(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AdditionalFeeReceivables")
                    {
                        AdditionalFeeReceivablesBodyFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "FeeComponentsforIssueTC")
                    {
                        IssueTCBodyFillingValues(tableXele, dataXEleList);
                    }
                    else if (tableXele.Name.ToString() == "Products")
                    {
                        BodyFillingValuesForBooksIssue(tableXele);
                        // The books issue footer is recalculated right after each Products table
                        // is filled, so it always reflects the rows just loaded.
                        UpdateFooterDataForBooksIssue();
                    }
                    else if (tableXele.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(tableXele);
                        // In the same way, the payments summary is rebuilt after each Accounts
                        // table is filled.
                        UpdatePaymentsSummary();
                    }
                    else if (tableXele.Name.ToString() == "TransportationFeeCancellation")
                    {
                        TransportationFeeCancellationFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AbsentTeachers")
                    {
                        // Tables named AbsentTeachers are sent to a transportation fee
                        // cancellation filling method of their own, separate from the one used for
                        // TransportationFeeCancellation.
                        TransportationFeeCancellationFillingForAbsentTeachers(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "RequiredDocuments")
                    {
                        RequiredDocumentsBodyFillingValues(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "StudentClassTransferHeader")
                    {
                        StudentClassTransferHeaderFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "StudentClassTransferStudentsBody")
                    {
                        StudentClassTransferBodyFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "IssueHallTicketsBody")
                    {
                        BodyFillingValuesForIssueHallTickets(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "ClassTransferFeeComponents")
                    {
                        FeeComponentsFillingValues(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "MarksEntryStudentWiseBody")
                    {
                        BodyFillingValuesForMarksEntryStudentWise(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "MarksEntrySubjectWiseBody")
                    {
                        BodyFillingValuesForMarksEntrySubjectWise(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "SubwiseStudentAttendanceDailyBody")
                    {
                        BodyFillingValuesForStudentAttendanceDaily(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "ExamWiseAttendanceBody")
                    {
                        BodyFillingValuesForExamWiseAttendance(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "Collection")
                    {
                        // A Collection table fills the payment details. This happens in document
                        // order, so it can run before or after the body tables, depending on where
                        // the saved XML puts it.
                        CollectionFillingValues(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AlreadyEnteredStudents")
                    {
                        AlreadyMarksEnteredStudentsBodyFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AlreadyEnteredMarks")
                    {
                        AlreadyMarksEnteredStudentMarksBodyFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AssignMarksStructureBody")
                    {
                        AssignMarksStructureBodyFilling(tableXele);
                    }
                }
            }
        }
        /// <summary>
        /// Walks the same root, dataset and table structure and checks the same names as the
        /// general loader, with two differences. EduMgmtHeader is filled by the collection version
        /// of the header filler. EduMgmtPending and Pendingsetoff tables have no branch here, so
        /// they are ignored.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForCollections(XElement editedDataXEle, bool editMode, List<XElement> dataXEleList)
        {
            foreach (XElement dataSetXEle in editedDataXEle.Elements())
            {
                foreach (XElement tableXele in dataSetXEle.Elements())
                {
                    if (tableXele.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(tableXele, editMode);
                    }
                    else if (tableXele.Name.ToString() == "EduMgmtHeader")
                    {
                        // The collection version of the header filler takes the place of
                        // EduMgmtHeaderFillingValues, and it also receives editMode.
                        EduMgmtHeaderFillingValuesForCollection(tableXele, editMode);
                    }
                    else if (tableXele.Name.ToString() == "EduStudentSectionTransfer")
                    {
                        EduMgmtStudentSectionTransferHeaderFillingValues(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "FeeReceivables")
                    {
                        EduMgmtAdditionalFeeReceivablesFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AssignStudentToClassBody")
                    {
                        AssignStudentToClassBodyFillingValues(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AssignExamTimeTableBody")
                    {
                        BodyFillingforAssignExamTimeTableBody(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AssignAggregateGradeStructureToClassBody")
                    {
                        BodyFillingforAssignAggregateGradeStructureToClassBody(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "FeeCollectionBody")
                    {
                        // Fee collection bodies get dataXEleList here as well, just as they do in
                        // the general loader.
                        FeeCollectionBodyFilling(tableXele, dataXEleList);
                    }
                    else if (tableXele.Name.ToString() == "Admission")
                    {
                        FeeStructureFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "Section")
                    {
                        SectionFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "StudentAdmissionFeeCollection")
                    {
                        StudentAdmissionFeeCollectionFillingValues(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AdditionalFeeReceivables")
                    {
                        AdditionalFeeReceivablesBodyFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "FeeComponentsforIssueTC")
                    {
                        IssueTCBodyFillingValues(tableXele, dataXEleList);
                    }
                    else if (tableXele.Name.ToString() == "Products")
                    {
                        BodyFillingValuesForBooksIssue(tableXele);
                        UpdateFooterDataForBooksIssue();
                    }
                    else if (tableXele.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(tableXele);
                        UpdatePaymentsSummary();
                    }
                    else if (tableXele.Name.ToString() == "TransportationFeeCancellation")
                    {
                        TransportationFeeCancellationFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AbsentTeachers")
                    {
                        TransportationFeeCancellationFillingForAbsentTeachers(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "RequiredDocuments")
                    {
                        RequiredDocumentsBodyFillingValues(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "StudentClassTransferHeader")
                    {
                        StudentClassTransferHeaderFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "StudentClassTransferStudentsBody")
                    {
                        StudentClassTransferBodyFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "IssueHallTicketsBody")
                    {
                        BodyFillingValuesForIssueHallTickets(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "ClassTransferFeeComponents")
                    {
                        FeeComponentsFillingValues(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "MarksEntryStudentWiseBody")
                    {
                        BodyFillingValuesForMarksEntryStudentWise(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "MarksEntrySubjectWiseBody")
                    {
                        BodyFillingValuesForMarksEntrySubjectWise(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "SubwiseStudentAttendanceDailyBody")
                    {
                        BodyFillingValuesForStudentAttendanceDaily(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "ExamWiseAttendanceBody")
                    {
                        BodyFillingValuesForExamWiseAttendance(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "Collection")
                    {
                        CollectionFillingValues(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AlreadyEnteredStudents")
                    {
                        AlreadyMarksEnteredStudentsBodyFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AlreadyEnteredMarks")
                    {
                        AlreadyMarksEnteredStudentMarksBodyFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "AssignMarksStructureBody")
                    {
                        AssignMarksStructureBodyFilling(tableXele);
                    }
                }
            }
        }

        /// <summary>
        /// A smaller loader for exam fee transactions. It reacts only to Header, EduMgmtHeader,
        /// ExamFeeCollectionBody and Collection tables, and skips every other table. It has no
        /// dataXEleList parameter, since none of its handlers takes one.
        /// </summary>
        public void FillValuesOfTheExamFeeTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement dataSetXEle in editedDataXEle.Elements())
            {
                foreach (XElement tableXele in dataSetXEle.Elements())
                {
                    if (tableXele.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(tableXele, editMode);
                    }
                    else if (tableXele.Name.ToString() == "EduMgmtHeader")
                    {
                        // The exam fee loader uses the general EduMgmtHeader filler, not the
                        // collection version.
                        EduMgmtHeaderFillingValues(tableXele, editMode);
                    }
                    else if (tableXele.Name.ToString() == "ExamFeeCollectionBody")
                    {
                        // The exam fee rows are filled by their own body filler, in place of the
                        // general FeeCollectionBody handling.
                        ExamFeeCollectionBodyFilling(tableXele);
                    }
                    else if (tableXele.Name.ToString() == "Collection")
                    {
                        CollectionFillingValues(tableXele);
                    }
                }
            }
        }

        #endregion
    }

    #endregion
}
