/*
 * Holds the running summary totals for one document: weights, tax amounts, charges, deductions,
 * discounts, round-off, bill value, payments and balance. Every setter raises PropertyChanged, and
 * FirePropertyChanged also recalculates. Changes to Net, TotalCharges, Deductions, RoundoffType,
 * BillDisc and BillDiscRate lead to RoundoffCalculationUsingRoundoffType, which sets BillValue and
 * Roundoff. Changes to BillValue, Payments or Adjusted then set TotalBillValue and Balance.
 * Because these setters call back into FirePropertyChanged, one edit cascades, for example Net to
 * BillValue to Balance. None of this runs unless a PropertyChanged handler is attached.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class JewelleryOpeningStockSummaryData: INotifyPropertyChanged
    {
        #region Private Variables

        /// <summary>
        /// Quantity starts at 1, while every other numeric field starts at 0.
        /// </summary>
        private decimal qty = 1;

        private decimal rawWeight = 0;

        private decimal grossWeight = 0;

        private decimal gold = 0;

        private decimal goldAmount = 0;

        private decimal wastagePercentage = 0;

        private decimal wastageGrams = 0;

        private decimal wastageAmount = 0;

        private decimal amountPlusWastageAmount = 0;

        private decimal makingCharges = 0;

        private decimal stonesWeight = 0;

        private decimal stonesCharges = 0;

        private decimal weight = 0;

        private decimal totalWeight = 0;

        private decimal totalAmount = 0;

        private decimal unitWeight = 0;
        
        private decimal stonesCharge = 0;

        private decimal grossPlusWstWeight = 0;

        private decimal qtyInBase = 0;

        /// <summary>
        /// net is the base amount for the bill calculation. Changing Net through its property
        /// starts the round-off recalculation, so assigning the field directly skips it.
        /// </summary>
        private decimal sT = 0,vAT = 0,cST = 0,edCess = 0,net = 0,vATInCC = 0,netInCC = 0;

        private int rowCount = 0;

        /// <summary>
        /// charges and deductions are read as fields by RoundoffCalculationUsingRoundoffType.
        /// deductions is also read in the Roundoff branch of FirePropertyChanged.
        /// </summary>
        private decimal charges = 0, deductions = 0, chargesVAT = 0, chargesCST = 0;

        /// <summary>
        /// totalCharges feeds the Roundoff branch of FirePropertyChanged. adjusted and payments are
        /// subtracted from billValue to give balance.
        /// </summary>
        private decimal totalCharges = 0, balance = 0, adjusted = 0, payments = 0, bAPendingValue = 0, bAPendingBalalnce = 0;

        private decimal billValue = 0;

        private long footerPendingId = 0;

        /// <summary>
        /// Starts as a new MstType so that RoundoffCalculationUsingRoundoffType can read its Name.
        /// A Name matching none of the listed strings falls into the final branch.
        /// </summary>
        private MstType roundoffType = new MstType();

        private decimal roundoff = 0;

        private decimal billDiscRate = 0;

        /// <summary>
        /// billDisc is subtracted from the bill base unless the relevant row-wise option is on.
        /// billDisc is derived from BillDiscRate when that option is off.
        /// </summary>
        private decimal totalBillDisc = 0, billDisc = 0;

        private long footerPendingIdForAuth = 0;

        private decimal totalBillValue = 0;

        /// <summary>
        /// Set true only while a RoundoffType change is being handled. The Roundoff notification
        /// raised by that recalculation then does not recompute BillValue through the Roundoff
        /// branch.
        /// </summary>
        private bool isRoundoffTypeChanged = false;

        private decimal actualWeight = 0;

        /// <summary>
        /// Read only in the BillDiscRate branch when row-wise discount is on. In that case it and
        /// its _bodyDataSource must be set before BillDiscRate changes, because they are enumerated
        /// without a null check.
        /// </summary>
        public JewelleryOpeningStockViewModel _viewModel;

        #endregion

        #region Public Properties

        public decimal ActualWeight
        {
            get { return actualWeight; }
            set
            {
                actualWeight = value;
                FirePropertyChanged("ActualWeight");
            }
        }

        /// <summary>
        /// Set from billValue whenever BillValue, Payments or Adjusted notify, so it follows
        /// BillValue rather than being entered on its own.
        /// </summary>
        public decimal TotalBillValue
        {
            get { return totalBillValue; }
            set
            {
                totalBillValue = value;
                FirePropertyChanged("TotalBillValue");
            }
        }

        public long FooterPendingIdForAuth
        {
            get { return footerPendingIdForAuth; }
            set
            {
                footerPendingIdForAuth = value;
                FirePropertyChanged("FooterPendingIdForAuth");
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

        public decimal TotalBillDisc
        {
            get { return totalBillDisc; }
            set
            {
                totalBillDisc = value;
                FirePropertyChanged("TotalBillDisc");
            }
        }

        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate");
            }
        }

        public MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }

        /// <summary>
        /// Setting this outside a RoundoffType change recomputes BillValue as the unrounded base
        /// plus this amount.
        /// </summary>
        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }

        public long FooterPendingId
        {
            get { return footerPendingId; }
            set
            {
                footerPendingId = value;
                FirePropertyChanged("FooterPendingId");
            }
        }

        /// <summary>
        /// Each set also updates TotalBillValue and Balance through FirePropertyChanged.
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

        public decimal BAPendingBalalnce
        {
            get { return bAPendingBalalnce; }
            set
            {
                bAPendingBalalnce = value;
                FirePropertyChanged("BAPendingBalalnce");
            }
        }

        public decimal BAPendingValue
        {
            get { return bAPendingValue; }
            set
            {
                bAPendingValue = value;
                FirePropertyChanged("BAPendingValue");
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
        /// Normally derived as billValue minus adjusted minus payments. An explicit set holds only
        /// until one of those three changes.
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

        public decimal Adjusted
        {
            get { return adjusted; }
            set
            {
                adjusted = value;
                FirePropertyChanged("Adjusted");
            }
        }

        public decimal ChargesVAT
        {
            get { return chargesVAT; }
            set
            {
                chargesVAT = value;
                FirePropertyChanged("ChargesVAT");
            }
        }

        public decimal ChargesCST
        {
            get { return chargesCST; }
            set
            {
                chargesCST = value;
                FirePropertyChanged("ChargesCST");
            }
        }

        public decimal TotalCharges
        {
            get { return totalCharges; }
            set
            {
                totalCharges = value;
                FirePropertyChanged("TotalCharges");
            }
        }

        /// <summary>
        /// Charges is the figure used by RoundoffCalculationUsingRoundoffType. Changing it does not
        /// trigger a recalculation by itself; only TotalCharges and Deductions do.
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

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanged("RowCount");
            }
        }

        public decimal NetInCC
        {
            get { return netInCC; }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }

        public decimal VATInCC
        {
            get { return vATInCC; }
            set
            {
                vATInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }

        /// <summary>
        /// Setting Net recalculates BillValue and Roundoff, and through them Balance.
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

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal CST
        {
            get { return cST; }
            set
            {
                cST = value;
                FirePropertyChanged("CST");
            }
        }

        public decimal VAT
        {
            get { return vAT; }
            set
            {
                vAT = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal ST
        {
            get { return sT; }
            set
            {
                sT = value;
                FirePropertyChanged("ST");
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

        public decimal GrossPlusWstWeight
        {
            get { return grossPlusWstWeight; }
            set
            {
                grossPlusWstWeight = value;
                FirePropertyChanged("GrossPlusWstWeight");
            }
        }

        public decimal StonesCharge
        {
            get { return stonesCharge; }
            set
            {
                stonesCharge = value;
                FirePropertyChanged("StonesCharge");
            }
        }

        public decimal UnitWeight
        {
            get { return unitWeight; }
            set
            {
                unitWeight = value;
                FirePropertyChanged("UnitWeight");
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

        public decimal RawWeight
        {
            get { return rawWeight; }
            set
            {
                rawWeight = value;
                FirePropertyChanged("RawWeight");
            }
        }

        public decimal GrossWeight
        {
            get { return grossWeight; }
            set
            {
                grossWeight = value;
                FirePropertyChanged("GrossWeight");
            }
        }

        public decimal Gold
        {
            get { return gold; }
            set
            {
                gold = value;
                FirePropertyChanged("Gold");
            }
        }

        public decimal GoldAmount
        {
            get { return goldAmount; }
            set
            {
                goldAmount = value;
                FirePropertyChanged("GoldAmount");
            }
        }

        public decimal WastagePercentage
        {
            get { return wastagePercentage; }
            set
            {
                wastagePercentage = value;
                FirePropertyChanged("WastagePercentage");
            }
        }

        public decimal WastageGrams
        {
            get { return wastageGrams; }
            set
            {
                wastageGrams = value;
                FirePropertyChanged("WastageGrams");
            }
        }

        public decimal WastageAmount
        {
            get { return wastageAmount; }
            set
            {
                wastageAmount = value;
                FirePropertyChanged("WastageAmount");
            }
        }

        public decimal AmountPlusWastageAmount
        {
            get { return amountPlusWastageAmount; }
            set
            {
                amountPlusWastageAmount = value;
                FirePropertyChanged("AmountPlusWastageAmount");
            }
        }

        public decimal MakingCharges
        {
            get { return makingCharges; }
            set
            {
                makingCharges = value;
                FirePropertyChanged("MakingCharges");
            }
        }

        public decimal StonesWeight
        {
            get { return stonesWeight; }
            set
            {
                stonesWeight = value;
                FirePropertyChanged("StonesWeight");
            }
        }

        public decimal StonesCharges
        {
            get { return stonesCharges; }
            set
            {
                stonesCharges = value;
                FirePropertyChanged("StonesCharges");
            }
        }

        public decimal Weight
        {
            get { return weight; }
            set
            {
                weight = value;
                FirePropertyChanged("Weight");
            }
        }

        public decimal TotalWeight
        {
            get { return totalWeight; }
            set
            {
                totalWeight = value;
                FirePropertyChanged("TotalWeight");
            }
        }

        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }
        #endregion
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event first and then dispatches on the property name to recalculate dependent
        /// totals. Setters called from here re-enter this method, so one call can cascade through
        /// several branches.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // The recalculation sits inside this check, so without subscribers, or with a null or
            // empty name, no dependent value is updated.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Net")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("TotalCharges") || propertyName.Equals("Deductions"))
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        isRoundoffTypeChanged = true;
                        // A null type is replaced with a fresh MstType. That assignment re-enters
                        // this method through the setter, and the nested call also runs the
                        // calculation.
                        if (RoundoffType == null)
                        {
                            RoundoffType = new MstType();
                        }
                        // After the replacement above RoundoffType cannot be null here, so the
                        // calculation runs on every RoundoffType change.
                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                        isRoundoffTypeChanged = false;
                    }
                    else if (propertyName == "Roundoff")
                    {
                        // Recomputes BillValue from the round-off amount. Example with net 1000,
                        // totalCharges 50, deductions 20, billDisc 10 and roundoff 0.4, option
                        // off: 1000 + 50 - 20 - 10 = 1020, so BillValue becomes 1020.4.
                        if (!isRoundoffTypeChanged)
                        {
                            decimal id = new decimal();
                            // With row-wise discount the discount is applied per row, so billDisc
                            // is left out of the base.
                            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                            {
                                id = net + totalCharges - deductions;
                            }
                            else
                            {
                                id = net + totalCharges - deductions - billDisc;
                            }
                            BillValue = id + roundoff;
                        }
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            // Example: net 2000 and rate 5 give BillDisc 100. Setting BillDisc
                            // also fires the BillDisc branch, which runs the round-off calculation
                            // once, and the call below runs it again.
                            BillDisc = (net * billDiscRate) / 100;
                            RoundoffCalculationUsingRoundoffType();
                        }
                        else
                        {
                            // Copies the rate onto each row whose Product is non-null with Id
                            // above 0; other rows keep their rate. No bill-level recalculation is
                            // started here.
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                if (item.Product != null)
                                {
                                    if (item.Product.Id > 0)
                                    {
                                        item.DiscRate = billDiscRate;
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("BillDisc"))
                    {
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        // Example: billValue 1020, adjusted 200 and payments 500 give Balance 320.
                        // A negative result is kept as is.
                        TotalBillValue = billValue;
                        Balance = billValue - adjusted - payments;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds the unrounded base as net + charges - deductions, minus billDisc unless the sales
        /// row-wise option is on. It rounds that base by RoundoffType.Name and stores the
        /// difference in Roundoff. Setting BillValue here also updates TotalBillValue and Balance
        /// through notifications.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal balance = new decimal();
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
            {
                balance = net + charges - deductions;
            }
            else
            {
                balance = net + charges - deductions - billDisc;
            }
            // Name is compared to exact strings. Example for base 1020.5: Nearest Rupee gives 1021
            // with roundoff 0.5, Lowest Rupee gives 1020 with -0.5, and Nearest Next Rupee gives
            // 1021 with 0.5.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // AwayFromZero sends halves outward, so 1020.5 becomes 1021 and -10.5 becomes -11,
                // rather than rounding to even.
                BillValue = Decimal.Round(balance, 0, MidpointRounding.AwayFromZero);
                // BillValue must be set first because Roundoff is computed from the billValue
                // field it writes.
                Roundoff = billValue - balance;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling moves toward positive infinity, so 1020.2 becomes 1021 (roundoff 0.8)
                // and -10.3 becomes -10.
                BillValue = Math.Ceiling(balance);
                Roundoff = billValue - balance;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Floor moves toward negative infinity, so 1020.8 becomes 1020 (roundoff -0.8) and
                // -10.3 becomes -11.
                BillValue = Math.Floor(balance);
                Roundoff = billValue - balance;
            }
            else if (RoundoffType.Name == "None")
            {
                // With no rounding the base is kept exactly and Roundoff is zeroed.
                BillValue = balance;
                Roundoff = 0;
            }
            else
            {
                // Any other Name, including null, is handled like Nearest Rupee.
                BillValue = Decimal.Round(balance, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - balance;
            }
        }
    }
}
