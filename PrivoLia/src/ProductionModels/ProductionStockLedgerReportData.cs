using System;
using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// One row of the production stock ledger report (a voucher's quantity and value received
    /// and issued, with the running balance), and the summary row that holds the picked product
    /// and dates.
    /// </summary>
    public class ProductionStockLedgerReportData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public int RNo { get; set; }
        public string Date { get; set; } = string.Empty;
        public string VS { get; set; } = string.Empty;
        public string VN { get; set; } = string.Empty;
        public string VoucherNo { get; set; } = string.Empty;
        public string VoucherType { get; set; } = string.Empty;
        public string RefBillNo { get; set; } = string.Empty;
        public string Branch { get; set; } = string.Empty;
        public string BranchZone { get; set; } = string.Empty;
        public string Location { get; set; } = string.Empty;
        public string StorageBin { get; set; } = string.Empty;
        public string BaseUnit { get; set; } = string.Empty;
        public string Color { get; set; } = string.Empty;
        public string Grade { get; set; } = string.Empty;

        private decimal receivedQty, receivedValue, issuedQty, issuedValue, balanceQty;
        public decimal ReceivedQty { get { return receivedQty; } set { receivedQty = value; FirePropertyChanged("ReceivedQty"); } }
        public decimal ReceivedValue { get { return receivedValue; } set { receivedValue = value; FirePropertyChanged("ReceivedValue"); } }
        public decimal IssuedQty { get { return issuedQty; } set { issuedQty = value; FirePropertyChanged("IssuedQty"); } }
        public decimal IssuedValue { get { return issuedValue; } set { issuedValue = value; FirePropertyChanged("IssuedValue"); } }
        public decimal BalanceQty { get { return balanceQty; } set { balanceQty = value; FirePropertyChanged("BalanceQty"); } }

        // The summary row: the product and the dates the view binds.
        private CommonMstData product;
        private DateTime? fromDate = DateTime.Now, toDate = DateTime.Now;
        public CommonMstData Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }
        public DateTime? FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime? ToDate { get { return toDate; } set { toDate = value; FirePropertyChanged("ToDate"); } }
        public string FromDateAsyyyyMMdd { get { return fromDate.HasValue ? fromDate.Value.ToString("yyyy-MM-dd") : string.Empty; } }
        public string ToDateAsyyyyMMdd { get { return toDate.HasValue ? toDate.Value.ToString("yyyy-MM-dd") : string.Empty; } }
    }
}
