using System;

namespace PrivoLia
{
    /// <summary>
    /// The totals of an imported vehicle purchase (ImportAutoPurchaseViewModel), as its footer
    /// update and saving fill and read them.
    /// </summary>
    public class ImportAutoPurchaseSummaryData
    {
        ImportAutoPurchaseViewModel _viewModel;

        public ImportAutoPurchaseSummaryData(ImportAutoPurchaseViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal Qty { get; set; }
        public decimal Gross { get; set; }
        public decimal Disc { get; set; }
        public decimal GrossMinusDisc { get; set; }
        public decimal AssVal { get; set; }
        public decimal VAT { get; set; }
        public decimal CST { get; set; }
        public decimal Net { get; set; }
        public decimal Charges { get; set; }
        public decimal Deductions { get; set; }
        public decimal BillDiscRate { get; set; }
        public decimal BillDisc { get; set; }
        public decimal AddlDisc { get; set; }
        public decimal Roundoff { get; set; }
        public MstType RoundoffType { get; set; } = new MstType();
        public decimal Payments { get; set; }
        public decimal Adjusted { get; set; }

        /// <summary>
        /// Net plus charges, less deductions and the bill discount, rounded to the rupee by the
        /// round-off type ("Nearest Next Rupee" up, "Lowest Rupee" down, any other to the nearest),
        /// as the import sales summary rounds it.
        /// </summary>
        public decimal BillValue
        {
            get
            {
                decimal value = Net + Charges - Deductions - BillDisc;
                if (RoundoffType != null && RoundoffType.Name == "Nearest Next Rupee")
                    return Decimal.Ceiling(value);
                if (RoundoffType != null && RoundoffType.Name == "Lowest Rupee")
                    return Decimal.Floor(value);
                return Decimal.Round(value, 0, MidpointRounding.AwayFromZero);
            }
        }

        public decimal Balance { get { return BillValue - Adjusted - Payments; } }
        public decimal TDSAmounttoDeduct { get; set; }
    }
}
