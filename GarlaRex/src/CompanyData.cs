namespace GarlaRex
{
    /// <summary>
    /// The company's own GST details, as the e-invoice and e-way bill requests put them on the
    /// document (seller or buyer side).
    /// </summary>
    public class CompanyData
    {
        public string CompanyName { get; set; }
        public string GST { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string PIN { get; set; }
        public string StateCode { get; set; }
    }
}
