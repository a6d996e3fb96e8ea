/*
 * Holds the rows and a one-row summary for an auto finance report, builds the filter element for a
 * report request and totals the rows. The constructor places the summary object in its one-item
 * list, so SummaryData, which sums each decimal property and then hands the rows, formula element
 * and summary to ListHelper, fills what that list exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Xml.Linq;
using TalleTor.Helpers;
using System.Reflection;

namespace CalneRio.FinMgmtModel
{
    public class DynamicAutoFinanceReportDataViewModel
    {
        public DynamicAutoFinanceReportData _summaryData;
        public List<DynamicAutoFinanceReportData> _reportDataSource;
        public List<DynamicAutoFinanceReportData> _summaryDataSource;

        public DynamicAutoFinanceReportDataViewModel()
        {
            _summaryData = new DynamicAutoFinanceReportData();
            _reportDataSource = new List<DynamicAutoFinanceReportData>();
            _summaryDataSource = new List<DynamicAutoFinanceReportData>();

            // The list stores the same instance, so later writes to _summaryData appear through
            // it.
            _summaryDataSource.Add(_summaryData);


        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            var data = new XElement("ReportData", new XElement("Options", new XAttribute("MenuItemId", menuItemId), new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate)));
            return data;
        }

        public void SummaryData(List<DynamicAutoFinanceReportData> list, XElement formulaXEle)
        {
            var listProperties = _summaryData.GetType().GetProperties();
            foreach (PropertyInfo info in listProperties)
            {
                var typeName = info.PropertyType.Name.ToString();
                // Nullable decimals report the type name Nullable`1 and are skipped.
                if (typeName.Equals("Decimal"))
                {
                    // An empty list sums to 0.
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).GetValue(x, null))), null);
                }
            }

            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
