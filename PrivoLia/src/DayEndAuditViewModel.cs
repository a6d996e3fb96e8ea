/*
 * Builds the filter XML for a day-end audit report, folds dated XML quantity rows into an opening
 * row, and keeps running and total balances for report rows. The constructor puts the single
 * summary object into its one-item source list, so the UpdateSummaryData overloads change what
 * that list shows without rebuilding it. GetOpenReportDataList calls GetOpReportData once per
 * distinct date and adds up the results. UpdateBalances fills a running balance down a row list.
 * GetComboCheckBoxBranchList turns the branch list into selection entries headed by an "All"
 * entry.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class DayEndAuditViewModel
    {
        public DayEndAuditData _summaryData;
        public List<DayEndAuditData> reportDataSource;
        public List<DayEndAuditData> summaryDataSource;
        public List<CommonMstData> BranchList;
        ListHelper lh;
        TrailVersionHelper tvh;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        public DayEndAuditViewModel()

        {
            _summaryData = new DayEndAuditData();
            reportDataSource = new List<DayEndAuditData>();
            summaryDataSource = new List<DayEndAuditData>();
            // The summary list holds this same object, so later changes to _summaryData show
            // through it.
            summaryDataSource.Add(_summaryData);
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            BranchList = new List<CommonMstData>();
            ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
        }

        public XElement GetReportFilterXElement(string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData",
               new XElement("Options",
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate),
                    new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ExporterSalesReport))));
            return xele;
        }

        /// <summary>
        /// Same as GetReportFilterXElement, plus a PendingTypeId attribute on the Options element.
        /// </summary>
        public XElement GetReportFilterXElementForDayEndAudit(string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData",
               new XElement("Options",
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate),
                    new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ExporterSalesReport)),
                    new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.POPending))));
            return xele;
        }

        /// <summary>
        /// Fills each row with the cumulative balance so far and returns the same list, changed in
        /// place. Example: rows (received 10, issued 4) and (received 5, issued 3) get balances 6
        /// and then 8.
        /// </summary>
        public List<DayEndAuditData> UpdateBalances(List<DayEndAuditData> list)
        {
            decimal receivedQty;
            decimal issuedQty;
            receivedQty = 0.0M;
            issuedQty = 0.0M;
            foreach (DayEndAuditData val in list)
            {
                receivedQty = receivedQty + val.ReceivedQty;
                issuedQty = issuedQty + val.IssuedQty;
                decimal balance = receivedQty - issuedQty;
                val.BalanceQty = balance;
            }
            return list;
        }

        /// <summary>
        /// Sets totals first, so the summary object already holds them when it is passed on with
        /// the formula element.
        /// </summary>
        public void UpdateSummaryData(List<DayEndAuditData> list, XElement formulaXEle)
        {
            _summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
            _summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
            _summaryData.BalanceQty = _summaryData.ReceivedQty - _summaryData.IssuedQty;
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        public void UpdateSummaryData(List<DayEndAuditData> list)
        {
            _summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
            _summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
            _summaryData.BalanceQty = _summaryData.ReceivedQty - _summaryData.IssuedQty;
        }



        #region-----------------------GetReportDataList---------------------------------------

        /// <summary>
        /// Only elements with a Date attribute count towards the totals.
        /// </summary>
        public DayEndAuditData GetOpenReportDataList(List<XElement> xlist)
        {
            var reportDataList = new DayEndAuditData();
            var datelist = xlist.Attributes("Date").Select(x => x.Value).ToList();

            if (xlist.Count > 0)
            {
                // The totals of every date in the list are added into one opening row.
                decimal recQty = 0;
                decimal issQty = 0;
                foreach (string val in datelist.Distinct())
                {
                    // The row that is kept is the last one returned, so its Date and "Opening"
                    // label come from GetOpReportData, and its quantities are then replaced by the
                    // running totals.
                    reportDataList = GetOpReportData(xlist, val);
                    recQty += reportDataList.ReceivedQty;
                    issQty += reportDataList.IssuedQty;
                }
                // Example: date A with input 5 and output 2, and date B with input 3 and output 1,
                // give received 8, issued 3 and balance 5. If no element carries a Date, the loop
                // does not run, and the row gets zero totals with no date or label set.
                reportDataList.ReceivedQty = recQty;
                reportDataList.IssuedQty = issQty;
                reportDataList.BalanceQty = recQty - issQty;
            }
            else
            {
                // An empty list still gives an "Opening" row, dated with the summary's from date.
                reportDataList.Date = _summaryData.FromDateAsyyyyMMdd;
                reportDataList.VoucherNo = "Opening";
            }
            return reportDataList;
        }
        private DayEndAuditData GetOpReportData(List<XElement> xlist, string  str)
        {
            var reportDataList = new DayEndAuditData();
            var doc = new XElement("Data", xlist);
            string inward; string outward;
            foreach (XElement xmlData in xlist.Where(x => x.Attribute("Date") != null))
            {
                // Every element with a date overwrites it, so the row carries the last such date in
                // short date format.
                reportDataList.Date = Convert.ToDateTime(xmlData.Attribute("Date").Value).ToShortDateString();
            }

            reportDataList.VoucherNo = "Opening";
            // Every element with the matching date must have InputQty and OutputQty attributes, or
            // reading Value throws. Sums are taken as double and go through a string on their way
            // to decimal.
            inward = xlist.Where(x => (string)x.Attribute("Date") == str).ToList().Select(y => Convert.ToDouble(y.Attribute("InputQty").Value)).Sum().ToString();
            outward = xlist.Where(x => (string)x.Attribute("Date") == str).ToList().Select(y => Convert.ToDouble(y.Attribute("OutputQty").Value)).Sum().ToString();
            reportDataList.ReceivedQty = Convert.ToDecimal(inward);
            reportDataList.IssuedQty = Convert.ToDecimal(outward);
            reportDataList.BalanceQty = Convert.ToDecimal(reportDataList.ReceivedQty - reportDataList.IssuedQty);
            return reportDataList;
        }

        /// <summary>
        /// Builds a new list on each call and does not assign ComboCheckBoxBranchList. An empty
        /// BranchList gives only the "All" entry with Id 0.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> list = new List<ReportSelectionCommonMstData>();
            list.Add(new ReportSelectionCommonMstData(0, "All"));

            foreach (CommonMstData cd in BranchList)
            {
                ReportSelectionCommonMstData data = new ReportSelectionCommonMstData(cd.Id, cd.Name);
                list.Add(data);
            }
            return list;

        }
        #endregion-----------------------GetReportDataList---------------------------------------

    }

    /// <summary>
    /// Holds a product id, barcode and quantity, which start as 0, an empty string and 0.
    /// </summary>
    public class ExistedRMAsData
    {
        public decimal Qty { get => qty; set => qty = value; }
        public string Barcode { get => barcode; set => barcode = value; }
        public long ProductId { get => productId; set => productId = value; }

        private long productId = 0;
        private string barcode = string.Empty;
        private decimal qty = 0;
    }
}
