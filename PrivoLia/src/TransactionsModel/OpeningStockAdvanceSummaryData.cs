namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// The totals row of the advanced opening stock: the opening stock totals and the two value
    /// ratios.
    /// </summary>
    public class OpeningStockAdvanceSummaryData : OpeningStockSummaryData
    {
        private decimal _ratioWithVAT = decimal.Zero;
        private decimal _ratioWithoutVAT = decimal.Zero;

        public decimal RatioWithVAT { get { return _ratioWithVAT; } set { _ratioWithVAT = value; FirePropertyChanged("RatioWithVAT"); } }
        public decimal RatioWithoutVAT { get { return _ratioWithoutVAT; } set { _ratioWithoutVAT = value; FirePropertyChanged("RatioWithoutVAT"); } }

        /// <summary>The number of rows printed (the opening stock screen sets it before printing).</summary>
        public int RowCount { get; set; }
    }
}
