/*
 * Holds one editable row of a discount structure: a product, quantity, per-quantity discount or
 * discount rate, an additional rate and an effective date. Each setter stores its value and calls
 * FirePropertyChanged, which raises PropertyChanged and then applies fix-ups. A null Product is
 * replaced with a new CommonMstData, and a positive DiscRate or DiscPerQty resets the other to
 * zero, so at most one of the two stays positive.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace PrivoLia.MastersModel
{
    public class DiscStructureMstBodyData : INotifyPropertyChanged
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
        /// Formatted from effectiveFrom on every read, so these follow any EffectiveFrom change
        /// without a stored copy.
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

        /// <summary>
        /// Outside the exclusivity rule: setting it clears neither DiscRate nor DiscPerQty, and
        /// setting either of them leaves it unchanged.
        /// </summary>
        public decimal AddlDiscRate
        {
            get
            {
                return addlDiscRate;
            }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }



        int qty = 0;
        decimal discRate = 0;
        decimal discPerQty = 0;
        /// <summary>
        /// Defaults to the construction time, including hours and minutes.
        /// </summary>
        DateTime effectiveFrom = DateTime.Now;
        CommonMstData product = new CommonMstData();
        decimal addlDiscRate = 0;

        /// <summary>
        /// The empty delegate keeps PropertyChanged non-null, so the fix-ups below run even when no
        /// handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public DiscStructureMstBodyData()
        {
            product = new CommonMstData();
        }
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event for the assigned value fires before any fix-up, so a handler can
                    // briefly observe a null Product or both discounts positive.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Product"))
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    // Example: DiscPerQty is 2 and DiscRate is set to 7.5; DiscPerQty becomes 0
                    // and raises its own event, whose check finds 0 and stops. Setting DiscRate to
                    // 0 leaves DiscPerQty as it was.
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
