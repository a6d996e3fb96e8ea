/*
 * Stamps a charge or deduction record with the exchange rate, date and tax class from the view
 * model's header data, so the record follows the header's values.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using FensaLia;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using ValdaVio;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for MaterialReceiptsPFWRUC.xaml
    /// </summary>
    public partial class MaterialReceiptsPFWRUC : UserControl, ITransaction
    {
        #region Private methods

        /// <summary>
        /// Changes the passed record in place and returns that same instance. It needs
        /// _viewModel._headerData to be set, or the first read throws.
        /// </summary>
        private ChargesDeductionData itx(ChargesDeductionData x)
        {
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            // Overwrites any transaction type already on the record with the fixed value "1".
            x.TransactionType = "1";

            return x;
        }
        #endregion
    }
}
