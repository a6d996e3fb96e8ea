using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the FENTAZA packs-wise stock ledger and stock balances reports (packs received,
    /// issued and the running balance of packs, with the product's attributes), and the summary
    /// row that holds the picked product and dates.
    /// </summary>
    public class ProductionFENTAZAPacksWiseStockLedgerReportData : INotifyPropertyChanged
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
        public string Time { get; set; } = string.Empty;
        public string VoucherType { get; set; } = string.Empty;
        public string RefBillNo { get; set; } = string.Empty;
        public string Branch { get; set; } = string.Empty;
        public string Location { get; set; } = string.Empty;
        public string StorageBin { get; set; } = string.Empty;
        public string Party { get; set; } = string.Empty;
        public string ProductGroup { get; set; } = string.Empty;
        public string ProductCode { get; set; } = string.Empty;
        public string ProductDescription { get; set; } = string.Empty;
        public string FinishedProduct { get; set; } = string.Empty;
        public string BaseUnit { get; set; } = string.Empty;
        public string Brand { get; set; } = string.Empty;
        public string Category { get; set; } = string.Empty;
        public string SubCategory { get; set; } = string.Empty;
        public string Color { get; set; } = string.Empty;
        public string SizeSet { get; set; } = string.Empty;
        public string Pattern { get; set; } = string.Empty;

        private decimal receivedNoofPacks, receivedValue, issuedNoofPacks, issuedValue, balanceNoofPacks;
        public decimal ReceivedNoofPacks { get { return receivedNoofPacks; } set { receivedNoofPacks = value; FirePropertyChanged("ReceivedNoofPacks"); } }
        public decimal ReceivedValue { get { return receivedValue; } set { receivedValue = value; FirePropertyChanged("ReceivedValue"); } }
        public decimal IssuedNoofPacks { get { return issuedNoofPacks; } set { issuedNoofPacks = value; FirePropertyChanged("IssuedNoofPacks"); } }
        public decimal IssuedValue { get { return issuedValue; } set { issuedValue = value; FirePropertyChanged("IssuedValue"); } }
        public decimal BalanceNoofPacks { get { return balanceNoofPacks; } set { balanceNoofPacks = value; FirePropertyChanged("BalanceNoofPacks"); } }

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
