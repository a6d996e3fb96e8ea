using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The vehicle sales invoice's footers and new grid rows: the members its lines call that
    /// no other piece holds.
    /// </summary>
    public partial class AutoSalesViewModel
    {
        /// <summary>
        /// Totals the vehicle lines into the footer.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _footerData.MRPMinusRate = _bodyDataSource.Sum(x => x.MRPMinusRate);
            _footerData.MRPAmountMinusGross = _bodyDataSource.Sum(x => x.MRPAmountMinusGross);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
        }

        /// <summary>
        /// Totals the products (accessories) lines into their footer; their net reaches the
        /// bill's footer as ProductsNet.
        /// </summary>
        public void UpdateFooterDataForProductsGrid()
        {
            _autoFooterData.Qty = _autoBodyDataSource.Sum(x => x.Qty);
            _autoFooterData.Gross = _autoBodyDataSource.Sum(x => x.Gross);
            _autoFooterData.Disc = _autoBodyDataSource.Sum(x => x.Disc);
            _autoFooterData.GrossMinusDisc = _autoBodyDataSource.Sum(x => x.GrossMinusDisc);
            _autoFooterData.AssVal = _autoBodyDataSource.Sum(x => x.AssVal);
            _autoFooterData.ST = _autoBodyDataSource.Sum(x => x.ST);
            _autoFooterData.VAT = _autoBodyDataSource.Sum(x => x.VAT);
            _autoFooterData.CST = _autoBodyDataSource.Sum(x => x.CST);
            _autoFooterData.Cess = _autoBodyDataSource.Sum(x => x.Cess);
            _autoFooterData.Net = _autoBodyDataSource.Sum(x => x.Net);
            _footerData.ProductsNet = _autoFooterData.Net;
        }

        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            _bodyDataSource.Add(new AutoSalesBodyData(this));
        }

        public void AddNewRowToTheProductDataGridWithHeaderMstValues()
        {
            _autoBodyDataSource.Add(new AutoProductsBodyData(this));
        }
    }
}
