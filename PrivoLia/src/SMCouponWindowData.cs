using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One coupon of the coupon payment screen: the coupon, how many, its denomination, the total and
    /// a narration.
    /// </summary>
    public class SMCouponWindowData : INotifyPropertyChanged
    {
        private CommonMstData coupons = new CommonMstData();
        private decimal qty = decimal.Zero;
        private decimal denomination = decimal.Zero;
        private decimal total = decimal.Zero;
        private string narration = string.Empty;

        public CommonMstData Coupons
        {
            get { return coupons; }
            set { coupons = value; FirePropertyChanged("Coupons"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public decimal Denomination
        {
            get { return denomination; }
            set { denomination = value; FirePropertyChanged("Denomination"); }
        }

        public decimal Total
        {
            get { return total; }
            set { total = value; FirePropertyChanged("Total"); }
        }

        public string Narration
        {
            get { return narration; }
            set { narration = value; FirePropertyChanged("Narration"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
