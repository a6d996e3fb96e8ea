/*
 * Holds the running totals of a sales invoice and recalculates the dependent totals whenever a key
 * one changes. Every property setter stores its value and calls FirePropertyChanged. That method
 * raises PropertyChanged and then, by property name, recomputes derived values through further
 * setters, so one assignment can ripple: setting Net runs the roundoff calculation, which sets
 * BillValue, whose notification recomputes loyalty points, the redemption applied to the bill and
 * Balance. The rounding rule comes from RoundoffType's Name, and the discount path comes from
 * LoginUserOptions.CalculateRowWiseBillDiscRateInSales, read on each call. The owning view model
 * supplies the invoice rows, the loyalty-point definition and the footer data these calculations
 * read.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class SalesInvoicesSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, read for its body rows in row-wise bill discount mode and for loyalty
        /// definition and footer data when BillValue, Payments or Adjusted change.
        /// </summary>
        SalesInvoicesViewModel _viewModel;
        /// <summary>
        /// Starting with an empty handler keeps the event non-null, so a notification raised with
        /// no subscribers still reaches the recalculation branches in FirePropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        decimal freeQty = 0, acceptedQty = 0, rejectedQty = 0, qty = 0, qtyInBase = 0, gross = 0, disc = 0, addlDisc = 0, grossMinusDisc = 0, assVal = 0, mAssVal = 0, mVat = 0,
        vat = 0, cst = 0, st = 0, edCess = 0, shEdCess = 0, assValForVAT = 0, net = 0, charges = 0, deductions = 0, billDiscRate = 0, billDisc = 0, billValue = 0, adjusted = 0,
        payments = 0, balance = 0, mrpAmount = 0, mrpMinusRate = 0, mrpAmountMinusGross = 0, availbleLoyalityPoints = 0, invredeemLoyalityPoints = 0, invredeemValue = 0, loyalityPoints = 0,
        revredeemLoyalityPoints = 0, revredeemValue = 0, grossInCC = 0, baPendingValue = 0, baPendingBalalnce = 0, rowBillDiscSum = 0, cess = 0;
        /// <summary>
        /// The roundoff type starts as a fresh MstType rather than null, so
        /// RoundoffCalculationUsingRoundoffType can read its Name even before a type is assigned.
        /// </summary>
        long footerPendingId = 0, footerpendingidforauth = 0; PrivoLia.MstType roundoffType = new PrivoLia.MstType();

        decimal discInCC = 0, vatInCC = 0, netInCC = 0, gmdInCC = 0, assValInCC = 0, totalWeight = 0, unitWeight = 0, inclGross = 0, inclDisc = 0, addlDiscBase = 0, inclAddlDiscBase = 0,
            inclAddlDisc = 0, totalDisc = 0, inclTotalDisc = 0, roundoff = 0, finalAssVal = 0, finalVAT = 0;
        int rowCount = 0;
        /// <summary>
        /// The share of the invoice's redemption that is applied to this bill. It is capped at
        /// BillValue when the bill is loaded and is subtracted when Balance is computed.
        /// </summary>
        public decimal RevRedeemValue
        {
            get { return revredeemValue; }
            set
            {
                revredeemValue = value;
                FirePropertyChanged("RevRedeemValue");
            }
        }
        /// <summary>
        /// Points matching RevRedeemValue, scaled down from InvRedeemLoyalityPoints at the same
        /// value per point when the redemption exceeds the bill.
        /// </summary>
        public decimal RevRedeemLoyalityPoints
        {
            get { return revredeemLoyalityPoints; }
            set
            {
                revredeemLoyalityPoints = value;
                FirePropertyChanged("RevRedeemLoyalityPoints");
            }
        }
        /// <summary>
        /// Points earned on this bill, recomputed from BillValue only while loyalty points are
        /// enabled and the definition's AmountValue is positive.
        /// </summary>
        public decimal LoyalityPoints
        {
            get { return loyalityPoints; }
            set
            {
                loyalityPoints = value;
                FirePropertyChanged("LoyalityPoints");
            }
        }
        public decimal InvRedeemValue
        {
            get { return invredeemValue; }
            set
            {
                invredeemValue = value;
                FirePropertyChanged("InvRedeemValue");
            }
        }
        public decimal InvRedeemLoyalityPoints
        {
            get { return invredeemLoyalityPoints; }
            set
            {
                invredeemLoyalityPoints = value;
                FirePropertyChanged("InvRedeemLoyalityPoints");
            }
        }
        public decimal AvailableLoyalityPoints
        {
            get { return availbleLoyalityPoints; }
            set
            {
                availbleLoyalityPoints = value;
                FirePropertyChanged("AvailableLoyalityPoints");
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
        public long FooterPendingIdForAuth
        {
            get { return footerpendingidforauth; }
            set
            {
                footerpendingidforauth = value;
                FirePropertyChanged("FooterPendingIdForAuth");
            }
        }
        /// <summary>
        /// Like most properties here, setting Cess only stores and notifies. FirePropertyChanged
        /// recalculates only for Net, Charges, Deductions, RoundoffType, BillDiscRate, BillDisc,
        /// BillValue, Payments and Adjusted.
        /// </summary>
        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanged("Cess");
            }
        }
        public decimal RowBillDiscSum
        {
            get { return rowBillDiscSum; }
            set
            {
                rowBillDiscSum = value;
                FirePropertyChanged("RowBillDiscSum");
            }
        }
        public decimal BAPendingValue
        {
            get { return baPendingValue; }
            set
            {
                baPendingValue = value;
                FirePropertyChanged("BAPendingValue");
            }
        }
        public decimal BAPendingBalalnce
        {
            get { return baPendingBalalnce; }
            set
            {
                baPendingBalalnce = value;
                FirePropertyChanged("BAPendingBalalnce");
            }
        }
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }
        public decimal DiscInCC
        {
            get { return discInCC; }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }
        public decimal VATInCC
        {
            get { return vatInCC; }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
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
        public decimal GMDInCC
        {
            get { return gmdInCC; }
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC");
            }
        }
        public decimal AssValInCC
        {
            get { return assValInCC; }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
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
        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set
            {
                acceptedQty = value;
                FirePropertyChanged("AcceptedQty");
            }
        }
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set
            {
                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }
        public decimal FreeQty
        {
            get { return freeQty; }
            set
            {
                freeQty = value;
                FirePropertyChanged("FreeQty");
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
        public decimal UnitWeight
        {
            get { return unitWeight; }
            set
            {
                unitWeight = value;
                FirePropertyChanged("UnitWeight");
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
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }
        public decimal InclGross
        {
            get { return inclGross; }
            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross");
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
        public decimal InclDisc
        {
            get { return inclDisc; }
            set
            {
                inclDisc = value;
                FirePropertyChanged("InclDisc");
            }
        }
        public decimal AddlDiscBase
        {
            get { return addlDiscBase; }
            set
            {
                addlDiscBase = value;
                FirePropertyChanged("AddlDiscBase");
            }
        }
        public decimal InclAddlDiscBase
        {
            get { return inclAddlDiscBase; }
            set
            {
                inclAddlDiscBase = value;
                FirePropertyChanged("InclAddlDiscBase");
            }
        }
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }
        public decimal InclAddlDisc
        {
            get { return inclAddlDisc; }
            set
            {
                inclAddlDisc = value;
                FirePropertyChanged("InclAddlDisc");
            }
        }
        public decimal TotalDisc
        {
            get { return totalDisc; }
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc");
            }
        }
        public decimal InclTotalDisc
        {
            get { return inclTotalDisc; }
            set
            {
                inclTotalDisc = value;
                FirePropertyChanged("InclTotalDisc");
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
        public decimal AssValForVAT
        {
            get { return assValForVAT; }
            set
            {
                assValForVAT = value;
                FirePropertyChanged("AssValForVAT");
            }
        }
        public decimal MAssVal
        {
            get { return mAssVal; }
            set
            {
                mAssVal = value;
                FirePropertyChanged("MAssVal");
            }
        }
        public decimal MVAT
        {
            get { return mVat; }
            set
            {
                mVat = value;
                FirePropertyChanged("MVAT");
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
        /// <summary>
        /// Setting Net re-derives BillValue and Roundoff, and through BillValue's notification also
        /// updates loyalty values and Balance.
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
        /// Assigning null is not kept, because the notification handler replaces it with a new
        /// MstType before rounding.
        /// </summary>
        public PrivoLia.MstType RoundoffType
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
        /// A percentage. Depending on the row-wise option, it either becomes BillDisc on Net or is
        /// copied to each product row's DiscRate.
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
        /// <summary>
        /// Subtracted from the bill value only when row-wise bill discount is off. In row-wise mode
        /// it does not affect BillValue.
        /// </summary>
        public decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc");
            }
        }
        /// <summary>
        /// Every change here recomputes Balance, and also loyalty values when loyalty points are
        /// enabled.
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
        public decimal Payments
        {
            get { return payments; }
            set
            {
                payments = value;
                FirePropertyChanged("Payments");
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
        /// <summary>
        /// Derived as BillValue minus Adjusted, Payments and RevRedeemValue. It is refreshed
        /// whenever any of the first three changes.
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
        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanged("RowCount");
            }
        }
        public decimal FinalAssVal
        {
            get { return finalAssVal; }
            set
            {
                finalAssVal = value;
                FirePropertyChanged("FinalAssVal");
            }
        }
        public decimal FinalVAT
        {
            get { return finalVAT; }
            set
            {
                finalVAT = value;
                FirePropertyChanged("FinalVAT");
            }
        }
        /// <summary>
        /// Rounds Net + Charges - Deductions to the nearest whole unit, with halves going away from
        /// zero, and stores the difference as Roundoff. For example, 1234.50 gives BillValue 1235
        /// and Roundoff 0.50. Unlike RoundoffCalculationUsingRoundoffType, it ignores RoundoffType
        /// and BillDisc.
        /// </summary>
        private void GetBillValueValue()
        {
            decimal billVal = Net + Charges - Deductions;
            BillValue = decimal.Round(billVal, 0, MidpointRounding.AwayFromZero);
            Roundoff = BillValue - billVal;
        }
        /// <summary>
        /// The view model must be non-null before the row-wise BillDiscRate path or the
        /// BillValue/Payments/Adjusted path runs, since both dereference it.
        /// </summary>
        public SalesInvoicesSummaryData(SalesInvoicesViewModel viewModel)
        {
            this._viewModel = viewModel;
        }
        /// <summary>
        /// Raises the change notification first and then runs the dependent recalculation for that
        /// property. Because the recalculations assign properties through their setters, this
        /// method re-enters itself, so listeners see each derived value change in turn. A null or
        /// empty name raises nothing and recalculates nothing.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Net is the base of the bill value, so any change to it re-runs the rounding.
                    if (propertyName == "Net")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // The bill value includes Charges and Deductions in both modes, so a
                        // change to either refreshes it whether or not row-wise mode is on.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // Replacing a null type goes back through the setter, which re-enters this
                        // method and rounds with the new type's Name. Whatever that Name is, it is
                        // then matched by RoundoffCalculationUsingRoundoffType or falls to its
                        // nearest-rupee default.
                        if (RoundoffType == null)
                        {
                            RoundoffType = new PrivoLia.MstType();
                        }
                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        // Bill-level mode: the rate turns into an amount on Net. For example, Net
                        // 2000 at rate 5 gives BillDisc 100. BillDisc is set before rounding so
                        // the new discount is subtracted from the bill value.
                        if (!TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            BillDisc = Net * BillDiscRate / 100;
                            RoundoffCalculationUsingRoundoffType();
                        }
                        else
                        {
                            // Row-wise mode pushes the rate down to every row that has a product
                            // with a positive Id. Rows with no product or a non-positive Id keep
                            // their own rate, and BillDisc is left unchanged here.
                            foreach (SalesInvoicesBodyData bodyData in _viewModel._bodyDataSource)
                            {
                                if (bodyData.Product != null)
                                {
                                    if (bodyData.Product.Id > 0)
                                    {
                                        bodyData.DiscRate = BillDiscRate;
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("BillDisc"))
                    {
                        // In row-wise mode BillDisc is not part of the bill value, so re-rounding
                        // would change nothing.
                        if (!TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        if (TalleTor.Constants.LoginUserOptions.EnableLoyalityPoints)
                        {
                            // The guard avoids dividing by zero. For example, BillValue 1000 with
                            // 1 point per 100 of AmountValue earns 10 points.
                            if (_viewModel._loyalityPointsDefData.AmountValue > 0)
                                LoyalityPoints = BillValue * _viewModel._loyalityPointsDefData.Points / _viewModel._loyalityPointsDefData.AmountValue;
                            if (_viewModel._footerData.InvRedeemLoyalityPoints > 0)
                            {
                                // When the redemption is worth more than the bill, only the bill's
                                // worth is applied, at the same value per point. For example, 200
                                // points worth 500 on a bill of 300 gives 2.5 per point, so 120
                                // points and a value of 300 are applied. Otherwise the whole
                                // redemption applies.
                                if (_viewModel._footerData.InvRedeemValue > BillValue)
                                {
                                    decimal invRedeemPerPoint = InvRedeemValue / InvRedeemLoyalityPoints;
                                    RevRedeemLoyalityPoints = BillValue / invRedeemPerPoint;
                                    RevRedeemValue = BillValue;
                                }
                                else
                                {
                                    RevRedeemLoyalityPoints = InvRedeemLoyalityPoints;
                                    RevRedeemValue = InvRedeemValue;
                                }
                            }
                        }
                        // This runs even with loyalty disabled, in which case RevRedeemValue keeps
                        // whatever it last held (0 unless set). For example, BillValue 1000,
                        // Adjusted 200, Payments 500 and RevRedeemValue 100 leave a Balance of
                        // 200.
                        Balance = BillValue - Adjusted - Payments - RevRedeemValue;
                    }
                }
            }
        }
        /// <summary>
        /// Computes the unrounded bill value and rounds it according to RoundoffType.Name. It sets
        /// BillValue before Roundoff, so the BillValue notification, with its loyalty and Balance
        /// updates, fires first. Roundoff is always BillValue minus the unrounded value, so it is
        /// positive when rounding up and negative when rounding down.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal billVal = 0;
            // In row-wise mode the bill discount is already spread over the rows' discount rates,
            // so BillDisc is not subtracted again here.
            if (TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
            {
                billVal = Net + Charges - Deductions;
            }
            else
            {
                billVal = Net + Charges - Deductions - BillDisc;
            }
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Halves go away from zero: 99.50 becomes 100 with Roundoff 0.50, and -99.50
                // becomes -100.
                BillValue = decimal.Round(billVal, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - billVal;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Any fraction rounds up. For example, 99.01 becomes 100 with Roundoff 0.99.
                BillValue = Math.Ceiling(billVal);
                Roundoff = BillValue - billVal;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Any fraction is dropped. For example, 99.99 becomes 99 with Roundoff -0.99.
                BillValue = Math.Floor(billVal);
                Roundoff = BillValue - billVal;
            }
            else if (RoundoffType.Name == "None")
            {
                // The exact value is kept, so no rounding difference is recorded.
                BillValue = billVal;
                Roundoff = 0;
            }
            else//Default roundoff :- Nearest Rupee
            {
                // Any other Name, including one from a freshly created MstType, rounds like
                // "Nearest Rupee".
                BillValue = decimal.Round(billVal, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - billVal;
            }
        }
    }
}
