/*
 * Result of one signing call. The first three properties hold the raw HTTP status code, status
 * text and body, and the rest are fields parsed from a successful reply.
 */
namespace ZendaVan.VEFD
{
    public class VEFDResponseData
    {
        public int InvResponseCode { get; set; }
        public string InvResponseDesc { get; set; }
        public string InvResponse { get; set; }

        public string TerminalId { get; set; }
        public string PosSerialNumber { get; set; }

        public string InvoiceCode { get; set; }
        public string InvoiceNumber { get; set; }
        public string FiscalCode { get; set; }
        public string InvoiceTime { get; set; }
    }
}
