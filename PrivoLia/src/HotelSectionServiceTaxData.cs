/*
 * Holds service tax settings for a hotel section: a selected price list, a tax rate, an on/off
 * flag and a list of price lists to choose from. The three bindable setters raise PropertyChanged.
 * Only PriceList gets a null replacement, and only while a handler is attached.
 */
using TalleTor.Constants;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrivoLia
{
    public class HotelSectionServiceTaxData : INotifyPropertyChanged
    {
        CommonMstData priceList;
        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; this.FirePropertyChanged("PriceList"); }
        }
        /// <summary>
        /// The rate and the flag are value types, so they have no null case and only notify.
        /// </summary>
        decimal serviceTaxRate = 0;
        public decimal ServiceTaxRate
        {
            get { return serviceTaxRate; }
            set { serviceTaxRate = value; this.FirePropertyChanged("ServiceTaxRate"); }
        }
        bool serviceTax = false;
        public bool ServiceTax
        {
            get { return serviceTax; }
            set { serviceTax = value; this.FirePropertyChanged("ServiceTax"); }
        }

        /// <summary>
        /// Plain auto-property: replacing the list raises no notification, and a null assignment is
        /// kept.
        /// </summary>
        public List<CommonMstData> PriceListList { get; set; }
        public HotelSectionServiceTaxData()
        {
            this.priceList = new CommonMstData();
            this.PriceListList = new List<CommonMstData>();
        }
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        case "PriceList":
                            if (this.PriceList == null)
                                this.PriceList = new CommonMstData();
                            break;                        
                    }
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
