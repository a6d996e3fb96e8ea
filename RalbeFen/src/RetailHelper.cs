namespace RalbeFen
{
    using PrivoLia;

    /// <summary>
    /// The retail purchase screens' helper over the voucher's view model.
    /// </summary>
    public class RetailHelper
    {
        private RetailPurchaseVouchersABViewModel _viewModel;

        public RetailHelper(RetailPurchaseVouchersABViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// The rate written in the barcode specification's code, as the voucher prints it on barcodes.
        /// </summary>
        public string GetPurchaseRateTextByRate(decimal rate)
        {
            return _viewModel.GetPurchaseRateTextByRate(rate);
        }
    }
}
