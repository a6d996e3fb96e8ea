/*
 * Two report view models for showroom reports. Each holds the report rows plus a one-item summary
 * list that wraps a single summary object. The purchase model fills that summary by reflection, in
 * one of two ways. One way sums every decimal property over the rows. The other sums only the
 * columns a layout XML flags with Total="1". Both then pass the rows, the formula XML and the
 * summary to ListHelper. The purchase model also builds the XML filter documents, carrying dates
 * and the logged-in user id, for report and pending-voucher queries.
 */
namespace PrivoLia
{
    using BrivaVio;
    using TalleTor.Constants;
    using TalleTor.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using System.Windows;

    public class DynamicAutoShowRoomPDIReportViewModel
    {
        public DynamicAutoShowRoomPDIReportData _summaryData;

        public List<DynamicAutoShowRoomPDIReportData> _reportDataSource;
        public List<DynamicAutoShowRoomPDIReportData> _summaryDataSource;

        VoucherDataHelper voucherDataHelper;
        public List<CommonMstData> ClassList;


        ListHelper lh;
        public DynamicAutoShowRoomPDIReportViewModel()
        {
            _summaryData = new DynamicAutoShowRoomPDIReportData();
            lh = new ListHelper();
            _reportDataSource = new List<DynamicAutoShowRoomPDIReportData>();
            _summaryDataSource = new List<DynamicAutoShowRoomPDIReportData>();
            // The list holds the same instance as _summaryData, so values written to _summaryData
            // show through the list without re-adding it.
            _summaryDataSource.Add(_summaryData);
          
            voucherDataHelper = new VoucherDataHelper();
        }

    }

    public class DynamicAutoShowRoomPurchaseViewModel
    {



        public DynamicAutoShowRoomPurchaseData _summaryData;

        public List<DynamicAutoShowRoomPurchaseData> _reportDataSource;
        public List<DynamicAutoShowRoomPurchaseData> _summaryDataSource;
        public DynamicAutoShowRoomPurchaseViewModel()
        {
            _summaryData = new DynamicAutoShowRoomPurchaseData();
            _reportDataSource = new List<DynamicAutoShowRoomPurchaseData>();
            _summaryDataSource = new List<DynamicAutoShowRoomPurchaseData>();
            _summaryDataSource.Add(_summaryData);
        }
        /// <summary>
        /// Sums every property whose type name is exactly "Decimal" over all rows; for example,
        /// rows with Amount 10 and 15 give a summary Amount of 25.
        /// </summary>
        public void SummaryData(List<DynamicAutoShowRoomPurchaseData> list, XElement formulaXEle)
        {

            #region auto sumamry
            foreach (PropertyInfo pi in _summaryData.GetType().GetProperties())
            {
                // Matching on the type name means decimal? properties, whose name is "Nullable`1",
                // are not summed here.
                var s = pi.PropertyType.Name.ToString();
                if (s.Equals("Decimal"))
                {
                    // Each row's property is looked up on the row's own runtime type; an empty
                    // list gives Sum = 0, and a null value converts to 0.
                    _summaryData.GetType().GetProperty(pi.Name)
                            .SetValue(_summaryData,
                                list.Sum(x => Convert.ToDecimal((x.GetType().GetProperty(pi.Name).GetValue(x, null)))),
                                null);
                }
            }
            #endregion

            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }


        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options MenuItemId FromDate UserId
        /// ToDate/&gt;&lt;/ReportData&gt;, with the date strings passed through unchanged.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement filterData = new XElement("ReportData");
            XElement options = new XElement("Options"
                , new XAttribute("MenuItemId", menuItemId)
                , new XAttribute("FromDate", fromDate)
                , new XAttribute("UserId", LoginUserSession._userId)
                , new XAttribute("ToDate", toDate));
            filterData.Add(options);
            return filterData;
        }
        /// <summary>
        /// Unlike the other overload, only layout-flagged columns are summed. The summary object is
        /// reused across calls, so unflagged properties keep whatever value they already had.
        /// </summary>
        public void SummaryData(List<DynamicAutoShowRoomPurchaseData> list, XElement bodyXEle, XElement formulaXEle)
        {

            #region  Summary property with Total property



            if (bodyXEle != null)
            {
                // Scans the grandchildren of the body element, the column entries one level below
                // its direct children.
                foreach (XElement tbc in bodyXEle.Elements().Elements())
                {
                    if (tbc.Attribute("Total") != null)
                    {
                        // A Total value that is not an integer makes Convert.ToInt32 throw, and
                        // only the value 1 triggers a sum.
                        int total = Convert.ToInt32(tbc.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (tbc.Attribute("Binding") != null)
                            {
                                string bindingPropertyName = tbc.Attribute("Binding").Value;

                                #region Find the Property
                                PropertyInfo TypePropertyInfo = _summaryData.GetType().GetProperty(bindingPropertyName);
                                #endregion

                                // A Binding that names no property of the summary type is skipped
                                // rather than failing.
                                if (TypePropertyInfo != null)
                                {

                                    _summaryData.GetType().GetProperty(bindingPropertyName)
                                    .SetValue(_summaryData,
                                        list.Sum(x =>
                                            Convert.ToDecimal((x.GetType().GetProperty(bindingPropertyName).GetValue(x, null)))),
                                        null);
                                }
                            }
                        }
                    }
                }
            }



            #endregion



            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        /// <summary>
        /// Produces &lt;VoucherData&gt;&lt;PendingVouchersData FromDate ToDate PendingTypeId
        /// UserId/&gt;&lt;/VoucherData&gt; for the pending-vouchers query.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            XElement filterData = new XElement("VoucherData");
            XElement options = new XElement("PendingVouchersData"
                , new XAttribute("FromDate", fromDate)
                 , new XAttribute("ToDate", toDate)
                 , new XAttribute("PendingTypeId", pendingTypeId)
                , new XAttribute("UserId", LoginUserSession._userId)

                );
            filterData.Add(options);
            return filterData;
        }
    }
}
