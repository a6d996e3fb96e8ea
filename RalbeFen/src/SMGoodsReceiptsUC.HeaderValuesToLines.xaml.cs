/*
 * Copies values from the view model's header data onto charge/deduction rows and purchase body
 * lines. Each method changes the object it is given and returns that same instance.
 */
using System.Data.SqlClient;
using System.Dynamic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;


using GarlaRex;
using PrivoLia;
using BrivaVio;
using TalleTor;
using TalleTor.DataModel;
using ZendaVan;
using ValdaVio;
using FensaLia;

using DevExpress.Data;
using DevExpress.Xpf.Grid;

using Microsoft.Office.Interop.Excel;

using Newtonsoft.Json;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SMGoodsReceiptsUC.xaml
    /// </summary>
    public partial class SMGoodsReceiptsUC : System.Windows.Controls.UserControl
    {
        #region "Column_Name_Variables"

        /// <summary>
        /// Both helpers read _viewModel._headerData, so this must be set before either is called.
        /// </summary>
        public SMPurchaseViewModel _viewModel;

        #endregion "Column_Name_Variables"

        private SMChargesAndDeductionsData ApplyHeaderToCharge(SMChargesAndDeductionsData x)
        {
            // The exchange rate is always set to 1, not taken from the header; the date and tax
            // class come from the header.
            x.ExchangeRate = 1;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            x.TransactionType = "1";
            return x;
        }

        /// <summary>
        /// Only the contra account is copied; every other field on the line is left as it was.
        /// </summary>
        private SMPurchaseBodyData ApplyHeaderContraAccount(SMPurchaseBodyData x)
        {
            x.ContraAccount = _viewModel._headerData.ContraAccount;
            return x;
        }
    }
}
