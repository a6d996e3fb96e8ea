using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// View model of the sales invoices with payment details report: the summary row, the report
    /// filter and the rows read from the report's result.
    /// </summary>
    public class DynamicSalesOrderPaymentViewModel
    {
        public DynamicSalesOrderPaymentReportData _summaryData;
        public List<DynamicSalesOrderPaymentReportData> _summaryDataSource;

        public DynamicSalesOrderPaymentViewModel()
        {
            _summaryData = new DynamicSalesOrderPaymentReportData();
            _summaryDataSource = new List<DynamicSalesOrderPaymentReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            return new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate)));
        }

        public List<DynamicSalesOrderPaymentReportData> GetReportDataList(XElement dataXEle)
        {
            List<DynamicSalesOrderPaymentReportData> list = new List<DynamicSalesOrderPaymentReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                list.Add(GetReportData(xele));
            }
            return list;
        }

        /// <summary>
        /// Fills a row from the attributes of the same name; missing or empty attributes leave the
        /// default value, and numbers that do not parse throw.
        /// </summary>
        private DynamicSalesOrderPaymentReportData GetReportData(XElement xele)
        {
            DynamicSalesOrderPaymentReportData data = new DynamicSalesOrderPaymentReportData();
            foreach (PropertyInfo info in data.GetType().GetProperties())
            {
                XAttribute attr = xele.Attribute(info.Name);
                if (attr == null || string.IsNullOrEmpty(attr.Value) || !info.CanWrite)
                    continue;
                if (info.PropertyType == typeof(decimal))
                    info.SetValue(data, Convert.ToDecimal(attr.Value), null);
                else if (info.PropertyType == typeof(int))
                    info.SetValue(data, Convert.ToInt32(attr.Value), null);
                else if (info.PropertyType == typeof(long))
                    info.SetValue(data, Convert.ToInt64(attr.Value), null);
                else if (info.PropertyType == typeof(string))
                    info.SetValue(data, attr.Value, null);
            }
            return data;
        }
    }
}
