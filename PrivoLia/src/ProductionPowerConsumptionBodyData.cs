/*
 * Holds one bindable entry made of a product reference, a machine reference, a narration and four
 * decimal figures: UnitsConsumed, KWH, KVAH and KVA. Setters write their fields and call
 * FirePropertyChanges. That method raises PropertyChanged when a handler is attached, then
 * replaces a null Machine or Product with a new CommonMstData through its setter.
 */
using TalleTor.Constants;
using System.ComponentModel;
namespace  PrivoLia
{
    /// <summary>
    /// None of the four figures is derived from another. UnitsConsumed is stored as given, not
    /// computed from KWH or KVAH, and no setter rejects negative values.
    /// </summary>
    public class ProductionPowerConsumptionBodyData : INotifyPropertyChanged
    {
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }
        public CommonMstData Machine
        {
            get
            {
                return machine;
            }
            set
            {
                machine = value;
                FirePropertyChanges("Machine");
            }
        }
        public string Narration {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                FirePropertyChanges("Narration");
            }
        }
        public decimal UnitsConsumed
        {
            get
            {
                return this.unitsConsumed;
            }
            set
            {
                this.unitsConsumed = value;
                FirePropertyChanges("UnitsConsumed");
            }
        }
        public decimal KWH {
            get
            {
                return this.kwh;
            }
            set
            {
                this.kwh = value;
                FirePropertyChanges("KWH");
            }
        }
        public decimal KVAH
        {
            get
            {
                return this.kvah;
            }
            set
            {
                this.kvah = value;
                FirePropertyChanges("KVAH");
            }
        }
        public decimal KVA
        {
            get
            {
                return this.kva;
            }
            set
            {
                this.kva = value;
                this.FirePropertyChanges("KVA");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event fires before the null check, so handlers can see a null Machine or Product.
        /// The replacement then goes through the setter and raises a second event for that name.
        /// Without a handler, or with an empty name, nothing happens and a null stays.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if(PropertyChanged!=null)
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Machine")
                    {
                        // The second pass finds a non-null value and stops, so the recursion is
                        // one level deep.
                        if (Machine == null)
                            Machine = new CommonMstData();
                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                            Product = new CommonMstData();
                    }
                }
        }
        /// <summary>
        /// Decimals start at zero, the narration starts empty, and Machine and Product start as
        /// distinct new CommonMstData objects.
        /// </summary>
        private decimal unitsConsumed = 0;
        private decimal kwh = 0;
        private decimal kvah = 0;
        private decimal kva = 0;
        private string narration = string.Empty;
        CommonMstData machine = new CommonMstData();
        CommonMstData product = new CommonMstData();
    }
}
