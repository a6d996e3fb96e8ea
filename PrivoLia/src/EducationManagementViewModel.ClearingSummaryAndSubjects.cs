/*
 * Resets the grids and header fields, recomputes totals, and builds student and subject rows from
 * XML that database functions return. Each totals method sums a row collection into a summary,
 * footer or header object, so it has to run again after rows change. Subject rows are paired with
 * an alternative subject through OptSubjectsList, which OptonalSubjects loads and which must be
 * filled before the pairing methods run. When header ST is 1, loading a class's students also
 * fetches each student's subjects, so the subject grid grows in step with the body grid.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class EducationManagementViewModel
    {
        /// <summary>
        /// Empties six row collections. The subject, material-issue and payments collections are
        /// not touched here and need their own clearing.
        /// </summary>
        public void ClearingBodyValues()
        {
            _bodyDataSource.Clear();
            _subwiseExistingDataSource.Clear();
            _studentBodyDataSource.Clear();
            _documentsBodyDataSource.Clear();
            _feeCollectionBodyDataSource.Clear();
            _assignTimeTabletoClassBodySource.Clear();
        }

        /// <summary>
        /// Sets each header field to zero or empty, except RefBillDate, which gets the current date
        /// and time. Other header fields, such as branch and accounts, are left as they are.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.Remarks = string.Empty;
            _headerData.NoOfPeriods = 0;
            _headerData.NoOfSubjects = 0;
            _headerData.CopyRollNoToHTNo = 0;
            _headerData.AmountPaid = 0;
            _headerData.AdmissionNo = string.Empty;
            _headerData.InstrumentNo = string.Empty;
            _headerData.RollNo = string.Empty;
            _headerData.HallTicketNo = string.Empty;
            _headerData.RefBillNo = string.Empty;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.Import = 0;
            _headerData.ManualSelection = 0;
            _headerData.ACRGZ = 0;
        }

        /// <summary>
        /// Each total is an independent sum over every row, and an empty grid gives 0. BalanceDue
        /// is summed from the rows' own values, not worked out from the other totals.
        /// </summary>
        public void UpdateSummaryData()
        {
            _summaryData.FeeAmount = _bodyDataSource.Sum(x => x.FeeAmount);
            _summaryData.LateFeeAmount = _bodyDataSource.Sum(x => x.LateFeeAmount);
            _summaryData.PayableAmount = _bodyDataSource.Sum(x => x.PayableAmount);
            _summaryData.AmountPaid = _bodyDataSource.Sum(x => x.AmountPaid);
            _summaryData.Discount = _bodyDataSource.Sum(x => x.Discount);
            _summaryData.BalanceDue = _bodyDataSource.Sum(x => x.BalanceDue);
        }

        /// <summary>
        /// Sums every fee collection row into the summary, then works out the header's fee due from
        /// those totals and adds the payments total.
        /// </summary>
        public void UpdateSummaryDataforFeeCollection()
        {
            _feeCollectionSummaryData.FeeAmount = _feeCollectionBodyDataSource.Sum(x => x.FeeAmount);
            _feeCollectionSummaryData.LateFeeAmount = _feeCollectionBodyDataSource.Sum(x => x.LateFeeAmount);
            _feeCollectionSummaryData.AlreadyGivenDisc = _feeCollectionBodyDataSource.Sum(x => x.AlreadyGivenDisc);
            _feeCollectionSummaryData.PayableAmount = _feeCollectionBodyDataSource.Sum(x => x.PayableAmount);
            _feeCollectionSummaryData.AmountPaid = _feeCollectionBodyDataSource.Sum(x => x.AmountPaid);
            _feeCollectionSummaryData.Discount = _feeCollectionBodyDataSource.Sum(x => x.Discount);
            _feeCollectionSummaryData.BalanceDue = _feeCollectionBodyDataSource.Sum(x => x.BalanceDue);
            _feeCollectionSummaryData.ReceivedAmount = _feeCollectionBodyDataSource.Sum(x => x.ReceivedAmount);
            // This must follow the sums above because it reads them. For example, payable 1000,
            // paid 600 and discount 100 give FeeDue 1000 - (600 + 100) = 300.
            _headerData.FeeDue = _feeCollectionSummaryData.PayableAmount - (_feeCollectionSummaryData.AmountPaid + _feeCollectionSummaryData.Discount);
            // Gives the same value that UpdatePaymentsSummary writes, so either method keeps the
            // summary's Payments in line with the payments grid.
            _feeCollectionSummaryData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        /// <summary>
        /// Footer for the material issue grid: each footer column is the sum of that column over
        /// all rows, and 0 when the grid is empty.
        /// </summary>
        public void UpdateFooterDataForBooksIssue()
        {
            _footerData.Qty = _schoolMaterialIssueBodyDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _schoolMaterialIssueBodyDataSource.Sum(x => x.QtyInBase);
            _footerData.MRPAmount = _schoolMaterialIssueBodyDataSource.Sum(x => x.MRPAmount);
            _footerData.Gross = _schoolMaterialIssueBodyDataSource.Sum(x => x.Gross);
            _footerData.Disc = _schoolMaterialIssueBodyDataSource.Sum(x => x.Disc);
            _footerData.GrossMinusDisc = _schoolMaterialIssueBodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _schoolMaterialIssueBodyDataSource.Sum(x => x.AssVal);
            _footerData.VAT = _schoolMaterialIssueBodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _schoolMaterialIssueBodyDataSource.Sum(x => x.CST);
            _footerData.ST = _schoolMaterialIssueBodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _schoolMaterialIssueBodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _schoolMaterialIssueBodyDataSource.Sum(x => x.SHEdCess);
            _footerData.Net = _schoolMaterialIssueBodyDataSource.Sum(x => x.Net);
        }

        /// <summary>
        /// Writes one payments sum to both the footer and the fee collection summary so that the
        /// two screens show the same total.
        /// </summary>
        public void UpdatePaymentsSummary()
        {
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
            _feeCollectionSummaryData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }


        /// <summary>
        /// Transfer-certificate screens keep their payments total on the header rather than the
        /// footer.
        /// </summary>
        public void UpdatePaymentsSummaryForTCIssue()
        {
            _headerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        /// <summary>
        /// The new row starts with the header's current Executive and ContraAccount. Assigning a
        /// different object to the header later does not change rows added before that.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            SchoolMaterialIssueBodyData data = new SchoolMaterialIssueBodyData(this);
            data.Executive = _headerData.Executive;
            data.ContraAccount = _headerData.ContraAccount;
            _schoolMaterialIssueBodyDataSource.Add(data);
        }

        /// <summary>
        /// Adds one body row per child element. Every child must carry AdmissionNo, RollNo and
        /// StudentId, because reading .Value of a missing attribute throws NullReferenceException.
        /// </summary>
        public void GetStudentsListClassWise(XElement dataXEle)
        {
            foreach (XElement xEle in dataXEle.Elements())
            {
                EducationManagementBodyData bodyData = new EducationManagementBodyData(this);
                bodyData.AdmissionNo = xEle.Attribute("AdmissionNo").Value;
                bodyData.RollNo = xEle.Attribute("RollNo").Value;
                bodyData.Student = lh.GetCommonMstDataByGivenList(xEle.Attribute("StudentId").Value, StudentList);
                // ParentId is optional, and when it is absent StudentPreviousGroupId keeps the
                // value the constructor gave it.
                if (xEle.Attribute("ParentId") != null)
                    bodyData.StudentPreviousGroupId = Convert.ToInt64(xEle.Attribute("ParentId").Value);
                // NewRollNo starts equal to the current roll number, so an unedited row keeps its
                // number.
                bodyData.NewRollNo = xEle.Attribute("RollNo").Value;
                _bodyDataSource.Add(bodyData);
                // With ST equal to 1, each student causes a separate database query for its
                // subjects.
                if (_headerData.ST == 1)
                {
                    SubjectsDataFillingAtChecked(bodyData);
                }
            }

        }

        /// <summary>
        /// Reads grandchildren of the given element, not direct children, and turns each one named
        /// SubjectsData into a subject row for the given student.
        /// </summary>
        public void SubjectsDataFilling(XElement xele, EducationManagementBodyData data)
        {
            if (xele.HasElements)
            {
                foreach (var xele1 in xele.Elements().Elements())
                {
                    if (xele1.Name.ToString() == "SubjectsData")
                    {
                        EducationManagementBodyData subdata = new EducationManagementBodyData(this);
                        subdata.Student = data.Student;
                        if (xele1.Attribute("SubjectId") != null)
                            subdata.Subject1 = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele1.Attribute("SubjectId").Value), OptionalSubjectsList);
                        // Pairs the subject with an alternative. The first OptSubjectsList entry
                        // whose Subject1 matches this subject's Id supplies Subject2. For example,
                        // an entry with Subject1="12" and Subject2="15" gives subject 12 the
                        // alternative 15, and with no matching entry both subjects are 12.
                        List<XElement> optionalSubjects = OptSubjectsList.Where(x => Convert.ToInt64(x.Attribute("Subject1").Value) == subdata.Subject1.Id).ToList();
                        if (optionalSubjects != null && optionalSubjects.Count > 0)
                        {
                            subdata.Subject2 = lh.GetCommonMstDataByGivenList(Convert.ToInt64(optionalSubjects[0].Attribute("Subject2").Value), OptionalSubjectsList);
                        }
                        else
                        {
                            subdata.Subject2 = subdata.Subject1;
                        }
                        _subjectsDataSource.Add(subdata);
                    }
                }


            }
        }

        /// <summary>
        /// Fetches the student's subject structure from the database. For each direct child named
        /// SubjectsData it adds a row with Subject2 equal to Subject1 and does no OptSubjectsList
        /// lookup. A null or empty result adds nothing.
        /// </summary>
        public void SubjectsDataFillingInEditMode(EducationManagementBodyData data)
        {
            XElement dataEle = new XElement("StudentData", new XAttribute("StudentId", data.Student.Id));
            DataConnHelper dbHelper = new DataConnHelper();
            string rslt = dbHelper.GetResultFromDataBase(SPName.FN_EM_STUDENT_SUBJECT_GROUP_SUB_WISE_STRUCTURE.ToString(), dataEle, TransType.SELECT.ToString());

            if (!string.IsNullOrEmpty(rslt))
            {
                XElement optionalSubjectsDataEle = XElement.Parse(rslt);

                if (optionalSubjectsDataEle.HasElements)
                {
                    foreach (var xele in optionalSubjectsDataEle.Elements())
                    {
                        if (xele.Name.ToString() == "SubjectsData")
                        {
                            EducationManagementBodyData subdata = new EducationManagementBodyData(this);
                            subdata.Student = data.Student;
                            // A SubjectsData element without SubjectId still adds a row, with only
                            // the student set.
                            if (xele.Attribute("SubjectId") != null)
                            {
                                subdata.Subject1 = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("SubjectId").Value), OptionalSubjectsList);
                                subdata.Subject2 = subdata.Subject1;
                            }
                            _subjectsDataSource.Add(subdata);
                        }
                    }
                }


            }

        }

        /// <summary>
        /// Runs the same query as the edit-mode method but pairs each subject through
        /// OptSubjectsList as SubjectsDataFilling does. Unlike SubjectsDataFilling, it reads direct
        /// children of the fetched result.
        /// </summary>
        public void SubjectsDataFillingAtChecked(EducationManagementBodyData data)
        {
            XElement dataEle = new XElement("StudentData", new XAttribute("StudentId", data.Student.Id));
            DataConnHelper dbHelper = new DataConnHelper();
            string rslt = dbHelper.GetResultFromDataBase(SPName.FN_EM_STUDENT_SUBJECT_GROUP_SUB_WISE_STRUCTURE.ToString(), dataEle, TransType.SELECT.ToString());

            if (!string.IsNullOrEmpty(rslt))
            {
                XElement optionalSubjectsDataEle = XElement.Parse(rslt);

                if (optionalSubjectsDataEle.HasElements)
                {
                    foreach (var xele in optionalSubjectsDataEle.Elements())
                    {
                        if (xele.Name.ToString() == "SubjectsData")
                        {
                            EducationManagementBodyData subdata = new EducationManagementBodyData(this);
                            subdata.Student = data.Student;
                            // Subject lookup and pairing happen only when SubjectId is present.
                            // Otherwise the row is added with just the student.
                            if (xele.Attribute("SubjectId") != null)
                            {
                                subdata.Subject1 = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("SubjectId").Value), OptionalSubjectsList);
                                List<XElement> optionalSubjects = OptSubjectsList.Where(x => Convert.ToInt64(x.Attribute("Subject1").Value) == subdata.Subject1.Id).ToList();
                                if (optionalSubjects != null && optionalSubjects.Count > 0)
                                {
                                    subdata.Subject2 = lh.GetCommonMstDataByGivenList(Convert.ToInt64(optionalSubjects[0].Attribute("Subject2").Value), OptionalSubjectsList);
                                }
                                else
                                {
                                    subdata.Subject2 = subdata.Subject1;
                                }
                            }
                            _subjectsDataSource.Add(subdata);
                        }
                    }
                }


            }

        }
        /// <summary>
        /// Loads the subject pairing list used by the subject-filling methods. It sends an empty
        /// Data element with the FOR_DATA_IMPORT type and searches three levels down for elements
        /// named OptionalSubjects.
        /// </summary>
        public void OptonalSubjects()
        {
            XElement dataEle = new XElement("Data");
            DataConnHelper dbHelper = new DataConnHelper();
            string result = dbHelper.GetResultFromDataBase(SPName.FN_EM_BULK_OPERATIONS_FILL_DATA.ToString(), dataEle, TransType.FOR_DATA_IMPORT.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement dataElement = XElement.Parse(result);

                if (dataElement != null && dataElement.HasElements)
                {
                    foreach (var xe in dataElement.Elements())
                    {
                        foreach (var ve in xe.Elements())
                        {

                            foreach (var xs in ve.Elements())
                            {
                                if (xs.Name.ToString().Equals("OptionalSubjects"))
                                {
                                    // Each match replaces the list, so with several matches the
                                    // last one wins. If there is no match or the result is empty,
                                    // the list keeps its earlier contents.
                                    OptSubjectsList = xs.Elements().ToList();
                                }

                            }

                        }

                    }
                }
            }
        }
        /// <summary>
        /// Builds the header XML for an imported row. Executive and Remarks come from the row.
        /// Branch, contra account, tax class, exchange rate and date come from the header, and most
        /// other ids are fixed at 0. Branch, ContraAccount, TaxClass and data.Executive must be
        /// non-null because their Id is read. Remarks must not be null, because the XAttribute
        /// constructor rejects a null value.
        /// </summary>
        public XElement GetHeaderDataXElementForImport(EducationManagementBodyData data)
        {

            XElement headerData = new XElement("Header");

            // DueDate, RefBillDate and LRDate are set to today's date formatted as yyyy-MM-dd,
            // while Date uses the header's own string form.
            XElement headerDataEle = new XElement("HeaderData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("Date", _headerData.DateAsString), new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("BranchId", _headerData.Branch.BaseData.Id), new XAttribute("LocationId", 0),
                            new XAttribute("AccountId", 0), new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                            new XAttribute("VATAccountId", 0), new XAttribute("RoundoffAccountId", 0), new XAttribute("VoucherTypeId", 0),
                            new XAttribute("ExecutiveId", data.Executive.Id), new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0), new XAttribute("WarehouseId", 0), new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0), new XAttribute("RouteId", 0), new XAttribute("TaxTypeId", 0),
                            new XAttribute("PriceListId", 0), new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0),
                            new XAttribute("OrderVNoId", 0), new XAttribute("MRVNoId", 0), new XAttribute("RefBillNo", 0),
                            new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("LRNo", string.Empty), new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Remarks", data.Remarks),
                            new XAttribute("CSTAccountId", 0), new XAttribute("TaxClassId", _headerData.TaxClass.Id), new XAttribute("ServiceTaxAccountId", 0),
                            new XAttribute("BEDAccountId", 0), new XAttribute("EdCessAccountId", 0), new XAttribute("SHEdCessAccountId", 0), new XAttribute("Broker", string.Empty),
                            new XAttribute("Waybill", string.Empty), new XAttribute("Vehicle", string.Empty), new XAttribute("Driver", string.Empty), new XAttribute("CurrencyId", 0),
                            new XAttribute("ExchangeRateTypeId", 0), new XAttribute("ExchangeRate", _headerData.ExchangeRate), new XAttribute("BinId", 0), new XAttribute("BRSStatus", string.Empty), new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                            );

            // The single HeaderData element is wrapped in Header, so callers receive the outer
            // element.
            headerData.Add(headerDataEle);

            return headerData;

        }



    }

}
