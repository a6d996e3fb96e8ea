using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The inventory voucher of the FENTAZA production screens: its header, body rows and footer
    /// totals, with the members its header and body rows call.
    /// </summary>
    public class ProductionFENTAZAInventoryViewModel
    {
        public ProductionFENTAZAInventoryHeaderData _headerData;
        public ObservableCollection<ProductionFENTAZAInventoryBodyData> _bodyDataSource;
        public ProductionFENTAZAInventorySummaryData _footerData;
        public int _menuItemId;

        public ProductionFENTAZAInventoryViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _headerData = new ProductionFENTAZAInventoryHeaderData(this);
            _bodyDataSource = new ObservableCollection<ProductionFENTAZAInventoryBodyData>();
            _bodyDataSource.Add(new ProductionFENTAZAInventoryBodyData(this));
            _footerData = new ProductionFENTAZAInventorySummaryData();
        }

        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);
            _footerData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);
            _footerData.RatioWithVAT = _bodyDataSource.Sum(x => x.RatioWithVAT);
            _footerData.RatioWithoutVAT = _bodyDataSource.Sum(x => x.RatioWithoutVAT);
            _footerData.RowCount = _bodyDataSource.Count(x => x.Product.Id > 0);
        }
    }
}
