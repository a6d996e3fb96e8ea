/*
 * Builds XML filter elements for outpatient report requests and turns returned XML into outpatient
 * rows. Each child element's attributes are copied into the row's public properties of the same
 * name through reflection, converted by property type, with master-data properties looked up by
 * name. The constructor creates one summary row as the only item of _summaryDataSource, so a
 * caller updating _summaryData changes what that list exposes.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;
using System;
using TalleTor.Helpers;
using TalleTor.Constants;

namespace PrivoLia
{
    public class HSPOutPatientsReportViewModel
    {
        /// <summary>
        /// Shared by reference with _summaryDataSource, so reassigning this field would leave the
        /// list holding the previous object.
        /// </summary>
        public HSPOutPatientsReportData _summaryData;
        public List<HSPOutPatientsReportData> _reportDataSource;
        public List<HSPOutPatientsReportData> _summaryDataSource;
        ListHelper lh;

        public HSPOutPatientsReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new HSPOutPatientsReportData();
            _reportDataSource = new List<HSPOutPatientsReportData>();
            _summaryDataSource = new List<HSPOutPatientsReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Yields &lt;ReportData&gt;&lt;Options MenuItemId FromDate ToDate
        /// UserId/&gt;&lt;/ReportData&gt;, with UserId read from the static login session when
        /// called.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            return new XElement("ReportData",
                        new XElement("Options", new XAttribute("MenuItemId", menuItemId), new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate), new XAttribute("UserId", LoginUserSession._userId)));
        }

        /// <summary>
        /// The value passed as menuItemId is written to a PendingTypeId attribute, not to
        /// MenuItemId. The dates are passed through as given.
        /// </summary>
        public XElement GetReportFilterPendingXElement(int menuItemId, string fromDate, string toDate)
        {
            return new XElement("ReportData",
                        new XElement("Options", new XAttribute("PendingTypeId", menuItemId), new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate), new XAttribute("UserId", LoginUserSession._userId)));
        }

        /// <summary>
        /// Produces one row per direct child of dataXEle, in document order. A childless element
        /// yields an empty list.
        /// </summary>
        public List<HSPOutPatientsReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            var collection = new List<HSPOutPatientsReportData>();
            foreach (var xele in dataXEle.Elements())
            {
                var data = GetReportData(xele);
                collection.Add(data);
            }

            return collection;
        }

        /// <summary>
        /// Matches attributes to properties by exact, case-sensitive name. Absent or empty
        /// attributes keep the default value. Types are chosen by short type name, so nullable or
        /// unlisted property types stay unset. For example, Visits="4" on an int property sets 4,
        /// while Visits="four" throws FormatException.
        /// </summary>
        public HSPOutPatientsReportData GetReportData(XElement xele)
        {
            var prdRptData = new HSPOutPatientsReportData();
            var props = prdRptData.GetType().GetProperties();
            var lst = new List<XElement>();

            foreach (var name in props)
            {
                lst.Add(xele);
                if (xele.Attribute(name.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(name.Name).Value))
                    {
                        var type = name.PropertyType.Name.ToString();

                        if (type.Equals("Decimal"))
                        {
                            // Parsed with the invariant culture, so decimal text uses a period on
                            // every machine.
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, Convert.ToDecimal(xele.Attribute(name.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (type.Equals("Int32"))
                        {
                            // Convert.ToInt32 uses the current culture and throws on decimal text
                            // such as "4.0".
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, Convert.ToInt32(xele.Attribute(name.Name).Value), null);
                        }
                        else if (type.Equals("CommonMstData"))
                        {
                            // Each master-data lookup creates a new ListHelper and passes the
                            // attribute text as the name to find.
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(name.Name).Value), null);
                        }
                        else if (type.Equals("PartyMstData"))
                        {
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(name.Name).Value), null);
                        }
                        else if (type.Equals("ItemMstData"))
                        {
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, new ListHelper().GetItemMstDataByItemName(xele.Attribute(name.Name).Value), null);
                        }
                        else if (type.Equals("Int64"))
                        {
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, Convert.ToInt64(xele.Attribute(name.Name).Value), null);
                        }
                        else if (type.Equals("String"))
                        {
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, xele.Attribute(name.Name).Value, null);
                        }
                    }
                }
            }

            return prdRptData;
        }
    }
}
