/*
 * Builds the XML payloads that the education screens hand on as transaction data: marks entry,
 * daily attendance, fee receivables, class transfer, and the ledger rows for fee collection and
 * admission advance. Every method starts a new root element and adds one child per qualifying row,
 * stamping each child with the shared _menuItemId and _transId. Header values come from
 * _headerData, and rows come from _bodyDataSource, _feeCollectionBodyDataSource,
 * _paymentsDataSource or a list that is passed in. Several methods write their running line number
 * back into each row's RNo. The ledger methods add rows through
 * VoucherDataHelper.AddLedgerDataXElement, and the option methods choose their layout by
 * _headerData.FCWFP.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    public partial class EducationManagementViewModel
    {
        /// <summary>
        /// Numbers the rows of the given list from 1 in list order and writes each number back into
        /// the row's RNo before emitting it, so the rows and the XML carry the same numbers. An
        /// empty list gives an empty MarksEntryStudentWiseBody element.
        /// </summary>
        public XElement GetMarksEntryStudentWiseBodyDataXeleforImporting(List<EducationManagementBodyData> eduDataSource)
        {
            int lineNo = 0;
            XElement bodyDataXele = new XElement("MarksEntryStudentWiseBody");

                foreach (EducationManagementBodyData bodyData in eduDataSource)
                {
                    lineNo++;
                    bodyData.RNo = lineNo;
                    // RollNo and HallTicketNo are read from _headerData, so every element carries
                    // the same two values whatever the row; all other marks fields come from the
                    // row itself.
                    XElement xele = new XElement("MarksEntryStudentWiseBodyData",
                          new XAttribute("MenuItemId", this._menuItemId),
                          new XAttribute("TransId", this._transId),
                          new XAttribute("RNo", lineNo),
                          new XAttribute("RollNo", _headerData.RollNo),
                          new XAttribute("StudentId", bodyData.Student.Id),
                          new XAttribute("SubjectId", bodyData.Subject.Id),
                          new XAttribute("ExamTypeId", bodyData.ExamType.Id),
                          new XAttribute("ExamDate", bodyData.ExamDateAsString),
                          new XAttribute("HallTicketNo", _headerData.HallTicketNo),
                          new XAttribute("Present", bodyData.Present),
                          new XAttribute("MinMarks", bodyData.MinMarks),
                          new XAttribute("MaxMarks", bodyData.MaxMarks),
                          new XAttribute("GraceMarks", bodyData.MaxGraceMarks),
                          new XAttribute("MarksObtained", bodyData.MarksObtained),
                          new XAttribute("ApplyGraceMarks", bodyData.ApplyGraceMarks),
                          new XAttribute("MarksAfterGrace", bodyData.MarksAfterGrace),
                          new XAttribute("Result", bodyData.Result),
                          new XAttribute("Persentage", bodyData.Percentage),
                          new XAttribute("GradeId", bodyData.Grade.Id),
                          new XAttribute("LineInfo", bodyData.LineInfo));
                    bodyDataXele.Add(xele);
                }
            return bodyDataXele;
        }

        /// <summary>
        /// Builds one StudentAttendanceDailyBodyData element per row of _bodyDataSource, numbered
        /// from 1 in list order, with the number written back to the row's RNo.
        /// </summary>
        public XElement GetStudentAttendanceDailyBodyDataXele()
        {
            int lineNo = 0;
            XElement bodyDataXele = new XElement("StudentAttendanceDailyBody");

            foreach (EducationManagementBodyData bodyData in _bodyDataSource)
            {
                if (lineNo < _bodyDataSource.Count)
                {
                    lineNo++;
                    bodyData.RNo = lineNo;
                    // Unlike the marks entry, RollNo here comes from each row, and the Attendance
                    // attribute carries the row's ButtonBinding value.
                    XElement xele = new XElement("StudentAttendanceDailyBodyData",
                          new XAttribute("MenuItemId", this._menuItemId),
                          new XAttribute("TransId", this._transId),
                          new XAttribute("RNo", lineNo),
                          new XAttribute("RollNo", bodyData.RollNo),
                          new XAttribute("StudentId", bodyData.Student.Id),
                          new XAttribute("AttendanceDate", bodyData.AttendanceDateAsString),
                          new XAttribute("Attendance", bodyData.ButtonBinding),
                          new XAttribute("LineInfo", bodyData.LineInfo));
                    bodyDataXele.Add(xele);
                }
            }
            return bodyDataXele;
        }

        /// <summary>
        /// Chooses between two layouts by _headerData.BulkStudentAdmission. When it is 1, the
        /// overload below fills the element from the given student's fee component list. Otherwise
        /// the components come from _bodyDataSource for the single header student, and studentData
        /// is not read.
        /// </summary>
        public XElement GetFeeReceivablesDataXEle(AssignFeeStructureStudentBodyData studentData)
        {
            XElement bodyDataXele = new XElement("FeeReceivables");

            if (_headerData.BulkStudentAdmission == 1)
            {
                // The overload appends to the element created above and returns that same element,
                // so the root stays FeeReceivables in both layouts.
                bodyDataXele = GetFeeReceivablesDataXEle(bodyDataXele, studentData);
            }
            else
            {
                int lineNo = 0;
                foreach (EducationManagementBodyData bodyData in _bodyDataSource)
                {
                    // Only rows before the last one are written. With 4 rows, lineNo stops at 3,
                    // so the fourth row gets neither an element nor a new RNo.
                    if (lineNo < _bodyDataSource.Count - 1)
                    {
                        lineNo++;
                        bodyData.RNo = lineNo;
                        // StudentId and AcademicYearId come from the header, so only the
                        // structure, component, due date, status and amount vary by row.
                        XElement xele = new XElement("FeeReceivablesData",
                                              new XAttribute("MenuItemId", this._menuItemId),
                                              new XAttribute("TransId", this._transId),
                                              new XAttribute("RNo", lineNo),
                                              new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                                              new XAttribute("FeeStructureId", bodyData.FeeStructure.Id),
                                              new XAttribute("FeeComponentId", bodyData.FeeComponent.Id),
                                              new XAttribute("StudentId", _headerData.Student.Id),
                                              new XAttribute("DueDate", bodyData.DueDateAsString),
                                              new XAttribute("Status", bodyData.Status),
                                              new XAttribute("FeeAmount", bodyData.FeeAmount));

                        bodyDataXele.Add(xele);
                    }
                }
            }

            return bodyDataXele;
        }

        /// <summary>
        /// Appends one FeeReceivablesData element per entry of data.FeeComponentsList and numbers
        /// them from 1 within each call.
        /// </summary>
        public XElement GetFeeReceivablesDataXEle(XElement bodyDataXele, AssignFeeStructureStudentBodyData data)
        {
            int lineNo = 0;

            // Nothing is added when _studentBodyDataSource is empty, even if the student's
            // component list has entries.
            if (_studentBodyDataSource.Count > 0)
            {
                {
                    List<EducationManagementBodyData> feeComponents;
                    // dueDate and feeStructureId are declared outside the loop. A component whose
                    // amount comes from its Tag therefore reuses the due date and fee structure of
                    // the last component looked up in _bodyDataSource, or empty text and 0 if none
                    // has been looked up yet.
                    string dueDate = string.Empty;
                    long feeStructureId = 0;
                    {
                        foreach (SectionSelectionCommonMstData bodyData in data.FeeComponentsList)
                        {
                            lineNo++;
                            decimal feeAmount = 0.0M;
                            // A non-null Tag holds this component's amount and is converted with
                            // Convert.ToDecimal, which throws if the value can't be read as a
                            // number. The lookup in _bodyDataSource is then skipped.
                            if (bodyData.Tag != null)
                            {
                                feeAmount = Convert.ToDecimal(bodyData.Tag);
                            }
                            else
                            {
                                // Otherwise the first row of _bodyDataSource with the same fee
                                // component id supplies the amount, due date and fee structure.
                                // With no match the amount stays 0, and the other two keep the
                                // values left by earlier entries.
                                feeComponents = _bodyDataSource.Where(x => x.FeeComponent.Id.Equals(bodyData.Id)).ToList();
                                if (feeComponents != null && feeComponents.Count > 0)
                                {
                                    feeAmount = feeComponents[0].FeeAmount;
                                    dueDate = feeComponents[0].DueDateAsString;
                                    feeStructureId = feeComponents[0].FeeStructure.Id;
                                }
                            }

                            // StudentId and Status come from the student record, not from the
                            // component, so every element of one call shares them.
                            XElement xele = new XElement("FeeReceivablesData",
                                                new XAttribute("MenuItemId", this._menuItemId),
                                                new XAttribute("TransId", this._transId),
                                                new XAttribute("RNo", lineNo),
                                                new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                                                new XAttribute("FeeStructureId", feeStructureId),
                                                new XAttribute("DueDate", dueDate),
                                                new XAttribute("FeeComponentId", bodyData.Id),
                                                new XAttribute("StudentId", data.Student.Id),
                                                new XAttribute("Status", data.Status),
                                                new XAttribute("FeeAmount", feeAmount));

                            bodyDataXele.Add(xele);
                        }
                    }
                }
            }

            return bodyDataXele;
        }

        /// <summary>
        /// Emits one StudentClassTransferHeaderData element per fee structure ticked in
        /// ComboCheckBoxFeeStructureList. Each repeats the header's from and to academic year and
        /// class, and the elements differ only in RNo and ToFeeStructureId. With none ticked, the
        /// result is an empty element.
        /// </summary>
        public XElement GetStudentClassTransferHeaderXEle()
        {
            int lineNo = 0;
            XElement bodyDataXele = new XElement("StudentClassTransferHeader");
            List<SectionSelectionCommonMstData> selectedFees = this.ComboCheckBoxFeeStructureList.Where(x => x.Selected == true).ToList();

            foreach (SectionSelectionCommonMstData bodyData in selectedFees)
            {
                lineNo++;
                XElement xele = new XElement("StudentClassTransferHeaderData",
                                               new XAttribute("MenuItemId", this._menuItemId),
                                               new XAttribute("TransId", this._transId),
                                               new XAttribute("RNo", lineNo),
                                               new XAttribute("FromAcademicYearId", _headerData.AcademicYear.Id),
                                               new XAttribute("ToAcademicYearId", _headerData.ToAcademicYear.Id),
                                               new XAttribute("FromClassId", _headerData.Class.Id),
                                               new XAttribute("ToClassId", _headerData.ToClass.Id),
                                               new XAttribute("ToFeeStructureId", bodyData.Id));
                bodyDataXele.Add(xele);
            }

            return bodyDataXele;
        }

        /// <summary>
        /// For each student row whose Select is 1, emits one StudentClassTransferStudentsBodyData
        /// per target fee structure. These are the structures ticked in the row's own
        /// ToFeeStructuresList or, when none are ticked there, those ticked in
        /// ComboCheckBoxFeeStructureList. Rows with any other Select value produce nothing.
        /// </summary>
        public XElement GetStudentClassTransferStudentsDataXEle()
        {
            int lineNo = 0;
            XElement bodyDataXele = new XElement("StudentClassTransferStudentsBody");

            if (_bodyDataSource.Count > 0)
            {
                foreach (EducationManagementBodyData bodyData in _bodyDataSource)
                {
                    // A scratch element collects the current student's rows, so the code can tell
                    // afterwards whether the student's own list yielded any. lineNo restarts, so
                    // RNo counts from 1 again for each student.
                    XElement bodyDataXele_1 = new XElement("StudentClassTransferStudentsBody");
                    lineNo = 0;
                    if (bodyData.Select == 1)
                    {
                        foreach (SectionSelectionCommonMstData combo in bodyData.ToFeeStructuresList)
                        {
                            if (combo.Selected == true)
                            {
                                lineNo++;
                                // The row's RNo ends up as the count of its own ticked structures.
                                // The fallback branch below does not update it.
                                bodyData.RNo = lineNo;
                                XElement xele = new XElement("StudentClassTransferStudentsBodyData",
                                                        new XAttribute("MenuItemId", this._menuItemId),
                                                        new XAttribute("TransId", this._transId),
                                                        new XAttribute("RNo", lineNo),
                                                        new XAttribute("AdmissionNo", bodyData.AdmissionNo),
                                                        new XAttribute("CurrentRollNo", bodyData.RollNo),
                                                        new XAttribute("Status", bodyData.Select),
                                                        new XAttribute("StudentId", bodyData.Student.Id),
                                                        new XAttribute("NewFeeStructureId", combo.Id),
                                                        new XAttribute("NewRollNo", bodyData.NewRollNo),
                                                        new XAttribute("LineInfo", bodyData.LineInfo));
                                bodyDataXele_1.Add(xele);
                            }
                        }
                        // Adds the student's own rows to the result. When the scratch element is
                        // still empty this adds nothing, and the fallback branch fills it and adds
                        // its contents instead.
                        bodyDataXele.Add(bodyDataXele_1.Elements());
                        if (bodyDataXele_1.HasElements)
                        { }
                        else 
                        {
                            // For example, a student with none of their own structures ticked
                            // while the header list has C and D ticked gets two elements, for C
                            // and D, with RNo 1 and 2.
                            List<SectionSelectionCommonMstData> selectedFees = this.ComboCheckBoxFeeStructureList.Where(x => x.Selected == true).ToList();
                            foreach(SectionSelectionCommonMstData data in selectedFees)
                            {
                                // lineNo is still 0 here because no structure of the student's own
                                // was ticked, so fallback rows are also numbered from 1.
                                lineNo++;
                                XElement xele = new XElement("StudentClassTransferStudentsBodyData",
                                                        new XAttribute("MenuItemId", this._menuItemId),
                                                        new XAttribute("TransId", this._transId),
                                                        new XAttribute("RNo", lineNo),
                                                        new XAttribute("AdmissionNo", bodyData.AdmissionNo),
                                                        new XAttribute("CurrentRollNo", bodyData.RollNo),
                                                        new XAttribute("Status", bodyData.Select),
                                                        new XAttribute("StudentId", bodyData.Student.Id),
                                                        new XAttribute("NewFeeStructureId", data.Id),
                                                        new XAttribute("NewRollNo", bodyData.NewRollNo),
                                                        new XAttribute("LineInfo", bodyData.LineInfo));
                                bodyDataXele_1.Add(xele);
                            }
                            bodyDataXele.Add(bodyDataXele_1.Elements());
                        }
                    }
                }
            }

            return bodyDataXele;
        }

        /// <summary>
        /// Posts one ledger row per row of _bodyDataSource whose AmountPaid is above zero, against
        /// that row's FeeAccount, for the header's branch, student and date.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            VoucherDataHelper helper = new VoucherDataHelper();
            int lineNo = 0;
            XElement bodyDataXele = new XElement("Ledger");

            foreach (EducationManagementBodyData data in _bodyDataSource)
            {
                if (data.AmountPaid  > 0.0M)
                {
                    // Line numbers count only posted rows. With paid amounts 100, 0 and 50, the
                    // posted rows get 1 and 2.
                    lineNo++;
                    // The amount is passed as the second of the two amount arguments with 0 in the
                    // first, and again as the last argument. The row-wise methods below use the
                    // same argument order.
                    helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                          _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Student.Id,
                                          data.FeeAccount.BaseData.Id, 0.0M, data.AmountPaid, data.LineInfo, 0, 0.0M, data.AmountPaid);
                }
            }

            return bodyDataXele;
        }

        /// <summary>
        /// Each paid fee collection row posts, against the header's CashCardAccount, its payment
        /// less its late fee, with no separate penalty row. For example, paid 500 with a late fee
        /// of 50 posts 450.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForExamFeeCollection()
        {
            VoucherDataHelper helper = new VoucherDataHelper();
            int lineNo = 0;
            XElement bodyDataXele = new XElement("Ledger");

            // When LoginUserOptions.DoLedgerPostingInFeeCollection is off, the method returns an
            // empty Ledger element.
            if (LoginUserOptions.DoLedgerPostingInFeeCollection)
            {
                foreach (EduMgmtFeeCollectionBodyData data in this._feeCollectionBodyDataSource)
                {
                    if (data.AmountPaid > 0.0M)
                    {
                        lineNo++;
                        helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                              _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Student.Id,
                                              _headerData.CashCardAccount.BaseData.Id, 0.0M, data.AmountPaid-data.LateFeeAmount, data.LineInfo, 0, 0.0M, data.AmountPaid-data.LateFeeAmount);
                    }
                }
            }
            return bodyDataXele;
        }

        /// <summary>
        /// Splits each paid fee collection row between the header's PenaltyAccount and
        /// CashCardAccount. Every row built from one fee row shares that fee row's line number.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForFeeCollection()
        {
            VoucherDataHelper helper = new VoucherDataHelper();
            int lineNo = 0;
            XElement bodyDataXele = new XElement("Ledger");

            foreach (EduMgmtFeeCollectionBodyData data in this._feeCollectionBodyDataSource)
            {
                if (data.AmountPaid > 0.0M)
                {
                    lineNo++;
                    // When the late fee exceeds the payment, the whole payment goes to the penalty
                    // account. For example, a late fee of 50 with 30 paid posts 30 there and
                    // nothing to cash.
                    if (data.LateFeeAmount - data.AmountPaid > 0)
                    {
                        helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                              _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Student.Id,
                                              _headerData.PenaltyAccount.BaseData.Id, 0.0M, data.AmountPaid, data.LineInfo, 0, 0.0M, data.AmountPaid);
                    }
                    else
                    {
                        // Otherwise the late fee, if not zero, is posted first and the remainder
                        // follows. Paid 500 with a late fee of 50 posts 50 and 450. When the
                        // payment equals the late fee, the second row carries 0.
                        if (data.LateFeeAmount != 0)
                        {
                            helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                                                      _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Student.Id,
                                                                      _headerData.PenaltyAccount.BaseData.Id, 0.0M, data.LateFeeAmount, data.LineInfo, 0, 0.0M, data.LateFeeAmount);
                        }
                        helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                                  _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Student.Id,
                                                  _headerData.CashCardAccount.BaseData.Id, 0.0M, data.AmountPaid - data.LateFeeAmount, data.LineInfo, 0, 0.0M, data.AmountPaid - data.LateFeeAmount);
                    }
                }
            }

            // Payment rows follow only when the header's Payments total is not zero. They are
            // numbered by their own counter from 1, so their numbers can repeat those of the fee
            // rows. They use DateAsyyyyMMdd instead of DateAsString and pass AmountInCC as the
            // last amount.
            if (_headerData.Payments != 0.0M)
            {
                int count = 0;
                foreach (PaymentsData pdata in this._paymentsDataSource)
                {
                    count++;
                    // The last entry of _paymentsDataSource is not posted. With 3 entries, only
                    // the first 2 are.
                    if (count < _paymentsDataSource.Count)
                    {
                        helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, count, _headerData.DateAsyyyyMMdd,
                                                     this._headerData.Branch.BaseData.Id, this._headerData.Student.Id,
                                                     pdata.Account.Id, 0.0M, pdata.Amount, pdata.LineInfo, 0, 0.0M, pdata.AmountInCC);
                    }
                }
            }
            return bodyDataXele;
        }
        /// <summary>
        /// Applies the same late-fee split as the fee collection loop, for one row and always with
        /// line number 1. The remainder goes to the row's FeeAccount rather than the cash account.
        /// There is no AmountPaid check, so a row with nothing paid and no late fee still yields
        /// one row of 0.
        /// </summary>
        public XElement GetLedgerDataXElementForFeeCollectionRowWiseSplit(EduMgmtFeeCollectionBodyData data)
        {
            VoucherDataHelper helper = new VoucherDataHelper();
            XElement bodyDataXele = new XElement("Ledger");

            if (data.LateFeeAmount - data.AmountPaid > 0)
            {
                helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, 1,
                                      _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Student.Id,
                                      _headerData.PenaltyAccount.BaseData.Id, 0.0M, data.AmountPaid, data.LineInfo, 0, 0.0M, data.AmountPaid);
            }
            else
            {
                if (data.LateFeeAmount != 0)
                {
                    helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, 1,
                                                              _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Student.Id,
                                                              _headerData.PenaltyAccount.BaseData.Id, 0.0M, data.LateFeeAmount, data.LineInfo, 0, 0.0M, data.LateFeeAmount);
                }
                helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, 1,
                                          _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Student.Id,
                                          data.FeeAccount.BaseData.Id, 0.0M, data.AmountPaid - data.LateFeeAmount, data.LineInfo, 0, 0.0M, data.AmountPaid - data.LateFeeAmount);
            }
            return bodyDataXele;
        }

        /// <summary>
        /// Applies the row-wise split to each paid row of the given list and numbers the rows by
        /// paid row instead of fixing them at 1. Rows with nothing paid are skipped and take no
        /// number.
        /// </summary>
        public XElement GetLedgerDataXElementForFeeCollectionTypeWiseSplit(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            VoucherDataHelper helper = new VoucherDataHelper();
            int lineNo = 0;
            XElement bodyDataXele = new XElement("Ledger");
            foreach (EduMgmtFeeCollectionBodyData data in filterList)
            {
                if (data.AmountPaid > 0.0M)
                {
                    lineNo++;
                    if (data.LateFeeAmount - data.AmountPaid > 0)
                    {
                        helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                              _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Student.Id,
                                              _headerData.PenaltyAccount.BaseData.Id, 0.0M, data.AmountPaid, data.LineInfo, 0, 0.0M, data.AmountPaid);
                    }
                    else
                    {

                        if (data.LateFeeAmount != 0)
                        {
                            helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                                                      _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Student.Id,
                                                                      _headerData.PenaltyAccount.BaseData.Id, 0.0M, data.LateFeeAmount, data.LineInfo, 0, 0.0M, data.LateFeeAmount);
                        }
                        helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                                  _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Student.Id,
                                                  data.FeeAccount.BaseData.Id, 0.0M, data.AmountPaid - data.LateFeeAmount, data.LineInfo, 0, 0.0M, data.AmountPaid - data.LateFeeAmount);
                    }
                }
            }

            return bodyDataXele;
        }

        /// <summary>
        /// Picks the posting layout by _headerData.FCWFP. The element created first is replaced in
        /// both branches, so only the chosen method's rows are returned.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForFeeCollectionBasedOnOption()
        {
            XElement bodyDataXele = new XElement("Ledger");

            if (_headerData.FCWFP)
            bodyDataXele = GetLedgerDataXElementRowWiseForFeeCollectionBasedOnOptionWithFCWFP();
            else
            bodyDataXele  = GetLedgerDataXElementRowWiseForFeeCollectionBasedOnOptionWithOutFCWFP();

            return bodyDataXele;
        }

        /// <summary>
        /// Posts every paid fee collection row with the same late-fee split as above. Each call
        /// names two accounts: PenaltyAccount or IncomeAccount first and the row's FeeAccount
        /// second. The header student id is passed as text in the position where the row-wise
        /// methods pass LineInfo.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForFeeCollectionBasedOnOptionWithFCWFP()
        {
          VoucherDataHelper helper = new VoucherDataHelper();
            int lineNo = 0;
            XElement bodyDataXele = new XElement("Ledger");

                foreach (EduMgmtFeeCollectionBodyData data in this._feeCollectionBodyDataSource)
                {
                    if (data.AmountPaid > 0.0M)
                    {
                        // The fee account is read before lineNo advances. A row with no FeeAccount
                        // therefore throws here, before any row is added for it.
                        long feeAccountId = data.FeeAccount.BaseData.Id;
                        lineNo++;
                        if (data.LateFeeAmount - data.AmountPaid > 0)
                        {
                            helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                                  _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                                  _headerData.PenaltyAccount.BaseData.Id, feeAccountId, 0.0M, data.AmountPaid, _headerData.Student.Id.ToString(), 0, 0.0M, data.AmountPaid);
                        }
                        else
                        {
                            if (data.LateFeeAmount != 0)
                            {
                                helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                                                          _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                                                          _headerData.PenaltyAccount.BaseData.Id, feeAccountId, 0.0M, data.LateFeeAmount, _headerData.Student.Id.ToString(), 0, 0.0M, data.LateFeeAmount);
                            }
                            // The remainder after the late fee goes to the header's IncomeAccount.
                            // Paid 500 with a late fee of 50 yields 50 against PenaltyAccount and
                            // 450 against IncomeAccount, both on one line number.
                            helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                                      _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                                      _headerData.IncomeAccount.BaseData.Id, feeAccountId, 0.0M, data.AmountPaid - data.LateFeeAmount, _headerData.Student.Id.ToString(), 0, 0.0M, data.AmountPaid - data.LateFeeAmount);
                        }
                    }
                }
            
            return bodyDataXele;
        }

        /// <summary>
        /// Uses the same accounts and split as the FCWFP layout, with two changes. The row's
        /// FeeAccount comes first and the other account second, and each amount moves to the first
        /// of the two amount arguments and to the second-to-last argument.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForFeeCollectionBasedOnOptionWithOutFCWFP()
        {
            VoucherDataHelper helper = new VoucherDataHelper();
            int lineNo = 0;
            XElement bodyDataXele = new XElement("Ledger");

            foreach (EduMgmtFeeCollectionBodyData data in this._feeCollectionBodyDataSource)
            {
                if (data.AmountPaid > 0.0M)
                {
                    long feeAccountId = data.FeeAccount.BaseData.Id;
                    lineNo++;
                    if (data.LateFeeAmount - data.AmountPaid > 0)
                    {
                        // For example, a late fee of 50 with 30 paid yields 30 against the penalty
                        // account, followed by the cash row of 30 added below.
                        helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                              _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                              feeAccountId,_headerData.PenaltyAccount.BaseData.Id, data.AmountPaid, 0.0M, _headerData.Student.Id.ToString(), 0, data.AmountPaid, 0.0M);
                    }
                    else
                    {
                        if (data.LateFeeAmount != 0)
                        {
                            helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                                                      _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                                                      feeAccountId, _headerData.PenaltyAccount.BaseData.Id, data.LateFeeAmount, 0.0M, _headerData.Student.Id.ToString(), 0, data.LateFeeAmount, 0.0M);
                        }
                        helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                                  _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                                  feeAccountId, _headerData.IncomeAccount.BaseData.Id, data.AmountPaid - data.LateFeeAmount, 0.0M, _headerData.Student.Id.ToString(), 0, data.AmountPaid - data.LateFeeAmount, 0.0M);

                    }

                    // This extra row is added for every paid fee row whichever branch ran. It
                    // names FeeAccount and CashCardAccount with the full payment in the original
                    // positions. Paid 500 with a late fee of 50 yields 50, 450 and then 500, all
                    // on one line number.
                    helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                                     _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                                     feeAccountId, _headerData.CashCardAccount.BaseData.Id, 0.0M, data.AmountPaid, _headerData.Student.Id.ToString(), 0, 0.0M, data.AmountPaid);
                }
            }

            return bodyDataXele;
        }

        /// <summary>
        /// Posts at most one row, numbered 1: the header's AmountPaid against CashCardAccount, with
        /// the student id as text in the LineInfo position.
        /// </summary>
        public XElement GetLedgerDataXElementForAdminssionAdvance()
        {
            VoucherDataHelper helper = new VoucherDataHelper();
            int lineNo = 1;
            XElement bodyDataXele = new XElement("Ledger");

            // A header paid amount of zero or less gives an empty Ledger element.
            if (_headerData.AmountPaid > 0.0M)
            {

                helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, lineNo,
                                             _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Student.Id,
                                             _headerData.CashCardAccount.BaseData.Id, 0.0M, _headerData.AmountPaid, _headerData.Student.Id.ToString(), 0, 0.0M, _headerData.AmountPaid);
            }

            return bodyDataXele;
        }

        /// <summary>
        /// The one-row counterpart of the option dispatcher above, choosing the layout by
        /// _headerData.FCWFP.
        /// </summary>
        public XElement GetLedgerDataXElementFeeCollectionBasedOnOptionForRowWiseSplit(EduMgmtFeeCollectionBodyData data)
        {
            XElement bodyDataXele = new XElement("Ledger");

            if (_headerData.FCWFP)
            {
                bodyDataXele = GetLedgerDataXElementFeeCollectionBasedOnOptionWithFCWFPForRowWiseSplit(data);
            }
            else
            {
                bodyDataXele = GetLedgerDataXElementFeeCollectionBasedOnOptionWithOutFCWFPForRowWiseSplit(data);
            }

            return bodyDataXele;
        }

        /// <summary>
        /// The FCWFP layout of GetLedgerDataXElementRowWiseForFeeCollectionBasedOnOptionWithFCWFP
        /// for a single fee collection row, on line number 1.
        /// </summary>
        public XElement GetLedgerDataXElementFeeCollectionBasedOnOptionWithFCWFPForRowWiseSplit(EduMgmtFeeCollectionBodyData data)
        {
            VoucherDataHelper helper = new VoucherDataHelper();
            XElement bodyDataXele = new XElement("Ledger");
            long feeAccountId = data.FeeAccount.BaseData.Id;
            // A late fee above the payment sends it all to the penalty account. Otherwise the late
            // fee, if any, and the remainder go as two rows: paid 500 with a late fee of 50 gives
            // 50 and 450.
            if (data.LateFeeAmount - data.AmountPaid > 0)
            {
                helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, 1,
                                      _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                      _headerData.PenaltyAccount.BaseData.Id, feeAccountId, 0.0M, data.AmountPaid, _headerData.Student.Id.ToString(), 0, 0.0M, data.AmountPaid);
            }
            else
            {
                if (data.LateFeeAmount != 0)
                {
                    helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, 1,
                                          _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                          _headerData.PenaltyAccount.BaseData.Id, feeAccountId, 0.0M, data.LateFeeAmount, _headerData.Student.Id.ToString(), 0, 0.0M, data.LateFeeAmount);
                }
                helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, 1,
                                      _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                      _headerData.IncomeAccount.BaseData.Id, feeAccountId, 0.0M, data.AmountPaid - data.LateFeeAmount, _headerData.Student.Id.ToString(), 0, 0.0M, data.AmountPaid - data.LateFeeAmount);
            }
            return bodyDataXele;
        }

        /// <summary>
        /// The layout without FCWFP of GetLedgerDataXElementRowWiseForFeeCollectionBasedOnOptionWithOutFCWFP
        /// for a single fee collection row, on line number 1, with its row against the cash account.
        /// </summary>
        public XElement GetLedgerDataXElementFeeCollectionBasedOnOptionWithOutFCWFPForRowWiseSplit(EduMgmtFeeCollectionBodyData data)
        {
            VoucherDataHelper helper = new VoucherDataHelper();
            XElement bodyDataXele = new XElement("Ledger");
            long feeAccountId = data.FeeAccount.BaseData.Id;
            // The account order and amount positions are reversed compared with the FCWFP one-row
            // method, matching the row-wise layout without FCWFP.
            if (data.LateFeeAmount - data.AmountPaid > 0)
            {
                helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, 1,
                                      _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                      feeAccountId, _headerData.PenaltyAccount.BaseData.Id, data.AmountPaid, 0.0M, _headerData.Student.Id.ToString(), 0, data.AmountPaid, 0.0M);
            }
            else
            {
                if (data.LateFeeAmount != 0)
                {
                    helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, 1,
                                          _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                          feeAccountId, _headerData.PenaltyAccount.BaseData.Id, data.LateFeeAmount, 0.0M, _headerData.Student.Id.ToString(), 0, data.LateFeeAmount, 0.0M);
                }
                helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, 1,
                                      _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                      feeAccountId, _headerData.IncomeAccount.BaseData.Id, data.AmountPaid - data.LateFeeAmount, 0.0M, _headerData.Student.Id.ToString(), 0, data.AmountPaid - data.LateFeeAmount, 0.0M);
            }
            // This cash row is added whichever branch ran and carries the full payment, so one
            // call yields two or three rows.
            helper.AddLedgerDataXElement(bodyDataXele, this._menuItemId, this._transId, 1,
                                  _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                                  feeAccountId, _headerData.CashCardAccount.BaseData.Id, 0.0M, data.AmountPaid, _headerData.Student.Id.ToString(), 0, 0.0M, data.AmountPaid);
            return bodyDataXele;
        }

        /// <summary>
        /// The option-based posting (FCWFP or not) of each paid row of the list, as the row-wise
        /// split posts one row, numbered by paid row as the type-wise split's body numbers them.
        /// </summary>
        public XElement GetLedgerDataXElementFeeCollectionBasedOnOptionForTypeWiseSplit(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            XElement bodyDataXele = new XElement("Ledger");
            int lineNo = 0;
            foreach (EduMgmtFeeCollectionBodyData data in filterList)
            {
                // Rows with nothing paid are skipped before the split is built, so they add
                // nothing and take no number.
                if (data.AmountPaid > 0.0M)
                {
                    lineNo++;
                    // Each call builds its own Ledger whose rows are all numbered 1. RNo is set to
                    // the paid-row count before each row is added here, so the two or three rows
                    // of one split share a number.
                    foreach (XElement ledgerXEle in GetLedgerDataXElementFeeCollectionBasedOnOptionForRowWiseSplit(data).Elements())
                    {
                        ledgerXEle.SetAttributeValue("RNo", lineNo);
                        bodyDataXele.Add(ledgerXEle);
                    }
                }
            }
            return bodyDataXele;
        }
    }
}
