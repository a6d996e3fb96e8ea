/*
 * Copies values from the view model's header data onto a charge/deduction row and onto a purchase
 * voucher body row. Each helper changes the object it is given and returns that same object, so
 * header values should be set before rows pass through.
 */
#region<Namespaces>
using System;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;
using DevExpress.Data;
using PrivoLia;
using TalleTor.Rules;
using PrivoLia.TransactionsModel;

using Microsoft.Office.Interop.Excel;
using static System.Windows.Visibility;
using TalleTor.DataModel;
using ZendaVan;
using static System.Convert;
using GarlaRex;
#pragma warning disable CA1200
#pragma warning disable IDE0008
#pragma warning disable IDE0018
#pragma warning disable CA1305
#pragma warning disable CA1801
#pragma warning disable IDE0060
#pragma warning disable IDE0063
#pragma warning disable IDE0074
#pragma warning disable IDE0059
#endregion

namespace RalbeFen.Transactions {
    public partial class PurchaseVouchersUC : System.Windows.Controls.UserControl, ITransaction {


        #region > Charges
        private ChargesDeductionData Charge(ChargesDeductionData x) {
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            // Every charge handled here gets the fixed transaction type code "1", replacing
            // whatever it held.
            x.TransactionType = "1";
            return x;
        }
        #endregion


        #region > Body
        private PurchaseVouchersBodyData Body(PurchaseVouchersBodyData x) {
            // Only the contra account comes from the header. Other body fields keep the row's own
            // values.
            x.ContraAccount = _viewModel._headerData.ContraAccount;
            return x;
        }
        #endregion
    }
}
