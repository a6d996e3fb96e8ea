/*
 * Turns patient receipts report rows delivered as XML into HSPPatientReceiptsReportData objects,
 * and builds the XML filter requests for the report and for pending vouchers. A caller sends the
 * filter from GetReportFilterXElement, then passes the returned data element to GetReportDataList.
 * That method maps each child element through GetReportData, which uses reflection to match
 * attribute names to property names. Both filter builders read LoginUserSession._userId when they
 * are called, so each request carries whatever user id that static field holds at that moment.
 */
using System.Collections.Generic;
using System;
using TalleTor.Helpers;
using System.Xml.Linq;
using System.Reflection;
using TalleTor.Constants;

namespace PrivoLia
{
    public class HSPPatientReceiptsReportViewModel
    {

        #region Properties

        /// <summary>
        /// The summary record. The constructor also makes it the only element of
        /// _summaryDataSource, so a view bound to the summary gets a one-row source.
        /// </summary>
        public HSPPatientReceiptsReportData _summaryData;
        /// <summary>
        /// Starts empty, and nothing in this class fills it.
        /// </summary>
        public List<HSPPatientReceiptsReportData> _reportDataSource;
        public List<HSPPatientReceiptsReportData> _summaryDataSource;

        ListHelper lh = new ListHelper();
        #endregion
        public HSPPatientReceiptsReportViewModel()
        {
            _summaryData = new HSPPatientReceiptsReportData();
            _reportDataSource = new List<HSPPatientReceiptsReportData>();
            _summaryDataSource = new List<HSPPatientReceiptsReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        #region Methods

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Produces <ReportData><Options MenuItemId FromDate ToDate UserId/></ReportData>. The
            // dates go in as the given strings with no parsing, and a null date makes the
            // XAttribute constructor throw ArgumentNullException.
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
        public List<HSPPatientReceiptsReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<HSPPatientReceiptsReportData> lstDataList = new List<HSPPatientReceiptsReportData>();

            // Produces one record per direct child element, in document order, and an empty data
            // element gives an empty list. Any conversion exception in GetReportData propagates,
            // and the records built so far are lost.
            foreach (XElement xele in dataXEle.Elements())
            {
                HSPPatientReceiptsReportData rptData = GetReportData(xele);
                lstDataList.Add(rptData);
            }
            return lstDataList;
        }
        public HSPPatientReceiptsReportData GetReportData(XElement xele)
        {
            HSPPatientReceiptsReportData data = new HSPPatientReceiptsReportData();
            // The public properties of the record drive the mapping. Each is filled from the
            // attribute with the same case-sensitive name, and a missing or empty attribute leaves
            // the property at its default.
            PropertyInfo[] objProps = data.GetType().GetProperties();
            List<XElement> lstXE = new List<XElement>();


            foreach (PropertyInfo p in objProps)
            {
                lstXE.Add(xele);
                if ((xele.Attribute(p.Name) != null))
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(p.Name).Value))
                    {
                        // Matching is on the short CLR type name, so a nullable property (whose
                        // name is Nullable`1), or any type not listed below, is skipped without
                        // error.
                        string type = p.PropertyType.Name.ToString();
                        if (type.Equals("Decimal"))
                        {
                            // Convert.ToDecimal uses the invariant culture, so "1.5" parses the
                            // same on every machine; a non-numeric value throws FormatException.
                            data.GetType().GetProperty(p.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(p.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (type.Equals("Int32"))
                        {
                            // Parsed with the current culture. For example, "42" gives 42, while
                            // "4.2" throws FormatException and a value beyond the Int32 range
                            // throws OverflowException.
                            data.GetType().GetProperty(p.Name).SetValue(data, Convert.ToInt32(xele.Attribute(p.Name).Value), null);
                        }
                        else if (type.Equals("CommonMstData"))
                        {
                            // Master-data properties are resolved by looking up the attribute text
                            // as a name through a new ListHelper for each property. What comes
                            // back for an unknown name depends on ListHelper.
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
                            data.GetType().GetProperty(p.Name).SetValue(data, xele.Attribute(p.Name).Value, null);
                        }
                    }
                }
            }
            return data;
        }

        #endregion

        #region Pending Report Methods
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            // Builds the pending-voucher filter <VoucherData><PendingVouchersData FromDate ToDate
            // PendingTypeId UserId/></VoucherData>. Unlike the report filter, it carries no menu
            // item id.
            XElement xe =
            new XElement("VoucherData",
                new XElement("PendingVouchersData",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("PendingTypeId", pendingTypeId),
                new XAttribute("UserId", LoginUserSession._userId))
                );
            return xe;
        }
        #endregion
    }
}
