using System;
using System.ComponentModel;

namespace RalbeFen
{
    /// <summary>
    /// One row of the item-wise executive-wise sales and purchase reports and the fast moving
    /// products reports, filled by attribute name from the report's columns; the summary row holds
    /// the period and the number of products to list (Top).
    /// </summary>
    public class ItemWiseExecutiveWiseSalesReportData : INotifyPropertyChanged
    {
        private DateTime fromDate = DateTime.Today;
        private DateTime toDate = DateTime.Today;
        private int top = 0;
        private decimal exchangeRate = decimal.Zero;
        private decimal gross = decimal.Zero;
        private decimal grossInCC = decimal.Zero;
        private decimal disc = decimal.Zero;
        private decimal discInCC = decimal.Zero;
        private decimal vAT = decimal.Zero;
        private decimal vATInCC = decimal.Zero;
        private decimal sT = decimal.Zero;
        private decimal sTInCC = decimal.Zero;
        private decimal cST = decimal.Zero;
        private decimal cSTInCC = decimal.Zero;
        private decimal net = decimal.Zero;
        private decimal netInCC = decimal.Zero;

        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }

        public string FromDateAsyyyyMMdd
        {
            get { return fromDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }

        public string ToDateAsyyyyMMdd
        {
            get { return toDate.ToString("yyyy-MM-dd"); }
        }

        public int Top
        {
            get { return top; }
            set { top = value; FirePropertyChanged("Top"); }
        }

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC"); }
        }

        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value; FirePropertyChanged("DiscInCC"); }
        }

        public decimal VAT
        {
            get { return vAT; }
            set { vAT = value; FirePropertyChanged("VAT"); }
        }

        public decimal VATInCC
        {
            get { return vATInCC; }
            set { vATInCC = value; FirePropertyChanged("VATInCC"); }
        }

        public decimal ST
        {
            get { return sT; }
            set { sT = value; FirePropertyChanged("ST"); }
        }

        public decimal STInCC
        {
            get { return sTInCC; }
            set { sTInCC = value; FirePropertyChanged("STInCC"); }
        }

        public decimal CST
        {
            get { return cST; }
            set { cST = value; FirePropertyChanged("CST"); }
        }

        public decimal CSTInCC
        {
            get { return cSTInCC; }
            set { cSTInCC = value; FirePropertyChanged("CSTInCC"); }
        }

        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; FirePropertyChanged("NetInCC"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
