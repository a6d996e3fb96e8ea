/*
 * Builds the request filter for the room allocation report and turns the XML rows that come back
 * into HSPRoomAllocationsReportData objects. GetReportFilterXElement produces the options element.
 * GetReportDataList walks each child of the data element, and GetReportData copies each attribute
 * by reflection onto the property of the same name, converting by property type. The constructor
 * creates a single summary row and shares it between _summaryData and _summaryDataSource.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class HSPRoomAllocationsReportViewModel
    {
        /// <summary>
        /// _summaryData is the same object as the only entry of _summaryDataSource, so writing to
        /// its properties changes what the list shows. Assigning a new object to the field would
        /// break that link.
        /// </summary>
        public HSPRoomAllocationsReportData _summaryData;
        public List<HSPRoomAllocationsReportData> _reportDataSource;
        public List<HSPRoomAllocationsReportData> _summaryDataSource;

        ListHelper lh;

        public HSPRoomAllocationsReportViewModel()
        {
            _summaryData = new HSPRoomAllocationsReportData();
            _reportDataSource = new List<HSPRoomAllocationsReportData>();
            _summaryDataSource = new List<HSPRoomAllocationsReportData>();
            _summaryDataSource.Add(_summaryData);
            lh = new ListHelper();
        }

        /// <summary>
        /// Produces a ReportData element holding one Options element with the menu item, the two
        /// date strings exactly as passed, and the logged-in user's id, read from the session at
        /// call time. A null date string makes the XAttribute constructor throw.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData",
                                new XElement("Options",
                                new XAttribute("MenuItemId", menuItemId),
                                new XAttribute("FromDate", fromDate),
                                new XAttribute("ToDate", toDate),
                                new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)
                            )
                        );
            return xele;
        }

        /// <summary>
        /// Returns one row for each child element of dataXEle, in document order, and an empty list
        /// when there are none. formulaXEle is not read.
        /// </summary>
        public List<HSPRoomAllocationsReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<HSPRoomAllocationsReportData> _dataList = new List<HSPRoomAllocationsReportData>();
            foreach (var item in dataXEle.Elements())
            {
                HSPRoomAllocationsReportData hd = GetReportData(item);
                _dataList.Add(hd);
            }

            return _dataList;
        }

        /// <summary>
        /// Attributes are matched to properties by exact, case-sensitive name. An absent or empty
        /// attribute leaves the property at its default, and an attribute with no matching property
        /// is ignored. For example &lt;Row Name="A" RNo="4" Room=""/&gt; gives Name "A", RNo 4 and
        /// Room left empty.
        /// </summary>
        public HSPRoomAllocationsReportData GetReportData(XElement xele)
        {
            HSPRoomAllocationsReportData data = new HSPRoomAllocationsReportData();

            PropertyInfo[] pinfo = data.GetType().GetProperties(); //Gets all the properties of source dataitem

            foreach (var item in pinfo)
            {
                if (xele.Attribute(item.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(item.Name).Value))
                    {
                        // The conversion is picked by the property type's short name. DateTime is
                        // not handled, so FromDate and ToDate keep their creation-time defaults.
                        // Convert parses decimals with the invariant culture and throws
                        // FormatException on non-numeric text.
                        string propType = item.PropertyType.Name.ToString();
                        // Of this class's properties only RNo (Int32) and the strings can reach a
                        // branch, so the master-data lookups and the Decimal and Int64 conversions
                        // never run for it. Convert.ToInt32 uses the current culture and throws
                        // FormatException or OverflowException on bad text.
                        if (propType.Equals("Decimal"))
                            data.GetType().GetProperty(item.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(item.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        else if (propType.Equals("Int32"))
                            data.GetType().GetProperty(item.Name).SetValue(data, Convert.ToInt32(xele.Attribute(item.Name).Value), null);
                        else if (propType.Equals("CommonMstData"))
                            data.GetType().GetProperty(item.Name).SetValue(data, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(item.Name).Value), null);
                        else if (propType.Equals("PartyMstData"))
                            data.GetType().GetProperty(item.Name).SetValue(data, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(item.Name).Value), null);
                        else if (propType.Equals("ItemMstData"))
                            data.GetType().GetProperty(item.Name).SetValue(data, new ListHelper().GetItemMstDataByItemName(xele.Attribute(item.Name).Value), null);
                        else if (propType.Equals("Int64"))
                            data.GetType().GetProperty(item.Name).SetValue(data, Convert.ToInt64(xele.Attribute(item.Name).Value), null);
                        else if (propType.Equals("String"))
                            data.GetType().GetProperty(item.Name).SetValue(data, xele.Attribute(item.Name).Value, null);
                        
                    }
                }
            }
            return data;
        }
    }
}
