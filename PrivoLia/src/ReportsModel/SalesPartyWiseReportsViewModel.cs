/*
 * Turns report XML into sales party-wise rows and one summary row. The GetReportFilterXElement
 * methods build the request XML. The returned data XML is parsed row by row into numbered
 * SalesPartyWiseReportsData objects. SummaryData then writes column totals and formula results
 * into _summaryData, the one object held by _summaryDataSource. Rows should be parsed before
 * SummaryData is called, since it totals the list it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia.ReportsModel
{
    public class SalesPartyWiseReportsViewModel
    {
        /// <summary>
        /// The same instance sits in _summaryDataSource, so SummaryData's changes show through that
        /// list. Assigning a new object here would leave the list holding the old one.
        /// </summary>
        public SalesPartyWiseReportsData _summaryData;
        public List<SalesPartyWiseReportsData> _reportDataSource;
        public List<SalesPartyWiseReportsData> _summaryDataSource;
        public List<CommonMstData> PartyList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxPartyList;
        ListHelper lh;
        TrailVersionHelper tvh;
        public SalesPartyWiseReportsViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new SalesPartyWiseReportsData();
            _reportDataSource = new List<SalesPartyWiseReportsData>();
            _summaryDataSource = new List<SalesPartyWiseReportsData>();
            _summaryDataSource.Add(_summaryData);
            PartyList = new List<CommonMstData>();
            ComboCheckBoxPartyList = new List<ReportSelectionCommonMstData>();
        }

        /// <summary>
        /// Builds an Options element for a single menu item. The dates are passed through as
        /// strings, unformatted.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate,string toDate)
        {
            XElement reportData = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate)
                             )
                            );
            return reportData;
        }

        /// <summary>
        /// Takes the date range from _summaryData in yyyyMMdd form, plus the logged-in user id. Two
        /// OptionsData children request the party-wise report and its rev-days variant in one
        /// filter.
        /// </summary>
        public XElement GetReportFilterXElementForAllMenuItemIds()
        {
            XElement reportData = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("UserId", LoginUserSession._userId)));
            reportData.Add(new XElement("OptionsData",
                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MfeSalesPartyWiseReport))));
            reportData.Add(new XElement("OptionsData",
                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MfeSalesPartyWiseRevDaysReport))));
            return reportData;
        }

        /// <summary>
        /// Totals are written only for properties that already exist on _summaryData, so bindings
        /// to unknown names are skipped.
        /// </summary>
        public void SummaryData(List<SalesPartyWiseReportsData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Scans grandchildren of the body element, meaning column definitions one level
                // below its direct children.
                foreach (var item in bodyXEle.Elements().Elements())
                {

                    //Total
                    if (item.Attribute("Total") != null)
                    {
                        // A non-numeric Total attribute makes Convert.ToInt32 throw a
                        // FormatException.
                        int totalV = Convert.ToInt32(item.Attribute("Total").Value);
                        if (totalV == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {
                                string b = item.Attribute("Binding").Value;
                                var v = _summaryData.GetType().GetProperty(b);
                                if (v != null)
                                {
                                    // Sums the bound property across every row as decimal, and
                                    // null values count as 0. For example, Binding "Net" over rows
                                    // with Net 10 and 5.5 stores 15.5.
                                    _summaryData.GetType().GetProperty(b).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(b).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            // Formula columns are filled even when bodyXEle is null, using whatever totals were
            // set above.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Numbers rows from 1 in document order of the direct children. An empty element gives an
        /// empty list.
        /// </summary>
        public List<SalesPartyWiseReportsData> GetReportDataList(XElement dataXEle)
        {
            int rNo = 0;
            List<SalesPartyWiseReportsData> list = new List<SalesPartyWiseReportsData>();
            foreach (var item in dataXEle.Elements())
            {
                rNo++;
                SalesPartyWiseReportsData d = GetReportData(item);
                d.RNo = rNo;
                list.Add(d);
            }
            return list;
        }

        /// <summary>
        /// Attributes that are missing leave the matching property at its default, and a
        /// non-numeric value makes the conversion throw.
        /// </summary>
        public SalesPartyWiseReportsData GetReportData(XElement xele)
        {
            SalesPartyWiseReportsData d = new SalesPartyWiseReportsData();
            if (xele.Attribute("Product") != null)
            {
                d.Product = xele.Attribute("Product").Value;
            }
            if (xele.Attribute("ProductHSN") != null)
            {
                d.ProductHSN = xele.Attribute("ProductHSN").Value;
            }
            if (xele.Attribute("Qty") != null)
            {
                d.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
            }
            if (xele.Attribute("Net") != null)
            {
                d.Net = Convert.ToDecimal(xele.Attribute("Net").Value);
            }
            decimal InputQty = 0;
            decimal InputValue = 0;
            if (xele.Attribute("InputQty") != null)
                InputQty = Convert.ToDecimal(xele.Attribute("InputQty").Value);
            if (xele.Attribute("InputValue") != null)
                InputValue = Convert.ToDecimal(xele.Attribute("InputValue").Value);
            // Rate is input value per input quantity. The guard prevents a DivideByZeroException
            // when InputQty is 0 or absent, and in that case Rate is not set here.
            if (InputQty != 0)
            {
                d.Rate = InputValue / InputQty;
            }
            // Gross comes from the derived rate rather than from Net. For example, InputValue 500
            // and InputQty 4 give Rate 125, and with Qty 3 Gross is 375.
            d.Gross = d.Rate * d.Qty;

            return d;
        }
    }
}
