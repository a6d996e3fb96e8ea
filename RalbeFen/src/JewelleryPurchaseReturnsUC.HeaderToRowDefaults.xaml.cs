/*
 * Copies values from the view model's header data onto a body row or a charges row, changing the
 * passed object in place and returning that same instance for use in a projection.
 */
using PrivoLia;
using GarlaRex;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using PrivoLia.TransactionsModel;
using RalbeFen.Jewellery;
using Microsoft.Office.Interop.Excel;
using DevExpress.Xpf.Editors;
using Microsoft.CSharp.RuntimeBinder;
using ValdaVio;
using FenlaTra;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryPurchaseReturnsUC.xaml
    /// </summary>
    public partial class JewelleryPurchaseReturnsUC : System.Windows.Controls.UserControl, ITransaction
    {
        /// <summary>
        /// Only the contra account is taken from the header, so a change to the header afterwards
        /// is not seen by rows already processed.
        /// </summary>
        private JewelleryOpeningStockBodyData ApplyHeaderContraAccount(JewelleryOpeningStockBodyData x)
        {
            x.ContraAccount = _viewModel._headerData.ContraAccount;
            return x;
        }

        private ChargesDeductionData ApplyHeaderToCharges(ChargesDeductionData x)
        {
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            // Any transaction type the row already held is replaced by the fixed string "1".
            x.TransactionType = "1";
            return x;
        }
    }
}
