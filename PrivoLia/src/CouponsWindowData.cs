/*
 * Holds coupon entry values for binding, with the same Total rule as the coupon body class but no
 * account lookup: each setter stores its value and calls FirePropertyChanged, which raises the
 * event and then recomputes Total from Qty and Denomination or replaces a null Coupons.
 */
using TalleTor;
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public class CouponsWindowData : INotifyPropertyChanged
    {
        private CommonMstData coupons = new CommonMstData();
        private decimal qty = 0;
        private decimal denomination = 0;
        private decimal total = 0;
        private string narration = string.Empty;

        /// <summary>
        /// Has no default handler, so while nothing is subscribed the null check in
        /// FirePropertyChanged fails and neither the Total recalculation nor the null replacement
        /// for Coupons happens.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Coupons")
                    {
                        // Assigning through the setter re-enters this method, so the second pass
                        // sees a non-null value and stops.
                        if (Coupons == null)
                        {
                            Coupons = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Qty" || propertyName == "Denomination")
                    {
                        // Qty 4 and Denomination 25 give Total 100; a later change to either
                        // factor recomputes it from the stored fields.
                        Total = qty * denomination; 
                    }
                }
            }
        }

        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                FirePropertyChanged("Narration");
            }
        }

        public CommonMstData Coupons
        {
            get
            {
                return coupons;
            }
            set
            {
                coupons = value;
                FirePropertyChanged("Coupons");
            }
        }

        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        public decimal Denomination
        {
            get
            {
                return denomination;
            }
            set
            {
                denomination = value;
                FirePropertyChanged("Denomination");
            }
        }

        public decimal Total
        {
            get
            {
                return total;
            }
            set
            {
                total = value;
                FirePropertyChanged("Total");
            }
        }
    }
}
