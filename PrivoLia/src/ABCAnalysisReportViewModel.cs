/*
 * Holds the data behind an ABC analysis report: rows built from XML, one summary row, and product
 * and branch lists. GetStockBalancesSummaryReportDataList turns each child element of the report
 * XML into a row that carries only its Product attribute. SummaryData then fills the summary row
 * by using reflection to sum every column that the body layout marks as a total. It then passes
 * the rows and the summary row, with the formula XML, to the list helper.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class ABCAnalysisReportViewModel
    {
        public List<ABCAnalysisReportData> reportDataSource;
        /// <summary>
        /// The single summary row used by both UpdateSummaryData and SummaryData; it is created
        /// once and its properties are overwritten in place.
        /// </summary>
        public ABCAnalysisReportData _summaryData;
        public List<ABCAnalysisReportData> summaryDataSource;
        ListHelper lh;
        TrailVersionHelper tvh;
        public List<CommonMstData> ProductsList;
        public List<CommonMstData> BranchList;

        public ABCAnalysisReportViewModel()
        {
            reportDataSource = new List<ABCAnalysisReportData>();
            _summaryData = new ABCAnalysisReportData();
            summaryDataSource = new List<ABCAnalysisReportData>();
            // The report source starts with one empty row rather than an empty list.
            reportDataSource.Add(new ABCAnalysisReportData());
            ProductsList = new List<CommonMstData>();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            BranchList = new List<CommonMstData>();
        }

        public List<ABCAnalysisReportData> GetStockBalancesSummaryReportDataList(XElement reportDataXEle, XElement formulaXEle)
        {
            var returnList = new List<ABCAnalysisReportData>();
            foreach (var xele in reportDataXEle.Elements())
            {
                ABCAnalysisReportData model = GetStockBalancesSummaryData(xele, formulaXEle);
                returnList.Add(model);
            }

            return returnList;
        }

        private ABCAnalysisReportData GetStockBalancesSummaryData(XElement xele, XElement formulaXEle)
        {
            ABCAnalysisReportData model = new ABCAnalysisReportData();
            // A row element without a Product attribute makes .Value throw NullReferenceException.
            model.Product = xele.Attribute("Product").Value;

            return model;
        }

        public void UpdateSummaryData(List<ABCAnalysisReportData> list, XElement formulaXEle)
        {
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        public void UpdateSummaryData(List<ABCAnalysisReportData> list)
        {
        }

        public void SummaryData(List<ABCAnalysisReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Walks grandchildren of the body element, so columns nested one level under each
                // body child are examined.
                foreach (XElement ele in bodyXEle.Elements().Elements())
                {
                    if (ele.Attribute("Total") != null)
                    {
                        int value = Convert.ToInt32(ele.Attribute("Total").Value);
                        // Only Total="1" columns are summed; non-numeric Total text makes
                        // Convert.ToInt32 throw FormatException.
                        if (value == 1)
                        {
                            if (ele.Attribute("Binding") != null)
                            {
                                string bind = ele.Attribute("Binding").Value;
                                PropertyInfo p = _summaryData.GetType().GetProperty(bind);
                                if (p != null)
                                {
                                    // For Binding="Qty" with rows holding 2 and 5, the summary Qty
                                    // becomes 7; a null row value converts to 0, and the decimal
                                    // sum must be assignable to the property.
                                    _summaryData.GetType().GetProperty(bind).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bind).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            // Runs even when bodyXEle is null, so formula-driven summary values are still applied.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
