/*
 * Copies values from the view model's header data onto purchase voucher body rows and charge or
 * deduction rows, and matches master records against the header's party state. Each helper changes
 * and returns the object it receives, so it suits per-item mapping.
 */
#region Using namespace

using System;
using System.Windows;
using System.Windows.Controls;

using GarlaRex;
using PrivoLia;
using ValdaVio;
using DevExpress.Xpf.Grid;
using FensaLia;
using TalleTor.Helpers;
using Microsoft.Office.Interop.Excel;
using PrivoLia.TransactionsModel;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.Rules;

#endregion

namespace RalbeFen.Transactions
{
    public partial class PurchaseReturnsUC : UserControl, ITransaction, ITransEInv
    {
        private PurchaseVouchersBodyData ApplyContraAccount(PurchaseVouchersBodyData x)
        {
            x.ContraAccount = _viewModel._headerData.ContraAccount;
            return x;
        }

        private ChargesDeductionData ApplyHeaderToChargeDeduction(ChargesDeductionData x)
        {
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            // The transaction type is fixed here rather than taken from the header.
            x.TransactionType = "1";
            return x;
        }

        /// <summary>
        /// Case-sensitive ordinal match; a null Name throws.
        /// </summary>
        private bool IsPartyState(CommonMstData x) => x.Name.Equals(_viewModel._headerData.PartyState);
    }
}
