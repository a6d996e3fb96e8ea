/*
 * Computes the totals row of a vehicle sales import report by reflection over the row type, and
 * builds the filter XML sent with a report request. The constructor puts the one summary object
 * into the summary list. Each SummaryData call fills that same object in place, so the list
 * reflects the new totals without being rebuilt. Both SummaryData overloads end by passing the
 * rows, the formula element and the summary object to ListHelper.
 */
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class ImportVehicleSalesReportViewModel
    {
        public ImportVehicleSalesReportData _summaryData;
        public List<ImportVehicleSalesReportData> _reportDataSource;
        public List<ImportVehicleSalesReportData> _summaryDataSource;

        public ImportVehicleSalesReportViewModel()
        {
            _summaryData = new ImportVehicleSalesReportData();
            _reportDataSource = new List<ImportVehicleSalesReportData>();
            _summaryDataSource = new List<ImportVehicleSalesReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        public void SummaryData(List<ImportVehicleSalesReportData> list, XElement formulaXEle)
        {
            PropertyInfo[] items = _summaryData.GetType().GetProperties();
            foreach (var item in items)
            {
                var type = item.PropertyType.Name.ToString();
                if (type.Equals("Decimal"))
                {
                    // Each public Decimal property is set to the sum of that property over all
                    // rows. An empty list gives zero, and a null value converts to zero.
                    _summaryData.GetType().GetProperty(item.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(item.Name).GetValue(x, null))), null);
                }

            }
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement optionXEle = new System.Xml.Linq.XElement("ReportData",
                   new XElement("Options",
                       new XAttribute("MenuItemId", menuItemId),
                       new XAttribute("FromDate", fromDate),
                       new XAttribute("ToDate", toDate)
                       ));
            return optionXEle;
        }

        public void SummaryData(List<ImportVehicleSalesReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Column definitions are read from the grandchildren of the body element, so the
                // body must hold one or more column groups.
                foreach (var col in bodyXEle.Elements().Elements())
                {
                    if (col.Attribute("Total") != null)
                    {
                        // A Total attribute that is not an integer makes this conversion throw.
                        // Only the value 1 selects the column for totalling.
                        int total = Convert.ToInt32(col.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (col.Attribute("Binding") != null)
                            {
                                string colName = col.Attribute("Binding").Value;
                                var prop = _summaryData.GetType().GetProperty(colName);
                                // A Binding that names no property of the summary type is skipped.
                                // Unlike the first overload, this one does not check the property
                                // type, so a bound value that cannot convert to decimal throws.
                                if (prop != null)
                                {
                                    _summaryData.GetType().GetProperty(colName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(colName).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);

        }
    }
}
