/*
 * Converts XML report rows into HSPRoomTransfersReportData objects, and builds the filter element
 * sent with a room transfers report request. GetReportFilterXElement packs the menu id, the date
 * range and the logged-in user's id into ReportData/Options. GetReportDataList turns each child of
 * the returned data element into one row through GetReportData, which copies same-named attributes
 * onto the row's properties by reflection. The public list fields hold rows and summary data for
 * display.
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
    public class HSPRoomTransfersReportViewModel
    {

        #region -------------- Define Class Variable ---------------------
        public HSPRoomTransfersReportData _summaryData;
        public List<HSPRoomTransfersReportData> _reportDataSource;
        public List<HSPRoomTransfersReportData> _summaryDataSource;
        ListHelper lh = null;
        #endregion
        #region -------------- Constructor ---------------------
        public HSPRoomTransfersReportViewModel()
        {
            _summaryData = new HSPRoomTransfersReportData();
            _reportDataSource = new List<HSPRoomTransfersReportData>();
            // This list starts empty, because _summaryData is not added to it here, so it holds
            // nothing until something adds to it.
            _summaryDataSource = new List<HSPRoomTransfersReportData>();
            lh = new ListHelper();
        }
        #endregion
        #region -------------- Get All User Input XML Data ---------------------
        /// <summary>
        /// UserId is read from LoginUserSession at call time, so the element names whoever is
        /// logged in when it is built. A null fromDate or toDate makes XAttribute throw
        /// ArgumentNullException.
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
        /// Rows keep the order of dataXEle's direct children, and only those children are read. An
        /// element with no children yields an empty list, and an exception from any row propagates,
        /// so no partial list is returned.
        /// </summary>
        public List<HSPRoomTransfersReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<HSPRoomTransfersReportData> rSource = new List<HSPRoomTransfersReportData>();
            foreach (var xele in dataXEle.Elements())
            {
                HSPRoomTransfersReportData pData = this.GetReportData(xele);
                rSource.Add(pData);
            }
            return rSource;
        }
        #endregion

        #region -------------- Get All User Data Row XML Data ---------------------
        /// <summary>
        /// Each public property takes its value from the attribute with the identical name. For
        /// example, an attribute with text "3" on an Int32 property sets it to 3, while a missing
        /// or empty attribute leaves the property at its constructed value.
        /// </summary>
        public HSPRoomTransfersReportData GetReportData(XElement xele)
        {
            HSPRoomTransfersReportData rData = new HSPRoomTransfersReportData();
            PropertyInfo[] ProInfo = rData.GetType().GetProperties();
            List<XElement> xEle = new List<XElement>();
            foreach (PropertyInfo PI in ProInfo)
            {
                xEle.Add(xele);
                if (xele.Attribute(PI.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(PI.Name).Value))
                    {
                        String propTypeName = PI.PropertyType.Name.ToString();
                        // Decimal text is read with the invariant culture, so "1234.50" becomes
                        // 1234.50m whatever the machine's regional settings. The Int32 and Int64
                        // branches use the current culture, and non-numeric text in any of them
                        // throws FormatException, which ends the whole list.
                        if (propTypeName.Equals("Decimal"))
                        {
                            rData.GetType().GetProperty(PI.Name).SetValue(rData, Convert.ToDecimal(xele.Attribute(PI.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (propTypeName.Equals("Int32"))
                        {
                            rData.GetType().GetProperty(PI.Name).SetValue(rData, Convert.ToInt32(xele.Attribute(PI.Name).Value), null);
                        }
                        else if (propTypeName.Equals("CommonMstData"))
                        {
                            // Each lookup goes through a new ListHelper, using the attribute text
                            // as the master's name, and the property gets whatever the helper
                            // returns.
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
                            // Text is assigned unchanged, with no trimming.
                            rData.GetType().GetProperty(PI.Name).SetValue(rData, xele.Attribute(PI.Name).Value, null);
                        }
                    }
                }
            }
            return rData;
        }
        #endregion
    }
}
