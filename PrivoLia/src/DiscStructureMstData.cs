/*
 * Holds one discount slab row as get/set properties with no validation: a master id, an item id, a
 * quantity and base quantity, a rate, a per-quantity amount, an additional rate and the date it
 * applies from.
 */
using System;

namespace PrivoLia
{
    public class DiscStructureMstData
    {
        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set { effectiveFrom = value; }
        }

        public decimal DiscPerQty
        {
            get { return discPerQty; }
            set { discPerQty = value; }
        }

        public long ItemId
        {
            get { return itemId; }
            set { itemId = value; }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; }
        }

        public int Qty
        {
            get { return qty; }
            set { qty = value; }
        }

        public int QtyBase
        {
            get { return qtyBase; }
            set { qtyBase = value; }
        }

        public long MstId
        {
            get { return mstId; }
            set { mstId = value; }
        }

        long mstId = 0;
        int qtyBase = 0;
        int qty = 0;
        decimal discRate = 0;
        long itemId = 0;
        decimal discPerQty = 0;
        /// <summary>
        /// This defaults to the moment the object is constructed, so a row whose date is never
        /// assigned carries its creation time rather than a fixed date.
        /// </summary>
        DateTime effectiveFrom = DateTime.Now;

        public DiscStructureMstData()
        {
        }

        /// <summary>
        /// The additional discount rate of the slab, read from the discount structure list.
        /// </summary>
        public decimal AddlDiscRate { get; set; }

    }
}
