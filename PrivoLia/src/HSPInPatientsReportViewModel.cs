/*
 * Builds the XML filter for the in-patients report and turns the XML rows that come back into
 * HSPInPatientsReportData objects. A caller gets a ReportData/Options element from one of the two
 * filter builders, then passes the returned row container to GetReportDataList. GetReportDataList
 * calls GetReportData once per child element. GetReportData fills each public property by
 * reflection from the attribute of the same name, converting by the property's type.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;



namespace PrivoLia
{
    public class HSPInPatientsReportViewModel
    {
        /// <summary>
        /// Single summary row; the constructor also makes it the one entry of _summaryDataSource.
        /// </summary>
        public HSPInPatientsReportData _summaryData = null;
        public List<HSPInPatientsReportData> _reportDataSource = null;
        public List<HSPInPatientsReportData> _summaryDataSource = null;
        ListHelper lh = null;

        /// <summary>
        /// Each collection starts empty rather than null, so bindings can read them before any data
        /// arrives.
        /// </summary>
        public HSPInPatientsReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new HSPInPatientsReportData();
            _reportDataSource = new List<HSPInPatientsReportData>();
            _summaryDataSource = new List<HSPInPatientsReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options MenuItemId FromDate ToDate
        /// UserId/&gt;&lt;/ReportData&gt; with the dates passed through unchanged. UserId is read
        /// from the login session at call time, and a null date string makes the XAttribute
        /// constructor throw.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xEle;
            xEle = new XElement("ReportData", new XElement("Options",
                                new XAttribute("MenuItemId", menuItemId),
                                new XAttribute("FromDate", fromDate),
                                new XAttribute("ToDate", toDate),
                                new XAttribute("UserId", LoginUserSession._userId)));
            return xEle;
        }

        /// <summary>
        /// Each direct child of dataXEle becomes one row, in document order; deeper descendants are
        /// not read, and no children gives an empty list.
        /// </summary>
        public List<HSPInPatientsReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            var reportData = new List<HSPInPatientsReportData>();

            foreach (var ele in dataXEle.Elements())
            {
                var reportValue = GetReportData(ele);
                reportData.Add(reportValue);
            }

            return reportData;
        }

        public HSPInPatientsReportData GetReportData(XElement xele)
        {
            var reportData = new HSPInPatientsReportData();
            // Public properties drive the mapping, so an attribute is read only when its name
            // matches a property name exactly, case included.
            var pps = reportData.GetType().GetProperties();

            List<XElement> tempListWithAttributes = new List<XElement>();

            foreach (PropertyInfo pp in pps)
            {
                tempListWithAttributes.Add(xele);
                // A missing or empty attribute skips the property, which keeps its constructed
                // value.
                if (xele.Attribute(pp.Name) != null)
                {
                    if (!String.IsNullOrEmpty(xele.Attribute(pp.Name).Value))
                    {
                        // Only the short type name is compared, so a nullable property (named
                        // Nullable`1) or any type not listed below is never set.
                        string propertyDataTypeName = pp.PropertyType.Name.ToString();

                        if (propertyDataTypeName.Equals("Decimal"))
                        {
                            // The value is parsed with the invariant culture, so a dot is the
                            // decimal separator on every machine; a non-numeric value throws
                            // and stops the whole list.
                            reportData.GetType().GetProperty(pp.Name).SetValue(reportData, Convert.ToDecimal(xele.Attribute(pp.Name).Value, CultureInfo.InvariantCulture), null);
                        }
                        else if (propertyDataTypeName.Equals("Int32"))
                        {
                            // Int32 and Int64 parse with the current culture and throw on
                            // non-numeric text or an out-of-range value, for example "3000000000"
                            // for Int32.
                            reportData.GetType().GetProperty(pp.Name).SetValue(reportData, Convert.ToInt32(xele.Attribute(pp.Name).Value), null);
                        }
                        else if (propertyDataTypeName.Equals("CommonMstData"))
                        {
                            // Master-data properties receive whatever a fresh ListHelper lookup
                            // returns for the attribute text.
                            reportData.GetType().GetProperty(pp.Name).SetValue(reportData, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(pp.Name).Value), null);
                        }
                        else if (propertyDataTypeName.Equals("PartyMstData"))
                        {
                            reportData.GetType().GetProperty(pp.Name).SetValue(reportData, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(pp.Name).Value), null);
                        }
                        else if (propertyDataTypeName.Equals("ItemMstData"))
                        {
                            reportData.GetType().GetProperty(pp.Name).SetValue(reportData, new ListHelper().GetItemMstDataByItemName(xele.Attribute(pp.Name).Value), null);
                        }
                        else if (propertyDataTypeName.Equals("Int64"))
                        {
                            reportData.GetType().GetProperty(pp.Name).SetValue(reportData, Convert.ToInt64(xele.Attribute(pp.Name).Value), null);
                        }
                        else if (propertyDataTypeName.Equals("String"))
                        {
                            reportData.GetType().GetProperty(pp.Name).SetValue(reportData, xele.Attribute(pp.Name).Value, null);
                        }
                    } //attribute vlaue is not empty
                } // end if for checking attribute is not null
            }
            return reportData;

        }

        /// <summary>
        /// Same shape as GetReportFilterXElement, with MenuItemId1 and MenuItemId2 placed after
        /// MenuItemId.
        /// </summary>
        public XElement GetReportFilterXElementforAdmittedPatientsReport(int menuItemId, int menuItemId1,int menuItemId2, string fromDate, string toDate)
        {
            XElement xEle;
            xEle = new XElement("ReportData", new XElement("Options",
                                new XAttribute("MenuItemId", menuItemId),
                                new XAttribute("MenuItemId1", menuItemId1),
                                new XAttribute("MenuItemId2",menuItemId2),
                                new XAttribute("FromDate", fromDate),
                                new XAttribute("ToDate", toDate),
                                new XAttribute("UserId", LoginUserSession._userId)));
            return xEle;
        }

    }
}
