/*
 * Turns XML into report rows. Each child of the data element becomes one DynamicPartyReportData,
 * and reflection fills its properties from attributes with the same names. The formula elements
 * are then applied to that row through VoucherDataHelper. GetReportDataList drives this by calling
 * GetReportData and then GetFormulaXeleData for each element. The constructor also puts the one
 * summary object into _summaryDataSource, so changes made to _summaryData show through that list.
 */
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;
using System;
using System.Reflection;

namespace PrivoLia
{
    public class DynamicPartyReportViewModel
    {
        public DynamicPartyReportData _summaryData;

        public List<DynamicPartyReportData> _reportDataSource;
        public List<DynamicPartyReportData> _summaryDataSource;
        ListHelper lh;
        VoucherDataHelper voucherDataHelper;

        public DynamicPartyReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new DynamicPartyReportData();
            _reportDataSource = new List<DynamicPartyReportData>();
            _summaryDataSource = new List<DynamicPartyReportData>();
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
        }

        public XElement GetReportFilterXElement(int menuItemId)
        {
            return new XElement("ReportData");
        }
        public List<DynamicPartyReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicPartyReportData> reportDataSource = new List<DynamicPartyReportData>();
            DynamicPartyReportData data;
            // Rows keep the order of the child elements, and an empty data element gives an empty
            // list.
            foreach (XElement xele in dataXEle.Elements())
            {
                data = GetReportData(xele, formulaXEle);
                data = GetFormulaXeleData(data, formulaXEle);
                reportDataSource.Add(data);
            }
            return reportDataSource;
        }
        public DynamicPartyReportData GetReportData(XElement xele, XElement formulaXEle)
        {
            DynamicPartyReportData reportData = new DynamicPartyReportData();
            // Each public property is matched to an attribute of exactly the same name, and
            // properties with no such attribute keep their defaults.
            System.Reflection.PropertyInfo[] arr1 = reportData.GetType().GetProperties();
            List<XElement> arr = new List<XElement>();
            foreach (var aa in arr1)
            {
                arr.Add(xele);
                if (xele.Attribute(aa.Name) != null)
                {
                    string typ = aa.PropertyType.Name.ToString();
                    // A Decimal or Int32 property is set only when the attribute is not blank, so
                    // a blank value leaves it at 0. For example, "12.50" becomes 12.50m, while
                    // text that is not a number makes Convert throw. A String property takes the
                    // value as it is, and properties of any other type are skipped.
                    if (typ.Equals("Decimal") && !string.IsNullOrWhiteSpace(xele.Attribute(aa.Name).Value))
                    {
                        reportData.GetType().GetProperty(aa.Name).SetValue(reportData, Convert.ToDecimal(xele.Attribute(aa.Name).Value), null);
                    }
                    else if (typ.Equals("Int32") && !string.IsNullOrWhiteSpace(xele.Attribute(aa.Name).Value))
                    {
                        reportData.GetType().GetProperty(aa.Name).SetValue(reportData, Convert.ToInt32(xele.Attribute(aa.Name).Value), null);
                    }
                    else if (typ.Equals("String"))
                    {
                        reportData.GetType().GetProperty(aa.Name).SetValue(reportData, xele.Attribute(aa.Name).Value, null);
                    }
                }
            }

            return reportData;
        }
        DynamicPartyReportData GetFormulaXeleData(DynamicPartyReportData data, XElement formulaXEle)
        {
            // A null formula element returns the row unchanged.
            if (formulaXEle != null)
            {
                string columnName, formulaValue;
                foreach (XElement xele in formulaXEle.Elements())
                {
                    // The ColumnName attribute must name a string property of the row. Formulas
                    // run in document order on the same object, so a later formula sees the values
                    // that earlier ones have already written.
                    columnName = xele.Attribute("ColumnName").Value;
                    formulaValue = voucherDataHelper.AssignFormulaValues(xele, data, columnName);
                    data.GetType().GetProperty(columnName).SetValue(data, formulaValue, null);
                }
            }
            return data;
        }
    }
}
