/*
 * Fills default values on charge-and-deduction rows and body rows from the view model's header
 * data; each helper changes the row it receives and returns that same row.
 */
using TalleTor;
using TalleTor.DataModel;
using System.Windows;
using System.Windows.Controls;
using System.Net.Http;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Bars;
using PrivoLia;
using DevExpress.Xpf.Core;
using GarlaRex;
using FensaLia;
using DevExpress.Xpf.Printing;
using PrivoLia.TransactionsModel;
using ZendaVan;
using Newtonsoft.Json;
using Excel = Microsoft.Office.Interop.Excel;
namespace RalbeFen
{
    public partial class AccountingPOSAdvancedUC : UserControl
    {
        /// <summary>
        /// Date and tax class come from the header, the exchange rate is fixed at 1, and the
        /// transaction type is set to "1".
        /// </summary>
        private SMChargesAndDeductionsData jax(SMChargesAndDeductionsData x)
        {
            x.ExchangeRate = 1;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            x.TransactionType = "1";

            return x;
        }
        private AccountingPOSAdvancedBodyData jay(AccountingPOSAdvancedBodyData x)
        {
            x.Party = _viewModel._headerData.Party;
            x.SalesAccount = _viewModel._headerData.SalesAccount;
            // SalesRate copies the row's current Rate, so Rate must already be set before this
            // runs.
            x.SalesRate = x.Rate;

            return x;
        }
    }
}
