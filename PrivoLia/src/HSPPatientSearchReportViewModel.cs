/*
 * Maps rows of the patient search report from XML into HSPPatientSearchReportData instances and
 * builds the XML filter used to request them. GetReportFilterXElement produces the request, and
 * the data element that comes back goes to GetReportDataList. That method hands each child element
 * to GetReportData, which fills each property from the attribute with the matching name,
 * converting by property type via reflection. The summary list is created already holding the
 * summary record, so a view can bind to it as a one-row source.
 */
using System.Collections.Generic;
using System;
using TalleTor.Helpers;
using System.Xml.Linq;
using System.Reflection;
using TalleTor.Constants;

namespace PrivoLia
{
    public class HSPPatientSearchReportViewModel
    {

        #region Properties

        public HSPPatientSearchReportData _summaryData;
        public List<HSPPatientSearchReportData> _reportDataSource;
        public List<HSPPatientSearchReportData> _summaryDataSource;

        ListHelper lh = new ListHelper();
        #endregion
        public HSPPatientSearchReportViewModel()
        {
            _summaryData = new HSPPatientSearchReportData();
            _reportDataSource = new List<HSPPatientSearchReportData>();
            _summaryDataSource = new List<HSPPatientSearchReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        #region Methods

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // The Options element carries the menu item id, the date range strings and the current
            // LoginUserSession user id. The dates are not validated here, and a null date throws
            // ArgumentNullException from XAttribute.
            XElement xe =
            new XElement("ReportData",
                new XElement("Options",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", LoginUserSession._userId))
                );
            return xe;
        }
        public List<HSPPatientSearchReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<HSPPatientSearchReportData> lstDataList = new List<HSPPatientSearchReportData>();

            // Each direct child becomes one record, in order. Grandchildren are not read, and an
            // empty input yields an empty list.
            foreach (XElement xele in dataXEle.Elements())
            {
                HSPPatientSearchReportData rptData = GetReportData(xele);
                lstDataList.Add(rptData);
            }
            return lstDataList;
        }
        public HSPPatientSearchReportData GetReportData(XElement xele)
        {
            HSPPatientSearchReportData data = new HSPPatientSearchReportData();
            // GetProperties returns only public properties, so only those can be filled. An
            // attribute whose name matches no property is ignored, and matching is case-sensitive.
            PropertyInfo[] objProps = data.GetType().GetProperties();
            List<XElement> lstXE = new List<XElement>();


            foreach (PropertyInfo p in objProps)
            {
                lstXE.Add(xele);
                // Absent and empty attributes are both treated as no value, leaving the property
                // at its default. Whitespace-only text is not empty, so it is passed on to the
                // converter.
                if ((xele.Attribute(p.Name) != null))
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(p.Name).Value))
                    {
                        // A decimal property has the Name "Decimal" and takes the first branch,
                        // and a long has the Name "Int64". An unlisted type such as DateTime or
                        // bool is left unset.
                        string type = p.PropertyType.Name.ToString();
                        if (type.Equals("Decimal"))
                        {
                            // Decimals are parsed with the invariant culture; parsing throws on
                            // text that is not a number or is out of range, which stops the whole
                            // list.
                            data.GetType().GetProperty(p.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(p.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (type.Equals("Int32"))
                        {
                            data.GetType().GetProperty(p.Name).SetValue(data, Convert.ToInt32(xele.Attribute(p.Name).Value), null);
                        }
                        else if (type.Equals("CommonMstData"))
                        {
                            // Common, party and item master entries are found by name through a
                            // fresh ListHelper for each attribute.
                            data.GetType().GetProperty(p.Name).SetValue(data, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(p.Name).Value), null);
                        }
                        else if (type.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(p.Name).SetValue(data, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(p.Name).Value), null);
                        }
                        else if (type.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(p.Name).SetValue(data, new ListHelper().GetItemMstDataByItemName(xele.Attribute(p.Name).Value), null);
                        }
                        else if (type.Equals("Int64"))
                        {
                            data.GetType().GetProperty(p.Name).SetValue(data, Convert.ToInt64(xele.Attribute(p.Name).Value), null);
                        }
                        else if (type.Equals("String"))
                        {
                            // Strings are stored as the raw attribute text, with no trimming.
                            data.GetType().GetProperty(p.Name).SetValue(data, xele.Attribute(p.Name).Value, null);
                        }
                    }
                }
            }
            return data;
        }

        #endregion
    }
}
