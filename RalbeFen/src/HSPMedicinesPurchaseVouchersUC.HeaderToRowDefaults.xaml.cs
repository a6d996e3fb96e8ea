/*
 * Copies values from the view model's header data onto rows: charge and deduction rows get the
 * header's exchange rate, date and tax class, and body rows get its contra account, and each
 * helper returns the row it updated.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using RalbeFen.Reports;
using log4net;
using Microsoft.Office.Interop.Excel;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesPurchaseVouchersUC.xaml
    /// </summary>
    public partial class HSPMedicinesPurchaseVouchersUC : UserControl, ITransaction
    {
        /// <summary>
        /// Header data must be set before this is called, because every assigned value is read from
        /// it.
        /// </summary>
        private ChargesDeductionData ApplyHeaderToChargesDeduction(ChargesDeductionData x)
        {
            x.ExchangeRate = _viewModel._headerData.ExchangeRate;
            x.Date = _viewModel._headerData.Date;
            x.TaxClass = _viewModel._headerData.TaxClass;
            // Set to a fixed value that does not come from the header.
            x.TransactionType = "1";

            return x;
        }

        private MedicinesPurchaseVouchersBodyData ApplyContraAccount(MedicinesPurchaseVouchersBodyData x)
        {
            x.ContraAccount = _viewModel._headerData.ContraAccount;

            return x;
        }
    }
}
