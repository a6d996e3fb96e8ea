/*
 * Two helpers copy values from the view model's header data onto a body line or a charge line.
 * Each changes the object it is given and returns that same instance, so it can be used inside a
 * projection.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using PrivoLia.JewelleryModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Jewellery;
using RalbeFen.Masters;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using DataTable = System.Data.DataTable;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesReturnsUC.xaml
    /// </summary>
    public partial class JewellerySalesReturnsUC : UserControl, ITransaction
    {
        private JewellerySalesInvoicesBodyData ApplyHeaderContraAccount(JewellerySalesInvoicesBodyData x)
        {
            // Only the contra account is taken from the header; every other field of the line
            // keeps its value.
            x.ContraAccount = _viewModel._headerData.ContraAccount;
            return x;
        }

        private ChargesDeductionData ApplyHeaderToCharge(ChargesDeductionData x)
        {
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            // Unlike the other three fields, the transaction type is a fixed code and not read
            // from the header.
            x.TransactionType = "2";
            return x;
        }
    }
}
