/*
 * Maps gold finance report XML into DynamicGoldFinanceReportData rows and totals them.
 * GetReportDataList walks the data element's direct children in document order, and GetReportData
 * fills each row by matching attribute names to public properties. SummaryData, called after the
 * list is built, sums every decimal property into _summaryData, the single item of
 * _summaryDataSource, so totals appear through that list. One ListHelper, created in the
 * constructor, is reused for the formula step on every SummaryData call.
 */
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace CalneRio.DynamicReportsModel
{
    public class DynamicGoldFinanceReportViewModel
    {
        public DynamicGoldFinanceReportData _summaryData;
        public List<DynamicGoldFinanceReportData> _reportDataSource;
        public List<DynamicGoldFinanceReportData> _summaryDataSource;
        ListHelper lh;
        private TrailVersionHelper tvh;

        public DynamicGoldFinanceReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new DynamicGoldFinanceReportData();
            _reportDataSource = new List<DynamicGoldFinanceReportData>();
            _summaryDataSource = new List<DynamicGoldFinanceReportData>();
            // Adding the same instance keeps later total updates visible through the list;
            // replacing _summaryData would break that link.
            _summaryDataSource.Add(_summaryData);
            tvh = new TrailVersionHelper();
        }
        
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            var _rptFilterXEle = new XElement("ReportData",
                                       new XElement("Options",
                                            new XAttribute("MenuItemId", menuItemId),
                                            new XAttribute("FromDate", fromDate),
                                            new XAttribute("ToDate", toDate)
                                            )
                                        );
            return _rptFilterXEle;
        }

        public List<DynamicGoldFinanceReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicGoldFinanceReportData> reportDataList = new List<DynamicGoldFinanceReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                var _reportData = GetReportData(xele);
                reportDataList.Add(_reportData);
            }
            return reportDataList;
        }

        public DynamicGoldFinanceReportData GetReportData(XElement xele)
        {
            var _reportData = new DynamicGoldFinanceReportData();
            var _dataProperties = _reportData.GetType().GetProperties();
            List<XElement> uList = new List<XElement>();
            foreach (var p in _dataProperties)
            {
                uList.Add(xele);
                if (xele.Attribute(p.Name) != null)
                {
                    // Empty attribute values are skipped, leaving the property at its default
                    // rather than throwing during conversion. For example, an empty decimal
                    // attribute leaves 0.
                    if (!string.IsNullOrEmpty(xele.Attribute(p.Name).Value))
                    {
                        string pTypeName = p.PropertyType.Name.ToString();
                        if (pTypeName.Equals("Decimal"))
                        {
                            // Conversion uses the invariant culture, the XML's number format.
                            _reportData.GetType().GetProperty(p.Name).SetValue(_reportData, Convert.ToDecimal(xele.Attribute(p.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (pTypeName.Equals("Int32"))
                        {
                            // Only whole-number text converts here; "5.0" still throws.
                            _reportData.GetType().GetProperty(p.Name).SetValue(_reportData, Convert.ToInt32(xele.Attribute(p.Name).Value), null);
                        }
                        else if (pTypeName.Equals("String"))
                        {
                            _reportData.GetType().GetProperty(p.Name).SetValue(_reportData, xele.Attribute(p.Name).Value, null);
                        }
                    }
                }
            }
            return _reportData;
        }

        public void SummaryData(List<DynamicGoldFinanceReportData> list, XElement formulaXEle)
        {
            var _dataProperties = _summaryData.GetType().GetProperties();

            foreach (var p in _dataProperties)
            {
                string pTypeName = p.PropertyType.Name.ToString();
                if (pTypeName.Equals("Decimal"))
                {
                    // Each call overwrites the totals rather than adding to them. An empty list
                    // sets every decimal to 0 before the ListHelper formula step.
                    _summaryData.GetType().GetProperty(p.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(p.Name).GetValue(x, null))), null);
                }
            }

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
