namespace TalleTor.DataModel
{
    /// <summary>
    /// The fiscal signing device (ESD): its address and point-of-sale details, as the invoice
    /// upload reads them, and the fiscal data it answers for a signed invoice (terminal,
    /// invoice code and number, fiscal code and the yyyyMMddHHmmss time).
    /// </summary>
    public class ESDJSNData
    {
        public string IPAddress { get; set; }
        public int PortNumber { get; set; }
        public string PosModel { get; set; }
        public string PosSerialNumber { get; set; }
        public string PosSoftVersion { get; set; }
        public string PosVendor { get; set; }
        public string TerminalId { get; set; }
        public string InvoiceCode { get; set; }
        public string InvoiceNumber { get; set; }
        public string FiscalCode { get; set; }
        public string InvoiceTime { get; set; }
    }
}
