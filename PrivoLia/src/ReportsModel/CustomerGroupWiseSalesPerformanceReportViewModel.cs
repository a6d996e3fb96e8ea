/*
 * Supports a customer-group sales performance report by building the filter XML for a request,
 * supplying the group checklist, and filling one totals row. The constructor places a single
 * summary object in the summary list, so later writes to it through SummaryData show in that list
 * without re-adding. SummaryData first sums the columns marked for totals, then passes the same
 * summary object to the list helper for formula columns.
 */
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Newtonsoft.Json.Linq;

namespace PrivoLia.ReportsModel
{
    public class CustomerGroupWiseSalesPerformanceReportViewModel
    {
        public CustomerGroupWiseSalesPerformanceReportData _summaryData;
        public List<CustomerGroupWiseSalesPerformanceReportData> _reportDataSource;
        public List<CustomerGroupWiseSalesPerformanceReportData> _summaryDataSource;
        private readonly ListHelper lh;
        private TrailVersionHelper tvh;

        public CustomerGroupWiseSalesPerformanceReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new CustomerGroupWiseSalesPerformanceReportData();
            _reportDataSource = new List<CustomerGroupWiseSalesPerformanceReportData>();
            _summaryDataSource = new List<CustomerGroupWiseSalesPerformanceReportData>();

            // The list holds the very instance SummaryData writes into, so assigning a new object
            // to _summaryData would leave the list stale.
            _summaryDataSource.Add(_summaryData);
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Yields <ReportData><Options MenuItemId FromDate ToDate/></ReportData>, with the
            // dates copied as the given strings.
            XElement optionXEle = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate)

                    ));
            return optionXEle;
        }

        public List<ReportSelectionCommonMstData> GetChbxCustomerGroupList()
        {
            var list = new List<ReportSelectionCommonMstData>();

            // The "All" entry, with id 0, comes ahead of the group masters fetched below.
            list.Add(new ReportSelectionCommonMstData(0L, "All"));
            List<CommonMstData> tmpList = lh.GetTop50MastersFromDataBase(MstTypeId.AllOtherMstId, MasterType.GroupMaster);
            foreach (var item in tmpList)
            {
                var selectionItem = new ReportSelectionCommonMstData(item.Id, item.Name);
                list.Add(selectionItem);
            }
            return list;
        }

        public void SummaryData(List<CustomerGroupWiseSalesPerformanceReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Reads grandchildren of the body, so column definitions must sit one level under
                // each child.
                var bodyXEleList = bodyXEle.Elements().Elements().ToList();
                foreach (var ele in bodyXEleList)
                {
                    if (ele.Attribute("Total") != null)
                    {
                        // A non-numeric Total value makes Convert.ToInt32 throw.
                        var total = Convert.ToInt32(ele.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (ele.Attribute("Binding") != null)
                            {
                                var name = ele.Attribute("Binding").Value;
                                PropertyInfo prop = _summaryData.GetType().GetProperty(name);
                                // Bindings naming no property are skipped.
                                if (prop != null)
                                {
                                    // Rows with 10.5 and 4 set the summary to 14.5, and an empty
                                    // list gives 0; the sum is decimal, so SetValue needs a
                                    // decimal property.
                                    _summaryData.GetType().GetProperty(name).SetValue(this._summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(name).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            // Runs even when bodyXEle is null, after the column totals are set.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
