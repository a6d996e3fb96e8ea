/*
 * Builds the XML filter for the investigations-result report and maps each returned XML row onto a
 * HSPInvestigationsResultReportData object. The filter element goes out first, and the row
 * container that comes back is passed to GetReportDataList. GetReportDataList hands each child
 * element to GetReportData, which sets matching public properties by reflection according to their
 * type names.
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
    public class HSPInvestigationsResultReportViewModel
    {
        /// <summary>
        /// Single summary row; the constructor also makes it the one element of _summaryDataSource.
        /// </summary>
        public HSPInvestigationsResultReportData _summaryData = null;
        public List<HSPInvestigationsResultReportData> _reportDataSource = null;
        public List<HSPInvestigationsResultReportData> _summaryDataSource = null;
        ListHelper lh = null;

        public HSPInvestigationsResultReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new HSPInvestigationsResultReportData();
            _reportDataSource = new List<HSPInvestigationsResultReportData>();
            _summaryDataSource = new List<HSPInvestigationsResultReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Yields ReportData/Options carrying MenuItemId, FromDate, ToDate and the session's UserId
        /// as read when called. A null date throws from the XAttribute constructor.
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
        /// Rows follow the order of dataXEle's direct children, and an element with no children
        /// yields an empty list.
        /// </summary>
        public List<HSPInvestigationsResultReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            var reportData = new List<HSPInvestigationsResultReportData>();

            foreach (var ele in dataXEle.Elements())
            {
                var reportValue = GetReportData(ele);
                reportData.Add(reportValue);
            }

            return reportData;
        }

        public HSPInvestigationsResultReportData GetReportData(XElement xele)
        {
            var reportData = new HSPInvestigationsResultReportData();
            // Each public property is tried against an attribute of exactly the same name,
            // case-sensitive.
            var pps = reportData.GetType().GetProperties();

            List<XElement> tempListWithAttributes = new List<XElement>();

            foreach (PropertyInfo pp in pps)
            {
                tempListWithAttributes.Add(xele);
                // Absent or empty attributes leave the property at its default.
                if (xele.Attribute(pp.Name) != null)
                {
                    if (!String.IsNullOrEmpty(xele.Attribute(pp.Name).Value))
                    {
                        // Matching is on the short type name, so nullable or unlisted property
                        // types are skipped silently.
                        string propertyDataTypeName = pp.PropertyType.Name.ToString();

                        if (propertyDataTypeName.Equals("Decimal"))
                        {
                            // Conversion uses the invariant culture and throws on text that is
                            // not a number, which aborts the row and the list.
                            reportData.GetType().GetProperty(pp.Name).SetValue(reportData, Convert.ToDecimal(xele.Attribute(pp.Name).Value, CultureInfo.InvariantCulture), null);
                        }

                        else if (propertyDataTypeName.Equals("Int32"))
                        {
                            // Integer parsing uses the current culture and throws on bad or
                            // out-of-range text, for example "2147483648" for Int32.
                            reportData.GetType().GetProperty(pp.Name).SetValue(reportData, Convert.ToInt32(xele.Attribute(pp.Name).Value), null);
                        }

                        else if (propertyDataTypeName.Equals("CommonMstData"))
                        {
                            // Master-data properties are filled by looking up the attribute text
                            // through a new ListHelper each time.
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
                            // Strings are stored exactly as they appear, whitespace included.
                            reportData.GetType().GetProperty(pp.Name).SetValue(reportData, xele.Attribute(pp.Name).Value, null);
                        }
                    } //attribute vlaue is not empty
                } // end if for checking attribute is not null
            }
            return reportData;

        }


    }
}
