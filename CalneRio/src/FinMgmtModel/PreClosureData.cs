/*
 * Holds the inputs and results of pre-closing an agreement early: the closure date, charge and
 * late-charge rates and amounts, penalties, total due, and the payment account, method and
 * instrument. Every setter stores its value and raises PropertyChanged under its own name. The
 * read-only AsyyyyMMdd properties format the two dates without a time part. No property computes
 * one value from another. Amounts, rates and late days hold whatever is assigned, and nothing here
 * keeps them consistent.
 */
using System;

namespace CalneRio.FinMgmtModel
{
    public class PreClosureData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Class Fields

        /// <summary>
        /// Both DateTime fields take the clock time at construction, so an unset date means the
        /// moment the object was created, time of day included.
        /// </summary>
        private DateTime closureDate = DateTime.Now;
        private decimal chargeRate = 0;
        /// <summary>
        /// Each PartyMstData field starts as a fresh instance rather than null, so members can be
        /// read before any assignment; a setter can still replace it with null.
        /// </summary>
        private PrivoLia.PartyMstData chargesAccount = new PrivoLia.PartyMstData();
        private decimal closureCharges = 0;
        private int lateDays = 0;
        private decimal lateChargesRate = 0;
        private decimal lateCharges = 0;
        private decimal penalties = 0;
        private decimal totalAmountDue = 0;
        private PrivoLia.PartyMstData paymentMethod = new PrivoLia.PartyMstData();
        private PrivoLia.PartyMstData paymentAccount = new PrivoLia.PartyMstData();
        private decimal amountPaid = 0;
        private string instrumentNo = string.Empty;
        private DateTime instrumentDate = DateTime.Now;
        private string instrumentDetails = string.Empty;
        #endregion

        #region Class Properties and PropertyChanged implementation

        public DateTime ClosureDate
        {
            get { return closureDate; }
            set
            {
                closureDate = value;
                FirePropertyChanged("ClosureDate");
            }
        }
        /// <summary>
        /// The time of day is dropped. This property is derived and has no setter, and ClosureDate
        /// raises only "ClosureDate", so a view bound to this string is not told when the date
        /// changes.
        /// </summary>
        public string ClosureDateAsyyyyMMdd
        {
            get
            {
                return ClosureDate.ToString("yyyy-MM-dd");
            }
        }
        public decimal ChargeRate
        {
            get { return chargeRate; }
            set
            {
                chargeRate = value;
                FirePropertyChanged("ChargeRate");
            }
        }

        public PrivoLia.PartyMstData ChargesAccount
        {
            get { return chargesAccount; }
            set
            {
                chargesAccount = value;
                FirePropertyChanged("ChargesAccount");
            }
        }


        public decimal ClosureCharges
        {
            get { return closureCharges; }
            set
            {
                closureCharges = value;
                FirePropertyChanged("ClosureCharges");
            }
        }
        public int LateDays
        {
            get { return lateDays; }
            set
            {
                lateDays = value;
                FirePropertyChanged("LateDays");
            }
        }


        public decimal LateChargesRate
        {
            get { return lateChargesRate; }
            set
            {
                lateChargesRate = value;
                FirePropertyChanged("LateChargesRate");
            }
        }


        public decimal LateCharges
        {
            get { return lateCharges; }
            set
            {
                lateCharges = value;
                FirePropertyChanged("LateCharges");
            }
        }

        public decimal Penalties
        {
            get { return penalties; }
            set
            {
                penalties = value;
                FirePropertyChanged("Penalties");
            }
        }
        /// <summary>
        /// Stored exactly as assigned: nothing here adds closure charges, late charges and
        /// penalties into it, so whatever sets those must update this too.
        /// </summary>
        public decimal TotalAmountDue
        {
            get { return totalAmountDue; }
            set
            {
                totalAmountDue = value;
                FirePropertyChanged("TotalAmountDue");
            }
        }
        public PrivoLia.PartyMstData PaymentMethod
        {
            get { return paymentMethod; }
            set
            {
                paymentMethod = value;
                FirePropertyChanged("PaymentMethod");
            }
        }
        public PrivoLia.PartyMstData PaymentAccount
        {
            get { return paymentAccount; }
            set
            {
                paymentAccount = value;
                FirePropertyChanged("PaymentAccount");
            }
        }
        public decimal AmountPaid
        {
            get { return amountPaid; }
            set
            {
                amountPaid = value;
                FirePropertyChanged("AmountPaid");
            }
        }
        public string InstrumentNo
        {
            get { return instrumentNo; }
            set
            {
                instrumentNo = value;
                FirePropertyChanged("InstrumentNo");
            }
        }
        public DateTime InstrumentDate
        {
            get { return instrumentDate; }
            set
            {
                instrumentDate = value;
                FirePropertyChanged("InstrumentDate");
            }
        }
        /// <summary>
        /// Same yyyy-MM-dd formatting as ClosureDateAsyyyyMMdd, and likewise no change notice is
        /// raised for it when InstrumentDate changes.
        /// </summary>
        public string InstrumentDateAsyyyyMMdd
        {
            get
            {
                return InstrumentDate.ToString("yyyy-MM-dd");
            }
        }
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set
            {
                instrumentDetails = value;
                FirePropertyChanged("InstrumentDetails");
            }
        }

        /// <summary>
        /// Without an attached handler, the setters only store their values.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Every setter passes its own non-empty name, so this check never blocks a call
                // from within this class.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
