/*
 * Builds the XML payloads for importing additional fee receivables and for recording fee
 * collections, using the view model's shared state (_menuItemId, _transId, _headerData) together
 * with per-row data. It also fills header and row fields from two stored-procedure lookups made
 * through DataConnHelper. Each builder returns one root element wrapping one data element, except
 * the fee-components builder, which adds one child per row. The row-wise and type-wise collection
 * builders divide each payment between the header's Cash and Card totals. They use up cash first,
 * in RNo order, and write the split back onto rows in _feeCollectionBodyDataSource. The lookups
 * overwrite _headerData or the row passed in, so the collection builders read Mobile only after
 * the personal-info lookup has run.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class EducationManagementViewModel
    {
        #region AdditionalFeeReceivablesForImport
        /// <summary>
        /// To generate the EduMgmtHeader-Xml Data
        /// </summary>
        /// <param name="eduData"></param>
        /// <returns></returns>
        public XElement GetEduMgmtHeaderDataXElementForAdditionalFeeReceivablesForImport(EducationManagementBodyData eduData)
        {
            // The payload mixes row-level values (class, section, fee structure and student from
            // eduData) with header-level values from _headerData. Several ids are fixed at 0, and
            // RollNo and AdmissionNo are empty strings. Every object dereferenced here, such as
            // AcademicYear, LateFeeStructure, Teacher, Exam, PenaltyAccount.BaseData and
            // ProductGroup, must be non-null, or the call throws a NullReferenceException.
            XElement _xml = new XElement("EduMgmtHeader");
            XElement _xmlHeader = new XElement("EduMgmtHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                new XAttribute("AcademicTermId", _headerData.HolidayList.Id),
                new XAttribute("ClassId", eduData.Class.Id),
                new XAttribute("SectionId", eduData.Section.Id),
                new XAttribute("FeeStructureId", eduData.FeeStructure.Id),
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
                new XAttribute("StudentId", eduData.Student.Id),
                new XAttribute("RollNo", String.Empty),
                new XAttribute("HTNo", _headerData.HallTicketNo),
                new XAttribute("AcademicPeriodId", 0),
                new XAttribute("AttendanceFor", _headerData.AttendanceforAsString),
                new XAttribute("NewRoomNoId", 0),
                new XAttribute("AdmissionNo", String.Empty),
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
            // The single header element is nested under EduMgmtHeader, so the result always has
            // exactly one child.
            _xml.Add(_xmlHeader);
            return _xml;
        }
        /// <summary>
        /// To generate the Admission-xml Data
        /// </summary>
        /// <param name="i"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public XElement GetAdmissionXelementForAdditionalFeeReceivablesForImport(int i, EducationManagementBodyData data)
        {
            XElement _xml = new XElement("Admission");
            // The increment makes RNo one-based, so a caller passing index 0 gets RNo 1. Because i
            // is a value parameter, the caller's own counter is not changed.
            i = i + 1;
            // Status comes from the header, so every admission row built in one pass carries the
            // same status.
            int _headerStatus = _headerData.Status;
            // The Current* attributes repeat the row's own class, section and fee structure, and
            // RouteId and AcademicPeriodId are fixed at 0.
            XElement _xmlBody = new XElement("AdmissionData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AcademicYearId", _headerData.AcademicYear.Id),
                new XAttribute("AcademicPeriodId", 0),
                new XAttribute("StudentId", data.Student.Id),
                new XAttribute("RollNo", data.RollNo),
                new XAttribute("AdmissionNo", data.AdmissionNo),
                new XAttribute("ClassId", data.Class.Id),
                new XAttribute("SectionId", data.Section.Id),
                new XAttribute("FeeStructureId", data.FeeStructure.Id),
                new XAttribute("RouteId", 0),
                new XAttribute("RNo", i),
                new XAttribute("CurrentFeeStructureId", data.FeeStructure.Id),
                new XAttribute("CurrentClassId", data.Class.Id),
                new XAttribute("CurrentSectionId", data.Section.Id),
                new XAttribute("Status", _headerStatus));
            _xml.Add(_xmlBody);
            return _xml;
        }
        /// <summary>
        /// To Generate the FeeComponentsBody-XML Data
        /// </summary>
        /// <param name="eduDataList"></param>
        /// <returns></returns>
        public XElement GetFeeComponentsBodyXeleForAdditionalFeeReceivablesForImport(List<EducationManagementBodyData> eduDataList)
        {
            XElement _xml = new XElement("FeeComponentsBody");
            // The counter goes up before each element is built, so RNo follows list order starting
            // at 1. For a three-row list the rows get RNo 1, 2 and 3, and an empty list yields a
            // FeeComponentsBody element with no children.
            int i = 0;
            foreach (EducationManagementBodyData data in eduDataList)
            {
                i++;
                // Each row must have non-null FeeComponent, FeeAccount.BaseData, FeeStructure and
                // Class. ReasonId is written as the constant 1 for every row.
                XElement _xmlBody = new XElement("FeeComponentsBodyData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", i),
                    new XAttribute("FeeComponentId", data.FeeComponent.Id),
                    new XAttribute("FeeAccountId", data.FeeAccount.BaseData.Id),
                    new XAttribute("DueDate", data.DueDateAsString),
                    new XAttribute("FeeAmount", data.FeeAmount),
                    new XAttribute("LateFeeAmount", data.LateFeeAmount),
                    new XAttribute("PayableAmount", data.PayableAmount),
                    new XAttribute("AmountPaid", data.AmountPaid),
                    new XAttribute("Discount", data.Discount),
                    new XAttribute("BalanceDue", data.BalanceDue),
                    new XAttribute("ReasonId", 1),
                    new XAttribute("FeeStructureId", data.FeeStructure.Id),
                    new XAttribute("ClassId", data.Class.Id),
                    new XAttribute("LineInfo", data.LineInfo));
                _xml.Add(_xmlBody);
            }
            return _xml;
        }

        #endregion

        /// <summary>
        /// To Generate the Collection-xml Data
        /// </summary>
        /// <returns></returns>
        public XElement GetCollectionDataXElement()
        {
            // Takes the whole-transaction totals from the header: Cash and Card as entered,
            // CreditVoucherAmount from AmounttobePaid and Customer from the header student. All
            // account ids and round-off, discount and coupon fields are sent as 0. MobileNo is
            // whatever the personal-info lookup last stored, or an empty string.
            XElement _xml = new XElement("Collection");
            XElement _xmlCollection = new XElement("CollectionData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CashAccountId", 0),
                new XAttribute("CardAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("Cash", _headerData.Cash),
                new XAttribute("Card", _headerData.Card),
                new XAttribute("Roundoff", 0),
                new XAttribute("AfterRoundoff", 0),
                new XAttribute("BillDiscount", 0),
                new XAttribute("BillValue", 0),
                new XAttribute("Refund", 0),
                new XAttribute("BillNo", String.Empty),
                new XAttribute("InstrumentNo", String.Empty),
                new XAttribute("InstrumentDetails", String.Empty),
                new XAttribute("Customer", _headerData.Student.Id),
                new XAttribute("MobileNo", _headerData.Mobile),
                new XAttribute("Email", String.Empty),
                new XAttribute("DOB", String.Empty),
                new XAttribute("CreditVoucherAmount", _headerData.AmounttobePaid),
                new XAttribute("ExchangeAmount", 0),
                new XAttribute("RedimValue", 0),
                new XAttribute("LoyalityAccId", 0),
                new XAttribute("CouponAccId", 0),
                new XAttribute("CouponsAmount", 0));
            _xml.Add(_xmlCollection);
            return _xml;
        }
        /// <summary>
        /// To Generate the Collection-xml Data
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public XElement GetCollectionDataXElementForRowWiseSplit(EduMgmtFeeCollectionBodyData data)
        {
            XElement _xml = new XElement("Collection");
            // Both parts start at zero, so exactly one branch below decides which of them receives
            // the row's payment.
            decimal cash = 0;
            decimal card = 0;
            // A split is needed only when the header has both a positive cash total and a positive
            // card total.
            if (_headerData.Card > 0 && _headerData.Cash > 0)
            {
                // previousSum is the cash already claimed by rows with a lower RNo, so cash is
                // used up in row order. The strict less-than keeps the current row out of its own
                // sum. For example, with Cash 500, Card 300 and rows RNo 1 paying 300 and RNo 2
                // paying 400, row 1 sees previousSum 0 and takes 300 cash. Row 2 sees previousSum
                // 300, so 200 cash remains, and it gets cash 200 and card 200.
                var previousSum = _feeCollectionBodyDataSource.Where(x => x.RNo < data.RNo).Sum(x => x.AmountPaid);
                if (data.AmountPaid <= (_headerData.Cash - previousSum))
                {
                    cash = data.AmountPaid;
                }
                else if ((_headerData.Cash - previousSum) <= 0)
                {
                    card = data.AmountPaid;
                }
                else
                {
                    cash = _headerData.Cash - previousSum;
                    card = data.AmountPaid - cash;
                }
            }
            else
            {
                // With at most one positive total, the row goes entirely to card if Card is
                // positive or CardChecked equals 1. Otherwise it goes entirely to cash, which
                // includes the case where both totals are 0.
                if (_headerData.Card > 0 || _headerData.CardChecked == 1)
                {
                    card = data.AmountPaid;
                }
                else
                {
                    cash = data.AmountPaid;
                }
            }
            // The split is stored on the caller's row object, and the XML below reads it back from
            // there. Later calls for higher RNos sum AmountPaid, not Cash, so the stored values do
            // not change their results.
            data.Cash = cash;
            data.Card = card;

            XElement _xmlCollection = new XElement("CollectionData",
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
            new XAttribute("BillNo", String.Empty),
            new XAttribute("InstrumentNo", String.Empty),
            new XAttribute("InstrumentDetails", String.Empty),
            new XAttribute("Customer", _headerData.Student.Id),
            new XAttribute("MobileNo", _headerData.Mobile),
            new XAttribute("Email", String.Empty),
            new XAttribute("DOB", String.Empty),
            new XAttribute("CreditVoucherAmount", data.BalanceDue),
            new XAttribute("ExchangeAmount", 0),
            new XAttribute("RedimValue", 0),
            new XAttribute("LoyalityAccId", 0),
            new XAttribute("CouponAccId", 0),
            new XAttribute("CouponsAmount", 0));
            _xml.Add(_xmlCollection);
            return _xml;
        }
        /// <summary>
        /// To Generate Collection-xml Data
        /// </summary>
        /// <param name="filterList"></param>
        /// <returns></returns>
        public XElement GetCollectionDataXElementForTypeWiseSplit(List<EduMgmtFeeCollectionBodyData> filterList)
        {
            // Handles a group of rows as one payment: their AmountPaid values are summed and split
            // between cash and card as a single amount.
            XElement _xml = new XElement("Collection");
            decimal cash = 0;
            decimal card = 0;
            decimal amountPaid = 0;
            amountPaid = filterList.Sum(x => x.AmountPaid);
            // max and rowCount locate the group's RNo range. filterList must not be empty, because
            // filterList[0] is read further down.
            var max = filterList.Select(x => x.RNo).Max();
            int rowCount = filterList.Count;

            if (_headerData.Card > 0 && _headerData.Cash > 0)
            {
                // currentSum covers rows numbered up to max minus rowCount, which treats the group
                // as the last rowCount numbers ending at max. For a group with RNos 4, 5 and 6,
                // the threshold is 3, so rows 1 to 3 are counted. With Cash 500, those rows
                // summing to 350 and the group paying 400, cash is 150 and card is 250.
                var currentSum = _feeCollectionBodyDataSource.Where(x => x.RNo <= (max - rowCount)).Sum(x => x.AmountPaid);
                if (amountPaid <= (_headerData.Cash - currentSum))
                {
                    cash = amountPaid;
                }
                else if ((_headerData.Cash - currentSum) <= 0)
                {
                    card = amountPaid;
                }
                else
                {
                    cash = _headerData.Cash - currentSum;
                    card = amountPaid - cash;
                }
            }
            else
            {
                // This is the same single-mode rule as the row-wise variant, applied to the group
                // total.
                if (_headerData.Card > 0 || _headerData.CardChecked == 1)
                {
                    card = amountPaid;
                }
                else
                {
                    cash = amountPaid;
                }
            }
            // Every row in the whole data source whose ProductType matches the first filtered row
            // (ignoring case) and that has a positive AmountPaid gets the group's full cash and
            // card totals, not a per-row share. The ToList call is what forces the lazy Select to
            // run; without it, the setters would never execute. A null ProductType on any row
            // reached by the filter throws.
            _feeCollectionBodyDataSource.Where(x => x.ProductType.ToLower().Equals(filterList[0].ProductType.ToLower()) && x.AmountPaid > 0).Select(x => { x.Cash = cash; x.Card = card; return x; }).ToList();
            XElement _xmlCollection = new XElement("CollectionData",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("CashAccountId", 0),
            new XAttribute("CardAccountId", 0),
            new XAttribute("VATAccountId", 0),
            new XAttribute("RoundoffAccountId", 0),
            new XAttribute("Cash", cash),
            new XAttribute("Card", card),
            new XAttribute("Roundoff", 0),
            new XAttribute("AfterRoundoff", 0),
            new XAttribute("BillDiscount", 0),
            new XAttribute("BillValue", 0),
            new XAttribute("Refund", 0),
            new XAttribute("BillNo", String.Empty),
            new XAttribute("InstrumentNo", String.Empty),
            new XAttribute("InstrumentDetails", String.Empty),
            new XAttribute("Customer", _headerData.Student.Id),
            new XAttribute("MobileNo", _headerData.Mobile),
            new XAttribute("Email", String.Empty),
            new XAttribute("DOB", String.Empty),
            new XAttribute("CreditVoucherAmount", filterList.Sum(x => x.BalanceDue)),
            new XAttribute("ExchangeAmount", 0),
            new XAttribute("RedimValue", 0),
            new XAttribute("LoyalityAccId", 0),
            new XAttribute("CouponAccId", 0),
            new XAttribute("CouponsAmount", 0));
            _xml.Add(_xmlCollection);
            return _xml;
        }

        /// <summary>
        /// Common method to get the Personal-info of the Student
        /// </summary>
        public void GetPersonalInfooftheStudent()
        {
            // The null checks come before the Id reads, so short-circuit evaluation prevents a
            // dereference of a missing Student or Branch. A missing or non-positive id skips the
            // database call and clears the five fields.
            if (_headerData.Student != null && _headerData.Branch != null && _headerData.Student.Id > 0 && _headerData.Branch.BaseData.Id > 0)
            {
                // The request carries only the branch and student ids, in a Student/StudentData
                // shape.
                XElement _xml = new XElement("Student",
                    new XElement("StudentData",
                        new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                        new XAttribute("StudentId", _headerData.Student.Id)));
                DataConnHelper _conn = new DataConnHelper();
                // The stored procedure and transaction type are passed as the enum member names.
                string result = _conn.GetResultFromDataBase(SPName.GetStudentPersonalInfo.ToString(),
                    _xml, TransType.PersonalInfo.ToString());
                // Every child element of the parsed result overwrites the same five fields, so
                // with several children the last one wins. A result with no children leaves the
                // earlier values in place. A child missing any of the five attributes throws a
                // NullReferenceException on Value.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement _personalInfo = XElement.Parse(result);
                    foreach (var b in _personalInfo.Elements())
                    {
                        _headerData.Father = b.Attribute("Father").Value;
                        _headerData.Mother = b.Attribute("Mother").Value;
                        _headerData.Mobile = b.Attribute("Mobile").Value;
                        _headerData.City = b.Attribute("City").Value;
                        _headerData.Address = b.Attribute("Address").Value;
                    }
                }
                else
                {
                    // An empty result is treated like a failed guard: the fields are cleared, so
                    // stale data from another student is not shown.
                    _headerData.Father = String.Empty;
                    _headerData.Mother = String.Empty;
                    _headerData.Mobile = String.Empty;
                    _headerData.City = String.Empty;
                    _headerData.Address = String.Empty;
                }
            }
            else
            {
                _headerData.Father = String.Empty;
                _headerData.Mother = String.Empty;
                _headerData.Mobile = String.Empty;
                _headerData.City = String.Empty;
                _headerData.Address = String.Empty;
            }
        }
        /// <summary>
        /// To Get the Subject-info and FeeComponents-info
        /// </summary>
        /// <param name="classId"></param>
        /// <param name="data"></param>
        public void GetSubjectlistAndComponentsList(long classId, EduMgmtFeeCollectionBodyData data)
        {
            // Only a positive class id triggers a lookup; zero or a negative id resets the row's
            // fee and subject fields instead.
            if (classId > 0)
            {
                XElement _xml = new XElement("Class",
                    new XElement("ClassData",
                        new XAttribute("ClassId", classId)));
                DataConnHelper _conn = new DataConnHelper();
                string result = _conn.GetResultFromDataBase(SPName.GetSubjectListOrComponentList.ToString(),
                    _xml, TransType.GetSubjectListOrComponentList.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement _feeStructure = XElement.Parse(result);
                    // FeeStructure is reassigned for each top-level element from its
                    // FeeStructureId, matched against FeeStructureList, so the last element
                    // decides the final value.
                    foreach (var a in _feeStructure.Elements())
                    {
                        data.FeeStructure = lh.GetCommonMstDataByGivenList(a.Attribute("FeeStructureId").Value, FeeStructureList);
                        if (a.HasAttributes)
                        {
                            // Both lists are emptied before refilling so entries from an earlier
                            // class do not remain. They must be non-null here, because Clear is
                            // called on them directly.
                            data.SubjectList.Clear();
                            data.FeeComponentList.Clear();
                            foreach (var b in a.Elements())
                            {
                                // Child names are matched exactly and case-sensitively. Elements
                                // named Subjects fill SubjectList, elements named Components fill
                                // FeeComponentList, and any other name is ignored.
                                if (b.Name.ToString().Equals("Subjects"))
                                {
                                    foreach (var item in b.Elements())
                                    {
                                        CommonMstData _data = lh.GetCommonMstData(item);
                                        data.SubjectList.Add(_data);
                                    }
                                }
                                else if (b.Name.ToString().Equals("Components"))
                                {
                                    foreach (var item in b.Elements())
                                    {
                                        CommonMstData _data = lh.GetCommonMstData(item);
                                        data.FeeComponentList.Add(_data);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The reset nulls the structure, lists, component and account and zeroes the
                // amounts, so the row no longer refers to data from an earlier class choice.
                data.FeeStructure = null;
                data.SubjectList = null;
                data.FeeComponent = null;
                data.FeeComponentList = null;
                data.FeeAccount = null;
                data.SubjectName = String.Empty;
                data.FeeAmount = 0;
                data.AmountPaid = 0;
            }
        }
    }
}
