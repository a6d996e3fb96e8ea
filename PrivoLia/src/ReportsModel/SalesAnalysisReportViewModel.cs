/*
 * Builds the XML filter elements that carry date ranges for a monthly sales or purchase analysis
 * report, and fills a single summary row with column totals. Three layouts are built from the same
 * shared `_summaryData`: an April-to-March financial year taken from `Year`, a January-to-December
 * year, and a free date range from `FromDate`/`ToDate`. Each layout also carries the matching
 * period one year earlier for comparison. `SummaryData` then sums the report rows into
 * `_summaryData` by matching layout binding names to property names through reflection.
 * `_summaryData` is also the only entry of `_summaryDataSource`, so every change made to it shows
 * through that list.
 */
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TalleTor;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// Keeps the report inputs and the summary row together, so the filter builders and the totals
    /// step read and write the same object.
    /// </summary>
    public class SalesAnalysisReportViewModel
    {
        /// <summary>
        /// Serves both as the filter input (`Year`, `FromDate`, `ToDate`) and as the target that
        /// `SummaryData` fills with totals.
        /// </summary>
        public SalesAnalysisReportData _summaryData;
        public List<SalesAnalysisReportData> _reportDataSource;
        /// <summary>
        /// Holds exactly one item, `_summaryData` itself, added in the constructor rather than a
        /// copy.
        /// </summary>
        public List<SalesAnalysisReportData> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        ListHelper lh;
        TrailVersionHelper tvh;

        public SalesAnalysisReportViewModel()
        {
            _summaryData = new SalesAnalysisReportData();
            _reportDataSource = new List<SalesAnalysisReportData>();
            _summaryDataSource = new List<SalesAnalysisReportData>();
            // The same instance is stored here, so replacing `_summaryData` later with a new
            // object would leave this list pointing at the old one.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
        }
        /// <summary>
        /// Returns a fixed list of 19 year strings, 2012 through 2030, in ascending order; nothing
        /// here derives them from the current date.
        /// </summary>
        public List<string> YearList()
        {
            var list = new List<string>();
            list.Add("2012");
            list.Add("2013");
            list.Add("2014");
            list.Add("2015");
            list.Add("2016");
            list.Add("2017");
            list.Add("2018");
            list.Add("2019");
            list.Add("2020");
            list.Add("2021");
            list.Add("2022");
            list.Add("2023");
            list.Add("2024");
            list.Add("2025");
            list.Add("2026");
            list.Add("2027");
            list.Add("2028");
            list.Add("2029");
            list.Add("2030");

            return list;
        }
        public XElement GetReportFilterXElement()
        {
            // `Year` must convert to a short, or `Convert.ToInt16` throws before any element is
            // built; `aa` is the year in which the financial year ends and `bb` the year the
            // previous one starts.
            var aa = Convert.ToInt16(_summaryData.Year) + 1;
            var bb = Convert.ToInt16(_summaryData.Year) - 1;
            // Writes `AnotherYear` back into the shared summary row as a side effect, so callers
            // reading it afterwards see the closing year of the range.
            _summaryData.AnotherYear = aa.ToString();
            // February's length comes from the closing year, because February falls in that year:
            // for `Year` 2023, `aa` is 2024 and `febDays` is 29, giving `ToFeb` "2024-02-29".
            var febDays = DateTime.DaysInMonth(aa, 2);
            // For `Year` 2023 this yields a `FromDate` of "2023-04-01", a `ToDate` of
            // "2024-03-31", and a previous period from "2022-04-01" to "2023-03-31"; April to
            // December use `Year`, and January to March use `AnotherYear`.
            XElement reportFilterXEle = new XElement("ReportData",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesMonthlyAnalysisReport)),
                    new XAttribute("POSMenuItemId", Convert.ToInt32(MenuItemId.POSSalesMonthlyAnalysisReport)),
                                        new XAttribute("FromDate", _summaryData.Year + "-04" +"-" + "01"),
                                        new XAttribute("ToDate", _summaryData.AnotherYear + "-03" +"-" + "31"),
                                        new XAttribute("LastYearFromDate", (bb) +"-" + "04" +"-" + "01"),
                                        new XAttribute("LastYearToDate", _summaryData.Year +"-" + "03"  +"-" + "31"),
                                        new XAttribute("FromApril", _summaryData.Year + "-04" +"-" + "01"),
                                        new XAttribute("ToApril", _summaryData.Year + "-04" +"-" + "30"),
                                        new XAttribute("FromMay", _summaryData.Year + "-05" +"-" + "01"),
                                        new XAttribute("ToMay", _summaryData.Year + "-05" +"-" + "31"),
                                        new XAttribute("FromJune", _summaryData.Year + "-06" +"-" + "01"),
                                        new XAttribute("ToJune", _summaryData.Year + "-06" +"-" + "30"),
                                        new XAttribute("FromJuly", _summaryData.Year + "-07" +"-" + "01"),
                                        new XAttribute("ToJuly", _summaryData.Year + "-07" +"-" + "31"),
                                        new XAttribute("FromAugust", _summaryData.Year + "-08" +"-" + "01"),
                                        new XAttribute("ToAugust", _summaryData.Year + "-08" +"-" + "31"),
                                        new XAttribute("FromSept", _summaryData.Year + "-09" +"-" + "01"),
                                        new XAttribute("ToSept", _summaryData.Year + "-09" +"-" + "30"),
                                        new XAttribute("FromOct", _summaryData.Year + "-10" +"-" + "01"),
                                        new XAttribute("ToOct", _summaryData.Year + "-10" +"-" + "31"),
                                        new XAttribute("FromNov", _summaryData.Year + "-11" +"-" + "01"),
                                        new XAttribute("ToNov", _summaryData.Year + "-11" +"-" + "30"),
                                        new XAttribute("FromDec", _summaryData.Year + "-12" +"-" + "01"),
                                        new XAttribute("ToDec", _summaryData.Year + "-12" +"-" + "31"),
                                        new XAttribute("FromJan", _summaryData.AnotherYear + "-01" +"-" +  "01"),
                                        new XAttribute("ToJan", _summaryData.AnotherYear + "-01" + "-" +  "31"),
                                        new XAttribute("FromFeb", _summaryData.AnotherYear + "-02" + "-" +  "01"),
                                        new XAttribute("ToFeb",_summaryData.AnotherYear + "-02" + "-" +  febDays),
                                        new XAttribute("FromMarch", _summaryData.AnotherYear + "-03" + "-" +  "01"),
                                        new XAttribute("ToMar", _summaryData.AnotherYear + "-03" +"-" + "31")
                 );
            return reportFilterXEle;
        }
        public XElement GetZMReportFilterXElement()
        {
	
            // The calendar-year layout does not touch `AnotherYear`; `bb` is only needed for the
            // previous-year range.
            var bb = Convert.ToInt16(_summaryData.Year) - 1;
            // `bb + 1` equals `Year`, so February's end depends on the selected year itself: 2024
            // gives 29, and 2023 gives 28.
            var febDays = DateTime.DaysInMonth(bb + 1, 2);
            // Every month from January to December is built from `Year`, and the previous period
            // runs from `bb`-01-01 to `bb`-12-31, for example "2023-01-01" to "2023-12-31" when
            // `Year` is 2024.
            XElement reportFilterXEle = new XElement("ReportData",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesMonthlyAnalysisReport)),
                    new XAttribute("POSMenuItemId", Convert.ToInt32(MenuItemId.POSSalesMonthlyAnalysisReport)),
                                        new XAttribute("FromDate", _summaryData.Year + "-01" +"-" + "01"),
                                        new XAttribute("ToDate", _summaryData.Year + "-12" +"-" + "31"),
                                        new XAttribute("LastYearFromDate", (bb) + "-01" +"-" +"01"),
                                        new XAttribute("LastYearToDate", (bb) + "-12"  +"-" + "31"),
                                        new XAttribute("FromJan", _summaryData.Year + "-01" +"-" + "01"),
                                        new XAttribute("ToJan", _summaryData.Year + "-01" +"-" + "31"),
                                        new XAttribute("FromFeb", _summaryData.Year + "-02" +"-" + "01"),
                                        new XAttribute("ToFeb",_summaryData.Year + "-02" +"-" + febDays),
                                        new XAttribute("FromMarch", _summaryData.Year + "-03" +"-" + "01"),
                                        new XAttribute("ToMar", _summaryData.Year + "-03" +"-" + "31"),
                                         new XAttribute("FromApril", _summaryData.Year + "-04" +"-" + "01"),
                                        new XAttribute("ToApril", _summaryData.Year + "-04" +"-" + "30"),
                                        new XAttribute("FromMay", _summaryData.Year + "-05" +"-" + "01"),
                                        new XAttribute("ToMay", _summaryData.Year + "-05" +"-" + "31"),
                                        new XAttribute("FromJune", _summaryData.Year + "-06" +"-" + "01"),
                                        new XAttribute("ToJune", _summaryData.Year + "-06" +"-" + "30"),
                                        new XAttribute("FromJuly", _summaryData.Year + "-07" +"-" + "01"),
                                        new XAttribute("ToJuly", _summaryData.Year + "-07" +"-" + "31"),
                                        new XAttribute("FromAugust", _summaryData.Year + "-08" +"-" + "01"),
                                        new XAttribute("ToAugust", _summaryData.Year + "-08" +"-" + "31"),
                                        new XAttribute("FromSept", _summaryData.Year + "-09" +"-" + "01"),
                                        new XAttribute("ToSept", _summaryData.Year + "-09" +"-" + "30"),
                                        new XAttribute("FromOct", _summaryData.Year + "-10" +"-" + "01"),
                                        new XAttribute("ToOct", _summaryData.Year + "-10" +"-" + "31"),
                                        new XAttribute("FromNov", _summaryData.Year + "-11" +"-" + "01"),
                                        new XAttribute("ToNov", _summaryData.Year + "-11" +"-" + "30"),
                                        new XAttribute("FromDec", _summaryData.Year + "-12" +"-" + "01"),
                                        new XAttribute("ToDec", _summaryData.Year + "-12" +"-" + "31")
                 );
            return reportFilterXEle;
        }
        /// <summary>
        /// Carries no per-month attributes, only the chosen range and the same range shifted back
        /// one year.
        /// </summary>
        public XElement GetReportFilterXElementByDateWise()
        {
            string lastyrFromDate,lastyrToDate;
            // `AddYears(-1)` clamps an invalid day to the end of the month, so a `FromDate` of
            // 2024-02-29 becomes "2023-02-28" instead of failing.
            lastyrFromDate = _summaryData.FromDate.AddYears(-1).ToString("yyyy-MM-dd");
            lastyrToDate = _summaryData.ToDate.AddYears(-1).ToString("yyyy-MM-dd");
            // The current range comes from the row's preformatted `yyyyMMdd` properties, while the
            // previous-year dates are formatted here with dashes; any consumer must accept
            // whatever format those properties produce.
            var reportFilterXEle = new XElement("ReportData",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesMonthlyAnalysisReport)),
                    new XAttribute("POSMenuItemId", Convert.ToInt32(MenuItemId.POSSalesMonthlyAnalysisReport)),
                     new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                                        new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                                        new XAttribute("LastYearFromDate", lastyrFromDate),
                                        new XAttribute("LastYearToDate", lastyrToDate)
                 );
            return reportFilterXEle;
        }
        public XElement GetReportPurchaseFilterXElement()
        {
            // Uses the same April-to-March arithmetic as the sales layout and also overwrites
            // `AnotherYear` on the shared row.
            var aa = Convert.ToInt16(_summaryData.Year) + 1;
            var bb = Convert.ToInt16(_summaryData.Year) - 1;
            _summaryData.AnotherYear = aa.ToString();
            var febDays = DateTime.DaysInMonth(aa, 2);
            // Differs from the sales financial-year element only in the menu item id: there is no
            // `POSMenuItemId` attribute, and the date attributes are identical.
            XElement reportFilterXEle = new XElement("ReportData",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseMonthlyAnalysisReport)),
                                        new XAttribute("FromDate", _summaryData.Year + "-04" +"-" + "01"),
                                        new XAttribute("ToDate", _summaryData.AnotherYear + "-03" +"-" + "31"),
                                        new XAttribute("LastYearFromDate", (bb) +"-" + "04" +"-" + "01"),
                                        new XAttribute("LastYearToDate", _summaryData.Year +"-" + "03"  +"-" + "31"),
                                        new XAttribute("FromApril", _summaryData.Year + "-04" +"-" + "01"),
                                        new XAttribute("ToApril", _summaryData.Year + "-04" +"-" + "30"),
                                        new XAttribute("FromMay", _summaryData.Year + "-05" +"-" + "01"),
                                        new XAttribute("ToMay", _summaryData.Year + "-05" +"-" + "31"),
                                        new XAttribute("FromJune", _summaryData.Year + "-06" +"-" + "01"),
                                        new XAttribute("ToJune", _summaryData.Year + "-06" +"-" + "30"),
                                        new XAttribute("FromJuly", _summaryData.Year + "-07" +"-" + "01"),
                                        new XAttribute("ToJuly", _summaryData.Year + "-07" +"-" + "31"),
                                        new XAttribute("FromAugust", _summaryData.Year + "-08" +"-" + "01"),
                                        new XAttribute("ToAugust", _summaryData.Year + "-08" +"-" + "31"),
                                        new XAttribute("FromSept", _summaryData.Year + "-09" +"-" + "01"),
                                        new XAttribute("ToSept", _summaryData.Year + "-09" +"-" + "30"),
                                        new XAttribute("FromOct", _summaryData.Year + "-10" +"-" + "01"),
                                        new XAttribute("ToOct", _summaryData.Year + "-10" +"-" + "31"),
                                        new XAttribute("FromNov", _summaryData.Year + "-11" +"-" + "01"),
                                        new XAttribute("ToNov", _summaryData.Year + "-11" +"-" + "30"),
                                        new XAttribute("FromDec", _summaryData.Year + "-12" +"-" + "01"),
                                        new XAttribute("ToDec", _summaryData.Year + "-12" +"-" + "31"),
                                        new XAttribute("FromJan", _summaryData.AnotherYear + "-01" +"-" +  "01"),
                                        new XAttribute("ToJan", _summaryData.AnotherYear + "-01" + "-" +  "31"),
                                        new XAttribute("FromFeb", _summaryData.AnotherYear + "-02" + "-" +  "01"),
                                        new XAttribute("ToFeb",_summaryData.AnotherYear + "-02" + "-" +  febDays),
                                        new XAttribute("FromMarch", _summaryData.AnotherYear + "-03" + "-" +  "01"),
                                        new XAttribute("ToMar", _summaryData.AnotherYear + "-03" +"-" + "31")
                 );
            return reportFilterXEle;
        }
        /// <summary>
        /// `bodyXEle` describes report columns. Each grandchild element whose `Total` is 1 and
        /// whose `Binding` names a property of `SalesAnalysisReportData` gets that property set to
        /// the sum of the same-named property over `list`. An empty list gives a total of 0.
        /// </summary>
        public void SummaryData(List<InventoryListingReportData> list, XElement bodyXEle,XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Only the second level below `bodyXEle` is scanned; column elements placed
                // directly under it, or deeper than two levels, are ignored.
                foreach (var item in bodyXEle.Elements().Elements())
                {
                    if (item.Attribute("Total") != null)
                    {
                        // `Total` must parse as an integer, or `Convert.ToInt32` throws; any value
                        // other than 1 leaves the column out of the totals.
                        var val = Convert.ToInt32(item.Attribute("Total").Value);
                        if (val == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {
                                var bind = item.Attribute("Binding").Value;
                                // A binding with no matching property on the summary type is
                                // skipped silently, so detail-only columns can be flagged without
                                // breaking the loop.
                                var propInfo = _summaryData.GetType().GetProperty(bind);
                                if (propInfo != null)
                                {
                                    // Each item in `list` must expose a property with the same
                                    // name as the binding. Its value is converted with
                                    // `Convert.ToDecimal`, so a null counts as 0, and for example
                                    // column values 10, null and 5.5 sum to 15.5. The target
                                    // property must accept a decimal.
                                    _summaryData.GetType().GetProperty(bind).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bind).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            // Runs after the column totals are set and even when `bodyXEle` is null, passing the
            // same list and summary row on to the formula step.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle,_summaryData);
        }
        
    }
}
