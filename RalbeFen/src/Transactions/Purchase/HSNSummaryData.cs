namespace RalbeFen.Transactions
{
    /// <summary>
    /// One row of the HSN summary window of the purchase voucher: the HSN code, its unit and
    /// quantity, net and assessable value, and the GST rates and amounts.
    /// </summary>
    public class HSNSummaryData
    {
        public string HSN { get; set; }
        public string Unit { get; set; }
        public decimal Qty { get; set; }
        public decimal Net { get; set; }
        public decimal AV { get; set; }
        public decimal IGSTRate { get; set; }
        public decimal IGST { get; set; }
        public decimal CGSTRate { get; set; }
        public decimal CGST { get; set; }
        public decimal SGSTRate { get; set; }
        public decimal SGST { get; set; }
    }
}
