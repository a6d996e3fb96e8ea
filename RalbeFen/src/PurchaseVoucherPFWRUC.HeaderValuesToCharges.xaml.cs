/*
 * Fills a charge or deduction record with values taken from the purchase voucher header, so the
 * charge carries the voucher's own settings.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.MastersModel;
using PrivoLia.ReportsModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using BrivaVio;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ZendaVan;
using Microsoft.Office.Interop.Excel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using C = GarlaRex.ControlFactory;

namespace RalbeFen
{
    public partial class PurchaseVoucherPFWRUC : UserControl, ITransaction
    {
        /// <summary>
        /// Mutates and returns the same instance: exchange rate, date and tax class are copied from
        /// _viewModel._headerData, and TransactionType is set to "1". A null x or header throws.
        /// </summary>
        private ChargesDeductionData iuc(ChargesDeductionData x)
        {
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            x.TransactionType = "1";

            return x;

        }
    }
}
