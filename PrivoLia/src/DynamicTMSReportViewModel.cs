/*
 * Turns report XML into DynamicTMSReportData rows and totals selected columns into a single
 * summary row. The filter builders produce the ReportData request element. GetReportDataList maps
 * each returned data element to a row by matching attribute names to property names through
 * reflection. SummaryData takes those rows, a layout element and a formula element, and writes the
 * totals into _summaryData, which the constructor places as the only item of _summaryDataSource.
 */
using TalleTor;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class DynamicTMSReportViewModel
    {
        ListHelper lh;
        /// <summary>
        /// The single summary row. SummaryData writes into this instance in place, so repeated
        /// calls overwrite the same properties rather than creating a new row.
        /// </summary>
        public DynamicTMSReportData _summaryData;

        public List<DynamicTMSReportData> _reportDataSource;

        public List<DynamicTMSReportData> _summaryDataSource;

        public DynamicTMSReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new DynamicTMSReportData();
            _reportDataSource = new List<DynamicTMSReportData>();
            _summaryDataSource = new List<DynamicTMSReportData>();
            // The list holds this same instance, so anything bound to _summaryDataSource sees the
            // totals that SummaryData writes later without the list being rebuilt.
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options MenuItemId FromDate
        /// ToDate/&gt;&lt;/ReportData&gt;, with the date strings copied into the attributes as
        /// given and not parsed.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            System.Xml.Linq.XElement xeleMnuData = new XElement("ReportData", new XElement("Options",            
            new XAttribute("MenuItemId", menuItemId),
            new XAttribute("FromDate", fromDate),
            new XAttribute("ToDate", toDate)
            ));
            return xeleMnuData;
        }

        /// <summary>
        /// Unlike the other overload, Options here holds only the two dates. The menu items go in
        /// sibling MenuData elements, two of them.
        /// </summary>
        public XElement GetReportFilterXElement(string fromDate, string toDate)
        {
            System.Xml.Linq.XElement xeleMnuData = new XElement("ReportData", new XElement("Options",
            new XAttribute("FromDate", fromDate),
            new XAttribute("ToDate", toDate)
            ));

            xeleMnuData.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.f9Tank_Movement))));
            xeleMnuData.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.fC_File))));

            return xeleMnuData;
        }

        public void SummaryData(List<DynamicTMSReportData> list, XElement bodyXEle, XElement formulaXEle)
        {

            if (bodyXEle != null)
            {
                // Only grandchildren of bodyXEle are scanned, meaning the children of each of its
                // child elements; neither its direct children nor deeper elements are checked.
                foreach (XElement xProp in bodyXEle.Elements().Elements())
                {
                    if (xProp.Attribute("Total") != null)
                    {
                        // Total must be integer text, or Convert throws. Any value other than 1
                        // leaves that column untotalled.
                        Int32 total = Convert.ToInt32(xProp.Attribute("Total").Value);
                        if (total == 1)
                        {
                            //Find Datasource Property    
                            if (xProp.Attribute("Binding") != null)
                            {
                                string propName = xProp.Attribute("Binding").Value;
                                // Sums the property named by Binding across all rows, converting
                                // each value to decimal. For rows with values 2 and 3.5, the
                                // summary property becomes 5.5; an empty list gives 0.
                                _summaryData.GetType().GetProperty(propName).SetValue(this._summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(propName).GetValue(x, null))), null);
                            }
                        }
                    }
                }
            }
            //ForumuleReport
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        public List<DynamicTMSReportData> GetReportDataList(XElement dataXEle)
        {
            List<DynamicTMSReportData> reportDataList = new List<DynamicTMSReportData>();
            // Builds one row per direct child of dataXEle, in document order. An element with no
            // children gives an empty list.
            foreach (XElement xEle0 in dataXEle.Elements())
            {
                DynamicTMSReportData reportData = GetReportData(xEle0);
                reportDataList.Add(reportData);
            }
            return reportDataList;

        }
        public DynamicTMSReportData GetReportData(XElement xele)
        {
            DynamicTMSReportData reportData = new DynamicTMSReportData();

            PropertyInfo[] reportDataProps = reportData.GetType().GetProperties();
            List<XElement> xeleList = new List<XElement>();
            // Each public property is looked up as an attribute of the same name. A missing or
            // empty attribute leaves the property at its default value.
            foreach (PropertyInfo prop in reportDataProps)
            {
                xeleList.Add(xele);
                if (xele.Attribute(prop.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(prop.Name).Value))
                    {
                        string type = prop.PropertyType.Name.ToString();
                        // Switches on the short name of the property's type. Any type not listed
                        // falls to default and stays unset.
                        switch (type)
                        {
                            case "Decimal":
                                // Convert parses numbers with the invariant culture, the XML's
                                // number format. Bad text throws.
                                reportData.GetType().GetProperty(prop.Name).SetValue(reportData, Convert.ToDecimal(xele.Attribute(prop.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                                break;
                            case "Int32":
                                // Unlike the decimal case, this call passes no culture, so the
                                // current culture's number rules apply.
                                reportData.GetType().GetProperty(prop.Name).SetValue(reportData, Convert.ToInt32(xele.Attribute(prop.Name).Value), null);
                                break;
                            case "CommonMstData":
                                // Master-data properties get the object that lh returns for the
                                // attribute text used as a name, not a parsed value.
                                reportData.GetType().GetProperty(prop.Name).SetValue(reportData, lh.GetCommonMstDataByMstName(xele.Attribute(prop.Name).Value), null);
                                break;
                            case "PartyMstData":
                                reportData.GetType().GetProperty(prop.Name).SetValue(reportData, lh.GetPartyMstDataByPartyName(xele.Attribute(prop.Name).Value), null);
                                break;
                            case "ItemMstData":
                                reportData.GetType().GetProperty(prop.Name).SetValue(reportData, lh.GetItemMstDataByItemName(xele.Attribute(prop.Name).Value), null);
                                break;
                            case "Int64":
                                reportData.GetType().GetProperty(prop.Name).SetValue(reportData, Convert.ToInt64(xele.Attribute(prop.Name).Value), null);
                                break;
                            case "String":
                                reportData.GetType().GetProperty(prop.Name).SetValue(reportData, xele.Attribute(prop.Name).Value, null);
                                break;
                            default:
                                break;
                        }

                    }
                }
            }
            return reportData;
        }

    }
}
