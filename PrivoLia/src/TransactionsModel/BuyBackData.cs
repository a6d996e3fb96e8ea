using System.ComponentModel;
using TalleTor.DataModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// One line of the buy-back grid of a sales invoice (BuyBackWindowUC): the goods taken back
    /// from the customer. Gross is Qty times Rate.
    /// </summary>
    public class BuyBackData : INotifyPropertyChanged
    {
        private CommonMstData product = new CommonMstData();
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal gross = 0;

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public CommonMstData Product
        {
            get { return product; }
            set { product = value ?? new CommonMstData(); FirePropertyChanged("Product"); }
        }

        public CommonMstData Brand { get; set; } = new CommonMstData();
        public CommonMstData Category { get; set; } = new CommonMstData();
        public CommonMstData Colour { get; set; } = new CommonMstData();
        public CommonMstData Size { get; set; } = new CommonMstData();
        public string StyleNo { get; set; } = string.Empty;
        public string PartNo2 { get; set; } = string.Empty;
        public string ConsignmentNo { get; set; } = string.Empty;
        public string Narration { get; set; } = string.Empty;

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); Gross = qty * rate; }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); Gross = qty * rate; }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
