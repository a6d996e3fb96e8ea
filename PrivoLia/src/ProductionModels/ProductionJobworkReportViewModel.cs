/*
 * Holds the data a production jobwork report binds to, and builds the XML filter elements sent
 * with report requests. The constructor puts the single _summaryData object into
 * _summaryDataSource, so totals written into it show through that list. SummaryData fills
 * _summaryData by reflection from the column definitions marked for totalling, then passes it to
 * ListHelper for formula values. UpdateSummaryData repeats only the formula step.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public class ProductionJobworkReportViewModel
    {
        /// <summary>
        /// The one totals row; its properties are overwritten in place rather than the object being
        /// replaced, so _summaryDataSource keeps showing current values.
        /// </summary>
        public ProductionJobworkReportData _summaryData;

        public List<ProductionJobworkReportData> _reportDataSource;
        public List<ProductionJobworkReportData> _summaryDataSource;
        public List<PartyMstData> PartyList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxPartyList;
        public List<PartyMstData> BranchList;

        private ListHelper lh;
        private TrailVersionHelper tvh;

        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        public ProductionJobworkReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new ProductionJobworkReportData();

            _reportDataSource = new List<ProductionJobworkReportData>();
            _summaryDataSource = new List<ProductionJobworkReportData>();

            // Adding this same instance is what links the summary list to later updates of
            // _summaryData.
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<PartyMstData>();
        }


        #region Reports

        /// <summary>
        /// Produces ReportData containing one Options element with MenuItemId, FromDate and ToDate
        /// attributes; the date strings are passed through unchanged.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement XEle = new XElement("ReportData",
                new XElement("Options",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate)));
            return XEle;
        }

        public void SummaryData(List<ProductionJobworkReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Elements().Elements() walks grandchildren, so column definitions are read two
                // levels below bodyXEle.
                foreach (XElement xeleColumn in bodyXEle.Elements().Elements())
                {
                    if (xeleColumn.Attribute("Total") != null)
                    {
                        // Convert.ToInt32 throws on a non-numeric Total value; only a value of
                        // exactly 1 turns on totalling for the column.
                        int total = Convert.ToInt32(xeleColumn.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (xeleColumn.Attribute("Binding") != null)
                            {
                                string bindingPath = xeleColumn.Attribute("Binding").Value;

                                // A Binding that names no property on the summary type is skipped.
                                // Otherwise each row's value is converted to decimal and summed,
                                // e.g. rows holding 2.5 and 4 set 6.5, and an empty list sets 0.
                                if (_summaryData.GetType().GetProperty(bindingPath) != null)
                                    _summaryData.GetType().GetProperty(bindingPath).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bindingPath).GetValue(x, null))), null);
                            }
                        }
                    }
                }
            }
            // Runs even when bodyXEle is null, so formula values then use whatever totals
            // _summaryData already holds.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            XElement XEle = new XElement("VoucherData",
                new XElement("PendingVouchersData",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("PendingTypeId", pendingTypeId)));
            return XEle;
        }
        /// <summary>
        /// Same shape as the overload above, with a MenuItemId attribute added.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId, long menuItemId)
        {
            XElement XEle = new XElement("VoucherData",
                new XElement("PendingVouchersData",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("PendingTypeId", pendingTypeId)));
            return XEle;
        }
        /// <summary>
        /// Recomputes formula values only; column sums from an earlier SummaryData call are left as
        /// they were.
        /// </summary>
        public void UpdateSummaryData(List<ProductionJobworkReportData> list, XElement formulaXEle)
        {
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        
        /// <summary>
        /// Filters by product instead of menu item; an int argument binds to the int overload
        /// above, and only a long reaches this one.
        /// </summary>
        public XElement GetReportFilterXElement(long productId, string fromDate, string toDate)
        {
            XElement XEle = new XElement("ReportData",
                new XElement("Options",
                new XAttribute("ProductId", productId),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate)));
            return XEle;
        }
        #endregion
    }
}
