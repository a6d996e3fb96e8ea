/*
 * Holds totals for old-gold entries as bindable decimal properties. Each setter stores its value
 * and raises PropertyChanged with the property's name. Unlike OldGoldDetailsBodyData, nothing here
 * derives one value from another. Every figure, including Net and TotalAmount, keeps whatever the
 * caller last assigned.
 */
using System.ComponentModel;

namespace PrivoLia.JewelleryModel
{
    public class OldGoldDetailsSummaryData : INotifyPropertyChanged
    {

        #region Variables

        /// <summary>
        /// All values start at 0 except stoneCF. No arithmetic in this class uses any of them.
        /// </summary>
        private decimal rawWeight = 0;
        private decimal grossWeight = 0;
        private decimal gold = 0;
        private decimal goldAmount = 0;
        /// <summary>
        /// The percentage here is called WastagePercentage, while OldGoldDetailsBodyData calls its
        /// percentage GivenPercentage. Nothing in this class links the two.
        /// </summary>
        private decimal wastagePercentage = 0;
        private decimal wastageGrams = 0;
        private decimal wastageAmount = 0;
        private decimal amountPlusWastageAmount = 0;
        private decimal makingCharges = 0;
        private decimal stonesWeight = 0;
        private decimal stonesCharges = 0;
        private decimal grossPlusWstWeight = 0;
        private decimal totalAmount = 0;
        private decimal totalWeight = 0;
        private decimal qty = 0;
        private decimal qtyInBase = 0;
        private decimal net = 0;
        private decimal stoneCarat = 0;
        /// <summary>
        /// Defaults to 0.2 like the body row's factor, but setting StoneCarat here does not
        /// recompute StonesWeight.
        /// </summary>
        private decimal stoneCF = (decimal)0.2;

        #endregion

        #region Public Properties


        /// <summary>
        /// Like every setter here, it notifies on each assignment, even when the value is
        /// unchanged.
        /// </summary>
        public decimal StoneCF
        {
            get { return stoneCF; }
            set
            {
                stoneCF = value;
                FirePropertyChanged("StoneCF");
            }
        }
        public decimal StoneCarat
        {
            get
            {
                return stoneCarat;
            }
            set
            {
                stoneCarat = value;
                FirePropertyChanged("StoneCarat");
            }
        }


        /// <summary>
        /// Net is independent of TotalAmount in this class: setting TotalAmount leaves Net as it
        /// was.
        /// </summary>
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }


        public decimal RawWeight
        {
            get
            {
                return rawWeight;
            }
            set
            {
                rawWeight = value;
                FirePropertyChanged("RawWeight");
            }
        }
        public decimal GrossWeight
        {
            get
            {
                return grossWeight;
            }
            set
            {
                grossWeight = value;
                FirePropertyChanged("GrossWeight");
            }
        }
        public decimal Gold
        {
            get
            {
                return gold;
            }
            set
            {
                gold = value;
                FirePropertyChanged("Gold");
            }
        }
        public decimal GoldAmount
        {
            get
            {
                return goldAmount;
            }
            set
            {
                goldAmount = value;
                FirePropertyChanged("GoldAmount");
            }
        }
        public decimal WastagePercentage
        {
            get
            {
                return wastagePercentage;
            }
            set
            {
                wastagePercentage = value;
                FirePropertyChanged("WastagePercentage");
            }
        }
        public decimal WastageGrams
        {
            get
            {
                return wastageGrams;
            }
            set
            {
                wastageGrams = value;
                FirePropertyChanged("WastageGrams");
            }
        }
        public decimal WastageAmount
        {
            get
            {
                return wastageAmount;
            }
            set
            {
                wastageAmount = value;
                FirePropertyChanged("WastageAmount");
            }
        }
        public decimal AmountPlusWastageAmount
        {
            get
            {
                return amountPlusWastageAmount;
            }
            set
            {
                amountPlusWastageAmount = value;
                FirePropertyChanged("AmountPlusWastageAmount");
            }
        }
        public decimal MakingCharges
        {
            get
            {
                return makingCharges;
            }
            set
            {
                makingCharges = value;
                FirePropertyChanged("MakingCharges");
            }
        }
        public decimal StonesWeight
        {
            get
            {
                return stonesWeight;
            }
            set
            {
                stonesWeight = value;
                FirePropertyChanged("StonesWeight");
            }
        }
        public decimal StonesCharges
        {
            get
            {
                return stonesCharges;
            }
            set
            {
                stonesCharges = value;
                FirePropertyChanged("StonesCharges");
            }
        }
        public decimal GrossPlusWstWeight
        {
            get
            {
                return grossPlusWstWeight;
            }
            set
            {
                grossPlusWstWeight = value;
                FirePropertyChanged("GrossPlusWstWeight");
            }
        }
        /// <summary>
        /// TotalWeight is not computed from GrossWeight and StonesWeight here, unlike in the body
        /// row.
        /// </summary>
        public decimal TotalWeight
        {
            get
            {
                return totalWeight;
            }
            set
            {
                totalWeight = value;
                FirePropertyChanged("TotalWeight");
            }
        }
        public decimal TotalAmount
        {
            get
            {
                return totalAmount;
            }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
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
        /// <summary>
        /// QtyInBase is stored separately from Qty, and assigning Qty does not update it.
        /// </summary>
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        #endregion


        #region Notify Property Changed
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty. Unlike
        /// the body row's helper, no recalculation follows the event.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion


    }
}
