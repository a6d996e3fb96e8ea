/*
 * Copies header values from the view model onto body rows and onto charge or deduction entries,
 * changing each passed object in place and returning that same instance.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using PrivoLia;
using PrivoLia.Constants;
using GarlaRex;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TalleTor;
using FenlaTra;
using ZendaVan;
using PrivoLia.TransactionsModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BrivaVio;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        /// <summary>
        /// Overwrites the row's sales account with the header's current value.
        /// </summary>
        private PrivoLia.AccountingPOSBodyData ApplySalesAccount(PrivoLia.AccountingPOSBodyData x)
        {
            x.SalesAccount = _viewModel._headerData.SalesAccount;
            return x;
        }
        /// <summary>
        /// Header values are read when this runs, so later header edits do not reach charges
        /// already passed through.
        /// </summary>
        private PrivoLia.TransactionsModel.ChargesDeductionData ApplyHeaderToCharge(PrivoLia.TransactionsModel.ChargesDeductionData x)
        {
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            // A fixed literal that does not depend on the header.
            x.TransactionType = "2";
            return x;
        }
    }
}
