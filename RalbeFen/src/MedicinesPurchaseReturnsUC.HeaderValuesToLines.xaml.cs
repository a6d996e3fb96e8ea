/*
 * Copies header values from the view model onto body lines and charge/deduction lines, mutating
 * each passed line in place and returning that same instance.
 */
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

using GarlaRex;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json;
using Microsoft;

namespace RalbeFen
{
    public partial class MedicinesPurchaseReturnsUC : System.Windows.Controls.UserControl, ITransaction
    {
        /// <summary>
        /// Only the contra account comes from the header, and the line's other fields are left as
        /// they were.
        /// </summary>
        MedicinesPurchaseVouchersBodyData ApplyHeaderContraAccount(MedicinesPurchaseVouchersBodyData x)
        {
            x.ContraAccount = _viewModel._headerData.ContraAccount;
            return x;
        }

        ChargesDeductionData ApplyHeaderToChargeDeduction(ChargesDeductionData x)
        {
            // These assignments overwrite whatever the charge line already held.
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            // The transaction type is always set to "1", whatever the header holds.
            x.TransactionType = "1";
            return x;
        }
    }
}
