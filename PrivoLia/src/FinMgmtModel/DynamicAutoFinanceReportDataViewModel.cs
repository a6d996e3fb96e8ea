/*
 * Builds the XML filter element for an auto-finance report request and totals report rows into one
 * summary row, which both _summaryData and the one-item _summaryDataSource refer to.
 */
using System;
using System.Data;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace PrivoLia.FinMgmtModel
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
            // The list holds a reference to the same object, so totals later written into
            // _summaryData show through it.
            _summaryDataSource.Add(_summaryData);
        }

        // AUTOFINANCE: Added filter data xml element.
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Gives <ReportData><Options MenuItemId="…" FromDate="…" ToDate="…"/></ReportData>,
            // with the date strings passed through unchecked.
            XElement xmlElement = new XElement("ReportData", new XElement("Options", new XAttribute("MenuItemId", menuItemId),
                                                         new XAttribute("FromDate", fromDate),
                                                         new XAttribute("ToDate", toDate)));

            return xmlElement;
        }

        public void SummaryData(List<DynamicAutoFinanceReportData> list, XElement formulaXEle)
        {
            var infos = this._summaryData.GetType().GetProperties();
            foreach (var info in infos)
            {
                // Matches only the exact type name "Decimal", so decimal? properties (type name
                // "Nullable`1") are not totalled; an empty list sets each total to 0.
                string type = info.PropertyType.Name.ToString();
                if (type.Equals("Decimal"))
                {
                    PropertyInfo prop1 = this._summaryData.GetType().GetProperty(info.Name);
                    prop1.SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).GetValue(x, null))), null);
                }
            }
            // Runs after the decimal totals are written, so the helper receives _summaryData
            // already holding them.
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, this._summaryData);
        }
    }
}
