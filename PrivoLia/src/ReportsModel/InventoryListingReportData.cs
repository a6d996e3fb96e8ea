using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// One product row of the inventory listing report.
    /// </summary>
    public class InventoryListingReportData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private int rNo = 0;
        public int RNo { get { return rNo; } set { rNo = value; FirePropertyChanged("RNo"); } }

        private string product = string.Empty;
        public string Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }

        private string productHSN = string.Empty;
        public string ProductHSN { get { return productHSN; } set { productHSN = value; FirePropertyChanged("ProductHSN"); } }

        private decimal qty = 0;
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }

        private decimal rate = 0;
        public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanged("Rate"); } }

        private decimal gross = 0;
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }

        private decimal net = 0;
        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }

        // The pending report screens' summary: the picked dates, as the filter takes them.
        private DateTime? fromDate, toDate, asAtDate;
        public DateTime? FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime? ToDate { get { return toDate; } set { toDate = value; FirePropertyChanged("ToDate"); } }
        public DateTime? AsAtDate { get { return asAtDate; } set { asAtDate = value; FirePropertyChanged("AsAtDate"); } }
        public string FromDateAsyyyyMMdd { get { return fromDate.HasValue ? fromDate.Value.ToString("yyyy-MM-dd") : string.Empty; } }
        public string ToDateAsyyyyMMdd { get { return toDate.HasValue ? toDate.Value.ToString("yyyy-MM-dd") : string.Empty; } }
        public string AsAtDateAsyyyyMMdd { get { return asAtDate.HasValue ? asAtDate.Value.ToString("yyyy-MM-dd") : string.Empty; } }
    }
}
