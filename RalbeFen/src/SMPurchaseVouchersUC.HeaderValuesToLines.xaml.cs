/*
 * Copies values from the view model's header data onto line objects. Each helper changes the
 * object it is given in place and returns that same instance, so it can be used directly inside a
 * projection over lines.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using TalleTor;
using TalleTor.DataModel;
using FenlaTra;
using ZendaVan;
using Microsoft.Office.Interop.Excel;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RalbeFen
{
    public partial class SMPurchaseVouchersUC : UserControl
    {
        private SMChargesAndDeductionsData ApplyHeaderToCharge(SMChargesAndDeductionsData x)
        {
            // The exchange rate and transaction type are fixed values here, not taken from the
            // header.
            x.ExchangeRate = 1;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            x.TransactionType = "1";
            return x;
        }
        private SMPurchaseVouchersBodyData ApplyHeaderContraAccount(SMPurchaseVouchersBodyData x)
        {
            x.ContraAccount = _viewModel._headerData.ContraAccount;
            return x;
        }
    }

}
