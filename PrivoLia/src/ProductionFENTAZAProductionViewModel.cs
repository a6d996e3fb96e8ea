using System.Collections.ObjectModel;
using System.Linq;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    /// <summary>
    /// The production voucher of the FENTAZA production screens: its header, body rows and footer
    /// totals, with the members its header, body and summary rows call.
    /// </summary>
    public class ProductionFENTAZAProductionViewModel
    {
        public ProductionFENTAZAProductionheaderData _headerData;
        public ObservableCollection<ProductionFENTAZAProductionBodyData> _bodyDataSource;
        public ProductionFENTAZAProductionSummaryData _summaryData;
        public ChargesDeductionData _chargesDeductionHeaderData;
        public int _menuItemId;

        public ProductionFENTAZAProductionViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _headerData = new ProductionFENTAZAProductionheaderData(this);
            _bodyDataSource = new ObservableCollection<ProductionFENTAZAProductionBodyData>();
            _bodyDataSource.Add(new ProductionFENTAZAProductionBodyData(this));
            _summaryData = new ProductionFENTAZAProductionSummaryData(this);
            _chargesDeductionHeaderData = new ChargesDeductionData(_headerData.Date, 1, new CommonMstData(), "3");
        }

        /// <summary>
        /// Footer totals over the body rows. Charges and deductions come from the charges grid
        /// and are not summed here.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.BOMQty = _bodyDataSource.Sum(x => x.BOMQty);
            _summaryData.PendingQty = _bodyDataSource.Sum(x => x.PendingQty);
            _summaryData.PendingBalanceQty = _bodyDataSource.Sum(x => x.PendingBalanceQty);
            _summaryData.DamagedQty = _bodyDataSource.Sum(x => x.DamagedQty);
            _summaryData.ScrapQty = _bodyDataSource.Sum(x => x.ScrapQty);
            _summaryData.Weight = _bodyDataSource.Sum(x => x.Weight);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.AddCost = _bodyDataSource.Sum(x => x.AddCost);
            _summaryData.TotalCost = _bodyDataSource.Sum(x => x.TotalCost);
            _summaryData.CostPerUnit = _bodyDataSource.Sum(x => x.CostPerUnit);
            _summaryData.AllocatedCharges = _bodyDataSource.Sum(x => x.AllocatedCharges);
            _summaryData.AllocatedDeduction = _bodyDataSource.Sum(x => x.AllocatedDeduction);
            _summaryData.FGCost = _bodyDataSource.Sum(x => x.FGCost);
            _summaryData.ConsumedElUnits = _bodyDataSource.Sum(x => x.ConsumedElUnits);
            _summaryData.RowCount = _bodyDataSource.Count(x => x.Product.Id > 0);
        }
    }
}
