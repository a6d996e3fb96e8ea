/*
 * Builds the XML filter request for a shop performance report and turns the XML rows that come
 * back into DynamicShopPerformanceReportData objects. GetReportDataList walks the child elements
 * of a data element and hands each one to GetReportData. GetReportData matches each public
 * property of the data type to an attribute with the same name and converts the attribute text
 * according to the property's type name. The constructor creates an empty row list and adds the
 * summary object as the only item of the summary list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Reflection;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class DynamicShopPerformanceReportViewModel
    {
        #region Report Data Section

        public DynamicShopPerformanceReportData _summaryData;
        public List<DynamicShopPerformanceReportData> _reportDataSource;
        public List<DynamicShopPerformanceReportData> _summaryDataSource;
        private ListHelper lh;
        public DynamicShopPerformanceReportViewModel()
        {        
            lh = new ListHelper();
            _summaryData = new DynamicShopPerformanceReportData();
            _reportDataSource = new List<DynamicShopPerformanceReportData>();
            _summaryDataSource = new List<DynamicShopPerformanceReportData>();
            _summaryDataSource.Add(_summaryData);
        }
        /// <summary>
        /// Returns a ReportData element holding one Options element with MenuItemId, FromDate,
        /// ToDate and UserId attributes. The dates are stored exactly as the strings passed in. The
        /// user id is read from the login session at call time.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement ele = new XElement("ReportData", new XElement("Options",new XAttribute("MenuItemId", menuItemId),
                                                                             new XAttribute("FromDate", fromDate),
                                                                             new XAttribute("ToDate", toDate),
                                                                             new XAttribute("UserId",TalleTor.Constants.LoginUserSession._userId)));

            return ele;
        }
        public List<DynamicShopPerformanceReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicShopPerformanceReportData> _dataSource = new List<DynamicShopPerformanceReportData>();

            // Each direct child becomes one row, in document order. Deeper descendants are not
            // visited, and an element with no children gives an empty list.
            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicShopPerformanceReportData _data = GetReportData(xele);

                _dataSource.Add(_data);
            }

            return _dataSource;
        }
        public DynamicShopPerformanceReportData GetReportData(XElement xele)
        {
            DynamicShopPerformanceReportData _data = new DynamicShopPerformanceReportData();

            // GetProperties with no flags returns only public instance properties, so only those
            // can be filled.
            PropertyInfo[] piYearFields = _data.GetType().GetProperties();

            List<XElement> lstXEle = new List<XElement>();

            foreach (PropertyInfo _pi in piYearFields)
            {
                lstXEle.Add(xele);

                // A property keeps its default when its attribute is missing or empty. For
                // example, Qty="5" on an Int32 property sets it to 5, while Qty="" leaves it at 0.
                if (xele.Attribute(_pi.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(_pi.Name).Value))
                    {
                        // The branch is chosen by the short type name. Property types not listed
                        // here, including nullable ones whose name is Nullable`1, are left unset.
                        string type = _pi.PropertyType.Name.ToString();
                        if (type.Equals("Decimal"))
                        {
                            // Convert.ToDecimal parses with the current culture. Text that cannot
                            // be parsed throws, and the exception leaves both GetReportData and
                            // GetReportDataList.
                            _data.GetType().GetProperty(_pi.Name).SetValue(_data, Convert.ToDecimal(xele.Attribute(_pi.Name).Value), null);
                        }
                        else if (type.Equals("Int32"))
                        {
                            _data.GetType().GetProperty(_pi.Name).SetValue(_data, Convert.ToInt32(xele.Attribute(_pi.Name).Value), null);
                        }
                        else if (type.Equals("CommonMstData"))
                        {
                            // Master-data properties are looked up by the attribute text as a
                            // name, using a new ListHelper for each lookup.
                            _data.GetType().GetProperty(_pi.Name).SetValue(_data, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(_pi.Name).Value), null);
                        }
                        else if (type.Equals("PartyMstData"))
                        {
                            _data.GetType().GetProperty(_pi.Name).SetValue(_data, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(_pi.Name).Value), null);
                        }
                        else if (type.Equals("ItemMstData"))
                        {
                            _data.GetType().GetProperty(_pi.Name).SetValue(_data, new ListHelper().GetItemMstDataByItemName(xele.Attribute(_pi.Name).Value), null);
                        }
                        else if (type.Equals("Int64"))
                        {
                            _data.GetType().GetProperty(_pi.Name).SetValue(_data, Convert.ToInt64(xele.Attribute(_pi.Name).Value), null);
                        }
                        else if (type.Equals("String"))
                        {
                            _data.GetType().GetProperty(_pi.Name).SetValue(_data, xele.Attribute(_pi.Name).Value, null);
                        }
                    }
                }
            }

            return _data;
        }


        #endregion Report Data End Section

        
    }
}
