/*
 * Provides the filter XML and column totals for a net profitability sales report, plus an
 * executive list filled from the logged-in session's master data at construction. SummaryData
 * writes column sums onto _summaryData, which is the single element of _summaryDataSource, so a
 * binding to that list sees the totals in place.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TalleTor.LandevelEnums;



namespace PrivoLia.ReportsModel
{
    public class NetProfitabilitySalesReportDataViewModel
    {
        public NetProfitabilitySalesReportData _summaryData;
        public List<NetProfitabilitySalesReportData> _reportDataSource;
        public List<NetProfitabilitySalesReportData> _summaryDataSource;

        ListHelper lh;
        TrailVersionHelper tvh;

        public List<CommonMstData> ExecutiveList;

        public NetProfitabilitySalesReportDataViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new NetProfitabilitySalesReportData();
            _reportDataSource = new List<NetProfitabilitySalesReportData>();
            _summaryDataSource = new List<NetProfitabilitySalesReportData>();
            _summaryDataSource.Add(_summaryData);
            
            // This is read once here, so later changes to the session list are not reflected until
            // a new view model is created.
            ExecutiveList = GetCommonMstDataList(MstTypeId.ExecutiveType_Java);

        }

        /// <summary>
        /// Keeps session entries whose TypeId equals the enum's integer value and whose Inactive is
        /// anything but 1, so values 0 and 2 are both kept. A null or empty session list yields a
        /// new empty list, never null.
        /// </summary>
        public List<CommonMstData> GetCommonMstDataList(MstTypeId type)
        {
            if (LoginUserSession._LoginMstDataList != null && LoginUserSession._LoginMstDataList.Count > 0)
            {
                return LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals((int)type) && x.Inactive != 1).ToList();
            }
            else
                return new List<CommonMstData>();
        }

        /// <summary>
        /// Unlike the load-cost filter, Options carries only the menu id and the two date strings,
        /// with no UserId attribute.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate)
                )
            );

            return xele;
        }


        /// <summary>
        /// Applies the same rule as the load-cost summary. Grandchildren of bodyXEle with Total="1"
        /// and a Binding matching a property get the decimal sum of that property over list, which
        /// is 0 for an empty list. A non-numeric Total or row value throws.
        /// </summary>
        public void SummaryData(List<NetProfitabilitySalesReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (XElement xe in bodyXEle.Elements().Elements())
                {
                    if (xe.Attribute("Total") != null)
                    {
                        int total = Convert.ToInt32(xe.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (xe.Attribute("Binding") != null)
                            {
                                string prop = xe.Attribute("Binding").Value;
                                PropertyInfo prop1 = _summaryData.GetType().GetProperty(prop);
                                if (prop1 != null)
                                {
                                    _summaryData.GetType().GetProperty(prop).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(prop).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);

        }
    }
}
