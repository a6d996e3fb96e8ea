/*
 * Copies view-model header values onto body lines and charge/deduction rows, and tests whether a
 * master record matches the header's party state. The apply helpers change the passed object in
 * place and return that same instance.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Office.Interop.Excel;

using GarlaRex;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using ZendaVan.DataModel;
using PrivoLia;
using PrivoLia.Constants;
using PrivoLia.TransactionsModel;
using RalbeFen.Reports;

#endregion
#pragma warning disable

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesReturnsUC.xaml
    /// </summary>
    public partial class SalesReturnsUC : UserControl, ITransaction, ITransEInv
    {
        private SalesInvoicesBodyData ApplyHeaderContraAccount(SalesInvoicesBodyData x)
        {
            x.ContraAccount = _viewModel._headerData.ContraAccount;
            return x;
        }

        /// <summary>
        /// Each row gets the exchange rate, date and tax class the header holds at call time.
        /// </summary>
        private ChargesDeductionData ApplyHeaderToChargeDeduction(ChargesDeductionData x)
        {
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            // The same fixed code is written on every row, whatever value it held before.
            x.TransactionType = "2";
            return x;
        }

        /// <summary>
        /// string.Equals makes this match ordinal and case-sensitive.
        /// </summary>
        private bool IsPartyState(CommonMstData x) => x.Name.Equals(_viewModel._headerData.PartyState);
    }
}
