/*
 * Copies the view model's header exchange rate, date and tax class onto a charges/deductions
 * record and sets its transaction type code.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using DXGrid = DevExpress.Xpf.Grid;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System.Windows.Controls;

namespace RalbeFen
{
    public partial class SalesInvoicePFWRUC : UserControl, ITransaction
    {
        private ChargesDeductionData ApplyHeaderDefaults(ChargesDeductionData x)
        {
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            x.TransactionType = "2";

            // The record passed in is changed in place and returned, so a caller can use the call
            // inline.
            return x;
        }
    }
}
