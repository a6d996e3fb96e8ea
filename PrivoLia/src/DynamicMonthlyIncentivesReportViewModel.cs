/*
 * Turns report XML into row objects and builds the filter XML for a monthly incentives report.
 * GetReportFilterXElement packs the menu item, date range and logged-in user id into an Options
 * element. GetReportDataList then maps each child of a result element to a row through
 * GetReportData, which copies attributes onto same-named properties by reflection. One summary row
 * is kept both as a field and inside a one-item list, so the same object can be bound wherever a
 * list is expected.
 */
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class DynamicMonthlyIncentivesReportViewModel
    {
        public DynamicMonthlyIncentivesReportData _summaryData;
        public List<DynamicMonthlyIncentivesReportData> _reportDataSource;
        public List<DynamicMonthlyIncentivesReportData> _summaryDataSource;
        ListHelper lh;

        public DynamicMonthlyIncentivesReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new DynamicMonthlyIncentivesReportData();
            _reportDataSource = new List<DynamicMonthlyIncentivesReportData>();
            _summaryDataSource = new List<DynamicMonthlyIncentivesReportData>();
            // The list holds the same instance as _summaryData, so values set on that field show
            // through _summaryDataSource without re-adding it; assigning a new object to the field
            // would break that link.
            _summaryDataSource.Add(_summaryData);
        }
        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options MenuItemId FromDate ToDate
        /// UserId/&gt;&lt;/ReportData&gt;; the dates go in as given, unparsed, and UserId is read
        /// from the static login session at call time. A null date throws, since XAttribute rejects
        /// null values.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement reportXele = new XElement("ReportData",
               new XElement("Options",
               new XAttribute("MenuItemId", menuItemId),
               new XAttribute("FromDate", fromDate),
               new XAttribute("ToDate", toDate),
               new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)));            

            return reportXele;
        }

        public List<DynamicMonthlyIncentivesReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicMonthlyIncentivesReportData> _dataSource = new List<DynamicMonthlyIncentivesReportData>();
            // Only direct children become rows, in document order; an element with no children
            // yields an empty list.
            foreach (XElement ele in dataXEle.Elements())
            {
                DynamicMonthlyIncentivesReportData data = GetReportData(ele);
                _dataSource.Add(data);
            }

            return _dataSource;
        }

        public DynamicMonthlyIncentivesReportData GetReportData(XElement xele)
        {
            DynamicMonthlyIncentivesReportData data = new DynamicMonthlyIncentivesReportData();
            System.Reflection.PropertyInfo[] properties = data.GetType().GetProperties();
            List<XElement> list = new List<XElement>();

            // Each public property is filled from the attribute with exactly its name; missing or
            // empty attributes, and property types not matched below, keep the value the
            // constructor gave.
            foreach (var prop in properties)
            {
                list.Add(xele);
                if (xele.Attribute(prop.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(prop.Name).Value))
                    {
                        // The match is on the short type name, so a nullable property such as int?
                        // reports Nullable`1 and is skipped.
                        string propertyName = prop.PropertyType.Name.ToString();
                        if (propertyName.Equals("Decimal"))
                        {
                            // Convert.ToDecimal parses with the invariant culture, so "1.5" reads
                            // the same under any locale; a non-numeric text throws
                            // FormatException and aborts the whole list.
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(prop.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (propertyName.Equals("Int32"))
                        {
                            // Unlike the decimal branch, this parses with the current culture;
                            // text "7" becomes 7, while "7.0" throws FormatException.
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToInt32(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyName.Equals("CommonMstData"))
                        {
                            // The attribute text is used as a master name, and the lookup's result
                            // is assigned as is; a fresh ListHelper is created for each lookup.
                            data.GetType().GetProperty(prop.Name).SetValue(data, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyName.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyName.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, new ListHelper().GetItemMstDataByItemName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyName.Equals("Int64"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToInt64(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyName.Equals("String"))
                        {
                            // Strings are copied verbatim, without trimming or conversion.
                            data.GetType().GetProperty(prop.Name).SetValue(data, xele.Attribute(prop.Name).Value, null);
                        }
                    }
                }
            }

            return data;
        }
    }
}
