/*
 * Builds the data for a day-wise retail sales summary report: a list of detail rows plus one
 * summary row of column totals. The constructor wraps that single summary object in its own list,
 * so anything bound to that list sees later writes to it. GetReportFilterXElement builds the XML
 * options for a report request. SummaryData fills the summary row from the detail rows by
 * reflection, then hands formula columns to the list helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using Newtonsoft.Json;


namespace PrivoLia.ReportsModel
{
    public class RetailDayWiseSalesSummaryReportDataViewModel
    {
        public RetailDayWiseSalesSummaryReportData _summaryData;
        public List<RetailDayWiseSalesSummaryReportData> _reportDataSource;
        public List<RetailDayWiseSalesSummaryReportData> _summaryDataSource;
        TalleTor.Helpers.VoucherDataHelper voucherDataHelper;
        public List<PrivoLia.PartyMstData> PartyList;
        public List<PrivoLia.PartyMstData> BranchList;
        TalleTor.Helpers.ListHelper lh;
        PrivoLia.TrailVersionHelper tvh;
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        public RetailDayWiseSalesSummaryReportDataViewModel()
        {
            lh = new TalleTor.Helpers.ListHelper();
            tvh = new PrivoLia.TrailVersionHelper();
            _summaryData = new RetailDayWiseSalesSummaryReportData();
            _reportDataSource = new List<RetailDayWiseSalesSummaryReportData>();
            _summaryDataSource = new List<RetailDayWiseSalesSummaryReportData>();
            // The list holds a reference to the same instance, so SummaryData's later updates show
            // up here without adding it again.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new TalleTor.Helpers.VoucherDataHelper();

            BranchList = new List<PrivoLia.PartyMstData>();
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xEle = new XElement("ReportData",
                                 new XElement("Options",
                                 new XAttribute("MenuItemId", menuItemId),
                                 new XAttribute("FromDate", fromDate),
                                 new XAttribute("ToDate", toDate)));

            return xEle;
        }

        public void SummaryData(List<RetailDayWiseSalesSummaryReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Only grandchildren of the body element are scanned. Of those, only elements with
                // Total equal to 1 and a Binding that names a property of the summary type are
                // totalled. A non-numeric Total makes Convert.ToInt32 throw.
                foreach (XElement ele in bodyXEle.Elements().Elements())
                {
                    if (ele.Attribute("Total") != null)
                    {
                        int totalStatus = Convert.ToInt32(ele.Attribute("Total").Value);
                        if (totalStatus == 1)
                        {
                            if (ele.Attribute("Binding") != null)
                            {
                                string bindingName = ele.Attribute("Binding").Value;

                                PropertyInfo pi = _summaryData.GetType().GetProperty(bindingName);
                                if (pi != null)
                                {
                                    // Sums the named property over the rows, using each row's
                                    // runtime type and counting null values as zero. An empty list
                                    // gives 0, and rows of 10.5 and 4.5 give 15. The target
                                    // property must accept a decimal.
                                    _summaryData.GetType().GetProperty(bindingName).SetValue(_summaryData, (from x in list select Convert.ToDecimal(x.GetType().GetProperty(bindingName).GetValue(x, null))).Sum(), null);
                                }
                            }
                        }
                    }
                }
            }

            // Runs after the loop, so it receives the summary object with the totals already set.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
