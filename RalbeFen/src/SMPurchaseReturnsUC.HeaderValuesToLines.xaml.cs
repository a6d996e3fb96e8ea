/*
 * Copies header values from the view model onto line records; each helper changes the object
 * passed in and returns that same instance.
 */
using System.Dynamic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Microsoft.Office;
using DevExpress.Xpf.Editors;
using DevExpress.Data.Filtering;
using Newtonsoft.Json;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Net.Http;
using ValdaVio;
using Microsoft.Office.Interop.Excel;
using TalleTor.DataModel;
using PrivoLia;

namespace RalbeFen
{
    public partial class SMPurchaseReturnsUC : UserControl
    {
        /// <summary>
        /// Only the contra account comes from the header here.
        /// </summary>
        private SMPurchaseVouchersBodyData SetContraAccount(SMPurchaseVouchersBodyData x)
        {
            x.ContraAccount = _viewModel._headerData.ContraAccount;
            return x;
        }

        private SMChargesAndDeductionsData PrepareChargeRow(SMChargesAndDeductionsData x)
        {
            // The exchange rate is fixed at 1, not read from the header.
            x.ExchangeRate = 1;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            x.TransactionType = "1";
            return x;
        }
    }
}
