using System;
using System.ComponentModel;
using PrivoLia;

namespace ZendaVan.Settings
{
    /// <summary>
    /// One label line of the print barcode screen: the header entry (bound to its fields) and each
    /// queued row (shown in its grid, with the date as text in Date1) that goes to the barcode
    /// printer. The product's brand, category … columns of the grid are read by name and are not
    /// filled by the screen.
    /// </summary>
    public class PrintBarcodeData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private DateTime date = DateTime.Now;
        private CommonMstData product, unit, priceList;
        private string barcode = string.Empty, consignmentNo = string.Empty, partNo2 = string.Empty, narration = string.Empty;
        private decimal qty, rate;
        private int barcodeDoublePanel;

        public DateTime Date { get { return date; } set { date = value; OnPropertyChanged("Date"); } }
        public string Date1 { get; set; }
        public CommonMstData Product { get { return product; } set { product = value; OnPropertyChanged("Product"); } }
        public CommonMstData Unit { get { return unit; } set { unit = value; OnPropertyChanged("Unit"); } }
        public CommonMstData PriceList { get { return priceList; } set { priceList = value; OnPropertyChanged("PriceList"); } }
        public string Barcode { get { return barcode; } set { barcode = value; OnPropertyChanged("Barcode"); } }
        public decimal Qty { get { return qty; } set { qty = value; OnPropertyChanged("Qty"); } }
        public decimal Rate { get { return rate; } set { rate = value; OnPropertyChanged("Rate"); } }
        public string ConsignmentNo { get { return consignmentNo; } set { consignmentNo = value; OnPropertyChanged("ConsignmentNo"); } }
        public string PartNo2 { get { return partNo2; } set { partNo2 = value; OnPropertyChanged("PartNo2"); } }
        public string Narration { get { return narration; } set { narration = value; OnPropertyChanged("Narration"); } }
        public int BarcodeDoublePanel { get { return barcodeDoublePanel; } set { barcodeDoublePanel = value; OnPropertyChanged("BarcodeDoublePanel"); } }
        public string Brand { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public string Type { get; set; }
        public string SubType { get; set; }
        public string Style { get; set; }
        public string Variant { get; set; }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
