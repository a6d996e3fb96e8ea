/*
 * Turns report rows delivered as XML into HSPRoomStatusReportData objects, and builds the XML
 * filter elements that describe a report request. GetReportFilterXElement and
 * GetReportFilterXElementforRoomStatus wrap the menu id, the date range and the logged-in user's
 * id from LoginUserSession in a ReportData/Options element. GetReportDataList walks each child
 * element of a returned data element and hands it to GetReportData, which fills a new row object
 * by reflection from attributes named after its properties. The public list fields hold the rows
 * and the summary for display, and the summary object is already placed inside its own list.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia
{
    public class HSPRoomStatusReportViewModel
    {

        #region -------------- Define Class Variable ---------------------
        /// <summary>
        /// Single summary row. The constructor puts this same instance into _summaryDataSource, so
        /// setting its properties later changes what that list shows without adding it again.
        /// </summary>
        public HSPRoomStatusReportData _summaryData;
        public List<HSPRoomStatusReportData> _reportDataSource;
        public List<HSPRoomStatusReportData> _summaryDataSource;
        ListHelper lh;
        #endregion

        #region -------------- Constructor ---------------------
        public HSPRoomStatusReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new HSPRoomStatusReportData();
            _reportDataSource = new List<HSPRoomStatusReportData>();
            _summaryDataSource = new List<HSPRoomStatusReportData>();
            // This must come after _summaryData is created. Assigning a new object to _summaryData
            // later would leave the list holding the old one.
            _summaryDataSource.Add(_summaryData);
        }
        #endregion
        #region -------------- Get All User Input XML Data ---------------------
        /// <summary>
        /// Produces ReportData with one Options child. The date strings go in as given, unparsed,
        /// and a null date makes the XAttribute constructor throw ArgumentNullException. For
        /// example, menuItemId 12 gives MenuItemId="12" next to the caller's FromDate, ToDate and
        /// the session UserId.
        /// </summary>
        public XElement GetReportFilterXElement(Int32 menuItemId, String fromDate, String toDate)
        {
            var dataXEle = new XElement("ReportData",
                                   new XElement("Options",
                                   new XAttribute("MenuItemId", menuItemId),
                                   new XAttribute("FromDate", fromDate),
                                   new XAttribute("ToDate", toDate),
                                   new XAttribute("UserId", LoginUserSession._userId)));
            return dataXEle;
        }
        /// <summary>
        /// Makes one row for each direct child element of dataXEle, in document order. Deeper
        /// descendants are not visited, and an element with no children gives an empty list.
        /// </summary>
        public List<HSPRoomStatusReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<HSPRoomStatusReportData> rSource = new List<HSPRoomStatusReportData>();
            foreach (var xele in dataXEle.Elements())
            {
                HSPRoomStatusReportData pData = this.GetReportData(xele);
                rSource.Add(pData);
            }
            return rSource;
        }
        #endregion
        #region -------------- Get All User Data Row XML Data ---------------------
        /// <summary>
        /// Matches each public property of the row type to an attribute of the same name,
        /// case-sensitive as XName comparison is, and converts the text by the property's type. A
        /// property with no matching attribute, an empty value or a type with no branch keeps the
        /// value the new object was constructed with.
        /// </summary>
        public HSPRoomStatusReportData GetReportData(XElement xele)
        {
            HSPRoomStatusReportData rData = new HSPRoomStatusReportData();
            PropertyInfo[] ProInfo = rData.GetType().GetProperties();
            List<XElement> xEle = new List<XElement>();
            foreach (PropertyInfo PI in ProInfo)
            {
                xEle.Add(xele);
                if (xele.Attribute(PI.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(PI.Name).Value))
                    {
                        // Dispatch is on the short CLR type name, so a property typed
                        // Nullable<decimal> reports Nullable`1 and matches none of the branches
                        // below.
                        String propTypeName = PI.PropertyType.Name.ToString();
                        if (propTypeName.Equals("Decimal"))
                        {
                            // Convert.ToDecimal parses with the invariant culture, the other
                            // Convert calls with the current culture; all throw on malformed text.
                            // One bad attribute therefore aborts the whole row and also stops the
                            // list being built.
                            rData.GetType().GetProperty(PI.Name).SetValue(rData, Convert.ToDecimal(xele.Attribute(PI.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (propTypeName.Equals("Int32"))
                        {
                            rData.GetType().GetProperty(PI.Name).SetValue(rData, Convert.ToInt32(xele.Attribute(PI.Name).Value), null);
                        }
                        else if (propTypeName.Equals("CommonMstData"))
                        {
                            // Master-data properties get the object the helper finds for the
                            // attribute text, looked up by name. A fresh ListHelper is made for
                            // each such value, not the lh field.
                            rData.GetType().GetProperty(PI.Name).SetValue(rData, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(PI.Name).Value), null);
                        }
                        else if (propTypeName.Equals("PartyMstData"))
                        {
                            rData.GetType().GetProperty(PI.Name).SetValue(rData, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(PI.Name).Value), null);
                        }
                        else if (propTypeName.Equals("ItemMstData"))
                        {
                            rData.GetType().GetProperty(PI.Name).SetValue(rData, new ListHelper().GetItemMstDataByItemName(xele.Attribute(PI.Name).Value), null);
                        }
                        else if (propTypeName.Equals("Int64"))
                        {
                            rData.GetType().GetProperty(PI.Name).SetValue(rData, Convert.ToInt64(xele.Attribute(PI.Name).Value), null);
                        }
                        else if (propTypeName.Equals("String"))
                        {
                            // Strings are stored exactly as read, with no trimming or conversion.
                            rData.GetType().GetProperty(PI.Name).SetValue(rData, xele.Attribute(PI.Name).Value, null);
                        }
                    }
                }
            }
            return rData;
        }
        #endregion

        #region -------------- Room Status Report ---------------------
        /// <summary>
        /// Builds the same Options element as GetReportFilterXElement, followed by two Data
        /// children that carry the extra ids. For example, ids 5, 7 and 9 give Options
        /// MenuItemId="5", then Data MenuItemId1="7" and Data MenuItemId1="9".
        /// </summary>
        public XElement GetReportFilterXElementforRoomStatus(Int32 menuItemId, String fromDate, String toDate, Int32 menuItemId1, Int32 menuItemId2)
        {
            var dataXEle = new XElement("ReportData",
                                   new XElement("Options",
                                   new XAttribute("MenuItemId", menuItemId),
                                   new XAttribute("FromDate", fromDate),
                                   new XAttribute("ToDate", toDate),
                                   new XAttribute("UserId", LoginUserSession._userId)));
            var dataXEle1 = new XElement("Data", new XAttribute("MenuItemId1", menuItemId1));
            // Both Data elements use the attribute name MenuItemId1, so whatever reads them can
            // tell the two ids apart only by their order.
            var dataXEle2 = new XElement("Data", new XAttribute("MenuItemId1", menuItemId2));
            dataXEle.Add(dataXEle1);
            dataXEle.Add(dataXEle2);
            return dataXEle;
        }
        #endregion
    }
}
