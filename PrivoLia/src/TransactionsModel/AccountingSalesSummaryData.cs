/*
 * Holds the footer totals of an accounting sales bill (quantities, discounts, taxes, charges, TCS,
 * loyalty points and payments) as properties that raise PropertyChanged for data binding.
 * FirePropertyChanged raises the event and, for a few property names, recomputes dependent totals.
 * A new Net, charge total, deduction, bill discount, TCS rate or roundoff type flows through the
 * bill-discount, TCS and rounding steps into BillValue and Roundoff. A new BillValue, payment,
 * adjustment or redeemed value then refreshes Balance and loyalty points. Bill-discount changes
 * can also be pushed into the owning view model's rows, either as a per-row rate or as a share of
 * a total discount, and the behaviour switches on static LoginUserOptions flags.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.TransactionsModel
{
    public class AccountingSalesSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanged passes even when
        /// no view has subscribed yet.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Owning view model. The dependent calculations read its rows, header, footer, TCS
        /// settings and loyalty settings, and they write discount values back into its rows, so
        /// this object and the view model share that state.
        /// </summary>
        private AccountingSalesViewModel _viewModel;

        private decimal freeQty = 0;
        private decimal acceptedQty = 0;
        private decimal rejectedQty = 0;
        private decimal qty = 0;
        private decimal qtyInBase = 0;
        private decimal gross = 0;
        private decimal disc = 0;
        private decimal addlDisc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal assValForVAT = 0;
        private decimal mAssVal = 0;
        private decimal mVat = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        private decimal st = 0;
        private decimal edCess = 0;
        private decimal shEdCess = 0;
        private decimal net = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        /// <summary>
        /// Starts as a fresh MstType rather than null, so the roundoff step can read its Name
        /// before any type has been chosen.
        /// </summary>
        private MstType roundoffType = new MstType();
        private decimal roundoff = 0;
        private decimal billDiscRate = 0;
        private decimal billDisc = 0;
        private decimal billValue = 0;
        private decimal adjusted = 0;
        private decimal payments = 0;
        private decimal bbAmount = 0;
        private decimal balance = 0;
        private decimal mrpAmount = 0;
        private decimal mrpMinusRate = 0;
        private decimal mrpAmountMinusGross = 0;
        private int rowCount = 0;
        private decimal grossInCC = 0;
        private decimal chargesVAT = 0;
        private decimal chargesCST = 0;
        private decimal totalCharges = 0;
        private decimal billDiscRateConfigDefaultValue = 0;
        private decimal baPendingValue = 0;
        private decimal baPendingBalalnce = 0;
        private decimal totalBillDisc = 0;
        private decimal tcsEligibleAmt = 0;
        private decimal tcsRate = 0;
        private decimal tcsAmount = 0;
        private int applyTotalBillDisc = 0;
        private decimal rowBillDiscSum = 0;
        private decimal cess = 0;
        private decimal wht = 0;
        private decimal whtInCC = 0;
        private long footerPendingId = 0;
        private long footerPendingIdForAuth = 0;

        private string narration1 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private string formulaValue = string.Empty;
        private decimal conversionQty = 0;
        private decimal availbleLoyalityPoints = 0;
        private decimal redimLoyalityPoints = 0;
        private decimal redimValue = 0;
        private decimal loyalityPoints = 0;
        private decimal bVBeforeTCS = 0;
        private decimal perpointvalue = 0;
        private decimal discInCC = 0;
        private decimal vatInCC = 0;
        private decimal netInCC = 0;
        private decimal gmdInCC = 0;
        private decimal assValInCC = 0;
        private decimal totalWeight = 0;
        private decimal unitWeight = 0;
        private decimal inclGross = 0;
        private decimal inclDisc = 0;
        private decimal addlDiscBase = 0;
        private decimal inclAddlDiscBase = 0;
        private decimal inclAddlDisc = 0;
        private decimal totalDisc = 0;
        private decimal inclTotalDisc = 0;
        private decimal finalAssVal = 0;
        private decimal finalVAT = 0;

        /// <summary>
        /// The view model is only stored here. Setters that trigger row-wise discounts, total bill
        /// discounts, TCS or loyalty points dereference it later, so it must be non-null before
        /// those setters run with the matching options turned on.
        /// </summary>
        public AccountingSalesSummaryData(AccountingSalesViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        public decimal PerPointValue
        {
            get { return perpointvalue; }
            set { perpointvalue = value; FirePropertyChanged("PerPointValue"); }
        }
        public decimal LoyalityPoints
        {
            get { return loyalityPoints; }
            set { loyalityPoints = value; FirePropertyChanged("LoyalityPoints"); }
        }
        /// <summary>
        /// Redeemed loyalty value. Setting it recomputes Balance, where it is subtracted like a
        /// payment.
        /// </summary>
        public decimal RedimValue
        {
            get { return redimValue; }
            set { redimValue = value; FirePropertyChanged("RedimValue"); }
        }
        public decimal RedimLoyalityPoints
        {
            get { return redimLoyalityPoints; }
            set { redimLoyalityPoints = value; FirePropertyChanged("RedimLoyalityPoints"); }
        }
        public decimal AvailableLoyalityPoints
        {
            get { return availbleLoyalityPoints; }
            set { availbleLoyalityPoints = value; FirePropertyChanged("AvailableLoyalityPoints"); }
        }
        public decimal ConversionQty
        {
            get { return conversionQty; }
            set { conversionQty = value; FirePropertyChanged("ConversionQty"); }
        }

        public string FormulaValue
        {
            get { return formulaValue; }
            set { formulaValue = value; FirePropertyChanged("FormulaValue"); }
        }
        public string Narration5
        {
            get { return narration5; }
            set { narration5 = value; FirePropertyChanged("Narration5"); }
        }
        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; FirePropertyChanged("Narration1"); }
        }
        public string Narration4
        {
            get { return narration4; }
            set { narration4 = value; FirePropertyChanged("Narration4"); }
        }
        public long FooterPendingIdForAuth
        {
            get { return footerPendingIdForAuth; }
            set { footerPendingIdForAuth = value; FirePropertyChanged("FooterPendingIdForAuth"); }
        }
        public long FooterPendingId
        {
            get { return footerPendingId; }
            set { footerPendingId = value; FirePropertyChanged("FooterPendingId"); }
        }
        public decimal WHTInCC
        {
            get { return whtInCC; }
            set { whtInCC = value; FirePropertyChanged("WHTInCC"); }
        }
        public decimal WHT
        {
            get { return wht; }
            set { wht = value; FirePropertyChanged("WHT"); }
        }
        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanged("Cess"); }
        }
        public decimal RowBillDiscSum
        {
            get { return rowBillDiscSum; }
            set { rowBillDiscSum = value; FirePropertyChanged("RowBillDiscSum"); }
        }
        public int ApplyTotalBillDisc
        {
            get { return applyTotalBillDisc; }
            set { applyTotalBillDisc = value; FirePropertyChanged("ApplyTotalBillDisc"); }
        }
        /// <summary>
        /// Total discount to spread across the rows. Setting it redistributes the discount only
        /// while ApplyTotalBillDisc equals 1.
        /// </summary>
        public decimal TotalBillDisc
        {
            get { return totalBillDisc; }
            set { totalBillDisc = value; FirePropertyChanged("TotalBillDisc"); }
        }
        /// <summary>
        /// Portion of the pre-TCS bill value that TCS applies to. It is written only by
        /// TCSCalculations, and only when every TCS condition there holds.
        /// </summary>
        public decimal TCSEligibleAmt
        {
            get { return tcsEligibleAmt; }
            set
            {
                tcsEligibleAmt = value;
                FirePropertyChanged("TCSEligibleAmt");
            }
        }
        /// <summary>
        /// Percentage rate. Setting it re-runs the bill value calculation, so the TCS amount and
        /// rounding follow the new rate.
        /// </summary>
        public decimal TCSRate
        {
            get { return tcsRate; }
            set
            {
                tcsRate = value;
                FirePropertyChanged("TCSRate");
            }
        }
        public decimal TCSAmount
        {
            get { return tcsAmount; }
            set
            {
                tcsAmount = value;
                FirePropertyChanged("TCSAmount");
            }
        }
        public decimal BAPendingValue
        {
            get { return baPendingValue; }
            set { baPendingValue = value; FirePropertyChanged("BAPendingValue"); }
        }
        public decimal BAPendingBalalnce
        {
            get { return baPendingBalalnce; }
            set { baPendingBalalnce = value; FirePropertyChanged("BAPendingBalalnce"); }
        }
        public decimal BillDiscRateConfigDefaultValue
        {
            get { return billDiscRateConfigDefaultValue; }
            set { billDiscRateConfigDefaultValue = value; FirePropertyChanged("BillDiscRateConfigDefaultValue"); }
        }
        public decimal ChargesVAT
        {
            get { return chargesVAT; }
            set { chargesVAT = value; FirePropertyChanged("ChargesVAT"); }
        }
        public decimal ChargesCST
        {
            get { return chargesCST; }
            set { chargesCST = value; FirePropertyChanged("ChargesCST"); }
        }
        /// <summary>
        /// Added to Net in the bill value. Setting it refreshes BillValue and Roundoff.
        /// </summary>
        public decimal TotalCharges
        {
            get { return totalCharges; }
            set { totalCharges = value; FirePropertyChanged("TotalCharges"); }
        }
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC"); }
        }
        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value; FirePropertyChanged("DiscInCC"); }
        }
        public decimal VATInCC
        {
            get { return vatInCC; }
            set { vatInCC = value; FirePropertyChanged("VATInCC"); }
        }
        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; FirePropertyChanged("NetInCC"); }
        }
        public decimal GMDInCC
        {
            get { return gmdInCC; }
            set { gmdInCC = value; FirePropertyChanged("GMDInCC"); }
        }
        public decimal AssValInCC
        {
            get { return assValInCC; }
            set { assValInCC = value; FirePropertyChanged("AssValInCC"); }
        }

        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set { mrpAmountMinusGross = value; FirePropertyChanged("MRPAmountMinusGross"); }
        }

        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set { mrpMinusRate = value; FirePropertyChanged("MRPMinusRate"); }
        }

        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set { mrpAmount = value; FirePropertyChanged("MRPAmount"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }
        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set { acceptedQty = value; FirePropertyChanged("AcceptedQty"); }
        }
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set { rejectedQty = value; FirePropertyChanged("RejectedQty"); }
        }
        public decimal FreeQty
        {
            get { return freeQty; }
            set { freeQty = value; FirePropertyChanged("FreeQty"); }
        }

        public decimal TotalWeight
        {
            get { return totalWeight; }
            set { totalWeight = value; FirePropertyChanged("TotalWeight"); }
        }
        public decimal UnitWeight
        {
            get { return unitWeight; }
            set { unitWeight = value; FirePropertyChanged("UnitWeight"); }
        }
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }
        public decimal InclGross
        {
            get { return inclGross; }
            set { inclGross = value; FirePropertyChanged("InclGross"); }
        }
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }
        public decimal InclDisc
        {
            get { return inclDisc; }
            set { inclDisc = value; FirePropertyChanged("InclDisc"); }
        }
        public decimal AddlDiscBase
        {
            get { return addlDiscBase; }
            set { addlDiscBase = value; FirePropertyChanged("AddlDiscBase"); }
        }
        public decimal InclAddlDiscBase
        {
            get { return inclAddlDiscBase; }
            set { inclAddlDiscBase = value; FirePropertyChanged("InclAddlDiscBase"); }
        }
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set { addlDisc = value; FirePropertyChanged("AddlDisc"); }
        }
        public decimal InclAddlDisc
        {
            get { return inclAddlDisc; }
            set { inclAddlDisc = value; FirePropertyChanged("InclAddlDisc"); }
        }
        public decimal TotalDisc
        {
            get { return totalDisc; }
            set { totalDisc = value; FirePropertyChanged("TotalDisc"); }
        }
        public decimal InclTotalDisc
        {
            get { return inclTotalDisc; }
            set { inclTotalDisc = value; FirePropertyChanged("InclTotalDisc"); }
        }
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); }
        }
        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        public decimal MAssVal
        {
            get { return mAssVal; }
            set { mAssVal = value; FirePropertyChanged("MAssVal"); }
        }
        public decimal MVAT
        {
            get { return mVat; }
            set { mVat = value; FirePropertyChanged("MVAT"); }
        }
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }
        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FirePropertyChanged("SHEdCess"); }
        }
        public decimal AssValForVAT
        {
            get { return assValForVAT; }
            set { assValForVAT = value; FirePropertyChanged("AssValForVAT"); }
        }
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }
        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanged("CST"); }
        }
        /// <summary>
        /// Setting Net starts the main chain: the bill discount is recomputed from the rate, then
        /// TCS, BillValue and Roundoff, and through BillValue also Balance and loyalty points.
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
            set { charges = value; FirePropertyChanged("Charges"); }
        }
        /// <summary>
        /// Subtracted from Net in the bill value. Setting it refreshes BillValue and Roundoff.
        /// </summary>
        public decimal Deductions
        {
            get { return deductions; }
            set { deductions = value; FirePropertyChanged("Deductions"); }
        }
        /// <summary>
        /// Only the Name of this type is read. It selects the rounding rule used for BillValue.
        /// </summary>
        public MstType RoundoffType
        {
            get { return roundoffType; }
            set { roundoffType = value; FirePropertyChanged("RoundoffType"); }
        }
        /// <summary>
        /// Signed difference between BillValue and the unrounded value, so unrounded value +
        /// Roundoff = BillValue.
        /// </summary>
        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanged("Roundoff"); }
        }
        /// <summary>
        /// Percentage. Depending on CalculateRowWiseBillDiscRateInSales it either becomes a footer
        /// BillDisc amount or is copied into each product row.
        /// </summary>
        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set { billDiscRate = value; FirePropertyChanged("BillDiscRate"); }
        }

        public decimal BillDisc
        {
            get { return billDisc; }
            set { billDisc = value; FirePropertyChanged("BillDisc"); }

        }
        /// <summary>
        /// Final bill amount after charges, deductions, bill discount, TCS and rounding. Setting it
        /// recomputes Balance and loyalty points.
        /// </summary>
        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanged("BillValue"); }
        }
        public decimal Payments
        {
            get { return payments; }
            set { payments = value; FirePropertyChanged("Payments"); }
        }
        public decimal BBAmount
        {
            get { return bbAmount; }
            set { bbAmount = value; FirePropertyChanged("BBAmount"); }
        }
        public decimal Adjusted
        {
            get { return adjusted; }
            set { adjusted = value; FirePropertyChanged("Adjusted"); }
        }
        /// <summary>
        /// Written only from the BillValue, Payments, Adjusted and RedimValue branch of
        /// FirePropertyChanged.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }
        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = value; FirePropertyChanged("RowCount"); }
        }

        /// <summary>
        /// Snapshot of the bill value after charges, deductions and footer discount but before TCS
        /// and rounding. The roundoff step writes it on every run.
        /// </summary>
        public decimal BVBeforeTCS
        {
            get
            {
                return bVBeforeTCS;
            }
            set
            {
                bVBeforeTCS = value;
                FirePropertyChanged("BVBeforeTCS");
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

        private void GetBillValueValue()
        {
            var tempBillValue = (Net + TotalCharges - Deductions);
            BillValue = Math.Round(tempBillValue, 0, MidpointRounding.AwayFromZero);
            Roundoff = BillValue - tempBillValue;

        }

        /// <summary>
        /// Raises PropertyChanged first and then runs the dependent recalculation, so listeners see
        /// the changed property before the properties derived from it. Each recalculation sets
        /// other properties, which re-enter this method, so the chains nest. For example, a change
        /// to Net sets BillDisc, which runs the roundoff step, which sets BillValue, which sets
        /// Balance. Null or empty names raise nothing and trigger nothing.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // GetBillDisc runs before the roundoff step so the bill value uses the
                    // discount for the new Net. If GetBillDisc changes BillDisc, that change
                    // already runs the roundoff step once in the nested call. The second run below
                    // gives the same result.
                    if (propertyName == "Net")
                    {
                        GetBillDisc();
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("TotalCharges") || propertyName.Equals("Deductions"))
                    {
                        // The bill value adds charges and takes off deductions in both modes, so
                        // a change to either refreshes it.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // A null type is replaced with a fresh MstType. That assignment re-enters
                        // this method with the same name, so the nested call and this one both run
                        // the calculation on a non-null type.
                        if (RoundoffType == null)
                        {
                            RoundoffType = new MstType();
                        }

                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        // Footer mode. With Net 2000 and rate 5, BillDisc becomes 100, and the
                        // BillDisc branch then refreshes the bill value.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            BillDisc = Net * BillDiscRate / 100;
                        }
                        else if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            // Row-wise mode. The rate goes into the DiscRate of every row holding
                            // a product with Id above 0, and blank rows are left alone. The footer
                            // BillDisc is not changed in this mode.
                            foreach (AccountingSalesBodyData item in _viewModel._bodyDataSource)
                            {
                                if (item.Product != null && item.Product.Id > 0)
                                {
                                    item.DiscRate = BillDiscRate;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("BillDisc"))
                    {
                        // In row-wise mode the footer BillDisc is not part of the bill value, so a
                        // change to it needs no recalculation there.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("TotalBillDisc"))
                    {
                        if (ApplyTotalBillDisc == 1)
                        {
                            // A positive total is spread across the rows. Zero or a negative total
                            // clears every row's BillDisc instead.
                            if (TotalBillDisc > 0)
                            {
                                ApplyTotalBillDiscount();
                            }
                            else
                            {
                                foreach (AccountingSalesBodyData item in _viewModel._bodyDataSource)
                                {
                                    item.BillDisc = 0;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("TCSRate"))
                    {
                        // The TCS amount depends on the rate, so the whole bill value is
                        // recomputed, not only TCSAmount.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if ((propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted")) || propertyName.Equals("RedimValue"))
                    {
                        // For example, BillValue 1016 with Adjusted 0, RedimValue 16 and Payments
                        // 500 gives a Balance of 500.
                        Balance = BillValue - Adjusted - RedimValue - Payments;

                        if (LoginUserOptions.EnableLoyalityPoints)
                        {
                            if (_viewModel._loyalityPointsDefData != null)
                            {
                                // Points are earned in proportion to the bill. For example, 1
                                // point per AmountValue 100 on a bill of 1016 gives 10.16 points.
                                // The AmountValue > 0 check avoids dividing by zero, and when it
                                // fails LoyalityPoints keeps its previous value.
                                if (_viewModel._loyalityPointsDefData.AmountValue > 0) LoyalityPoints = (BillValue * _viewModel._loyalityPointsDefData.Points) / _viewModel._loyalityPointsDefData.AmountValue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits the view model footer's TotalBillDisc across the rows and writes each share to
        /// the row's BillDisc. Inclusive bills split by gross; other bills split by gross minus
        /// discount, taken over the sum of gross plus taxes.
        /// </summary>
        public void ApplyTotalBillDiscount()
        {
            if (_viewModel._headerData.Inclusive)
            {
                var sumOfGross = _viewModel._bodyDataSource.Sum(x => x.Gross);
                foreach (AccountingSalesBodyData item in _viewModel._bodyDataSource)
                {
                    // For example, rows with Gross 300 and 700 and a total of 50 get 15 and 35.
                    // When the gross sum is zero or less, no row is changed.
                    if (sumOfGross > 0)
                        item.BillDisc = ((item.Gross) / (sumOfGross)) *
                                        _viewModel._footerData.TotalBillDisc;
                }
            }
            else
            {
                foreach (AccountingSalesBodyData item in _viewModel._bodyDataSource)
                {
                    // Service-tax amount on the taxable value (gross minus row discount). The two
                    // cess rates below apply to this amount, not to the taxable value.
                    var tempsum = ((item.Gross - item.Disc) * item.STRate) / 100;

                    // Worked example: Gross 1000, Disc 0 and only VATRate 10 give GrossPlusTaxes
                    // 1100. Each row's GrossPlusTaxes is stored back on the row before the sum
                    // below is taken.
                    item.GrossPlusTaxes = item.Gross - item.Disc + (tempsum +
                                                          (tempsum * item.EdCessRate) / 100 +
                                                          (tempsum * item.SHEdCessRate) / 100 +
                                                          ((item.Gross - item.Disc) * item.VATRate) / 100 +
                                                          ((item.Gross - item.Disc) * item.CSTRate) / 100);

                }

                var sumOfGrossPlusTaxes = _viewModel._bodyDataSource.Sum(x => x.GrossPlusTaxes);
                foreach (AccountingSalesBodyData item in _viewModel._bodyDataSource)
                {
                    // The numerator excludes taxes while the denominator includes them. With the
                    // one-row example above and a total of 110, the row gets 1000 / 1100 * 110 =
                    // 100. When the sum is zero or less, no row is changed.
                    if (sumOfGrossPlusTaxes > 0)
                        item.BillDisc = ((item.Gross - item.Disc) / (sumOfGrossPlusTaxes)) *
                                        _viewModel._footerData.TotalBillDisc;
                }
            }
        }

        /// <summary>
        /// Builds the bill value in a fixed order: Net plus charges minus deductions, minus the
        /// footer bill discount in footer mode. That value is recorded as BVBeforeTCS, TCS is
        /// added, and the result is rounded by RoundoffType into BillValue and Roundoff.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            var netValue = Decimal.Zero;

            // In row-wise mode the discount rate was pushed into each row's DiscRate instead, so
            // the footer BillDisc is not subtracted again here.
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
            {
                netValue = Net + TotalCharges - Deductions;
            }
            else
            {
                netValue = Net + TotalCharges - Deductions - BillDisc;
            }

            BVBeforeTCS = netValue;

            // TCS is applied before rounding, so the rounding also covers the TCS amount.
            netValue = TCSCalculations(netValue);



            // Worked example with an unrounded value of 1015.40. Nearest Rupee gives 1015 and
            // Roundoff -0.40; Nearest Next Rupee gives 1016 and +0.60; Lowest Rupee gives 1015 and
            // -0.40. Under Nearest Rupee, 1015.50 goes to 1016 because midpoints round away from
            // zero.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                BillValue = Math.Round(netValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - netValue;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                BillValue = Math.Ceiling(netValue);
                Roundoff = BillValue - netValue;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                BillValue = Math.Floor(netValue);
                Roundoff = BillValue - netValue;
            }
            else if (RoundoffType.Name == "None")
            {
                BillValue = netValue;
                Roundoff = Decimal.Zero;
            }
            else
            {
                // Any other name, including a type without a matching name, falls back to
                // nearest-rupee rounding.
                BillValue = Math.Round(netValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - netValue;
            }

        }

        /// <summary>
        /// Footer mode only. With Net 1200 and rate 2.5 this sets BillDisc to 30. A zero rate
        /// leaves BillDisc at whatever it last held.
        /// </summary>
        private void GetBillDisc()
        {
            if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
            {
                if (BillDiscRate != 0)
                    BillDisc = Net * BillDiscRate / 100;
            }
        }

        /// <summary>
        /// Adds TCS to the given pre-TCS value and returns the result. It does so only when TCS is
        /// enabled, TCS header data exists with a positive turnover limit, and
        /// CalculateTCSOnReceipts equals 0. Otherwise the input comes back unchanged, and
        /// TCSEligibleAmt and TCSAmount are not touched.
        /// </summary>
        private decimal TCSCalculations(decimal netAfterChargesAndDeduction)
        {
            if (TalleTor.Constants.LoginUserOptions.EnableTCS &&
                _viewModel._tcsHeaderData != null &&
                _viewModel._tcsHeaderData.PartyTurnoverLimit > 0 &&
                _viewModel._tcsHeaderData.CalculateTCSOnReceipts.Equals(0))
            {
                // Worked example: limit 5,000,000, party turnover 4,900,000 and a bill of 150,000.
                // The first test fails, and the second gives an eligible amount of 4,900,000 +
                // 150,000 - 5,000,000 = 50,000.
                if (_viewModel._headerData.PartyTurnover > _viewModel._tcsHeaderData.PartyTurnoverLimit)
                {
                    // If Party Turnover greater than Party Turnover Limit, wholeamount is to be calculated
                    TCSEligibleAmt = netAfterChargesAndDeduction;
                }
                else if ((_viewModel._headerData.PartyTurnover + netAfterChargesAndDeduction) >
                    _viewModel._tcsHeaderData.PartyTurnoverLimit)
                {
                    // If Party Turnover + Net Amount( After Charges and Deduction) amount is greater than Party Turnover Limit,
                    // sum amount is to be substrcated with Party Turnover Limit, the remaining amount alone is to be calculated
                    TCSEligibleAmt = _viewModel._headerData.PartyTurnover + netAfterChargesAndDeduction -
                        _viewModel._tcsHeaderData.PartyTurnoverLimit;
                }
                else
                {
                    TCSEligibleAmt = 0;
                    // If Party Turnover is Lesser than Party Turnover Limit, No TCS amount to be calculated
                }

                
                

                // If either the rate or the eligible amount is zero, TCSAmount is cleared and the
                // value passes through unchanged.
                if (TCSRate != 0 && TCSEligibleAmt != 0)
                {
                    // Reads the backing fields, which hold the same values as the properties. At
                    // rate 0.1 on 50,000 this gives 50.00, and the bill becomes 150,050.
                    // Math.Round with two decimals uses the default midpoint rule, rounding to
                    // even, unlike the away-from-zero rule used for BillValue.
                    TCSAmount = Math.Round(tcsEligibleAmt * tcsRate / 100, 2);
                    netAfterChargesAndDeduction = netAfterChargesAndDeduction + TCSAmount;
                }
                else
                {
                    TCSAmount = 0;
                }
            }

            // The returned value includes TCS, while the pre-TCS value stays available in
            // BVBeforeTCS.
            return netAfterChargesAndDeduction;

        }
    }
}
