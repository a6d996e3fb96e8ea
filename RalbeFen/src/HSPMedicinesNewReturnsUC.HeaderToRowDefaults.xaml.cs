/*
 * Copies header values from the view model onto row objects: the contra account onto a medicines
 * return body row, and exchange rate, date and tax class onto a charge or deduction row. Each
 * helper changes the passed object in place and returns that same object.
 */
namespace RalbeFen
{
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Controls;
	
    using DevExpress.Xpf.Grid;
    using TalleTor.Helpers;
    using GarlaRex;
    using TalleTor;
    using TalleTor.DataModel;
    using PrivoLia.TransactionsModel;
    using TalleTor.Rules;
    using PrivoLia.HospitalManagementModel;

    public partial class HSPMedicinesNewReturnsUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        private HSPMedicinesReturnsNewBodyData ApplyHeaderContraAccount(HSPMedicinesReturnsNewBodyData x)
        {
            x.ContraAccount = this._viewModel._headerData.ContraAccount;
            return x;
        }

        private ChargesDeductionData ApplyHeaderToChargeDeduction(ChargesDeductionData x)
        {
            x.ExchangeRate = this._viewModel._headerData.ExchangeRate;
            x.Date = this._viewModel._headerData.Date;
            x.TaxClass = this._viewModel._headerData.TaxClass;
            // Transaction type is fixed here and is not read from the header.
            x.TransactionType = "2";
            return x;
        }
    }
}
