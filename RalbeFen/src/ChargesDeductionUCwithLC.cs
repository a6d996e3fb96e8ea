using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using System;
using System.Collections.ObjectModel;

namespace RalbeFen
{
    /// <summary>
    /// The charges and deductions window of a purchase that spreads the charges over the landed cost:
    /// the charges window over the voucher's own charges, with the charges header (by value or by
    /// quantity) it keeps beside them.
    /// </summary>
    public class ChargesDeductionUCwithLC : ChargesDeductionsUC
    {
        public CustomWindow cwin;
        public ChargesDeductionData _headerData;

        public ChargesDeductionUCwithLC(ObservableCollection<ChargesDeductionData> chargesDeductionDataSource, ChargesDeductionData headerData,
            decimal exchangeRate, DateTime date, CommonMstData taxClass, string transactionType)
            : base(exchangeRate, date, taxClass, transactionType)
        {
            if (chargesDeductionDataSource != null && chargesDeductionDataSource.Count > 0)
            {
                _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>(chargesDeductionDataSource);
                dgBody.ItemsSource = _chargesDeductionDataSource;
            }
            _headerData = headerData;
            cwin = new CustomWindow(this, "Ok", "Close", "Charges Deductions");
            cwin.Width = 900;
            cwin.Height = 400;
        }
    }
}
