/*
 * Holds the data behind a stock conversion report. It builds the XML filter sent for the report
 * and totals columns into a shared summary row. As in the constructor, `_summaryData` is the
 * single item of `_summaryDataSource`, so totals written by `SummaryData` appear in that list
 * directly.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia.ReportsModel
{
    public class StockConverionReportViewModel
    {
        ListHelper lh = new ListHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        public StockConverionReportData _summaryData;

        public List<StockConverionReportData> _reportDataSource;

        public List<StockConverionReportData> _summaryDataSource;


        public List<PartyMstData> PartyList;
        public List<PartyMstData> BranchList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        public StockConverionReportViewModel(){
            _summaryData = new StockConverionReportData();
            _reportDataSource = new List<StockConverionReportData>();
            _summaryDataSource = new List<StockConverionReportData>();
            // Adding the same instance keeps `_summaryDataSource` in step with `_summaryData`.
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<PartyMstData>();
        }
        /// <summary>
        /// Builds an Options element, inside a ReportData root, that carries the menu item, the
        /// date strings exactly as passed, and the user id read from `LoginUserSession` at call
        /// time.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement filterXEle = new XElement("ReportData", new XElement("Options", new XAttribute("MenuItemId", menuItemId), new XAttribute("FromDate", fromDate),
                                                    new XAttribute("ToDate", toDate), new XAttribute("UserId", LoginUserSession._userId)));
            return filterXEle;
        }

        /// <summary>
        /// For each element two levels below `bodyXEle` with Total="1" and a Binding naming a
        /// summary property, this sums that property over the rows into the decimal property. The
        /// formula helper runs afterwards, even when `bodyXEle` is null.
        /// </summary>
        public void SummaryData(List<StockConverionReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            #region elements
            if (bodyXEle != null)
            {
                foreach (XElement ele in bodyXEle.Elements().Elements())
                {
                    // "Total" elements
                    if (ele.Attribute("Total") != null)
                    {
                        int total = Convert.ToInt32(ele.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (ele.Attribute("Binding") != null)
                            {
                                string strColumn = ele.Attribute("Binding").Value;
                                PropertyInfo info = _summaryData.GetType().GetProperty(strColumn);
                                if (info != null)
                                {
                                    // The property is looked up on each row's own type, so every
                                    // row must have a readable property with the bound name.
                                    _summaryData.GetType().GetProperty(strColumn).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(strColumn).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            #endregion elements
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
