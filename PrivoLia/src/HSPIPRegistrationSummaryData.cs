namespace PrivoLia
{
    /// <summary>
    /// The payment of an in-patient registration (HSPIPRegistrationViewModel): the admission fee,
    /// how it is paid and what is refunded or left; saved and read back as the collection.
    /// </summary>
    public class HSPIPRegistrationSummaryData
    {
        public decimal AdmitFee { get; set; }
        public decimal Cash { get; set; }
        public decimal Card { get; set; }
        public decimal Refund { get; set; }
        public decimal Balance { get; set; }
    }
}
