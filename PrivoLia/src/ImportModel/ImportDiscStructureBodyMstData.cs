/*
 * Holds one editable discount line for import, made of a product, a base record, a quantity, an
 * effective date and either a rate or a per-quantity amount, with a change notification on every
 * set. The notification helper keeps Product and BaseData non-null and stops DiscRate and
 * DiscPerQty from both being positive.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ImportModel
{
    public class ImportDiscStructureBodyMstData : INotifyPropertyChanged
    {
        private int qty = 0;
        private CommonMstData baseData = new CommonMstData();
        private decimal discRate = 0;
        private decimal discPerQty = 0;
        /// <summary>
        /// Defaults to the local date and time at the moment the object is built.
        /// </summary>
        private DateTime effectiveFrom = DateTime.Now;
        private CommonMstData product = new CommonMstData();

        public ImportDiscStructureBodyMstData()
        {
            product = new CommonMstData();
        }

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }
        public DateTime EffectiveFrom { get => effectiveFrom; set { effectiveFrom = value; FirePropertyChanged("EffectiveFrom"); } }
        public decimal DiscPerQty { get => discPerQty; set { discPerQty = value; FirePropertyChanged("DiscPerQty"); } }
        public decimal DiscRate { get => discRate; set { discRate = value; FirePropertyChanged("DiscRate"); } }
        public int Qty { get => qty; set { qty = value; FirePropertyChanged("Qty"); } }
        public CommonMstData BaseData { get => baseData; set { baseData = value; FirePropertyChanged("BaseData"); } }

        /// <summary>
        /// Starting with an empty delegate means the event is never null, so the null replacement
        /// and the rate/amount rule below always run, even with no outside subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// After raising the event it applies the rules: setting DiscRate to 5 sets DiscPerQty to
        /// 0, which raises its own notification and stops there because 0 is not above 0. Zero or
        /// negative values leave the other field untouched, and a null Product or BaseData becomes
        /// a new CommonMstData.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Product"))
                    {
                        if (this.Product == null)
                        {
                            this.Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BaseData")
                    {
                        if (this.BaseData == null)
                        {
                            this.BaseData = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DiscRate")
                    {
                        if (DiscRate > 0)
                        {
                            DiscPerQty = 0;
                        }
                    }
                    else if (propertyName == "DiscPerQty")
                    {
                        if (DiscPerQty > 0)
                        {
                            DiscRate = 0;
                        }
                    }
                }
            }
        }
    }
}
