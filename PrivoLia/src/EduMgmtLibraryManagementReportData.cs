using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Row of the library reports (books issued to, received from and pending with students), filled
    /// by column name from what the report procedure returns; FromDate and ToDate are the period of
    /// the selection panel.
    /// </summary>
    public class EduMgmtLibraryManagementReportData : INotifyPropertyChanged
    {
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;

        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public int RNo { get; set; }
        public string Date { get; set; } = string.Empty;
        public string VS { get; set; } = string.Empty;
        public string VN { get; set; } = string.Empty;
        public string VoucherNo { get; set; } = string.Empty;
        public string AgainstVNo { get; set; } = string.Empty;
        public string AgainstVDate { get; set; } = string.Empty;
        public string Time { get; set; } = string.Empty;
        public string Branch { get; set; } = string.Empty;
        public string BranchZone { get; set; } = string.Empty;
        public string Currency { get; set; } = string.Empty;
        public string ExchangeRateType { get; set; } = string.Empty;
        public string Location { get; set; } = string.Empty;
        public string StorageBin { get; set; } = string.Empty;
        public string Student { get; set; } = string.Empty;
        public string AdmissionNo { get; set; } = string.Empty;
        public string Class { get; set; } = string.Empty;
        public string Section { get; set; } = string.Empty;
        public string Remarks { get; set; } = string.Empty;
        public string Product { get; set; } = string.Empty;
        public string ProductGroup { get; set; } = string.Empty;
        public string ProductCode { get; set; } = string.Empty;
        public string ProductDescription { get; set; } = string.Empty;
        public string Brand { get; set; } = string.Empty;
        public string Category { get; set; } = string.Empty;
        public string SubCategory { get; set; } = string.Empty;
        public string Color { get; set; } = string.Empty;
        public string Size { get; set; } = string.Empty;
        public string ConsignmentNo { get; set; } = string.Empty;
        public string PartNo2 { get; set; } = string.Empty;
        public string BaseUnit { get; set; } = string.Empty;
        public string Unit { get; set; } = string.Empty;
        public string Executive { get; set; } = string.Empty;
        public string RefBillNo { get; set; } = string.Empty;
        public string RefBillDate { get; set; } = string.Empty;
        public string LRNo { get; set; } = string.Empty;
        public string LRDate { get; set; } = string.Empty;
        public string LineInfo { get; set; } = string.Empty;
        public string Narration1 { get; set; } = string.Empty;
        public string DueDate { get; set; } = string.Empty;
        public decimal ExchangeRate { get; set; }
        public decimal CF { get; set; }
        public decimal Qty { get; set; }
        public decimal QtyInBase { get; set; }
        public decimal RaisedQty { get; set; }
        public decimal PendingQty { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
