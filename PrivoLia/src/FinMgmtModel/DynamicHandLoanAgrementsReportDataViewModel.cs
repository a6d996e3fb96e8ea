/*
 * Builds the filter XML for a hand loan agreements report and folds the report rows into one
 * summary row. The constructor puts _summaryData into _summaryDataSource. SummaryData then
 * overwrites that same object in place, so the one-item list shows the new totals without being
 * rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia.FinMgmtModel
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
            // _summaryDataSource holds the same instance as _summaryData, not a copy. Replacing
            // _summaryData with a new object would leave this list pointing at the old one.
            _summaryDataSource.Add(_summaryData);
        }


        /// <summary>
        /// Get Report FilterXElement
        /// </summary>
        /// <param name="menuItemId"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Produces ReportData > Options with MenuItemId, FromDate and ToDate as attributes.
            // The dates are written exactly as passed, with no parsing. A null date string makes
            // the XAttribute constructor throw.
            XElement element = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate)));

            return element;
        }

        /// <summary>
        /// get Summary Data
        /// </summary>
        /// <param name="list"></param>
        public void SummaryData(List<DynamicHandLoanAgrementsReportData> list, XElement formulaXEle)
        {
            // Every property whose type name is exactly "Decimal" gets the sum of that property
            // over all rows. For example, Amount values of 100 and 250 give 350, and an empty list
            // gives 0. A nullable decimal has the type name "Nullable`1", so it is skipped, as are
            // all non-decimal properties. The formula element is applied through ListHelper only
            // after these sums are written.
            PropertyInfo[] info = _summaryData.GetType().GetProperties();
            foreach (PropertyInfo info1 in info)
            {
                string type = info1.PropertyType.Name.ToString();
                switch (type)
                {
                    case "Decimal":
                        PropertyInfo info2 = _summaryData.GetType().GetProperty(info1.Name);
                        info2.SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info1.Name).GetValue(x, null))), null);
                        break;
                }
            }

            ListHelper lh = new ListHelper();
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Maps "1" to "Day Wise" and "2" to "Month Wise". Any other value, including null or
        /// empty, gives an empty string.
        /// </summary>
        public string GetTypeName(string type)
        {
            string name = string.Empty;

            if (!string.IsNullOrEmpty(type))
            {
                if (type == "1")
                    name = "Day Wise";
                else if (type == "2")
                    name = "Month Wise";
            }

            return name;
        }
    }
}
