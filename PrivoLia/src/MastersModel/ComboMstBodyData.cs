/*
 * Holds one editable row of a combo master (a product, a quantity, a per-quantity discount or a
 * discount rate, and an effective date) and reports each change through PropertyChanged. Every
 * setter stores its value and then calls FirePropertyChanged. That method raises the event and
 * afterwards applies fix-ups: a null Product is replaced with a new CommonMstData, and a positive
 * DiscRate or DiscPerQty clears the other one.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.MastersModel
{
    public class ComboMstBodyData : INotifyPropertyChanged
    {
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                // The event is raised on every set, even when the new value equals the old one.
                product = value;
                FirePropertyChanged("Product");
            }
        }
        public DateTime EffectiveFrom
        {
            get
            {
                return effectiveFrom;
            }

            set
            {
                effectiveFrom = value;
                FirePropertyChanged("EffectiveFrom");
            }
        }

        /// <summary>
        /// These three strings are formatted from effectiveFrom on each read, so they follow
        /// EffectiveFrom without storing anything of their own.
        /// </summary>
        public String DateAsyyyyMMdd { get { return effectiveFrom.ToString("yyyy-MM-dd"); } }
        public String DateAsddMMyyyy { get { return effectiveFrom.ToString("dd-MM-yyyy"); } }
        public String DateAsMMddyyyy { get { return effectiveFrom.ToString("MM-dd-yyyy"); } }
        public Decimal DiscPerQty
        {
            get
            {
                return discPerQty;
            }
            set
            {
                discPerQty = value;
                FirePropertyChanged("DiscPerQty");
            }
        }

        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        public int Qty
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



        int qty = 0;
        decimal discRate = 0;
        decimal discPerQty = 0;
        /// <summary>
        /// Defaults to the moment the row is constructed, time of day included.
        /// </summary>
        DateTime effectiveFrom = DateTime.Now;
        CommonMstData product = new CommonMstData();

        /// <summary>
        /// The empty delegate keeps PropertyChanged non-null, so the fix-ups in FirePropertyChanged
        /// run even when nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public ComboMstBodyData()
        {
            product = new CommonMstData();
        }
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners see the assigned value first: a null Product is reported, then
                    // replaced, and a second Product event follows for the new object.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Product"))
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    // Keeps the two discount kinds exclusive. With DiscPerQty at 5, setting
                    // DiscRate to 10 raises DiscRate and then sets DiscPerQty to 0, which raises
                    // DiscPerQty; since 0 is not above 0, the chain stops. A zero or negative
                    // value clears nothing.
                    if (propertyName.Equals("DiscRate"))
                    {
                        if (DiscRate > 0)
                        {
                            DiscPerQty = 0;
                        }
                    }
                    if (propertyName.Equals("DiscPerQty"))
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
