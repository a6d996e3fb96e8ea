/*
 * Builds the XML filter requests for an appointments booking report and turns the XML rows that
 * come back into HSPAppointmentsBookingReportData objects. Both filter builders stamp the request
 * with the user id held in the static login session at the time of the call. GetReportDataList
 * walks the row elements and hands each one to GetReportData. GetReportData copies attributes onto
 * properties of the same name by reflection, converting each value according to the property's
 * type.
 */
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class HSPAppointmentsBookingReportViewModel
    {
        // Data Members for this Class
        public HSPAppointmentsBookingReportData _summaryData;
        public List<HSPAppointmentsBookingReportData> _reportDataSource;
        public List<HSPAppointmentsBookingReportData> _summaryDataSource;
        ListHelper lh;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public HSPAppointmentsBookingReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new HSPAppointmentsBookingReportData();
            _reportDataSource = new List<HSPAppointmentsBookingReportData>();
            _summaryDataSource = new List<HSPAppointmentsBookingReportData>();
            // The summary list starts with exactly one element, the summary object created just
            // above.
            _summaryDataSource.Add(_summaryData);
        }
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Dates are written as the caller's strings without parsing, so their format is
            // whatever the caller passes. The result has the shape ReportData > Options with four
            // attributes.
            XElement reportXele = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate),
                    new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)
                ));
            return reportXele;
        }
        /// <summary>
        /// REport XML String 
        /// </summary>
        public List<HSPAppointmentsBookingReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<HSPAppointmentsBookingReportData> list = new List<HSPAppointmentsBookingReportData>();

            // Only direct children become rows, one row per child in document order; deeper
            // descendants are not visited, and a childless element yields an empty list.
            foreach (XElement xele in dataXEle.Elements())
            {
                HSPAppointmentsBookingReportData data = GetReportData(xele);
                list.Add(data);
            }

            return list;
        }
        public HSPAppointmentsBookingReportData GetReportData(XElement xele)
        {
            HSPAppointmentsBookingReportData data = new HSPAppointmentsBookingReportData();
            // Every public property of the row type is a candidate, and it is filled only when an
            // attribute with exactly the same case-sensitive name exists.
            System.Reflection.PropertyInfo[] dataProInfo = data.GetType().GetProperties();
            List<XElement> list = new List<XElement>();

            foreach (System.Reflection.PropertyInfo dataPro in dataProInfo)
            {
                list.Add(xele);

                //Check if the Xelement contains the _ .. the properties
                if (xele.Attribute(dataPro.Name) != null)
                {
                    // A missing or empty attribute leaves the property at its default; for
                    // example, Count="" on an Int32 property leaves it at 0.
                    if (!String.IsNullOrEmpty(xele.Attribute(dataPro.Name).Value))
                    {
                        // The match uses the type's simple name, so a nullable int reports
                        // "Nullable`1" and falls through every branch; properties of any unlisted
                        // type are left untouched without an error.
                        string type = dataPro.PropertyType.Name.ToString();

                        if (type.Equals("Decimal"))
                        {
                            // Convert.ToDecimal reads the invariant culture, the other numeric
                            // conversions use the current culture; all throw on text that is not
                            // a number, which stops the whole row list from being built.
                            data.GetType().GetProperty(dataPro.Name).SetValue(data,
                                Convert.ToDecimal(xele.Attribute(dataPro.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (type.Equals("Int32"))
                        {
                            data.GetType().GetProperty(dataPro.Name).SetValue(data,
                                Convert.ToInt32(xele.Attribute(dataPro.Name).Value), null);
                        }
                        else if (type.Equals("CommonMstData"))
                        {
                            // The attribute carries a master name rather than an id, and it is
                            // resolved to a full master record through a new ListHelper; the two
                            // branches below follow the same pattern for parties and items.
                            data.GetType().GetProperty(dataPro.Name).SetValue(data,
                                new ListHelper().GetCommonMstDataByMstName(xele.Attribute(dataPro.Name).Value), null);
                        }
                        else if (type.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(dataPro.Name).SetValue(data,
                                new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(dataPro.Name).Value), null);
                        }
                        else if (type.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(dataPro.Name).SetValue(data,
                                new ListHelper().GetItemMstDataByItemName(xele.Attribute(dataPro.Name).Value), null);
                        }
                        else if (type.Equals("Int64"))
                        {
                            data.GetType().GetProperty(dataPro.Name).SetValue(data,
                                Convert.ToInt64(xele.Attribute(dataPro.Name).Value), null);
                        }
                        else if (type.Equals("String"))
                        {
                            // Strings are copied unchanged, including surrounding whitespace.
                            data.GetType().GetProperty(dataPro.Name).SetValue(data,
                                xele.Attribute(dataPro.Name).Value, null);
                        }
                    }
                }
            }

            return data;
        }
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int menuItemId, int menuItemId1, int menuItemId2)
        {
            // The first id goes into Options under the attribute name MenuItemId1.
            XElement reportXele = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate),
                    new XAttribute("MenuItemId1", menuItemId),
                    new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)
                    
                ));
            // The second and third ids each get their own Data child with the attribute name
            // MenuItemId. For example, ids 5, 7 and 9 give Options MenuItemId1="5", followed by
            // Data MenuItemId="7" and Data MenuItemId="9".
            XElement reportXele1 = new XElement("Data",
                    new XAttribute("MenuItemId", menuItemId1)
                );
            XElement reportXele2 = new XElement("Data",
                    new XAttribute("MenuItemId", menuItemId2)
                );
            // Both Data elements are appended after Options, as siblings of it under ReportData.
            reportXele.Add(reportXele1, reportXele2);
            return reportXele;
        }
    }
}
