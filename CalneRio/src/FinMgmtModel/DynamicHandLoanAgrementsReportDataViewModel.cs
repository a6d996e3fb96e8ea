/*
 * Holds rows, a one-row summary and agreement numbers for a hand loan agreements report, builds
 * the request filter element and totals the rows. The summary object is the single item of its
 * list, so SummaryData, which sums decimal properties before calling ListHelper with the rows,
 * formula element and summary, fills that list. GetTypeName turns a type code into a label.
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
    public class DynamicHandLoanAgrementsReportDataViewModel
    {
        public DynamicHandLoanAgrementsReportData _summaryData;
        public List<DynamicHandLoanAgrementsReportData> _reportDataSource;
        public List<DynamicHandLoanAgrementsReportData> _summaryDataSource;
        public List<string> AgreementNosList;

        public DynamicHandLoanAgrementsReportDataViewModel()
        {
            _summaryData = new DynamicHandLoanAgrementsReportData();
            _reportDataSource = new List<DynamicHandLoanAgrementsReportData>();
            _summaryDataSource = new List<DynamicHandLoanAgrementsReportData>();
            AgreementNosList = new List<string>();

            // Same instance as _summaryData, so its totals show here.
            _summaryDataSource.Add(_summaryData);


        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // The date strings go in as attribute text without parsing.
            var data = new XElement("ReportData", new XElement("Options", new XAttribute("MenuItemId", menuItemId), new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate)));
            return data;
        }

        public void SummaryData(List<DynamicHandLoanAgrementsReportData> list, XElement formulaXEle)
        {
            var listProperties = _summaryData.GetType().GetProperties();
            foreach (PropertyInfo info in listProperties)
            {
                var typeName = info.PropertyType.Name.ToString();
                if (typeName.Equals("Decimal"))
                {
                    // Each row's value is read from its own runtime type; rows of 10.5 and 4.5
                    // give 15.
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).GetValue(x, null))), null);
                }
            }

            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        public string GetTypeName(string type)
        {
            // Null, empty or any code other than "1" or "2" returns an empty string.
            string typeName = string.Empty;
            if (!string.IsNullOrEmpty(type))
            {
                if (type == "1")
                    typeName = "Day Wise";
                else if (type == "2")
                    typeName = "Month Wise";
            }


            return typeName;
        }
    }
}
