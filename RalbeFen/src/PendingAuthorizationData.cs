namespace RalbeFen
{
    /// <summary>
    /// The pending authorization entry of a voucher (its transaction, pending id and pending value),
    /// which the sales screens set off against the authorized voucher.
    /// </summary>
    public class PendingAuthorizationData
    {
        public long TransId { get; set; }
        public long PendingId { get; set; }
        public decimal Amount { get; set; }
    }
}
