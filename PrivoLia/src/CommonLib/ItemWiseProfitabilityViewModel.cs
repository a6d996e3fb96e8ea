/*
 * Builds an item-wise profitability report from XML: a filter element is made for the query, and
 * each child element of the returned data becomes one report row whose running cost, balance and
 * profit figures build on the row before it. Rows must be parsed in document order, because each
 * builder reads the last item of the list passed in as the previous row. Two row builders exist: a
 * weighted-average one that also computes balance and profit, and a FIFO one that carries only
 * cumulative cost after the first row. SummaryData then fills one shared summary row from the
 * finished list. Branch and product names are resolved to master records through ListHelper.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CommonLib
{
    public class ItemWiseProfitabilityViewModel
    {
        public List<DynamicItemWiseProfitabilityReportData> _reportDataSource = new List<DynamicItemWiseProfitabilityReportData>();
        /// <summary>
        /// Updated in place by SummaryData; the same instance sits in _summaryDataSource, so
        /// readers of that list see new totals without it being re-added.
        /// </summary>
        public DynamicItemWiseProfitabilityReportData _summaryData = new DynamicItemWiseProfitabilityReportData();
        public List<DynamicItemWiseProfitabilityReportData> classList = new List<DynamicItemWiseProfitabilityReportData>();
        public List<DynamicItemWiseProfitabilityReportData> _summaryDataSource = new List<DynamicItemWiseProfitabilityReportData>();

        VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
        /// <summary>
        /// Built once per instance from the session's amount decimal places, so a later change to
        /// that setting is not picked up by an existing view model.
        /// </summary>
        private string preferedAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);


        ListHelper lh = new ListHelper();
        public List<CommonMstData> ProductList = new List<CommonMstData>();

        public List<CommonMstData> BranchList = new List<CommonMstData>();

        public ItemWiseProfitabilityViewModel()
        {
            // The summary list gets its single row here; SummaryData changes that row's fields and
            // never adds to the list.
            _summaryDataSource.Add(_summaryData);
        }
        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options FromDate ToDate ProductId
        /// BranchId/&gt;&lt;/ReportData&gt;; the date strings are written exactly as given, with no
        /// parsing or format check.
        /// </summary>
        public XElement GetReportFilterXElement(long productId,long branchId, string fromDate, string toDate)
        {
            XElement reportDataXEle = new XElement("ReportData",
                        new XElement("Options", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate),
                        new XAttribute("ProductId", productId), new XAttribute("BranchId", branchId)));
            return reportDataXEle;
        }
        /// <summary>
        /// RNo counts from 1 in element order. The row is added only after GetReportData returns,
        /// so during parsing the list's last item is always the previous row.
        /// </summary>
        public List<DynamicItemWiseProfitabilityReportData> GetReportDataList(XElement dataXEle)
        {
            List<DynamicItemWiseProfitabilityReportData> list = new List<DynamicItemWiseProfitabilityReportData>();
            int rno = 0;
            foreach (var x in dataXEle.Elements())
            {
                DynamicItemWiseProfitabilityReportData _data = GetReportData(x, list);
                rno = rno + 1;
                _data.RNo = rno;
                list.Add(_data);
            }
            return list;
        }
        /// <summary>
        /// Text fields are optional, but every numeric attribute read below is required: a missing
        /// one throws a NullReferenceException on .Value, and text that is not a number throws a
        /// FormatException from Convert.ToDecimal, which parses with the current culture.
        /// </summary>
        public DynamicItemWiseProfitabilityReportData GetReportData(XElement xele, List<DynamicItemWiseProfitabilityReportData> list)
        {
            DynamicItemWiseProfitabilityReportData _data = new DynamicItemWiseProfitabilityReportData();
            if (xele.Attribute("Date") != null)
            {
                _data.Date = xele.Attribute("Date").Value;
            }
            if (xele.Attribute("VoucherNo") != null)
            {
                _data.VoucherNo = xele.Attribute("VoucherNo").Value;
            }
            if (xele.Attribute("UserName") != null)
            {
                _data.UserName = xele.Attribute("UserName").Value;
            }
            if(xele.Attribute("Time") != null)
            {
                _data.Time = xele.Attribute("Time").Value;
            }
            if (xele.Attribute("Account") != null)
            {
                _data.Account= xele.Attribute("Account").Value;
            }
            if (xele.Attribute("Branch") != null)
            {
                // Branch is looked up by name among master records of the Branch type rather than
                // stored as text.
                _data.Branch =  lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Branch").Value, Convert.ToInt32(MstTypeId.Branch));
            }
            if (xele.Attribute("Product") != null)
            {
                // The product is kept here as plain text in BProduct, while the FIFO builder
                // resolves it into Product through a lookup.
                _data.BProduct = xele.Attribute("Product").Value;
            }
			if (xele.Attribute("ProductHSN") != null)
            {
                _data.ProductHSN = xele.Attribute("ProductHSN").Value;
            }
			if (xele.Attribute("Brand") != null)
            {
                _data.Brand = xele.Attribute("Brand").Value;
            }
			if (xele.Attribute("Category") != null)
            {
                _data.Category = xele.Attribute("Category").Value;
            }
			if (xele.Attribute("StyleNo") != null)
            {
                _data.StyleNo = xele.Attribute("StyleNo").Value;
            }
            _data.OpeningQty = Convert.ToDecimal(xele.Attribute("OpeningQty").Value);
            _data.OpeningValue = Convert.ToDecimal(xele.Attribute("OpeningValue").Value);
            // Guards the division; with zero or negative opening quantity, OpeningUnitCost stays
            // at its initial value.
            if (_data.OpeningQty > 0)
            {
                _data.OpeningUnitCost = _data.OpeningValue / _data.OpeningQty;
            }
            _data.PurchaseQty = Convert.ToDecimal(xele.Attribute("PurchaseQty").Value);
            _data.PurchaseUnitCost = Convert.ToDecimal(xele.Attribute("PurchaseUnitCost").Value);
            _data.PurchaseValue = Convert.ToDecimal(xele.Attribute("PurchaseValue").Value);
            _data.SalesQty = Convert.ToDecimal(xele.Attribute("SaleQty").Value);
            _data.SalesRate = Convert.ToDecimal(xele.Attribute("SaleRate").Value);
            _data.SalesValue = Convert.ToDecimal(xele.Attribute("SaleValue").Value);
            // Running weighted average. Example: first row opening 10 worth 100, purchase 10 worth
            // 120, sale 5 gives CumulativeCostQ 20, CumulativeCostP 220, unit cost 11, balance 15
            // worth 165. A next row with purchase 5 worth 60 and no sale gives 25, 280, 11.2,
            // balance 20 worth 224. On later rows the opening figures are added to BalanceQty but
            // not to the cumulative totals.
            if (list.Count > 0)
            {
                int cnt = list.Count;
                var prev = list[cnt - 1];
                _data.CumulativeCostQ = _data.PurchaseQty + prev.CumulativeCostQ;
                _data.CumulativeCostP = _data.PurchaseValue + prev.CumulativeCostP;
                // With a cumulative quantity of zero or less, CumulativeCostC is left unset on
                // this new row, and the balance unit cost and value below are taken from it.
                if (_data.CumulativeCostQ > 0)
                {
                    _data.CumulativeCostC = _data.CumulativeCostP / _data.CumulativeCostQ;
                }
                _data.BalanceQty = prev.BalanceQty + _data.OpeningQty + _data.PurchaseQty - _data.SalesQty;
                _data.BalanceUnitCost = _data.CumulativeCostC;
                _data.BalanceValue = _data.BalanceUnitCost * _data.BalanceQty;
            }
            else
            {
                _data.CumulativeCostQ = _data.PurchaseQty + _data.OpeningQty;
                _data.CumulativeCostP = _data.PurchaseValue + _data.OpeningValue;
                if (_data.CumulativeCostQ > 0)
                {
                    _data.CumulativeCostC = _data.CumulativeCostP / _data.CumulativeCostQ;
                }
                _data.BalanceQty = _data.OpeningQty + _data.PurchaseQty - _data.SalesQty;
                _data.BalanceUnitCost = _data.CumulativeCostC;
                _data.BalanceValue = _data.BalanceUnitCost * _data.BalanceQty;
            }
            // Cost of goods sold uses the running average cost that already includes this row's
            // purchase. Example: sale 5 at rate 15 worth 75 with average cost 11 gives cost 55,
            // unit profit 4, total profit 20. Rows with no sale leave these four fields unset.
            if (_data.SalesQty > 0)
            {
                _data.CostOfGoodsSoldUnitCost = _data.CumulativeCostC;
                _data.CostOfGoodsSoldValue = _data.CostOfGoodsSoldUnitCost * _data.SalesQty;
                _data.ProfitabilityUnitCost = _data.SalesRate - _data.CostOfGoodsSoldUnitCost;
                _data.ProfitabilityTotalValue = _data.SalesValue - _data.CostOfGoodsSoldValue;
            }
            return _data;
        }

        /// <summary>
        /// Same numbering and previous-row order as GetReportDataList, but each row is built by the
        /// FIFO builder.
        /// </summary>
        public List<DynamicItemWiseProfitabilityReportData> GetReportDataListForFIFO(XElement dataXEle)
        {
            List<DynamicItemWiseProfitabilityReportData> list = new List<DynamicItemWiseProfitabilityReportData>();
            int rno = 0;
            foreach (var x in dataXEle.Elements())
            {
                DynamicItemWiseProfitabilityReportData _data = GetReportDataForFIFO(x, list);
                rno = rno + 1;
                _data.RNo = rno;
                list.Add(_data);
            }
            return list;
        }
        /// <summary>
        /// Unlike GetReportData, Date and Product are required here, so a missing attribute throws.
        /// Product is resolved to an item master record by name. No cost of goods or profit fields
        /// are computed.
        /// </summary>
        public DynamicItemWiseProfitabilityReportData GetReportDataForFIFO(XElement xele, List<DynamicItemWiseProfitabilityReportData> list)
        {
            DynamicItemWiseProfitabilityReportData _data = new DynamicItemWiseProfitabilityReportData();
            _data.Date = xele.Attribute("Date").Value;
            if (xele.Attribute("VoucherNo") != null)
            {
                _data.VoucherNo = xele.Attribute("VoucherNo").Value;
            }
            if (xele.Attribute("Account") != null)
            {
                _data.Account = xele.Attribute("Account").Value;
            }
            if (xele.Attribute("Branch") != null)
            {
                _data.Branch = lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Branch").Value, Convert.ToInt32(MstTypeId.Branch));
            }
            _data.Product = lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Product").Value, Convert.ToInt32(MstTypeId.Item));
            if (xele.Attribute("ProductHSN") != null)
            {
                _data.ProductHSN = xele.Attribute("ProductHSN").Value;
            }
            _data.OpeningQty = Convert.ToDecimal(xele.Attribute("OpeningQty").Value);
            _data.OpeningValue = Convert.ToDecimal(xele.Attribute("OpeningValue").Value);
            if (_data.OpeningQty > 0)
            {
                _data.OpeningUnitCost = _data.OpeningValue / _data.OpeningQty;
            }
            _data.PurchaseQty = Convert.ToDecimal(xele.Attribute("PurchaseQty").Value);
            _data.PurchaseUnitCost = Convert.ToDecimal(xele.Attribute("PurchaseUnitCost").Value);
            _data.PurchaseValue = Convert.ToDecimal(xele.Attribute("PurchaseValue").Value);
            _data.SalesQty = Convert.ToDecimal(xele.Attribute("SaleQty").Value);
            _data.SalesRate = Convert.ToDecimal(xele.Attribute("SaleRate").Value);
            _data.SalesValue = Convert.ToDecimal(xele.Attribute("SaleValue").Value);


            // After the first row only the cumulative purchase totals and average cost roll
            // forward; balance quantity, unit cost and value are filled in for the first row
            // alone.
            if (list.Count > 0)
            {
                int cnt = list.Count;
                var prev = list[cnt - 1];
                _data.CumulativeCostQ = _data.PurchaseQty + prev.CumulativeCostQ;
                _data.CumulativeCostP = _data.PurchaseValue + prev.CumulativeCostP;
                if (_data.CumulativeCostQ > 0)
                {
                    _data.CumulativeCostC = _data.CumulativeCostP / _data.CumulativeCostQ;
                }
            }
            else
            {
                // The first row seeds the running totals with both opening and purchase figures,
                // so the opening stock counts toward the average cost.
                _data.CumulativeCostQ = _data.PurchaseQty + _data.OpeningQty;
                _data.CumulativeCostP = _data.PurchaseValue + _data.OpeningValue;
                if (_data.CumulativeCostQ > 0)
                {
                    _data.CumulativeCostC = _data.CumulativeCostP / _data.CumulativeCostQ;
                }
                _data.BalanceQty = _data.OpeningQty + _data.PurchaseQty - _data.SalesQty;
                _data.BalanceUnitCost = _data.CumulativeCostC;
                _data.BalanceValue = _data.BalanceUnitCost * _data.BalanceQty;
            }
            return _data;
        }
        /// <summary>
        /// Quantities and values are totals, but the unit-cost and rate fields are also plain sums
        /// of the per-row figures, not averages. An empty list gives zero sums.
        /// </summary>
        public void SummaryData(List<DynamicItemWiseProfitabilityReportData> list)
        {
            _summaryData.OpeningQty = list.Sum(x => x.OpeningQty);
            _summaryData.OpeningUnitCost = list.Sum(x => x.OpeningUnitCost);
            _summaryData.OpeningValue = list.Sum(x => x.OpeningValue);
            _summaryData.PurchaseQty = list.Sum(x => x.PurchaseQty);
            _summaryData.PurchaseUnitCost = list.Sum(x => x.PurchaseUnitCost);
            _summaryData.PurchaseValue = list.Sum(x => x.PurchaseValue);
            _summaryData.SalesQty = list.Sum(x => x.SalesQty);
            _summaryData.SalesRate = list.Sum(x => x.SalesRate);
            _summaryData.SalesValue = list.Sum(x => x.SalesValue);
            // Running fields already accumulate row by row, so the last row's values are the
            // report's closing figures; an empty list resets them to zero so an earlier summary
            // does not remain.
            int cnt = list.Count;
            if (cnt > 0)
            {
                _summaryData.CumulativeCostC = list[cnt - 1].CumulativeCostC;
                _summaryData.CumulativeCostP = list[cnt - 1].CumulativeCostP;
                _summaryData.CumulativeCostQ = list[cnt - 1].CumulativeCostQ;
                _summaryData.BalanceQty = list[cnt - 1].BalanceQty;
                _summaryData.BalanceUnitCost = list[cnt - 1].BalanceUnitCost;
                _summaryData.BalanceValue = list[cnt - 1].BalanceValue;
            }
            else
            {
                _summaryData.CumulativeCostC = 0;
                _summaryData.CumulativeCostP = 0;
                _summaryData.CumulativeCostQ = 0;
                _summaryData.BalanceQty = 0;
                _summaryData.BalanceUnitCost = 0;
                _summaryData.BalanceValue = 0;
            }
        }
    }
}
