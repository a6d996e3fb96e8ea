/*
 * Builds XML filter elements for report requests and turns returned XML into report rows, one row
 * per child element, by copying each attribute into the row's public property of the same name
 * through reflection. Each value is converted according to the property's type; master-data
 * properties are looked up by name through a ListHelper. The constructor creates a single summary
 * row and places it as the only item of _summaryDataSource, so SummaryData fills in what that list
 * exposes without changing the list itself. SummaryData works on rows already built, sums the
 * columns flagged as totals, then passes the same summary object to the helper for formula
 * columns.
 */
using System.Xml.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System;
using TalleTor.Helpers;
using TalleTor.Constants;

namespace PrivoLia
{
    public class HSPOtherServicesRequestsReportViewModel
    {
        /// <summary>
        /// The same instance sits in _summaryDataSource, so replacing this field would leave the
        /// list holding the old object.
        /// </summary>
        public HSPOtherServicesRequestsReportData _summaryData;
        public List<HSPOtherServicesRequestsReportData> _reportDataSource;
        public List<HSPOtherServicesRequestsReportData> _summaryDataSource;
        /// <summary>
        /// Used only by SummaryData; GetReportData creates a new ListHelper for each master-data
        /// lookup instead.
        /// </summary>
        ListHelper lh;

        public HSPOtherServicesRequestsReportViewModel()
        {
            _summaryData = new HSPOtherServicesRequestsReportData();
            _reportDataSource = new List<HSPOtherServicesRequestsReportData>();
            _summaryDataSource = new List<HSPOtherServicesRequestsReportData>();
            _summaryDataSource.Add(_summaryData);
            lh = new ListHelper();
        }

        /// <summary>
        /// Yields &lt;ReportData&gt;&lt;Options MenuItemId FromDate ToDate
        /// UserId/&gt;&lt;/ReportData&gt;. UserId is read from the static login session at call
        /// time, and the dates are written exactly as passed.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            return new XElement("ReportData",
                        new XElement("Options", new XAttribute("MenuItemId", menuItemId), new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate), new XAttribute("UserId", LoginUserSession._userId)));
        }

        /// <summary>
        /// This overload differs only in parameter order. It writes PendingId in place of
        /// MenuItemId.
        /// </summary>
        public XElement GetReportFilterXElement(string fromDate, string toDate, int pendingId)
		{
            return new XElement("ReportData",
				new XElement("Options", new XAttribute("PendingId", pendingId), new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate), new XAttribute("UserId", LoginUserSession._userId)));
		}

		/// <summary>
		/// Only the direct children of dataXEle become rows, in document order. If there are no
		/// children the list is empty.
		/// </summary>
		public List<HSPOtherServicesRequestsReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            var collection = new List<HSPOtherServicesRequestsReportData>();
            foreach (var xele in dataXEle.Elements())
            {
                var data = GetReportData(xele);
                collection.Add(data);
            }

            return collection;
        }

        /// <summary>
        /// Builds the same list as the two-argument overload.
        /// </summary>
        public List<HSPOtherServicesRequestsReportData> GetReportDataList(XElement dataXEle)
        {
            var collection = new List<HSPOtherServicesRequestsReportData>();
            foreach (var xele in dataXEle.Elements())
            {
                var data = GetReportData(xele);
                collection.Add(data);
            }

            return collection;
        }

        /// <summary>
        /// The match is case-sensitive on the XML attribute name. Missing or empty attributes leave
        /// the property at its default. Dispatch uses the property type's short name, so any type
        /// not listed below is left unset, including a decimal? property, whose name is
        /// "Nullable`1". Int32 and Int64 text that does not parse throws FormatException and fails
        /// the whole row.
        /// </summary>
        public HSPOtherServicesRequestsReportData GetReportData(XElement xele)
        {
            var prdRptData = new HSPOtherServicesRequestsReportData();
            var props = prdRptData.GetType().GetProperties();
            var lst = new List<XElement>();

            foreach (var name in props)
            {
                lst.Add(xele);
                if (xele.Attribute(name.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(name.Name).Value))
                    {
                        var type = name.PropertyType.Name.ToString();

                        // Parsing uses the invariant culture, so Amount="3.75" gives 3.75m
                        // whatever the machine's locale.
                        if (type.Equals("Decimal"))
                        {
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, Convert.ToDecimal(xele.Attribute(name.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (type.Equals("Int32"))
                        {
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, Convert.ToInt32(xele.Attribute(name.Name).Value), null);
                        }
                        else if (type.Equals("CommonMstData"))
                        {
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(name.Name).Value), null);
                        }
                        else if (type.Equals("PartyMstData"))
                        {
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(name.Name).Value), null);
                        }
                        else if (type.Equals("ItemMstData"))
                        {
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, new ListHelper().GetItemMstDataByItemName(xele.Attribute(name.Name).Value), null);
                        }
                        else if (type.Equals("Int64"))
                        {
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, Convert.ToInt64(xele.Attribute(name.Name).Value), null);
                        }
                        else if (type.Equals("String"))
                        {
                            prdRptData.GetType().GetProperty(name.Name).SetValue(prdRptData, xele.Attribute(name.Name).Value, null);
                        }
                    }
                }
            }

            return prdRptData;
        }

        #region Summary
        /// <summary>
        /// Walks the grandchildren of bodyXEle. Each one with Total="1" and a Binding gets that
        /// property summed over all rows and written to the summary property of the same name. For
        /// example, rows with Amount 10 and 20.5 give 30.5, and an empty list gives 0. Total must
        /// be integer text or Convert throws. The target property must accept a decimal, because
        /// the sum is assigned unconverted.
        /// </summary>
        public void SummaryData(List<HSPOtherServicesRequestsReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (var subXele in bodyXEle.Elements().Elements())
                {
                    if (subXele.Attribute("Total") != null)
                    {
                        var total = Convert.ToInt32(subXele.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (subXele.Attribute("Binding") != null)
                            {
                                var binding = subXele.Attribute("Binding").Value;
                                _summaryData.GetType().GetProperty(binding).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(binding).GetValue(x, null))), null);
                            }
                        }
                    }
                }
            }

            // Runs even when bodyXEle is null, and receives the same summary instance the loop
            // above just filled.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        #endregion
    }
}
