/*
 * Builds the request XML for a collection report and turns the row elements that come back into
 * HSPCollectionReportData objects. GetReportFilterXElementforAdmittedPatientsReport puts the date
 * range and the logged-in user's id on an Options element and appends one child element per
 * receipt or bill menu. GetReportDataList walks the result element's children and hands each one
 * to GetReportData. GetReportData copies attributes onto public properties of the same name by
 * reflection. The constructor prepares a row list and a summary list for binding; the summary list
 * holds the single summary object.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class HSPCollectionReportViewModel
    {
        public HSPCollectionReportData _summaryData;
        public List<HSPCollectionReportData> _reportDataSource;
        public List<HSPCollectionReportData> _summaryDataSource;

        /// <summary>
        /// Both lists exist from construction, so callers can add to them without null checks.
        /// _reportDataSource starts empty, and _summaryDataSource starts with exactly one element,
        /// _summaryData.
        /// </summary>
        public HSPCollectionReportViewModel()
        {
            _summaryData = new HSPCollectionReportData();
            _reportDataSource = new List<HSPCollectionReportData>();
            _summaryDataSource = new List<HSPCollectionReportData>();
            _summaryDataSource.Add(_summaryData);          
        }

        /// <summary>
        /// The dates are written as given, with no parsing or format check. The user id is read
        /// from the static login session at the moment of the call, so it reflects whoever is
        /// logged in then.
        /// </summary>
        public XElement GetReportFilterXElementforAdmittedPatientsReport(string fromDate, string toDate)
        {
            XElement reportData = new XElement("ReportData",
                                               new XElement("Options",
                                                            new XAttribute("FromDate", fromDate),
                                                            new XAttribute("ToDate", toDate),
                                                            new XAttribute("UserId", LoginUserSession._userId)
                                                           )
                                              );

            // Each menu becomes an element whose MenuItemId attribute holds the enum's integer
            // value. Convert.ToInt32 on an enum yields its numeric value, not its name.
            XElement patientsReceiptsData = new XElement("PatientReceiptsMenuData", new XAttribute("MenuItemId",
                                                          Convert.ToInt32(MenuItemId.PatientsReceipts_HSP_2830)));

            XElement pharmacyReceiptsData = new XElement("MenuItemData", new XAttribute("MenuItemId",
                                                        Convert.ToInt32(MenuItemId.PharmacyReceipts_HSP_2816)));

            XElement labReceiptsData = new XElement("MenuItemData", new XAttribute("MenuItemId",
                                                      Convert.ToInt32(MenuItemId.LabReceipts_HSP_2826)));


            XElement radiologyReceiptsData = new XElement("MenuItemData", new XAttribute("MenuItemId",
                                                            Convert.ToInt32(MenuItemId.RadiologyReceipts_HSP_2852)));

            XElement othertemReceiptsData = new XElement("MenuItemData", new XAttribute("MenuItemId",
                                                       Convert.ToInt32(MenuItemId.OtherComboitemsorServicesReceipts_HSP_2806)));

            
            // PatientReceiptsMenuData, FinalBillMenuData and MenuRoomItemData are used as element
            // names alongside the plain MenuItemData entries, so the menus fall into groups by
            // element name as well as by id.
            XElement finalbillData = new XElement("FinalBillMenuData", new XAttribute("MenuItemId",
                                                     Convert.ToInt32(MenuItemId.HospitalFinalBill_HSP_2855)));

            XElement advReceiptsData = new XElement("MenuItemData", new XAttribute("MenuItemId",
                                                        Convert.ToInt32(MenuItemId.AdvanceReceipts_HSP_2804)));

            XElement advReceiptsRevData = new XElement("MenuItemData", new XAttribute("MenuItemId",
                                                                     Convert.ToInt32(MenuItemId.AdvanceReceiptsReversal_HSP_2805)));

            XElement refundData = new XElement("MenuItemData", new XAttribute("MenuItemId",
                                                     Convert.ToInt32(MenuItemId.Refunds_HSP_2845))); 

            XElement advAjustmentData = new XElement("MenuItemData", new XAttribute("MenuItemId",
                                                      Convert.ToInt32(MenuItemId.AdvanceReceiptsReversal_HSP_2805)));

            XElement finalbillReceiptsData = new XElement("MenuItemData", new XAttribute("MenuItemId",
                                                     Convert.ToInt32(MenuItemId.FinalBill_HSP_2841)));

            XElement advFinalbillAjustmentData = new XElement("MenuRoomItemData", new XAttribute("MenuItemId",
                                                     Convert.ToInt32(MenuItemId.FinalBill_AdvRcpt_HSP_2834)));

            XElement roomRentData = new XElement("MenuRoomItemData", new XAttribute("MenuItemId",
                                                     Convert.ToInt32(MenuItemId.FinalBill_RoomRent_HSP_2836)));

            // The children are appended after Options in array order, which gives ReportData
            // thirteen menu elements in total. The trailing comma in the initializer adds no extra
            // entry.
            reportData.Add(new object[] { 
                                             patientsReceiptsData,
                                             pharmacyReceiptsData,
                                             labReceiptsData,
                                             radiologyReceiptsData,
                                             othertemReceiptsData,
                                             finalbillData,                                             
                                             advReceiptsData,
                                             advReceiptsRevData,
                                             refundData,
                                             advAjustmentData,
                                             finalbillReceiptsData,
                                             advFinalbillAjustmentData,
                                             roomRentData,                                         
                                            }
                          );

            return reportData;
        }

        /// <summary>
        /// Maps one row element onto a new HSPCollectionReportData. For each public property it
        /// looks for an attribute with exactly the same, case-sensitive name and converts that
        /// attribute's text according to the property's type name. For example, Total="1250.50" on
        /// a Decimal property named Total gives 1250.50m. A property keeps the value the new object
        /// started with if its attribute is missing or empty, or if its type is none of the handled
        /// names.
        /// </summary>
        public HSPCollectionReportData GetReportData(XElement xele)
        {
            HSPCollectionReportData data = new HSPCollectionReportData();
            PropertyInfo[] props = data.GetType().GetProperties();
            List<XElement> xEleList = new List<XElement>();

            foreach (PropertyInfo prop in props)
            {
                xEleList.Add(xele);
                if (xele.Attribute(prop.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(prop.Name).Value))
                    {
                        // Only the short type name is compared. A nullable property therefore
                        // reports Nullable`1 and matches no branch.
                        var type = prop.PropertyType.Name.ToString();

                        if (type.Equals("Decimal"))
                        {
                            // Parsed with the invariant culture, so the decimal separator in the
                            // attribute is a period whatever the client's regional settings.
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(prop.Name).Value, CultureInfo.InvariantCulture), null);
                        }
                        else if (type.Equals("Int32"))
                        {
                            // Text that is not a whole number throws FormatException, so the call
                            // ends without returning a result.
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToInt32(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (type.Equals("CommonMstData"))
                        {
                            // The master, party and item branches treat the attribute text as a
                            // name. Each stores whatever the ListHelper lookup returns for that
                            // name, using a fresh ListHelper for every property.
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

        /// <summary>
        /// Only the direct children of dataXEle are read, giving one object per child in document
        /// order. A result element with no children gives an empty list, and an exception from
        /// GetReportData on any row stops the whole list.
        /// </summary>
        public List<HSPCollectionReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<HSPCollectionReportData> dataList = new List<HSPCollectionReportData>();

            foreach (XElement vouXEle in dataXEle.Elements())
            {
                HSPCollectionReportData data = GetReportData(vouXEle);
                dataList.Add(data);
            }

            return dataList;
        }

    }
}
