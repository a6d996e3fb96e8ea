/*
 * Turns XML rows from a chit fund or multi-module finance query into DynamicChitFundReportData
 * objects for display, and builds the small XML elements used to request them. Each list method
 * walks the child elements of its data element in document order and maps each one with a per-row
 * method. GetReportData does this by reflection over attribute names; the other per-row methods
 * read fixed attributes. ticketList is state shared between calls: the list methods reset it, and
 * GetReportDataForPayments reads and appends to it so an overpaid ticket carries its surplus into
 * the next auction. SummaryData runs after a list is built and totals its decimal properties into
 * _summaryData, which is the single element of _summaryDataSource.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace CalneRio.DynamicReportsModel
{
    public class DynamicChitFundReportViewModel
    {
        /// <summary>
        /// Holds the report totals. The constructor makes it the only item of _summaryDataSource,
        /// so SummaryData's writes show through that list; assigning a new object here would leave
        /// the list holding the old one.
        /// </summary>
        public DynamicChitFundReportData _summaryData;
        public List<DynamicChitFundReportData> _reportDataSource;
        public List<DynamicChitFundReportData> _summaryDataSource;

        public List<CommonMstData> chitNameList;
        public List<CommonMstData> memberNamesList;
        /// <summary>
        /// Rows with a negative balance from GetReportDataForPayments, kept so their surplus can be
        /// carried into the same ticket's next auction. Each list method replaces it with an empty
        /// list before mapping rows.
        /// </summary>
        public List<DynamicChitFundReportData> ticketList;

        public List<ReportSelectionCommonMstData> ComboCheckBoxChitsList;
        public List<ReportSelectionCommonMstData> comboCheckBoxMemberNamesList;

        public DynamicChitFundReportViewModel()
        {
            _summaryData = new DynamicChitFundReportData();
            _reportDataSource = new List<DynamicChitFundReportData>();
            _summaryDataSource = new List<DynamicChitFundReportData>();
            chitNameList = new List<CommonMstData>();
            memberNamesList = new List<CommonMstData>();
            ComboCheckBoxChitsList = new List<ReportSelectionCommonMstData>();
            ticketList = new List<DynamicChitFundReportData>();
            comboCheckBoxMemberNamesList = new List<ReportSelectionCommonMstData>();

            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Builds the filter request, e.g. menuItemId 5 gives &lt;ReportData&gt;&lt;Options
        /// MenuItemId="5" FromDate=... ToDate=.../&gt;&lt;/ReportData&gt;. The date strings are
        /// passed through as given, and a null date makes the XAttribute constructor throw.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            var _rptFilterXEle = new XElement("ReportData",
                                       new XElement("Options",
                                            new XAttribute("MenuItemId", menuItemId),
                                            new XAttribute("FromDate", fromDate),
                                            new XAttribute("ToDate", toDate)
                                            )
                                        );
            return _rptFilterXEle;
        }
        /// <summary>
        /// Builds a single &lt;Data ChitName="..."/&gt; element; a null name throws in the same
        /// way.
        /// </summary>
        public XElement GetReportFilterXElement(string chitName)
        {
            var _rptFilterXEle = new XElement("Data",
                                       new XAttribute("ChitName", chitName)
                                        );
            return _rptFilterXEle;
        }

        /// <summary>
        /// Produces one row per direct child element, in document order. Deeper descendants are not
        /// visited, and an element with no children gives an empty list.
        /// </summary>
        public List<DynamicChitFundReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> reportDataList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                var _reportData = GetReportData(xele);
                reportDataList.Add(_reportData);
            }
            return reportDataList;
        }

        public List<DynamicChitFundReportData> GetReportDataListForPayments(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> reportDataList = new List<DynamicChitFundReportData>();
            // Reset so overpayments from an earlier run cannot be credited in this one; the
            // carry-forward in GetReportDataForPayments relies on this list holding only rows from
            // the current data.
            ticketList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                var _reportData = GetReportDataForPayments(xele);
                reportDataList.Add(_reportData);
            }
            return reportDataList;
        }

        public DynamicChitFundReportData GetReportDataForPayments(XElement xele)
        {
            var _reportData = new DynamicChitFundReportData();

            // Every attribute read here must exist, or .Value throws NullReferenceException. These
            // conversions use the current culture, not the invariant culture used by
            // GetReportData.
            _reportData.ChitName = xele.Attribute("ChitName").Value;
            _reportData.NoOfMonths = Convert.ToInt32(xele.Attribute("AuctionNo").Value);
            _reportData.TicketNo = Convert.ToInt32(xele.Attribute("TicketNo").Value);
            _reportData.Agent = xele.Attribute("Agent").Value;
            _reportData.Customer = xele.Attribute("Name").Value;
            _reportData.Mobile = xele.Attribute("Mobile").Value;
            _reportData.MemberRec = Convert.ToDecimal(xele.Attribute("ActualAmount").Value);
            _reportData.Penalty = Convert.ToDecimal(xele.Attribute("TotalPenality").Value);
            // TotalAmount is the amount due plus penalty, and Balance is what remains after
            // payment. A negative Balance means more was paid than was due.
            _reportData.TotalAmount = _reportData.MemberRec + _reportData.Penalty;
            _reportData.Paid = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
            _reportData.Balance = _reportData.TotalAmount - _reportData.Paid;
            if (ticketList.Count > 0)
            {
                // Carry-forward: an earlier overpaid row is applied as a credit when it has the
                // same chit and ticket and an auction number exactly one less. Example: auction 3
                // of ticket 7 had total 1000 and paid 1200, leaving Balance -200. Auction 4 with
                // total 1000 and paid 500 then gets Adjusted 200 and Balance 1000 - (500 + 200) =
                // 300. A gap in auction numbers, or rows arriving out of ascending order, means no
                // credit is applied.
                foreach (var t in ticketList)
                {
                    // Both chit name and ticket number must match; the same ticket number under
                    // another chit is not used.
                    if (t.TicketNo == _reportData.TicketNo && t.ChitName == _reportData.ChitName)
                    {
                        if (_reportData.NoOfMonths == (t.NoOfMonths + 1))
                        {
                            _reportData.Adjusted = -t.Balance;
                            _reportData.Balance = _reportData.TotalAmount - (_reportData.Paid + _reportData.Adjusted);
                            // Zeroing the used credit stops it from being applied twice. t is the
                            // same object already in the returned list, so that earlier row now
                            // also shows Balance 0.
                            t.Balance = 0;
                        }
                    }
                }
            }
            // Only overpaid rows are kept for carry-forward, including a row whose credit still
            // left it negative.
            if (_reportData.Balance < 0)
            {
                ticketList.Add(_reportData);
            }
            return _reportData;
        }

        public List<DynamicChitFundReportData> GetReportDataListForAllFinanceModule(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> reportDataList = new List<DynamicChitFundReportData>();
            ticketList = new List<DynamicChitFundReportData>();
            
            foreach (XElement xele in dataXEle.Elements())
            {
                // Each child's element name selects its module, so one data element can mix chit
                // rows and loan rows.
                var _reportData = GetReportDataForSelectedMemberPaymentDetails(xele);
                reportDataList.Add(_reportData);
            }

            return reportDataList;
        }

        public DynamicChitFundReportData GetReportDataForSelectedMemberPaymentDetails(XElement xele)
        {
            var _reportData = new DynamicChitFundReportData();
            // The element name picks the module and the attributes read, compared
            // case-sensitively. Any other name returns a row with every field left at its default.
            if(xele.Name.ToString().Equals("ChitData"))
            {
                _reportData.Module = "ChitFund";
                // The label combines chit name and ticket number. Parsing RNo as an integer drops
                // leading zeros, so chit X with RNo "07" becomes "X,TicketNo-7"; a non-integer RNo
                // throws.
                _reportData.ChitName = xele.Attribute("ChitName").Value +",TicketNo-"+ Convert.ToInt32(xele.Attribute("RNo").Value).ToString();
                _reportData.TotalAmount = Convert.ToDecimal(xele.Attribute("PayableAmount").Value);
                _reportData.Paid = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
                _reportData.Penalty = Convert.ToDecimal(xele.Attribute("PaidPenality").Value);
                // The paid penalty is taken out of Paid before subtracting. Example: payable 1000,
                // paid 600 and penalty 100 give 1000 - (600 - 100) = 500.
                _reportData.Balance = _reportData.TotalAmount - (_reportData.Paid - _reportData.Penalty);
                _reportData.Customer = xele.Attribute("Customer").Value;
            }
            else if (xele.Name.ToString().Equals("GoldFinanceData"))
            {
                _reportData.Module = "Gold Finance";
                _reportData.ChitName = xele.Attribute("AgrementNo").Value;
                _reportData.TotalAmount = Convert.ToDecimal(xele.Attribute("PayableAmount").Value);
                _reportData.Paid = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
                // Penalty carries PaidInterest for display; Balance here is payable minus paid
                // only.
                _reportData.Penalty = Convert.ToDecimal(xele.Attribute("PaidInterest").Value);
                _reportData.Balance = _reportData.TotalAmount - (_reportData.Paid);
            }
            else if (xele.Name.ToString().Equals("HandLoanData"))
            {
                _reportData.Module = "Hand Loan";
                _reportData.ChitName = xele.Attribute("AgrementNo").Value;
                _reportData.TotalAmount = Convert.ToDecimal(xele.Attribute("PayableAmount").Value);
                _reportData.Paid = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
                _reportData.Balance = _reportData.TotalAmount - _reportData.Paid;
            }
            else if (xele.Name.ToString().Equals("DailyFinanceData"))
            {
                _reportData.Module = "Daily Finance";
                _reportData.ChitName = xele.Attribute("AgrementNo").Value;
                _reportData.TotalAmount = Convert.ToDecimal(xele.Attribute("PayableAmount").Value);
                _reportData.Paid = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
                _reportData.Balance = _reportData.TotalAmount - _reportData.Paid;
            }
            else if (xele.Name.ToString().Equals("AutoFinanceData"))
            {
                _reportData.Module = "Auto Finance";
                _reportData.ChitName = xele.Attribute("AgrementNo").Value;
                _reportData.TotalAmount = Convert.ToDecimal(xele.Attribute("PayableAmount").Value);
                _reportData.Paid = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
                _reportData.Balance = _reportData.TotalAmount - _reportData.Paid;
            }
           
            return _reportData;
        }

        public List<DynamicChitFundReportData> GetReportDataListForMemberPayments(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> reportDataList = new List<DynamicChitFundReportData>();
            ticketList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                var _reportData = GetReportDataForMemberPayments(xele);
                reportDataList.Add(_reportData);
            }
            return reportDataList;
        }

        public DynamicChitFundReportData GetReportDataForMemberPayments(XElement xele)
        {
            var _reportData = new DynamicChitFundReportData();
            return _reportData;
        }

        public List<DynamicChitFundReportData> GetReportDataListForMemberDetails(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> reportDataList = new List<DynamicChitFundReportData>();
            ticketList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                var _reportData = GetReportDataForMemberDetails(xele);
                reportDataList.Add(_reportData);
            }
            return reportDataList;
        }

        public DynamicChitFundReportData GetReportDataForMemberDetails(XElement auctionXEle)
        {
            var _reportData = new DynamicChitFundReportData();
            return _reportData;
        }

        public List<DynamicChitFundReportData> GetReportDataListForPaymentsToMembers(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> reportDataList = new List<DynamicChitFundReportData>();
            ticketList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                var _reportData = GetReportDataForPaymentsToMembers(xele);
                reportDataList.Add(_reportData);
            }
            return reportDataList;
        }

        public DynamicChitFundReportData GetReportDataForPaymentsToMembers(XElement xele)
        {
            var _reportData = new DynamicChitFundReportData();
            return _reportData;
        }

        public List<DynamicChitFundReportData> GetReportDataListForAgentCommisionPayment(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> reportDataList = new List<DynamicChitFundReportData>();
            ticketList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                var _reportData = GetReportDataForAgentCommisionPayment(xele);
                reportDataList.Add(_reportData);
            }
            return reportDataList;
        }

        /// <summary>
        /// Maps one commission voucher, and every attribute must exist. ChitValue goes into
        /// TotalAmount and the agent name into Executive. Commission is kept as text, while
        /// CommValue and Payment are parsed as decimals.
        /// </summary>
        public DynamicChitFundReportData GetReportDataForAgentCommisionPayment(XElement xele)
        {
            var _reportData = new DynamicChitFundReportData();

            _reportData.Date = xele.Attribute("Date").Value;
            _reportData.Branch = xele.Attribute("Branch").Value;
            _reportData.VoucherNo = xele.Attribute("VoucherNo").Value;
            _reportData.ChitName = xele.Attribute("ChitName").Value;
            _reportData.TotalAmount = Convert.ToDecimal(xele.Attribute("ChitValue").Value);
            _reportData.Executive = xele.Attribute("Agent").Value;
            _reportData.Commission = xele.Attribute("Commission").Value;
            _reportData.CommissionValue = Convert.ToDecimal(xele.Attribute("CommValue").Value);
            _reportData.Payment = Convert.ToDecimal(xele.Attribute("Payment").Value);
            _reportData.PaymentAccount = xele.Attribute("PaymentAccount").Value;
            _reportData.InstrumentNo = xele.Attribute("InstrumentNo").Value;
            _reportData.InstrumentDetails = xele.Attribute("InstrumentDetails").Value;
            _reportData.InstrumentDate = xele.Attribute("InstrumentDate").Value;
            _reportData.Customer = xele.Attribute("Customer").Value;
            return _reportData;
        }

        /// <summary>
        /// Generic mapping: each public property of the row type whose name exactly matches an
        /// attribute name is set from that attribute. Properties with no matching attribute keep
        /// their defaults, and attributes with no matching property are ignored.
        /// </summary>
        public DynamicChitFundReportData GetReportData(XElement xele)
        {
            var _reportData = new DynamicChitFundReportData();
            var _dataProperties = _reportData.GetType().GetProperties();
            List<XElement> uList = new List<XElement>();
            foreach (var p in _dataProperties)
            {
                uList.Add(xele);
                if (xele.Attribute(p.Name) != null)
                {
                    string pTypeName = p.PropertyType.Name.ToString();
                    // The branch is chosen by CLR type name, so only decimal, int and string
                    // properties are filled. A nullable decimal reports its name as Nullable`1 and
                    // is skipped.
                    if(pTypeName.Equals("Decimal"))
                    {
                        // Convert uses the invariant culture, the XML's number format. An empty
                        // attribute value throws here.
                        _reportData.GetType().GetProperty(p.Name).SetValue(_reportData, Convert.ToDecimal(xele.Attribute(p.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                    }
                    else if (pTypeName.Equals("Int32"))
                    {
                        // Convert.ToInt32 accepts only whole-number text in the current culture,
                        // so "12.0" or an empty value throws.
                        _reportData.GetType().GetProperty(p.Name).SetValue(_reportData, Convert.ToInt32(xele.Attribute(p.Name).Value), null);
                    }
                    else if (pTypeName.Equals("String"))
                    {
                        _reportData.GetType().GetProperty(p.Name).SetValue(_reportData, xele.Attribute(p.Name).Value, null);
                    }
                }
            }
            return _reportData;
        }

        /// <summary>
        /// Call this after the list is built. Each decimal property of _summaryData is overwritten
        /// with the sum over all rows rather than added to, so repeated calls do not accumulate,
        /// and an empty list gives zeros. The list, formula element and totals are then passed to
        /// ListHelper.
        /// </summary>
        public void SummaryData(List<DynamicChitFundReportData> list, XElement formulaXEle)
        {
            var _dataProperties = _summaryData.GetType().GetProperties();

            foreach (var p in _dataProperties)
            {
                string pTypeName = p.PropertyType.Name.ToString();
                if (pTypeName.Equals("Decimal"))
                {
                    // Each row's value is read by reflection, e.g. rows with Paid 500 and 300 set
                    // _summaryData.Paid to 800.
                    _summaryData.GetType().GetProperty(p.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(p.Name).GetValue(x, null))), null);
                }
            }

            ListHelper lh = new ListHelper();
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
