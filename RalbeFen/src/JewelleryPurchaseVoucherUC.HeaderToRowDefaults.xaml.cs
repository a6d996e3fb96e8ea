/*
 * Copies voucher header values from the view model onto opening-stock body rows and charge rows,
 * changing each row and returning it.
 */
using PrivoLia;
using TalleTor.DataModel;
using TalleTor.Rules;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryPurchaseVoucherUC.xaml
    /// </summary>
    public partial class JewelleryPurchaseVoucherUC : UserControl, ITransaction
    {
        /// <summary>
        /// Returns the same instance it was given, already changed.
        /// </summary>
        private JewelleryOpeningStockBodyData SetContraAccount(JewelleryOpeningStockBodyData x)
        {
            x.ContraAccount = _viewModel._headerData.ContraAccount;
            return x;
        }

        private ChargesDeductionData SetChargeHeaderDefaults(ChargesDeductionData x)
        {
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            // Set to a fixed code rather than taken from the header.
            x.TransactionType = "2";
            return x;
        }
    }
}
