/*
 * Holds one price row for a bound form: unit and price-list references, the current minimum,
 * maximum, sale and discount rates, their new counterparts, and an effective-from text. Each
 * notifying setter goes through FirePropertyChanges, which raises PropertyChanged and then swaps a
 * null Unit or PriceList for a fresh CommonMstData. That swap re-enters the setter, so handlers
 * receive a second notification. RNo is a plain auto-property that raises nothing.
 */
namespace PrivoLia
{
    using TalleTor.Constants;
    using System;
    using System.ComponentModel;

    public class SalesPriceBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both references start non-null, so a new row can be read without null checks until a
        /// caller assigns null.
        /// </summary>
        private CommonMstData unit = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private decimal minRate = 0;
        private decimal maxRate = 0;
        private decimal rate = 0;
        private decimal discRate = 0;
        private decimal newMinRate = 0;
        private decimal newMaxRate = 0;
        private decimal newSRate = 0;
        private decimal newSDiscRate = 0;
        /// <summary>
        /// Kept as text rather than a date, so its format is whatever the caller assigns; it starts
        /// empty.
        /// </summary>
        private string effectiveFrom = string.Empty;

        public int RNo { get; set; }
        
        public CommonMstData Unit { get { return unit; }
            set
            {
                this.unit = value;
                this.FirePropertyChanges("Unit");
            }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                this.priceList = value;
                this.FirePropertyChanges("PriceList");
            }
        }

        public decimal MinRate
        {
            get { return minRate; }
            set
            {
                this.minRate = value;
                this.FirePropertyChanges("MinRate");
            }
        }

        public decimal MaxRate
        {
            get { return maxRate; }
            set
            {
                this.maxRate = value;
                this.FirePropertyChanges("MaxRate");
            }
        }

        public decimal Rate
        {
            get { return rate; }
            set
            {
                this.rate = value;
                this.FirePropertyChanges("Rate");
            }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                this.discRate = value;
                this.FirePropertyChanges("DiscRate");
            }
        }

        public decimal NewMinRate
        {
            get { return newMinRate; }
            set
            {
                this.newMinRate = value;
                this.FirePropertyChanges("NewMinRate");
            }
        }

        public decimal NewMaxRate
        {
            get { return newMaxRate; }
            set
            {
                this.newMaxRate = value;
                this.FirePropertyChanges("NewMaxRate");
            }
        }

        public decimal NewSRate
        {
            get { return newSRate; }
            set
            {
                this.newSRate = value;
                this.FirePropertyChanges("NewSRate");
            }
        }

        public decimal NewSDiscRate
        {
            get { return newSDiscRate; }
            set
            {
                this.newSDiscRate = value;
                this.FirePropertyChanges("NewSDiscRate");
            }
        }

        public string EffectiveFrom
        {
            get { return effectiveFrom; }
            set
            {
                this.effectiveFrom = value;
                this.FirePropertyChanges("EffectiveFrom");
            }
        }

        /// <summary>
        /// This method is public, so callers can raise a notification for any name directly. The
        /// whole body, including the null replacement, runs only while at least one handler is
        /// attached. With no handler, assigning null to Unit or PriceList leaves it null.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Trace for Unit = null with a subscriber: the setter stores null and handlers
                    // get "Unit". This check then sees null and assigns a new instance, whose
                    // setter raises "Unit" a second time. On that pass Unit is non-null, so the
                    // recursion stops. Other names fall through with no extra work.
                    if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PriceList"))
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
