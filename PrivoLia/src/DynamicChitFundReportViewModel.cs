/*
 * Turns report XML for chit fund and finance screens into lists of DynamicChitFundReportData rows,
 * and builds the small filter elements sent to ask for that XML. Each list method walks the child
 * elements of a data element and hands each one to a per-row reader. GetReportData is the generic
 * reader and copies attributes into properties of the same name by reflection. The payment reader
 * shares ticketList across rows so that an overpayment on one auction can be carried into the next
 * auction of the same ticket, which is why the list methods reset ticketList first. SummaryData
 * then totals the decimal columns into _summaryData, the single row held by _summaryDataSource.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using System.Xml.XPath;
using PrivoLia.ReportsModel;


namespace PrivoLia
{
    public class DynamicChitFundReportViewModel
    {
        //ChitFund Reports//
        public DynamicChitFundReportData _summaryData = null;
        public List<DynamicChitFundReportData> _reportDataSource = null;
        public List<DynamicChitFundReportData> _summaryDataSource = null;
        public List<CommonMstData> chitNameList = null;
        public List<CommonMstData> memberNamesList = null;
        /// <summary>
        /// Rows from GetReportDataForPayments whose Balance is below zero, kept so that the next
        /// auction of the same ticket and chit can take up the excess; each list method below
        /// replaces it with a new empty list.
        /// </summary>
        public List<DynamicChitFundReportData> ticketList = null;
        public List<ReportSelectionCommonMstData> ComboCheckBoxChitsList = null;
        public List<ReportSelectionCommonMstData> comboCheckBoxMemberNamesList = null;

        /// <summary>
        /// Every field starts as an empty object rather than null, so callers can add to or read
        /// any of them at once.
        /// </summary>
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
            // _summaryDataSource holds this same object, so its one row shows the totals
            // SummaryData later writes into _summaryData, as long as the _summaryData field itself
            // is not replaced.
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Produces a ReportData element wrapping one Options element with MenuItemId, FromDate and
        /// ToDate attributes. The date strings pass through unchanged, so their format is whatever
        /// the caller supplies, and a null date makes XAttribute throw ArgumentNullException.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xeleSubLevel1 = new XElement("ReportData",
                                                  new XElement("Options",
                                                               new XAttribute("MenuItemId", menuItemId),
                                                               new XAttribute("FromDate", fromDate),
                                                               new XAttribute("ToDate", toDate)));
            return xeleSubLevel1;
        }
        /// <summary>
        /// Produces a single Data element carrying a ChitName attribute, with no wrapping element,
        /// unlike the overload above.
        /// </summary>
        public XElement GetReportFilterXElement(string chitName)
        {
            XElement xeleSubLevel1 = new XElement("Data",
                                                  new XAttribute("ChitName", chitName));
            return xeleSubLevel1;
        }


        /// <summary>
        /// Only direct children of dataXEle become rows, one per element in document order; an
        /// element with no children gives an empty list. Each row is read by reflection in
        /// GetReportData.
        /// </summary>
        public List<DynamicChitFundReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> resultList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {

                DynamicChitFundReportData rptModel = GetReportData(xele);
                resultList.Add(rptModel);
            }
            return resultList;
        }
        public List<DynamicChitFundReportData> GetReportDataListForPayments(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> resultList = new List<DynamicChitFundReportData>();
            // The reset matters: without it, negative balances left from an earlier call could
            // match rows of this call and change their Adjusted and Balance values.
            ticketList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicChitFundReportData rptModel = GetReportDataForPayments(xele);
                resultList.Add(rptModel);
            }

            return resultList;
        }
        /// <summary>
        /// Reads one payment row and settles carry-over between consecutive auctions of the same
        /// ticket. Every attribute read here must be present, because Attribute returns null for a
        /// missing one and .Value then throws; a number that does not parse throws FormatException.
        /// </summary>
        public DynamicChitFundReportData GetReportDataForPayments(XElement xele)
        {
            DynamicChitFundReportData data = new DynamicChitFundReportData();
            data.ChitName = xele.Attribute("ChitName").Value;
            data.NoOfMonths = Convert.ToInt32(xele.Attribute("AuctionNo").Value);
            data.TicketNo = Convert.ToInt32(xele.Attribute("TicketNo").Value);
            data.Agent = xele.Attribute("Agent").Value;
            data.Customer = xele.Attribute("Name").Value;
            data.Mobile = xele.Attribute("Mobile").Value;
            data.MemberRec = Convert.ToDecimal(xele.Attribute("ActualAmount").Value);
            data.Penalty = Convert.ToDecimal(xele.Attribute("TotalPenality").Value);
            // A negative Balance means more was paid than was due. For example ActualAmount 1000,
            // TotalPenality 50 and PaidAmount 1200 give TotalAmount 1050 and Balance -150.
            data.TotalAmount = data.MemberRec + data.Penalty;
            data.Paid = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
            data.Balance = data.TotalAmount - data.Paid;

            if (ticketList.Count > 0)
            {
                foreach (DynamicChitFundReportData d in ticketList)
                {

                    // Both ticket number and chit name must match, so equal ticket numbers in
                    // different chits are kept apart.
                    if (d.TicketNo == data.TicketNo && d.ChitName == data.ChitName)
                    {

                        // Only the directly following auction takes up the excess. Trace: an
                        // earlier row for auction 3 has Balance -150; this row for auction 4 has
                        // TotalAmount 1000 and Paid 500, so Adjusted is 150 and Balance is 1000 -
                        // (500 + 150) = 350.
                        if (data.NoOfMonths == d.NoOfMonths + 1)
                        {
                            data.Adjusted = -d.Balance;
                            data.Balance = data.TotalAmount - (data.Paid + data.Adjusted);
                            // The earlier row is the same object already placed in the result
                            // list, so zeroing it here also changes that earlier row in the
                            // report. Auctions of one ticket must arrive in ascending order, since
                            // a later auction read first finds nothing to take up.
                            d.Balance = 0;
                        }
                    }
                }
            }

            // A row that is still negative after its own adjustment is remembered too, so the
            // excess can pass on again to the auction after it.
            if (data.Balance < 0)
            {
                ticketList.Add(data);
            }
            return data;
        }


        /// <summary>
        /// Unlike the other list methods, the children here may carry several element names, and
        /// each one becomes a row tagged with its module.
        /// </summary>
        public List<DynamicChitFundReportData> GetReportDataListForAllFinanceModule(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> resultList = new List<DynamicChitFundReportData>();
            ticketList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicChitFundReportData rptModel = GetReportDataForSelectedMemberPaymentDetails(xele);
                resultList.Add(rptModel);
            }
            return resultList;
        }
        /// <summary>
        /// The element name picks the layout; a name that matches none of the five returns a row
        /// with every property left at its default. The checks are separate ifs, but an element has
        /// only one name, so at most one block runs.
        /// </summary>
        public DynamicChitFundReportData GetReportDataForSelectedMemberPaymentDetails(XElement xele)
        {
            DynamicChitFundReportData data = new DynamicChitFundReportData();
            if (xele.Name.ToString().Equals("ChitData"))
            {
                data.Module = "ChitFund";
                // The ticket number is parsed to int before joining, so ChitName Alpha with RNo
                // 012 gives Alpha,TicketNo-12.
                data.ChitName = xele.Attribute("ChitName").Value + "," + "TicketNo" + '-' + Convert.ToInt32(xele.Attribute("RNo").Value);
                data.TotalAmount = Convert.ToDecimal(xele.Attribute("PayableAmount").Value);
                data.Paid = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
                data.Penalty = Convert.ToDecimal(xele.Attribute("PaidPenality").Value);
                data.Balance = data.TotalAmount - (data.Paid - data.Penalty);
                data.Customer = xele.Attribute("Customer").Value;
            }
            if (xele.Name.ToString().Equals("GoldFinanceData"))
            {
                data.Module = "Gold Finance";
                data.ChitName = xele.Attribute("AgrementNo").Value;
                data.TotalAmount = Convert.ToDecimal(xele.Attribute("PayableAmount").Value);
                data.Paid = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
                // For gold finance rows the Penalty column carries the PaidInterest value.
                data.Penalty = Convert.ToDecimal(xele.Attribute("PaidInterest").Value);
                data.Balance = data.TotalAmount - data.Paid;
            }
            // Hand loan, daily and auto finance rows read the same three attributes, and their
            // Penalty and Customer keep default values.
            if (xele.Name.ToString().Equals("HandLoanData"))
            {
                data.Module = "Hand Loan";
                data.ChitName = xele.Attribute("AgrementNo").Value;
                data.TotalAmount = Convert.ToDecimal(xele.Attribute("PayableAmount").Value);
                data.Paid = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
                data.Balance = data.TotalAmount - data.Paid;
            }
            if (xele.Name.ToString().Equals("DailyFinanceData"))
            {
                data.Module = "Daily Finance";
                data.ChitName = xele.Attribute("AgrementNo").Value;
                data.TotalAmount = Convert.ToDecimal(xele.Attribute("PayableAmount").Value);
                data.Paid = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
                data.Balance = data.TotalAmount - data.Paid;
            }
            if (xele.Name.ToString().Equals("AutoFinanceData"))
            {
                data.Module = "Auto Finance";
                data.ChitName = xele.Attribute("AgrementNo").Value;
                data.TotalAmount = Convert.ToDecimal(xele.Attribute("PayableAmount").Value);
                data.Paid = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);
                data.Balance = data.TotalAmount - data.Paid;
            }
            return data;
        }
        public List<DynamicChitFundReportData> GetReportDataListForMemberPayments(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> resultList = new List<DynamicChitFundReportData>();
            ticketList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicChitFundReportData rptModel = GetReportDataForMemberPayments(xele);
                resultList.Add(rptModel);
            }
            return resultList;
        }
        public DynamicChitFundReportData GetReportDataForMemberPayments(XElement xele)
        {

            DynamicChitFundReportData data = new DynamicChitFundReportData();

            return data;
        }

        public List<DynamicChitFundReportData> GetReportDataListForMemberDetails(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> resultList = new List<DynamicChitFundReportData>();
            ticketList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicChitFundReportData rptModel = GetReportDataForMemberDetails(xele);
                resultList.Add(rptModel);
            }
            return resultList;
        }
        public DynamicChitFundReportData GetReportDataForMemberDetails(XElement auctionXEle)
        {
            DynamicChitFundReportData data = new DynamicChitFundReportData();

            return data;

        }

        public List<DynamicChitFundReportData> GetReportDataListForPaymentsToMembers(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> resultList = new List<DynamicChitFundReportData>();
            ticketList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicChitFundReportData rptModel = GetReportDataForPaymentsToMembers(xele);
                resultList.Add(rptModel);
            }
            return resultList;
        }
        public DynamicChitFundReportData GetReportDataForPaymentsToMembers(XElement xele)
        {


            DynamicChitFundReportData data = new DynamicChitFundReportData();

            return data;
        }

        public List<DynamicChitFundReportData> GetReportDataListForAgentCommisionPayment(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicChitFundReportData> resultList = new List<DynamicChitFundReportData>();
            ticketList = new List<DynamicChitFundReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicChitFundReportData rptModel = GetReportDataForAgentCommisionPayment(xele);
                resultList.Add(rptModel);
            }
            return resultList;
        }
        /// <summary>
        /// Only ChitValue, CommValue and Payment are parsed as decimals; the rest, Date and
        /// Commission included, are stored as the given text. ChitValue goes into TotalAmount and
        /// Agent into Executive.
        /// </summary>
        public DynamicChitFundReportData GetReportDataForAgentCommisionPayment(XElement xele)
        {

            DynamicChitFundReportData data = new DynamicChitFundReportData();
            data.Date = xele.Attribute("Date").Value;
            data.Branch = xele.Attribute("Branch").Value;
            data.VoucherNo = xele.Attribute("VoucherNo").Value;
            data.ChitName = xele.Attribute("ChitName").Value;
            data.TotalAmount = Convert.ToDecimal(xele.Attribute("ChitValue").Value);
            data.Executive = xele.Attribute("Agent").Value;
            data.Commission = xele.Attribute("Commission").Value;
            data.CommissionValue = Convert.ToDecimal(xele.Attribute("CommValue").Value);
            data.Payment = Convert.ToDecimal(xele.Attribute("Payment").Value);
            data.PaymentAccount = xele.Attribute("PaymentAccount").Value;
            data.InstrumentNo = xele.Attribute("InstrumentNo").Value;
            data.InstrumentDetails = xele.Attribute("InstrumentDetails").Value;
            data.InstrumentDate = xele.Attribute("InstrumentDate").Value;
            data.Customer = xele.Attribute("Customer").Value;
            return data;
        }


        /// <summary>
        /// Sets each public property whose name equals an attribute name, for example attribute
        /// Paid="250.5" sets decimal Paid to 250.5. Properties with no matching attribute keep
        /// their defaults, and matching is case-sensitive as XML names are. Convert parses decimals
        /// with the current culture.
        /// </summary>
        public DynamicChitFundReportData GetReportData(XElement xele)
        {
            DynamicChitFundReportData model = new DynamicChitFundReportData();

            PropertyInfo[] propertyInfo = model.GetType().GetProperties();
            List<XElement> formulaXle = new List<XElement>();

            foreach (PropertyInfo info in propertyInfo)
            {
                formulaXle.Add(xele);
                if (xele.Attribute(info.Name) != null)
                {
                    string infoValue = info.PropertyType.Name.ToString();
                    // The test uses the short type name, so only properties typed exactly decimal,
                    // int or string are set; others, nullable ones included, whose name is
                    // Nullable`1, are skipped.
                    if (infoValue.Equals("Decimal"))
                    {
                        model.GetType().GetProperty(info.Name).SetValue(model, Convert.ToDecimal(xele.Attribute(info.Name).Value), null);
                    }
                    else if (infoValue.Equals("Int32"))
                    {
                        model.GetType().GetProperty(info.Name).SetValue(model, Convert.ToInt32(xele.Attribute(info.Name).Value), null);
                    }
                    else if (infoValue.Equals("String"))
                    {
                        model.GetType().GetProperty(info.Name).SetValue(model, xele.Attribute(info.Name).Value, null);
                    }
                }
            }
            return model;

        }


        /// <summary>
        /// Sets every decimal property of _summaryData to the sum of that property over list, so
        /// rows with Paid 100 and 250 give Paid 350, and an empty list gives 0 for each. Properties
        /// of other types are left as they were.
        /// </summary>
        public void SummaryData(List<DynamicChitFundReportData> list, XElement formulaXEle)
        {
            PropertyInfo[] propertyInfo = _summaryData.GetType().GetProperties();
            foreach (PropertyInfo info in propertyInfo)
            {
                string infoValue = info.PropertyType.Name.ToString();
                if (infoValue.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).GetValue(x, null))), null);
                }
            }
            // The plain sums are written first, so ListHelper.GetSummaryDataForFormulaXEle
            // receives a summary row that already holds these totals.
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, this._summaryData);
        }


    }
}
