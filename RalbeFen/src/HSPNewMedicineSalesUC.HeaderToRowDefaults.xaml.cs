/*
 * Copies settings from the view model's header data onto individual records, changing each passed
 * object in place and returning that same instance so calls can be chained.
 */
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using System.Data.SqlClient;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using TalleTor.DataModel;
using TalleTor.Rules;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPNewMedicineSalesUC.xaml
    /// </summary>
    public partial class HSPNewMedicineSalesUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        private ChargesDeductionData ApplyHeaderToChargesDeduction(ChargesDeductionData data)
        {
            data.ExchangeRate = _viewModel._headerData.ExchangeRate;
            data.Date = _viewModel._headerData.Date;
            data.TaxClass = _viewModel._headerData.TaxClass;
            // A fixed code that overwrites whatever the caller set; it does not come from the
            // header.
            data.TransactionType = "2";
            return data;
        }
        private PrivoLia.HospitalManagementModel.HSPMedicinesSalesBodyData ApplyContraAccount(PrivoLia.HospitalManagementModel.HSPMedicinesSalesBodyData data)
        {
            // Only the contra account is copied onto sales body rows.
            data.ContraAccount = _viewModel._headerData.ContraAccount;
            return data;
        }
    }
}
