/*
 * Stamps invoice header values onto charge/deduction rows and accounting body rows, and tests a
 * record against the header's party state; each helper changes the object it is given and returns
 * that same object.
 */
using PrivoLia.TransactionsModel;
using TalleTor.DataModel;
using TalleTor.Rules;
using System.Windows.Controls;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesInvoicesUC.xaml
    /// </summary>
    public partial class SalesInvoicesUC : UserControl, ITransaction, ITransEInv
    {
        private ChargesDeductionData ApplyHeaderToChargesDeduction(ChargesDeductionData x)
        {
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            // The transaction type is fixed rather than taken from the header.
            x.TransactionType = "2";
            return x;
        }

        private AccountingSalesBodyData ApplyContraAccount(AccountingSalesBodyData x)
        {
            x.ContraAccount = _viewModel._headerData.ContraAccount;
            return x;
        }

        /// <summary>
        /// Exact, case-sensitive string match.
        /// </summary>
        private bool IsPartyState(PrivoLia.CommonMstData x) => x.Name.Equals(_viewModel._headerData.PartyState);

    }
}
