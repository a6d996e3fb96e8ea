/*
 * Holds the data behind a customer sales performance report: a detail list, a one-item summary
 * list around a single totals record, and branch and executive pick lists. It builds the filter
 * XML for a report request. It fills the totals record by summing, through reflection, each detail
 * property whose body-layout node has Total="1", then hands that record to a formula step.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Xml.Linq;

namespace PrivoLia.ReportsModel
{
    
    public class CustomerSalesPerformanceReportViewModel
    {
        public CustomerSalesPerformanceReportData _summaryData;
        public List<CustomerSalesPerformanceReportData> _reportDataSource;
        public List<CustomerSalesPerformanceReportData> _summaryDataSource;
        private ListHelper lh;
        private TrailVersionHelper tvh;

        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<CommonMstData> ExecutiveList;
        public CustomerSalesPerformanceReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new CustomerSalesPerformanceReportData();
            _reportDataSource = new List<CustomerSalesPerformanceReportData>();
            _summaryDataSource = new List<CustomerSalesPerformanceReportData>();
            // The summary list holds the same object as _summaryData, so totals written later show
            // through this list.
            _summaryDataSource.Add(_summaryData);

            ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.CaseExecutive);
        }
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // For menu item 5 this yields <ReportData><Options MenuItemId="5" FromDate=".."
            // ToDate=".."/></ReportData>, with both dates kept as given.
            XElement xe1 = new XElement("ReportData",
                                new XElement("Options",
                                new XAttribute("MenuItemId", menuItemId),
                                new XAttribute("FromDate", fromDate),
                                new XAttribute("ToDate", toDate)));
            
            return xe1;
        }

        public void SummaryData(List<CustomerSalesPerformanceReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Walks the body's grandchildren, one level below its direct children.
                foreach (XElement bodyXEleNode in bodyXEle.Elements().Elements())
                {
                    if (bodyXEleNode.Attribute("Total") != null)
                    {
                        // A Total value that is not an integer makes Convert.ToInt32 throw.
                        int isTotal = Convert.ToInt32(bodyXEleNode.Attribute("Total").Value);
                        if (isTotal == 1)
                        {
                            if (bodyXEleNode.Attribute("Binding") != null)
                            {
                                string propName = bodyXEleNode.Attribute("Binding").Value;
                                System.Reflection.PropertyInfo pinfo = _summaryData.GetType().GetProperty(propName);


                                if (pinfo != null)
                                {
                                    // Sums each row's value as a decimal, a null counting as 0;
                                    // rows of 10 and 2.5 give 12.5, and an empty list gives 0. The
                                    // target property must accept a decimal.
                                    _summaryData.GetType().GetProperty(propName).SetValue(
                                                        _summaryData,
                                                        Convert.ToDecimal(list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(propName).GetValue(x, null)))),
                                                        null);
                                }
                            }
                        }
                    }
                }
            }

            // Runs after the summing, and also when bodyXEle is null, on the same totals record.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
