/*
 * Supports the report on reverse deletion of linked transactions. It builds the filter XML for a
 * menu item and date range, totals the bound columns of a result list into one summary row, and
 * supplies a fixed list of transaction names. The summary object is the only item of
 * _summaryDataSource, so totals written by SummaryData appear through that list. Formula-based
 * summary values are filled in by ListHelper after the plain totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;

namespace PrivoLia.ReportsModel
{
    public class ReverseDeletionOfLinkedTransactionsInRSViewModel
    {
        public ReverseDeletionOfLinkedTransactionsInRSData _summaryData;
        public List<ReverseDeletionOfLinkedTransactionsInRSData> _reportDataSource;
        public List<ReverseDeletionOfLinkedTransactionsInRSData> _summaryDataSource;

        VoucherDataHelper voucherDataHelper;
        ListHelper lh;
        TrailVersionHelper tvh;

        public ReverseDeletionOfLinkedTransactionsInRSViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new ReverseDeletionOfLinkedTransactionsInRSData();
            _reportDataSource = new List<ReverseDeletionOfLinkedTransactionsInRSData>();
            _summaryDataSource = new List<ReverseDeletionOfLinkedTransactionsInRSData>();
            _summaryDataSource.Add(_summaryData);

            voucherDataHelper = new VoucherDataHelper();
        }

        /// <summary>
        /// Unlike a plain date filter, Options here also carries the logged-in user's id, taken
        /// from LoginUserSession.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement li_XReportDataGetReportFilterXElement = new XElement("ReportData",
             new XElement("Options",
             new XAttribute("MenuItemId", menuItemId),
             new XAttribute("FromDate", fromDate),
             new XAttribute("ToDate", toDate),
             new XAttribute("UserId", LoginUserSession._userId)
             ));

            return li_XReportDataGetReportFilterXElement;
        }

        /// <summary>
        /// Totals every column with Total="1" whose Binding names a property of the summary type.
        /// For example, rows with bound values 3 and 7 set that property to 10. Values are
        /// converted to decimal, so each bound property must hold a number and accept a decimal.
        /// The formula step through ListHelper runs afterwards, even when there is no body XML.
        /// </summary>
        public void SummaryData(List<ReverseDeletionOfLinkedTransactionsInRSData> list, XElement bodyXEle, XElement formulaXEle)
        {


            if (bodyXEle != null)
            {
                foreach (XElement item in bodyXEle.Elements().Elements())
                {
                    if (item.Attribute("Total") != null)
                    {
                        int total = Convert.ToInt32(item.Attribute("Total").Value);


                        if (total == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {
                                string ls_Binding = item.Attribute("Binding").Value;

                                System.Reflection.PropertyInfo liPropertyInfo = _summaryData.GetType().GetProperty(ls_Binding);

                                if (liPropertyInfo != null)
                                {
                                    _summaryData.GetType().GetProperty(ls_Binding).SetValue(
                                        _summaryData,
                                        list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(ls_Binding).GetValue(x, null))),
                                        null
                                     );
                                }
                            }
                        }
                    }
                }
            }
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);

        }

        /// <summary>
        /// Builds a new list on each call, holding the two fixed names in this order, so a caller
        /// can change the returned list without affecting later calls.
        /// </summary>
        public List<string> GetTransactionList()
        {
            List<string> lst = new List<string>();
            lst.Add("KOT Collection");
            lst.Add("TakeAway");
            return lst;
        }
    }
}
