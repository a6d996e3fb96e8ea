/*
 * Holds the data behind a stock balances report and fills it from XML. The constructor links
 * `_summaryData` into `summaryDataSource`, so each later total written to `_summaryData` shows up
 * in that one-item list. `GetStockBalancesSummaryReportDataList` turns each child element into a
 * row and works out its balance. `UpdateSummaryData` or `SummaryData` then fill the shared summary
 * row from the finished list. `GetComboCheckBoxBranchList` builds branch choices from
 * `BranchList`.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia.ReportsModel
{
    public class StockBalancesReportViewModel
    {
        public List<StockBalancesReportData> reportDataSource;
        /// <summary>
        /// The summary row object itself; it is also the single item of `summaryDataSource`, so the
        /// two are not set separately.
        /// </summary>
        public StockBalancesReportData _summaryData;
        public List<StockBalancesReportData> summaryDataSource;

        ListHelper lh = new ListHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        public List<CommonMstData> ProductsList;
        public List<CommonMstData> BranchList;
        public List<CommonMstData> PriceListList;

        public StockBalancesReportViewModel()
        {
            reportDataSource = new List<StockBalancesReportData>();
            _summaryData = new StockBalancesReportData();
            summaryDataSource = new List<StockBalancesReportData>();

            // Adding the same instance means updates to `_summaryData` reach this list without
            // rebuilding it.
            summaryDataSource.Add(_summaryData);
            // Seeds the report list with one empty row.
            reportDataSource.Add(new StockBalancesReportData());

            ProductsList = new List<CommonMstData>();
            BranchList = new List<CommonMstData>();
            PriceListList = new List<CommonMstData>();
        }
        /// <summary>
        /// Builds the choices as "All" with id 0, then one entry per `BranchList` item in list
        /// order; an empty `BranchList` gives only "All".
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> checkBoxDataList = new List<ReportSelectionCommonMstData>();

            checkBoxDataList.Add(new ReportSelectionCommonMstData(0, "All"));
            {
                foreach (CommonMstData inputData in BranchList)
                {
                    ReportSelectionCommonMstData outputData = new ReportSelectionCommonMstData(inputData.Id, inputData.Name);
                    checkBoxDataList.Add(outputData);
                }
            }
            return checkBoxDataList;
        }

        /// <summary>
        /// Makes one row per direct child of `reportDataXEle`, in document order; with no children
        /// it returns an empty list.
        /// </summary>
        public List<StockBalancesReportData> GetStockBalancesSummaryReportDataList(XElement reportDataXEle, XElement formulaXEle)
        {
            List<StockBalancesReportData> reportDataList = new List<StockBalancesReportData>();
            foreach (XElement xele in reportDataXEle.Elements())
            {
                StockBalancesReportData reportData = GetStockBalancesSummaryData(xele, formulaXEle);
                reportDataList.Add(reportData);
            }
            return reportDataList;
        }


        /// <summary>
        /// Product and BaseUnit are required, since reading Value from a missing attribute throws;
        /// Description is optional and stays unset if absent.
        /// </summary>
        private StockBalancesReportData GetStockBalancesSummaryData(XElement xele, XElement formulaXEle)
        {
            StockBalancesReportData reportData = new StockBalancesReportData();
            reportData.Product = xele.Attribute("Product").Value;
            reportData.BaseUnit = xele.Attribute("BaseUnit").Value;
            if (xele.Attribute("Description") != null)
                reportData.Description = xele.Attribute("Description").Value;
            // The quantities are parsed with `Convert.ToDecimal`, which follows the current
            // culture and throws on non-numeric text.
            reportData.ReceivedQty = Convert.ToDecimal(xele.Attribute("RecQty").Value);
            reportData.IssuedQty = Convert.ToDecimal(xele.Attribute("IssQty").Value);
            // The balance is received minus issued, so RecQty 10 and IssQty 4 give 6, and issuing
            // more than received gives a negative value.
            reportData.BalanceQty = reportData.ReceivedQty - reportData.IssuedQty;

            return reportData;
        }
        /// <summary>
        /// Writes the three totals, then calls the formula helper, so the helper receives a summary
        /// whose totals are already filled in; an empty list gives totals of 0.
        /// </summary>
        public void UpdateSummaryData(List<StockBalancesReportData> list, XElement formulaXEle)
        {
            _summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
            _summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
            _summaryData.BalanceQty = list.Sum(x => x.BalanceQty);

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        /// <summary>
        /// Does the same as the overload above but skips the formula step.
        /// </summary>
        public void UpdateSummaryData(List<StockBalancesReportData> list)
        {
            _summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
            _summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
            _summaryData.BalanceQty = list.Sum(x => x.BalanceQty);
        }
        /// <summary>
        /// Totals only the columns marked in the layout. Every element two levels below `bodyXEle`
        /// with Total="1" and a Binding naming a property of the summary gets that property summed
        /// over all rows. If `bodyXEle` is null, no columns are totalled, but the formula step
        /// still runs.
        /// </summary>
        public void SummaryData(List<StockBalancesReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            #region elements
            if (bodyXEle != null)
            {
                foreach (XElement ele in bodyXEle.Elements().Elements())
                {
                    // "Total" elements
                    if (ele.Attribute("Total") != null)
                    {
                        // Total must be an integer string, or `Convert.ToInt32` throws.
                        int total = Convert.ToInt32(ele.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (ele.Attribute("Binding") != null)
                            {
                                string strColumn = ele.Attribute("Binding").Value;
                                PropertyInfo info = _summaryData.GetType().GetProperty(strColumn);
                                if (info != null)
                                {
                                    // Reflection reads the bound property from each row and writes
                                    // the sum back as a decimal, so the bound property must be of
                                    // type decimal; an empty list gives 0.
                                    _summaryData.GetType().GetProperty(strColumn).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(strColumn).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            #endregion elements
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
