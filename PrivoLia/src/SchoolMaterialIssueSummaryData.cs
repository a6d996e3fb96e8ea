/*
 * Holds the running totals of one material-issue bill as change-notifying properties, and
 * recomputes the bill value, round-off and balance when certain of them are set. Each setter
 * stores its value and passes the property name to FirePropertyChanged, which raises
 * PropertyChanged and then acts on that name. Setting Net runs the round-off step, which reads
 * Charges, Deductions, BillDisc and RoundoffType and writes BillValue and Roundoff. Writing
 * BillValue in turn recomputes Balance from Adjusted and Payments. Charges, Deductions, BillDisc
 * and RoundoffType trigger nothing themselves, so they must be set before Net for BillValue to
 * reflect them.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using System.Xml.Linq; namespace PrivoLia
{
    public class SchoolMaterialIssueSummaryData : INotifyPropertyChanged
    {

        #region Variable Decelaration

        /// <summary>
        /// Every amount starts at zero and nothing is recomputed until a setter runs, so a fresh
        /// instance reports BillValue, Roundoff and Balance as 0.
        /// </summary>
        private decimal qty = 0;
        private decimal qtyInBase = 0;
        private decimal gross = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        private decimal st = 0;
        private decimal edCess = 0;
        private decimal shEdCess = 0;
        private decimal net = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        /// <summary>
        /// Starts as a new MstType rather than null, so the round-off step can read its Name before
        /// any type is chosen; a Name matching none of the four labels takes the final
        /// nearest-rupee branch.
        /// </summary>
        private MstType roundoffType = new MstType();
        private decimal roundoff = 0;
        private decimal billDiscRate = 0;
        private decimal billDisc = 0;
        private decimal billValue = 0;
        private decimal adjusted = 0;
        private decimal payments = 0;
        private decimal balance = 0;
        private decimal mrpAmount = 0;
        private decimal mrpMinusRate = 0;
        private decimal mrpAmountMinusGross = 0;


        /// <summary>
        /// Cash and card accounts start as fresh PartyMstData objects, not null; setting them only
        /// raises change notification.
        /// </summary>
        private PartyMstData cashAccount = new PartyMstData();

        private PartyMstData cardAccount = new PartyMstData();

        /// <summary>
        /// Cash and Card are stored as given and feed no calculation here; Balance is worked out
        /// from Payments, not from these.
        /// </summary>
        private decimal cash = 0;
        private decimal card = 0;
        #endregion

        #region Public Properties

        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }

        public decimal Card
        {
            get { return card; }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }
        public PartyMstData CardAccount
        {
            get { return cardAccount; }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }
        public PartyMstData CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }
        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged("MRPAmountMinusGross");
            }
        }

        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged("MRPMinusRate");
            }
        }

        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        /// <summary>
        /// Gross, Disc, GrossMinusDisc, AssVal and the tax amounts are stored as given; none is
        /// derived here and none feeds BillValue, which starts from Net.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set
            {

                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }
        
        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        /// <summary>
        /// Setting Net is the one entry point that recomputes BillValue, Roundoff and, through
        /// BillValue, Balance; assigning the same value again still recomputes, since the setter
        /// does not compare old and new.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        /// <summary>
        /// Changing Charges, Deductions or BillDisc after Net raises only its own notification;
        /// BillValue keeps the old figure until Net is set again.
        /// </summary>
        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        /// <summary>
        /// Setting the type does not rerun rounding either; a null value here makes the next Net
        /// assignment throw NullReferenceException when RoundoffType.Name is read.
        /// </summary>
        public MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }

        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }

        /// <summary>
        /// Stored only; BillDisc is not derived from this rate here, and the round-off step reads
        /// BillDisc alone.
        /// </summary>
        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate");
            }
        }

        public decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc");
            }
        }

        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }

        public decimal Payments
        {
            get { return payments; }
            set
            {
                payments = value;
                FirePropertyChanged("Payments");
            }
        }
        /// <summary>
        /// Setting Adjusted recomputes Balance through the last branch of FirePropertyChanged.
        /// </summary>
        public decimal Adjusted
        {
            get { return adjusted; }
            set
            {
                adjusted = value;
                FirePropertyChanged("Adjusted");
            }
        }

        /// <summary>
        /// Written by FirePropertyChanged as BillValue minus Adjusted minus Payments, so a value
        /// set directly lasts only until one of those three changes; its own notification triggers
        /// nothing further, which ends the chain.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        #endregion

        #region Fire Property Changed

        /// <summary>
        /// The empty delegate keeps PropertyChanged non-null, since outside code can only add or
        /// remove its own handlers; the null check in FirePropertyChanged therefore passes and the
        /// recalculations run even with no subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
            = delegate { };

        #endregion

        #region Private Function

        /// <summary>
        /// Raises the notification first and then chains any recalculation. Setting Net therefore
        /// notifies Net, then BillValue, then Balance (from the BillValue branch), and Roundoff
        /// last, because the round-off step writes BillValue before Roundoff.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and triggers no recalculation; each setter
                // here passes a fixed, non-empty name.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Matching is exact and case-sensitive, so these strings must equal the names
                    // the setters pass.
                    if (propertyName == "Net")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments"))
                    {
                        // This also runs for the BillValue set by the rounding step, so Balance
                        // follows Net with no separate call. For example, BillValue 1035, Adjusted 0
                        // and Payments 500 give Balance 535.
                        Balance = BillValue - Adjusted - Payments;
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        // Only Adjusted reaches this branch, since BillValue and Payments are
                        // taken by the branch above; the formula is the same.
                        Balance = BillValue - Adjusted - Payments;
                    }
                }
            }
        }


        /// <summary>
        /// Builds the pre-round-off total, then sets BillValue to that total rounded by
        /// RoundoffType.Name and Roundoff to the difference. In every branch BillValue equals the
        /// total plus Roundoff.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal totalAmountBeforeRoundoff = 0;

            // The option is read on every call. When it is on, BillDisc is left out of the total;
            // otherwise it is subtracted. With Net 1000, Charges 50, Deductions 15.50 and BillDisc
            // 0, the total is 1034.50 either way.
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                totalAmountBeforeRoundoff = Net + Charges - Deductions;
            else
                totalAmountBeforeRoundoff = Net + Charges - Deductions - BillDisc;

            // The type is matched by exact Name text; a name matching none of the four labels
            // falls through to the last branch.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Midpoints go away from zero: 1034.50 becomes 1035 with Roundoff 0.50, and -2.50
                // would become -3.
                BillValue = decimal.Round(totalAmountBeforeRoundoff, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - totalAmountBeforeRoundoff;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Rounds toward positive infinity: 1034.10 becomes 1035 with Roundoff 0.90, and
                // -2.30 becomes -2, so Roundoff is never negative here.
                BillValue = Math.Ceiling(totalAmountBeforeRoundoff);
                Roundoff = BillValue - totalAmountBeforeRoundoff;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Rounds toward negative infinity: 1034.90 becomes 1034 with Roundoff -0.90, so
                // Roundoff is never positive here.
                BillValue = Math.Floor(totalAmountBeforeRoundoff);
                Roundoff = BillValue - totalAmountBeforeRoundoff;
            }
            else if (RoundoffType.Name == "None")
            {
                // Leaves the total unrounded, so BillValue can keep fractions such as 1034.50.
                BillValue = totalAmountBeforeRoundoff;
                Roundoff = 0;
            }
            else
            {
                // Same rule as Nearest Rupee, so an unset or unrecognised type still yields a
                // whole-rupee BillValue.
                BillValue = decimal.Round(totalAmountBeforeRoundoff, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - totalAmountBeforeRoundoff;
            }
        }
        #endregion
    }
}
