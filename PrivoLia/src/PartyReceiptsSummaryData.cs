/*
 * Holds a bindable summary of party receipt figures: amounts, adjustments, charges, pending
 * values, TCS values, roundoff and a total. Each property setter stores its value and then calls
 * FirePropertyChanges, which raises PropertyChanged with the property name. No property is
 * computed from another, so callers must set derived figures such as TotalAmount or TCSAmount
 * themselves and keep them consistent. FirePropertyChanges also keeps RoundoffType non-null: a
 * null assignment is replaced with a new MstType after listeners are told of it.
 */
using TalleTor;
using System.ComponentModel;

namespace PrivoLia
{
    public class PartyReceiptsSummaryData : INotifyPropertyChanged
    {
        string lastVNo = string.Empty;

        decimal amount = 0, adjusted = 0;
        int rowCount = 0;
        decimal charges = 0, baPendingValue = 0, baPendingBalance = 0, paymentsAdjusted = 0;
        long footerPendingId = 0, footerPendingIdForAuth = 0;

        decimal tcsEligibleAmt = 0;
        decimal tcsRate = 0;
        decimal tcsAmount = 0;

        /// <summary>
        /// Starting with a fresh instance means RoundoffType never reads as null from construction
        /// onward, and the setter path restores it if null is assigned later.
        /// </summary>
        PrivoLia.MstType roundoffType = new PrivoLia.MstType();
        decimal roundoff = 0;
        decimal totalAmount = 0;

        decimal amountBeforeTCS = 0;

        decimal amountInCC = 0;

        public PartyReceiptsSummaryData()
        {

        }

        #region =========== PROPERTY CHANGED CODES ===========
        /// <summary>
        /// Starting the event with a no-op delegate lets it be raised when nothing has subscribed,
        /// so the null check below passes even then.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing, and the RoundoffType repair below is
                // skipped as well.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The repair runs only after listeners are told. Setting RoundoffType to null
                    // raises "RoundoffType" while the value is still null. The new MstType is then
                    // assigned through the setter, which raises "RoundoffType" a second time. That
                    // value is not null, so there is no further recursion.
                    if (propertyName == "RoundoffType")
                    {
                        if(RoundoffType == null)
                        {
                            RoundoffType = new PrivoLia.MstType();
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Like every setter here, this one assigns and notifies without comparing against the old
        /// value. Setting the same value twice raises two notifications.
        /// </summary>
        public long FooterPendingIdForAuth
        {
            get { return footerPendingIdForAuth; }
            set
            {
                footerPendingIdForAuth = value;
                FirePropertyChanges("FooterPendingIdForAuth");
            }
        }

        public long FooterPendingId
        {
            get { return footerPendingId; }
            set
            {
                footerPendingId = value;
                FirePropertyChanges("FooterPendingId");
            }
        }

        public decimal PaymentsAdjusted
        {
            get { return paymentsAdjusted; }
            set
            {
                paymentsAdjusted = value;
                FirePropertyChanges("PaymentsAdjusted");
            }
        }

        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanges("Charges");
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

        public decimal Adjusted
        {
            get { return adjusted; }
            set
            {
                adjusted = value;
                FirePropertyChanges("Adjusted");
            }
        }

        public decimal BAPendingValue
        {
            get { return baPendingValue; }
            set
            {
                baPendingValue = value;
                FirePropertyChanges("BAPendingValue");
            }
        }

        public decimal BAPendingBalance
        {
            get { return baPendingBalance; }
            set
            {
                baPendingBalance = value;
                FirePropertyChanges("BAPendingBalance");
            }
        }

        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanges("Amount");
            }
        }

        /// <summary>
        /// This is only a stored value. Changing Amount, Roundoff or the TCS properties does not
        /// update it or raise a notification for it.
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

        public decimal AmountInCC
        {
            get { return amountInCC; }
            set
            {
                amountInCC = value;
                FirePropertyChanges("AmountInCC");
            }
        }

        public decimal TCSEligibleAmt
        {
            get { return tcsEligibleAmt; }
            set
            {
                tcsEligibleAmt = value;
                FirePropertyChanges("TCSEligibleAmt");
            }
        }
        public decimal TCSRate
        {
            get { return tcsRate; }
            set
            {
                tcsRate = value;
                FirePropertyChanges("TCSRate");
            }
        }
        /// <summary>
        /// This is not derived from TCSEligibleAmt and TCSRate here. For example, setting
        /// TCSEligibleAmt to 1000 and TCSRate to 1 leaves TCSAmount at whatever was last assigned.
        /// </summary>
        public decimal TCSAmount
        {
            get { return tcsAmount; }
            set
            {
                tcsAmount = value;
                FirePropertyChanges("TCSAmount");
            }
        }
        public decimal AmountBeforeTCS
        {
            get { return amountBeforeTCS; }
            set
            {
                amountBeforeTCS = value;
                FirePropertyChanges("AmountBeforeTCS");
            }
        }
        /// <summary>
        /// Listeners watching this property may briefly observe null before FirePropertyChanges
        /// substitutes a new instance, as described above.
        /// </summary>
        public PrivoLia.MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanges("RoundoffType");
            }
        }
        /// <summary>
        /// Roundoff is stored independently of RoundoffType, and neither setter touches the other's
        /// value.
        /// </summary>
        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanges("Roundoff");
            }
        }

    }
}
