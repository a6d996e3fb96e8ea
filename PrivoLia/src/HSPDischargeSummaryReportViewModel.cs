/*
 * Builds the filter XML for a discharge summary report and maps the returned row elements into
 * HSPDischargeSummaryReportData objects by reflection. GetReportFilterXElement puts the caller's
 * menu id, the dates and the session's user id together in a single Options element.
 * GetReportDataList passes each child of the result element to GetReportData. GetReportData fills
 * public properties of the same name from that child's attributes.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class HSPDischargeSummaryReportViewModel
    {
        ListHelper lh = null;

        public HSPDischargeSummaryReportData _summaryData;

        public List<HSPDischargeSummaryReportData> _reportDataSource;
        public List<HSPDischargeSummaryReportData> _summaryDataSource;

        /// <summary>
        /// _reportDataSource starts empty, while _summaryDataSource starts with _summaryData as its
        /// only element.
        /// </summary>
        public HSPDischargeSummaryReportViewModel()
        {
            lh = new ListHelper();

            _summaryData = new HSPDischargeSummaryReportData();

            _reportDataSource = new List<HSPDischargeSummaryReportData>();
            _summaryDataSource = new List<HSPDischargeSummaryReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// The menu id is an attribute on Options here, not a set of child elements. The dates pass
        /// through unchanged, and the user id is read from the static session when the method is
        /// called.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement reportData = new XElement("ReportData",
                                                new XElement("Options",
                                                                new XAttribute("MenuItemId", menuItemId),
                                                                new XAttribute("FromDate", fromDate),
                                                                new XAttribute("ToDate", toDate),
                                                                new XAttribute("UserId", LoginUserSession._userId)
                                                                )
                                               );

            return reportData;
        }

        /// <summary>
        /// Reads direct children only, producing one row per child in document order. An empty
        /// result element gives an empty list.
        /// </summary>
        public List<HSPDischargeSummaryReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<HSPDischargeSummaryReportData> dataList = new List<HSPDischargeSummaryReportData>();

            foreach (XElement vouXEle in dataXEle.Elements())
            {
                HSPDischargeSummaryReportData data = GetReportData(vouXEle);
                dataList.Add(data);
            }

            return dataList;
        }

        /// <summary>
        /// An attribute's name must match a property's name exactly, including case. A property
        /// stays at its initial value if its attribute is missing or empty, or if its type is not
        /// one of the seven handled names. Text that is not a number makes the numeric conversions
        /// throw FormatException, which ends the call.
        /// </summary>
        public HSPDischargeSummaryReportData GetReportData(XElement xele)
        {
            HSPDischargeSummaryReportData data = new HSPDischargeSummaryReportData();
            PropertyInfo[] props = data.GetType().GetProperties();
            List<XElement> xEleList = new List<XElement>();

            foreach (PropertyInfo prop in props)
            {
                xEleList.Add(xele);
                if (xele.Attribute(prop.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(prop.Name).Value))
                    {
                        var type = prop.PropertyType.Name.ToString();

                        // Decimals are read with the invariant culture, the other numeric
                        // conversions follow the current culture. A value out of range for
                        // Int32 or Int64 throws OverflowException rather than being truncated.
                        if (type.Equals("Decimal"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(prop.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (type.Equals("Int32"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToInt32(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (type.Equals("CommonMstData"))
                        {
                            // The lookup branches resolve the attribute text as a name through a
                            // new ListHelper each time. They store the lookup result exactly as it
                            // is returned.
                            data.GetType().GetProperty(prop.Name).SetValue(data, 
                                new ListHelper().GetCommonMstDataByMstName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (type.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, 
                                new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (type.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, 
                                new ListHelper().GetItemMstDataByItemName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (type.Equals("Int64"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToInt64(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (type.Equals("String"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, xele.Attribute(prop.Name).Value, null);
                        }
                    }
                }
            }
            return data;
        }

    }
}
