using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// The production stock ledger report: the summary row, the products to pick from, the
    /// filter the ledger procedure takes, the rows read from its result (RecQty, RecValue, IssQty,
    /// IssValue as the stock ledger procedures return them) and the running balance.
    /// </summary>
    public class PendingStockLedgerReportViewModel
    {
        public ProductionStockLedgerReportData _summaryData;
        public List<ProductionStockLedgerReportData> summaryDataSource;
        public List<CommonMstData> ProductsList;
        TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();

        public PendingStockLedgerReportViewModel()
        {
            _summaryData = new ProductionStockLedgerReportData();
            // The summary list holds the same row, so totals written to _summaryData show in it.
            summaryDataSource = new List<ProductionStockLedgerReportData> { _summaryData };
            ProductsList = lh.GetTop50MastersFromDataBase(new List<int> { (int)TalleTor.LandevelEnums.MstTypeId.ProductGroup, (int)TalleTor.LandevelEnums.MstTypeId.Product }, TalleTor.LandevelEnums.MasterType.Primary);
        }

        public XElement GetReportFilterXElement(long productId, string fromDate, string toDate)
        {
            return new XElement("ReportData",
                        new XElement("Options",
                            new XAttribute("ProductId", productId),
                            new XAttribute("FromDate", fromDate),
                            new XAttribute("ToDate", toDate),
                            new XAttribute("UserId", LoginUserSession._userId)));
        }

        /// <summary>
        /// One row per child element, numbered from 1; missing attributes stay empty or zero.
        /// </summary>
        public List<ProductionStockLedgerReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            Func<XElement, string, decimal> amount = (x, name) =>
            {
                decimal d;
                return decimal.TryParse((string)x.Attribute(name), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0;
            };
            int n = 0;
            return dataXEle.Elements().Select(x => new ProductionStockLedgerReportData
            {
                RNo = ++n,
                Date = (string)x.Attribute("Date") ?? string.Empty,
                VS = (string)x.Attribute("VS") ?? string.Empty,
                VN = (string)x.Attribute("VN") ?? string.Empty,
                VoucherNo = (string)x.Attribute("VoucherNo") ?? string.Empty,
                VoucherType = (string)x.Attribute("VoucherType") ?? string.Empty,
                RefBillNo = (string)x.Attribute("RefBillNo") ?? string.Empty,
                Branch = (string)x.Attribute("Branch") ?? string.Empty,
                BranchZone = (string)x.Attribute("BranchZone") ?? string.Empty,
                Location = (string)x.Attribute("Location") ?? string.Empty,
                StorageBin = (string)x.Attribute("StorageBin") ?? string.Empty,
                BaseUnit = (string)x.Attribute("BaseUnit") ?? string.Empty,
                Color = (string)x.Attribute("Color") ?? string.Empty,
                Grade = (string)x.Attribute("Grade") ?? string.Empty,
                ReceivedQty = amount(x, "RecQty"),
                ReceivedValue = amount(x, "RecValue"),
                IssuedQty = amount(x, "IssQty"),
                IssuedValue = amount(x, "IssValue")
            }).ToList();
        }

        /// <summary>
        /// Running balance in list order: received 10 then issued 4 gives 10 and 6. Rows are
        /// changed in place and the same list is returned.
        /// </summary>
        public List<ProductionStockLedgerReportData> UpdateBalances(List<ProductionStockLedgerReportData> list)
        {
            decimal balance = 0;
            foreach (var row in list)
            {
                balance += row.ReceivedQty - row.IssuedQty;
                row.BalanceQty = balance;
            }
            return list;
        }

        /// <summary>
        /// Totals over all rows; the closing balance is total received less total issued.
        /// </summary>
        public void UpdateSummaryData(List<ProductionStockLedgerReportData> list, XElement formulaXEle)
        {
            _summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
            _summaryData.ReceivedValue = list.Sum(x => x.ReceivedValue);
            _summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
            _summaryData.IssuedValue = list.Sum(x => x.IssuedValue);
            _summaryData.BalanceQty = _summaryData.ReceivedQty - _summaryData.IssuedQty;
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
