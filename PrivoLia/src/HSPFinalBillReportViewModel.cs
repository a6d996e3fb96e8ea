/*
 * Builds the XML filter for a final bill report request and turns the XML rows that come back into
 * HSPFinalBillReportData records. GetReportFilterXElement packs the menu item, date range and
 * current user id into one Options element. GetReportDataList maps each child row through
 * GetReportData, which fills the record's public properties by reflection, matching each property
 * name against an attribute name. The summary record is created once by the constructor and
 * exposed both directly and as the single entry of a summary list.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows;
using System.Reflection;

namespace PrivoLia
{
    public class HSPFinalBillReportViewModel
    {
        public HSPFinalBillReportData _summaryData;
        public List<HSPFinalBillReportData> _reportDataSource;
        public List<HSPFinalBillReportData> _summaryDataSource;

        VoucherDataHelper voucherDataHelper;
        ListHelper lh;

        /// <summary>
        /// Runs as a field initializer before the constructor body, so it uses the decimal-place
        /// setting of the session at the moment the view model is created.
        /// </summary>
        string preferedAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
               
        public HSPFinalBillReportViewModel()
        {
            lh = new ListHelper();
            voucherDataHelper = new VoucherDataHelper();
            _summaryData = new HSPFinalBillReportData();
            _reportDataSource = new List<HSPFinalBillReportData>();

            _summaryDataSource = new List<HSPFinalBillReportData>();
            // The summary list starts with exactly one entry, the _summaryData object created just
            // above.
            _summaryDataSource.Add(_summaryData);
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Produces <ReportData><Options MenuItemId=".." FromDate=".." ToDate=".."
            // UserId=".."/></ReportData>; the date strings are written exactly as passed, with no
            // parsing or reformatting.
            XElement filterXEle = new XElement("ReportData",
                                     new XElement("Options",
                                                        new XAttribute("MenuItemId", menuItemId),
                                                        new XAttribute("FromDate", fromDate),
                                                        new XAttribute("ToDate", toDate),
                                             new XAttribute("UserId", LoginUserSession._userId)));

            return filterXEle;
        }

        public List<HSPFinalBillReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<HSPFinalBillReportData> lst = new List<HSPFinalBillReportData>();
            // One record per direct child element, in document order; a data element with no
            // children yields an empty list.
            foreach (XElement xele in dataXEle.Elements())
            {
                HSPFinalBillReportData ld = GetReportData(xele);
                lst.Add(ld);
            }
            return lst;
        }

        public HSPFinalBillReportData GetReportData(XElement xele)
        {
            HSPFinalBillReportData rd = new HSPFinalBillReportData();
            // Each public property of the record is filled from the row attribute with the same
            // name; XML attribute names are case-sensitive, so "amount" will not fill Amount.
            PropertyInfo[] rdProperties = rd.GetType().GetProperties();
            List<XElement> xeleFormulaSource = new List<XElement>();
            foreach (PropertyInfo rdPropInfo in rdProperties)
            {
                xeleFormulaSource.Add(xele);
                // A missing or empty attribute leaves the property at its default value.
                if (xele.Attribute(rdPropInfo.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(rdPropInfo.Name).Value))
                    {
                        // Dispatch is on the short CLR type name, so a nullable property such as
                        // decimal? has the name "Nullable`1", matches no branch and stays unset.
                        // For example, a decimal property Amount with Amount="12.50" becomes
                        // 12.50m.
                        string PropertyType = rdPropInfo.PropertyType.Name.ToString();
                        if (PropertyType.Equals("Decimal"))
                        {
                            // Parsed with the invariant culture, so the decimal separator in the
                            // attribute is a period whatever the user's locale.
                            rd.GetType().GetProperty(rdPropInfo.Name).SetValue(rd, Convert.ToDecimal(xele.Attribute(rdPropInfo.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (PropertyType.Equals("Int32"))
                        {
                            // Non-integer text such as "12.0" makes Convert throw a
                            // FormatException, which is not caught here and ends the whole list
                            // build.
                            rd.GetType().GetProperty(rdPropInfo.Name).SetValue(rd, Convert.ToInt32(xele.Attribute(rdPropInfo.Name).Value), null);
                        }
                        else if (PropertyType.Equals("CommonMstData"))
                        {
                            // The attribute text is treated as a master name and resolved to a
                            // master-data object through a new ListHelper for each lookup.
                            rd.GetType().GetProperty(rdPropInfo.Name).SetValue(rd, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(rdPropInfo.Name).Value), null);
                        }
                        else if (PropertyType.Equals("PartyMstData"))
                        {
                            rd.GetType().GetProperty(rdPropInfo.Name).SetValue(rd, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(rdPropInfo.Name).Value), null);
                        }
                        else if (PropertyType.Equals("ItemMstData"))
                        {
                            rd.GetType().GetProperty(rdPropInfo.Name).SetValue(rd, new ListHelper().GetItemMstDataByItemName(xele.Attribute(rdPropInfo.Name).Value), null);
                        }
                        else if (PropertyType.Equals("Int64"))
                        {
                            rd.GetType().GetProperty(rdPropInfo.Name).SetValue(rd, Convert.ToInt64(xele.Attribute(rdPropInfo.Name).Value), null);
                        }
                        else if (PropertyType.Equals("String"))
                        {
                            rd.GetType().GetProperty(rdPropInfo.Name).SetValue(rd, xele.Attribute(rdPropInfo.Name).Value, null);
                        }
                        else
                        {
                            // Properties of any other type are left at their defaults.
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }
            }

            return rd;
        }

        /// <summary>
        /// The caller gets back the same list instance it passed in.
        /// </summary>
        public List<HSPFinalBillReportData> UpdateBalances(List<HSPFinalBillReportData> list)
        {
            foreach (HSPFinalBillReportData rd in list)
            {
                           
            }
            return list;
        }


    }
}
