/*
 * Builds the XML filter requests for hospital investigation reports and turns the returned XML
 * rows back into HSPInvestigationsReportData records. Each filter method writes the date range,
 * the menu item and the logged-in user id from LoginUserSession as attributes, and some add
 * pending-type elements. Returned data goes through GetReportDataList, which calls GetReportData
 * once per child element. GetReportData fills a record by matching attribute names to property
 * names through reflection. A single summary record is kept beside the row list, so a view can
 * bind the summary as a one-item source.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public class HSPInvestigationsReportViewModel
    {
        public HSPInvestigationsReportData _summaryData;
        public List<HSPInvestigationsReportData> _reportDataSource;
        /// <summary>
        /// Seeded in the constructor with _summaryData as its only entry.
        /// </summary>
        public List<HSPInvestigationsReportData> _summaryDataSource;
        private VoucherDataHelper voucherDataHelper;
        private ListHelper lh;
        /// <summary>
        /// Field initializers run before the constructor body, so this format is read from
        /// LoginUserSession._amountDecimalPlaces once, when the instance is created. A later change
        /// to the session setting does not affect an existing instance.
        /// </summary>
        private string preferedAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
        public HSPInvestigationsReportViewModel()
        {
            lh = new ListHelper();
            voucherDataHelper = new VoucherDataHelper();
            _summaryData = new HSPInvestigationsReportData();
            _reportDataSource = new List<HSPInvestigationsReportData>();
            _summaryDataSource = new List<HSPInvestigationsReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Produces ReportData &gt; Options, with MenuItemId, FromDate, ToDate and UserId as
        /// attributes. The dates go in exactly as the caller formatted them.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement Filterxele = new XElement("ReportData", new XElement("Options",
                            new XAttribute("MenuItemId", menuItemId),
                            new XAttribute("FromDate", fromDate),
                            new XAttribute("ToDate", toDate),
                            new XAttribute("UserId", LoginUserSession._userId)));
            return Filterxele;
        }
        /// <summary>
        /// Builds the same Options element as GetReportFilterXElement. It then adds a PendingType
        /// element as a sibling of Options under ReportData, so the root has two children in the
        /// order Options, PendingType.
        /// </summary>
        public XElement GetReportFilterXElementForPending(PendingType pendingType,int menuItemId, string fromDate, string toDate)
        {
            XElement Filterxele = new XElement("ReportData", new XElement("Options",
                                                new XAttribute("MenuItemId", menuItemId),
                                                new XAttribute("FromDate", fromDate),
                                                new XAttribute("ToDate", toDate),
                                                new XAttribute("UserId",LoginUserSession._userId)));
                // Convert.ToInt32 on an enum yields its underlying numeric value, not its name.
                Filterxele.Add(new XElement("PendingType",new XAttribute("PendingTypeId",Convert.ToInt32(pendingType))));
            return Filterxele;
        }

        public XElement GetMedicinesReturnReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement Filterxele = new XElement("ReportData", new XElement("Options",
                                                new XAttribute("MenuItemId", menuItemId),
                                                new XAttribute("FromDate", fromDate),
                                                new XAttribute("ToDate", toDate),
                                                              new XAttribute("UserId", LoginUserSession._userId)));
            return Filterxele;
        }
        /// <summary>
        /// Fixes the pending filter to labs and adds a second element for the laboratory
        /// investigation menu item. Only the dates and menuItemId come from the caller.
        /// </summary>
        public XElement GetReportFilterXElementForResultStatus(int menuItemId, string fromDate, string toDate)
        {
            XElement Filterxele = new XElement("ReportData", new XElement("Options",
                                                                          new XAttribute("MenuItemId", menuItemId),
                                                                          new XAttribute("FromDate", fromDate),
                                                                          new XAttribute("ToDate", toDate),
                                                                          new XAttribute("UserId",LoginUserSession._userId)));
            Filterxele.Add(new XElement("PendingType",new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Labs))));
            Filterxele.Add(new XElement("PendingMenuType", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Laboratory_Investigation))));
            return Filterxele;
        }

        /// <summary>
        /// Each direct child of dataXEle becomes one record, in document order. A dataXEle with no
        /// children gives an empty list.
        /// </summary>
        public List<HSPInvestigationsReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<HSPInvestigationsReportData> invList = new List<HSPInvestigationsReportData>();
            foreach (var XEle in dataXEle.Elements())
            {
                HSPInvestigationsReportData rst = GetReportData(XEle);
                invList.Add(rst);
            }
            return invList;
        }

        /// <summary>
        /// Loops over every public property of the record and looks for an attribute with exactly
        /// the same name. Conversion depends on the property's type name.
        /// </summary>
        public HSPInvestigationsReportData GetReportData(XElement xele)
        {
            HSPInvestigationsReportData recData = new HSPInvestigationsReportData();
            PropertyInfo[] myPropertyInfo;
            myPropertyInfo = recData.GetType().GetProperties();
            List<XElement> listXEle = new List<XElement>();
            foreach (var item in myPropertyInfo)
            {
                listXEle.Add(xele);
                // A missing or empty attribute leaves the property at its default value.
                if (xele.Attribute(item.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(item.Name).Value))
                    {
                        // Type.Name is compared as text, so properties of any type not listed
                        // below are never set. This includes Nullable<T>, whose Name is
                        // "Nullable`1".
                        string type = item.PropertyType.Name.ToString();
                        if (type.Equals("Decimal"))
                        {
                            // Convert.ToDecimal uses the invariant culture and the integer
                            // conversions below the current culture; all throw FormatException on
                            // non-numeric text, so one bad attribute fails the whole row.
                            recData.GetType().GetProperty(item.Name).SetValue(recData, Convert.ToDecimal(xele.Attribute(item.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (type.Equals("Int32"))
                        {
                            recData.GetType().GetProperty(item.Name).SetValue(recData, Convert.ToInt32(xele.Attribute(item.Name).Value), null);
                        }
                        else if (type.Equals("CommonMstData"))
                        {
                            // Master-data properties are filled by looking up the attribute text
                            // as a name through a fresh ListHelper, not by parsing an id.
                            recData.GetType().GetProperty(item.Name).SetValue(recData, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(item.Name).Value), null);
                        }
                        else if (type.Equals("PartyMstData"))
                        {
                            recData.GetType().GetProperty(item.Name).SetValue(recData, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(item.Name).Value), null);
                        }
                        else if (type.Equals("ItemMstData"))
                        {
                            recData.GetType().GetProperty(item.Name).SetValue(recData, new ListHelper().GetItemMstDataByItemName(xele.Attribute(item.Name).Value), null);
                        }
                        else if (type.Equals("Int64"))
                        {
                            recData.GetType().GetProperty(item.Name).SetValue(recData, Convert.ToInt64(xele.Attribute(item.Name).Value), null);
                        }
                        else if (type.Equals("String"))
                        {
                            recData.GetType().GetProperty(item.Name).SetValue(recData, xele.Attribute(item.Name).Value, null);
                        }
                    }
                }
            }
            return recData;
        }

        public List<HSPInvestigationsReportData> UpdateBalances(List<HSPInvestigationsReportData> list)
        {
            foreach (var item in list)
            {
            }
            return list;
        }

        /// <summary>
        /// Uses a different shape from the report filters. The root is VoucherData with a
        /// PendingVouchersData child, all values sit as attributes on that child, and pendingTypeId
        /// is written as the caller's raw integer.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate,int pendingTypeId)
        {
            XElement Filterxele = new XElement("VoucherData",new XElement("PendingVouchersData", new XAttribute("FromDate", fromDate),
                                                  new XAttribute("ToDate", toDate),new XAttribute("PendingTypeId",pendingTypeId),new XAttribute("UserId", LoginUserSession._userId)));
            return Filterxele;
        }
    }
}
