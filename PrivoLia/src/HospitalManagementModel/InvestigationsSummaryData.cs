/*
 * Holds the money figures of an investigations bill and raises PropertyChanged for every property
 * write, so a bound view can follow them. Some writes also trigger recalculation inside
 * FirePropertyChanged. A new Net, BillDiscRate or BillDisc rebuilds BillValue from net minus
 * discount, rounded by the chosen roundoff type. That BillValue write, like a new Cash or Card,
 * then recomputes TotalAmount, Balance and Refund. Discount amount and rate update each other, and
 * the hitDisc flag stops the two setters from calling each other without end.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public class InvestigationsSummaryData : INotifyPropertyChanged
    {


        #region Private Variables
        private decimal amount           = 0;
        private decimal net              = 0;
        private decimal disc             = 0;
        private decimal totalAmount      = 0;
        private decimal card             = 0;
        private decimal cash             = 0;
        private decimal balance          = 0;
        private decimal refund           = 0;
        private string voucherNo         = string.Empty;
        /// <summary>
        /// Gross, FinalNet, GrossMinusDisc, BillDiscAfterNet, Amount, Disc, VoucherNo and PendingId
        /// are only stored and announced; no recalculation in this class reads or writes them.
        /// </summary>
        private decimal gross            = 0;
        private decimal finalNet         = 0;
        private decimal billValue        = 0;
        /// <summary>
        /// Read only by the roundoff step through its Name; assigning a new type does not itself
        /// rerun that step, which waits for the next Net, BillDisc or BillDiscRate change.
        /// </summary>
        private MstType roundoffType     = new MstType();
        private decimal roundoff         = 0;
        private decimal grossMinusDisc   = 0;
        private long pendingId = 0;

        private decimal billDisc         = 0;
        private decimal billDiscRate     = 0;
                
        /// <summary>
        /// Added into TotalAmount, but writing it triggers nothing, so it counts only from the next
        /// Cash, Card or BillValue change.
        /// </summary>
        private decimal paidAmount       = 0;
        private decimal totalBalance     = 0;
        private decimal billDiscAfterNet = 0;
         
        #endregion


        #region Public Variables
        // Declare the PropertyChanged event
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        

        public decimal GrossMinusDisc
        {
            get
            {
                return grossMinusDisc;
            }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        public MstType RoundoffType
        {
            get
            {
                return roundoffType;
            }
            set
            {
                roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }

        public decimal Roundoff
        {
            get
            {
                return roundoff;
            }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }
 
        /// <summary>
        /// Normally written by the roundoff step; a direct write also recomputes TotalAmount,
        /// Balance and Refund.
        /// </summary>
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }

        public decimal BillDiscAfterNet
        {
            get
            {
                return billDiscAfterNet;
            }
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");
            }
        }

        public decimal FinalNet
        {
            get
            {
                return finalNet;
            }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet");
            }
        }
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {

                gross = value;
                FirePropertyChanged("Gross");
            }
        }
        

        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        



        /// <summary>
        /// After each recalculation neither Balance nor Refund is negative and at least one of them
        /// is zero.
        /// </summary>
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }



        public decimal Refund
        {
            get
            {
                return refund;
            }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }

        /// <summary>
        /// Derived value, overwritten as Cash + Card + PaidAmount whenever Cash, Card or BillValue
        /// is set.
        /// </summary>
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
       

        public decimal Card
        {
            get
            {
                return card;
            }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }
        

        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }
        

        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }

        /// <summary>
        /// Writing Net reruns the roundoff with the current BillDisc amount kept as is, not
        /// recomputed from BillDiscRate.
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

        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }
       

        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        public decimal BillDisc
        {
            get
            {
                return billDisc;
            }
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc");
            }
        }

        /// <summary>
        /// A percentage of Net, so 10 means ten percent.
        /// </summary>
        public decimal BillDiscRate
        {
            get
            {
                return billDiscRate;
            }
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate");
            }
        }
        

        public decimal PaidAmount
        {
            get
            {
                return paidAmount;
            }
            set
            {
                paidAmount = value;
                FirePropertyChanged("PaidAmount");
            }
        }

        public decimal TotalBalance
        {
            get
            {
                return totalBalance;
            }
            set
            {
                totalBalance = value;
                FirePropertyChanged("TotalBalance");
            }
        }


        #endregion


        /// <summary>
        /// Re-entry guard set while the BillDisc/BillDiscRate pair is being synchronised.
        /// </summary>
        bool hitDisc = false;

        #region Public Functions
        /// <summary>
        /// Raises the event first, then runs the recalculation picked by the property name. The
        /// setters it calls come back through here, so one write can cascade: BillDiscRate sets
        /// BillDisc, then BillValue, then TotalAmount, Balance and Refund.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {

            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                { 
                    // Fire the PropertyChanged event

                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Example: BillValue 900, Cash 500, Card 300, PaidAmount 0 gives TotalAmount
                    // 800, Balance 100, Refund 0; with Cash 700 instead, TotalAmount 1000, Balance
                    // 0, Refund 100.
                    if (propertyName.Equals("Cash") || propertyName.Equals("Card") || propertyName.Equals("BillValue"))
                    {
                        TotalAmount = Cash + Card + PaidAmount;

                        // The comparison is strict, so an exact payment lands in the else branch
                        // and leaves Balance and Refund both 0.
                        if (TotalAmount > BillValue)
                        {
                            Balance = 0;
                            Refund = TotalAmount - BillValue;
                        }
                        else
                        {
                            Balance = BillValue - TotalAmount;
                            Refund  = 0;
                        }
                        
                    }
                    else if (propertyName == "Net")
                    {
                       RoundoffCalculationUsingRoundoffType();

                    }
                    else if (propertyName == "BillDiscRate" && !hitDisc)
                    {
                        // Setting the flag before writing BillDisc makes that write's notification
                        // skip the BillDisc branch, so the rate just entered is not recomputed
                        // back from the amount. Example: Net 1000 at rate 10 gives BillDisc 100.
                        hitDisc = true;
                        this.BillDisc = this.net * this.billDiscRate / 100;

                        RoundoffCalculationUsingRoundoffType();
                        // Cleared so the next user edit of either field is synchronised again.
                        hitDisc = false;
                    }
                    else if (propertyName.Equals("BillDisc") && !hitDisc)
                    {
                        hitDisc = true;
                        // Avoids dividing by zero; when net is 0 or below, the rate keeps its old
                        // value while the amount still changes. Example: Net 1000 with BillDisc
                        // 250 gives rate 25.
                        if (net > 0)
                        {
                            this.BillDiscRate = (100 * (this.billDisc) / net);
                        }
                        RoundoffCalculationUsingRoundoffType();
                        hitDisc = false;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Turns net minus bill discount into BillValue by the rule named in RoundoffType and
        /// stores the adjustment in Roundoff. The BillValue write then refreshes the payment totals
        /// through FirePropertyChanged.
        /// </summary>
        void RoundoffCalculationUsingRoundoffType()
        {
            decimal BIllValueWithoutRoundOff = 0;

            // Reads the backing fields directly, so it sees values just written in the same
            // cascade; the result is negative if the discount exceeds net.
            BIllValueWithoutRoundOff = net - billDisc;

            // Matched by exact name strings; any other name, including a differently cased one,
            // falls to the default nearest-rupee branch. Example: 899.50 rounds to 900 with
            // Roundoff 0.50.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                /*
                MidpointRounding.AwayFromZero: 
                                                Rounds to the nearest value that is away from zero when the unrounded 
                                                value lies halfway between two rounded numbers. Use this member to perform 
                                                the kind of rounding that is typically learned in school.
                */

                // Round off to nearest rupee
                BillValue = Math.Round(BIllValueWithoutRoundOff, 0, MidpointRounding.AwayFromZero);
                // Roundoff is BillValue minus the unrounded amount, positive when rounded up and
                // negative when rounded down.
                Roundoff = billValue - BIllValueWithoutRoundOff;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Round off to nearest next rupee
                BillValue = Math.Ceiling(BIllValueWithoutRoundOff);
                // Example: 899.20 becomes 900 with Roundoff 0.80.
                Roundoff  = billValue - BIllValueWithoutRoundOff;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Round off to lowest rupee
                BillValue = Math.Floor(BIllValueWithoutRoundOff);
                // Example: 899.80 becomes 899 with Roundoff -0.80.
                Roundoff  = billValue - BIllValueWithoutRoundOff;
            }
            else if (RoundoffType.Name == "None")
            {
                // No Round Off
                BillValue = BIllValueWithoutRoundOff;
                // BillValue keeps the decimals unchanged.
                Roundoff  = 0;
            }
            else
            {
                // nearest Rupee as Default
                BillValue = Math.Round(BIllValueWithoutRoundOff, 0, MidpointRounding.AwayFromZero);
                // Same rule as the Nearest Rupee branch.
                Roundoff = billValue - BIllValueWithoutRoundOff;
            }
        }// RoundoffCalculationUsingRoundoffType
    }
}
