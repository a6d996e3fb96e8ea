/*
 * Holds the running totals for a jewellery stock transfer as a flat set of weights, rates,
 * wastage, stone and amount figures, each exposed as a read-write property. Every setter stores
 * the value and then calls FirePropertyChanges with its own property name, which raises
 * PropertyChanged so listeners can refresh. No property computes or checks another: derived
 * figures such as AmountPlusWastageAmount or TotalAmount must be worked out by the caller and
 * assigned, and setting one never updates the rest.
 */
using System.ComponentModel;

namespace PrivoLia.JewelleryModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that listeners such as data bindings are told about
    /// each assignment made through the public properties.
    /// </summary>
    public class JewelleryStockTransferSummaryData : INotifyPropertyChanged
    {

        /// <summary>
        /// Every backing field starts at zero, or at an empty string for lastVNo, so a new instance
        /// reads as an empty summary until values are assigned.
        /// </summary>
        decimal qty = 0;
        decimal gross = 0;
        decimal grossInCC = 0;
        string lastVNo = string.Empty;
        decimal unitWeight = 0;
        decimal totalWeight = 0;
        /// <summary>
        /// rowCount is the one integer counter here; the other figures are decimal, so weights and
        /// money keep exact decimal fractions such as 0.1 without binary rounding.
        /// </summary>
        int rowCount = 0;
        decimal ratioWithVAT = 0;
        decimal ratioWithoutVAT = 0;
        decimal commisionPer = 0;
        decimal commision = 0;
        decimal pRate = 0;
        decimal salesRate = 0;
        decimal rawWeight = 0;
        decimal grossWeight = 0;
        decimal gold = 0;
        decimal goldAmount = 0;
        decimal wastagePercentage = 0;
        decimal wastageGrams = 0;
        decimal wastageAmount = 0;
        decimal amountPlusWastageAmount = 0;
        decimal makingCharges = 0;
        decimal stonesWeight = 0;
        decimal stonesCharges = 0;
        decimal weight = 0;
        decimal totalAmount = 0;
        /// <summary>
        /// stonesCharge and stonesCharges are separate fields behind StonesCharge and
        /// StonesCharges, so writing one leaves the other unchanged.
        /// </summary>
        decimal stonesCharge = 0;
        decimal grossPlusWstWeight = 0;
        decimal actualWeight = 0;

        /// <summary>
        /// Stays null until a listener subscribes, which is why FirePropertyChanges checks it
        /// before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Public Properties

        /// <summary>
        /// Like every property below, the setter assigns unconditionally and notifies even when the
        /// new value equals the old one, so assigning the same weight twice raises two change
        /// events.
        /// </summary>
        public decimal ActualWeight
        {
            get { return actualWeight; }
            set
            {
                actualWeight = value;
                // The literal passed here must match the property name exactly; a listener
                // matching on the name would miss the change if ActualWeight were renamed without
                // updating this string.
                FirePropertyChanges("ActualWeight");
            }
        }

        public decimal PRate
        {
            get { return pRate; }
            set
            {
                pRate = value;
                FirePropertyChanges("PRate");
            }
        }

        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {
                salesRate = value;
                FirePropertyChanges("SalesRate");
            }
        }

        public decimal CommisionPer
        {
            get { return commisionPer; }
            set
            {
                commisionPer = value;
                FirePropertyChanges("CommisionPer");
            }
        }

        public decimal Commision
        {
            get { return commision; }
            set
            {
                commision = value;
                FirePropertyChanges("Commision");
            }
        }

        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanges("RatioWithVAT");
            }
        }

        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanges("RatioWithoutVAT");
            }
        }

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanges("RowCount");
            }
        }

        public decimal UnitWeight
        {
            get { return unitWeight; }
            set
            {
                unitWeight = value;
                FirePropertyChanges("UnitWeight");
            }
        }

        public decimal TotalWeight
        {
            get { return totalWeight; }
            set
            {
                totalWeight = value;
                FirePropertyChanges("TotalWeight");
            }
        }

        /// <summary>
        /// Qty is decimal rather than int, so fractional quantities such as 2.5 are stored as
        /// given.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanges("GrossInCC");
            }
        }

        public decimal GrossPlusWstWeight
        {
            get { return grossPlusWstWeight; }
            set
            {
                grossPlusWstWeight = value;
                FirePropertyChanges("GrossPlusWstWeight");
            }
        }

        public decimal StonesCharge
        {
            get { return stonesCharge; }
            set
            {
                stonesCharge = value;
                FirePropertyChanges("StonesCharge");
            }
        }

        public decimal RawWeight
        {
            get { return rawWeight; }
            set
            {
                rawWeight = value;
                FirePropertyChanges("RawWeight");
            }
        }

        public decimal GrossWeight
        {
            get { return grossWeight; }
            set
            {
                grossWeight = value;
                FirePropertyChanges("GrossWeight");
            }
        }

        public decimal Gold
        {
            get { return gold; }
            set
            {
                gold = value;
                FirePropertyChanges("Gold");
            }
        }

        public decimal GoldAmount
        {
            get { return goldAmount; }
            set
            {
                goldAmount = value;
                FirePropertyChanges("GoldAmount");
            }
        }

        /// <summary>
        /// WastagePercentage, WastageGrams and WastageAmount are stored independently; changing the
        /// percentage does not recompute the grams or the amount.
        /// </summary>
        public decimal WastagePercentage
        {
            get { return wastagePercentage; }
            set
            {
                wastagePercentage = value;
                FirePropertyChanges("WastagePercentage");
            }
        }

        public decimal WastageGrams
        {
            get { return wastageGrams; }
            set
            {
                wastageGrams = value;
                FirePropertyChanges("WastageGrams");
            }
        }

        public decimal WastageAmount
        {
            get { return wastageAmount; }
            set
            {
                wastageAmount = value;
                FirePropertyChanges("WastageAmount");
            }
        }

        /// <summary>
        /// Holds whatever the caller assigns; no code here adds WastageAmount to another amount to
        /// produce it.
        /// </summary>
        public decimal AmountPlusWastageAmount
        {
            get { return amountPlusWastageAmount; }
            set
            {
                amountPlusWastageAmount = value;
                FirePropertyChanges("AmountPlusWastageAmount");
            }
        }

        public decimal MakingCharges
        {
            get { return makingCharges; }
            set
            {
                makingCharges = value;
                FirePropertyChanges("MakingCharges");
            }
        }

        public decimal StonesWeight
        {
            get { return stonesWeight; }
            set
            {
                stonesWeight = value;
                FirePropertyChanges("StonesWeight");
            }
        }

        public decimal StonesCharges
        {
            get { return stonesCharges; }
            set
            {
                stonesCharges = value;
                FirePropertyChanges("StonesCharges");
            }
        }

        public decimal Weight
        {
            get { return weight; }
            set
            {
                weight = value;
                FirePropertyChanges("Weight");
            }
        }

        /// <summary>
        /// Stored as given; nothing here sums the gold, wastage, making and stone amounts into it,
        /// so it keeps the value last assigned.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanges("TotalAmount");
            }
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Raises PropertyChanged for one property on behalf of every setter. It does nothing when
        /// no handler is attached or when the name is null or empty, so such a call is dropped
        /// rather than sending an empty name, which by the INotifyPropertyChanged convention means
        /// every property changed.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (null != PropertyChanged)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The sender is this instance and the event arguments carry only the property
                    // name, so a listener must read the property back to get the new value.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
