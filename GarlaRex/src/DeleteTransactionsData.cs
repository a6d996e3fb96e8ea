namespace GarlaRex
{
    /// <summary>
    /// One voucher listed by the delete transaction windows: its voucher series and number, and
    /// Select (1 when the row is checked for deletion, else 0).
    /// </summary>
    public class DeleteTransactionsData
    {
        public string VS { get; set; }
        public int VN { get; set; }
        public int Select { get; set; }
    }
}
