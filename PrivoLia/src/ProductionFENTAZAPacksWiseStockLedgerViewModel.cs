using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace PrivoLia
{
    /// <summary>
    /// The FENTAZA packs-wise stock ledger and balances reports: the summary row, the inventory
    /// products and branches to pick from, the filter the report procedure takes, and the running
    /// balance of packs, as the stock ledger view model keeps them for quantities.
    /// </summary>
    public class ProductionFENTAZAPacksWiseStockLedgerViewModel
    {
        public ProductionFENTAZAPacksWiseStockLedgerReportData _summaryData;
        public List<ProductionFENTAZAPacksWiseStockLedgerReportData> _summaryDataSource;
        public List<CommonMstData> ProductsListOnlyInventory;
        public List<CommonMstData> BranchList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();

        public ProductionFENTAZAPacksWiseStockLedgerViewModel()
        {
            _summaryData = new ProductionFENTAZAPacksWiseStockLedgerReportData();
            // The summary list holds the same row, so totals written to _summaryData show in it.
            _summaryDataSource = new List<ProductionFENTAZAPacksWiseStockLedgerReportData> { _summaryData };
            BranchList = new List<CommonMstData>();
            ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
            List<int> levelNos = new List<int> { (int)TalleTor.LandevelEnums.MstTypeId.ProductGroup, (int)TalleTor.LandevelEnums.MstTypeId.Product };
            ProductsListOnlyInventory = lh.GetTop50MastersFromDataBase(levelNos, TalleTor.LandevelEnums.MasterType.Inventory);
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
        /// Running balance of packs in list order: received 10 then issued 4 gives 10 and 6. Rows
        /// are changed in place and the same list is returned.
        /// </summary>
        public List<ProductionFENTAZAPacksWiseStockLedgerReportData> UpdateBalances(List<ProductionFENTAZAPacksWiseStockLedgerReportData> list)
        {
            decimal balance = 0;
            foreach (var row in list)
            {
                balance += row.ReceivedNoofPacks - row.IssuedNoofPacks;
                row.BalanceNoofPacks = balance;
            }
            return list;
        }

        /// <summary>
        /// Totals over all rows; the closing balance is packs received less packs issued.
        /// </summary>
        public void UpdateSummaryData(List<ProductionFENTAZAPacksWiseStockLedgerReportData> list, XElement formulaXEle)
        {
            _summaryData.ReceivedNoofPacks = list.Sum(x => x.ReceivedNoofPacks);
            _summaryData.ReceivedValue = list.Sum(x => x.ReceivedValue);
            _summaryData.IssuedNoofPacks = list.Sum(x => x.IssuedNoofPacks);
            _summaryData.IssuedValue = list.Sum(x => x.IssuedValue);
            _summaryData.BalanceNoofPacks = _summaryData.ReceivedNoofPacks - _summaryData.IssuedNoofPacks;
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// "All" under id 0 first, then one entry per branch of BranchList.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> branchList = new List<ReportSelectionCommonMstData> { new ReportSelectionCommonMstData(0, "All") };
            foreach (CommonMstData md in BranchList)
                branchList.Add(new ReportSelectionCommonMstData(md.Id, md.Name));
            return branchList;
        }
    }
}
