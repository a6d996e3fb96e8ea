/*
 * Holds the running totals of a jewellery sales invoice as bindable properties and recomputes the
 * dependent totals when some of them change. Every setter stores its backing field and calls
 * FirePropertyChanged, which raises PropertyChanged and then, by property name, cascades further.
 * Net, TotalCharges, Deductions, RoundoffType, and under some options BillDisc and BillDiscRate,
 * lead to RoundoffCalculationUsingRoundoffType, which sets BillValue and Roundoff. BillValue and
 * the payment fields lead to TotalBillValue and Balance. Because the cascade assigns further
 * properties through their setters, one change can re-enter FirePropertyChanged several times, and
 * the isRoundoffTypeChanged flag guards one of those re-entries.
 */
using TalleTor;
using TalleTor.Constants;
using System;

namespace PrivoLia.JewelleryModel
{
    public class JewellerySalesInvoicesSummaryData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The owning view model, whose _bodyDataSource rows receive the bill discount rate when
        /// the row-wise purchase option is on.
        /// </summary>
        JewellerySalesInvoicesViewModel _viewModel;
        /// <summary>
        /// Every setter assigns without comparing to the old value and always fires the change, so
        /// writing the same value again still runs any recalculation tied to that property name.
        /// </summary>
        public decimal RawWeight { get { return rawWeight; } set { rawWeight = value; FirePropertyChanged("RawWeight"); } }
        public decimal GrossWeight { get { return grossWeight; } set { grossWeight = value; FirePropertyChanged("GrossWeight"); } }
        public decimal Gold { get { return gold; } set { gold = value; FirePropertyChanged("Gold"); } }
        public decimal GoldAmount { get { return goldAmount; } set { goldAmount = value; FirePropertyChanged("GoldAmount"); } }
        public decimal WastagePercentage { get { return wastagePercentage; } set { wastagePercentage = value; FirePropertyChanged("WastagePercentage"); } }
        public decimal WastageGrams { get { return wastageGrams; } set { wastageGrams = value; FirePropertyChanged("WastageGrams"); } }
        public decimal WastageAmount { get { return wastageAmount; } set { wastageAmount = value; FirePropertyChanged("WastageAmount"); } }
        public decimal AmountPlusWastageAmount { get { return amountPlusWastageAmount; } set { amountPlusWastageAmount = value; FirePropertyChanged("AmountPlusWastageAmount"); } }
        public decimal MakingCharges { get { return makingCharges; } set { makingCharges = value; FirePropertyChanged("MakingCharges"); } }
        public decimal StonesWeight { get { return stonesWeight; } set { stonesWeight = value; FirePropertyChanged("StonesWeight"); } }
        public decimal StonesCharge { get { return stonesCharge; } set { stonesCharge = value; FirePropertyChanged("StonesCharge"); } }
        public decimal Weight { get { return weight; } set { weight = value; FirePropertyChanged("Weight"); } }
        public decimal TotalAmount { get { return totalAmount; } set { totalAmount = value; FirePropertyChanged("TotalAmount"); } }
        public decimal TotalWeight { get { return totalWeight; } set { totalWeight = value; FirePropertyChanged("TotalWeight"); } }
        public decimal VAT { get { return vat; } set { vat = value; FirePropertyChanged("VAT"); } }
        public decimal CST { get { return cst; } set { cst = value; FirePropertyChanged("CST"); } }
        public decimal ST { get { return st; } set { st = value; FirePropertyChanged("ST"); } }
        public decimal NetInCC { get { return netInCC; } set { netInCC = value; FirePropertyChanged("NetInCC"); } }
        public decimal VATInCC { get { return vatInCC; } set { vatInCC = value; FirePropertyChanged("VATInCC"); } }
        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }
        public decimal Payments { get { return payments; } set { payments = value; FirePropertyChanged("Payments"); } }
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        public decimal QtyInBase { get { return qtyInBase; } set { qtyInBase = value; FirePropertyChanged("QtyInBase"); } }
        public decimal UnitWeight { get { return unitWeight; } set { unitWeight = value; FirePropertyChanged("UnitWeight"); } }
        public long FooterPendingId { get { return footerPendingId; } set { footerPendingId = value; FirePropertyChanged("FooterPendingId"); } }
        /// <summary>
        /// The Name of this type selects the rounding rule in RoundoffCalculationUsingRoundoffType.
        /// If null is assigned, the change handler replaces it with a new MstType.
        /// </summary>
        public MstType RoundoffType { get { return roundoffType; } set { roundoffType = value; FirePropertyChanged("RoundoffType"); } }
        /// <summary>
        /// Normally written by the roundoff calculation as BillValue minus the unrounded base.
        /// Written from elsewhere, it instead shifts BillValue through the Roundoff branch of
        /// FirePropertyChanged.
        /// </summary>
        public decimal Roundoff { get { return roundoff; } set { roundoff = value; FirePropertyChanged("Roundoff"); } }
        public decimal BillValue { get { return billValue; } set { billValue = value; FirePropertyChanged("BillValue"); } }
        public decimal GrossPlusWstWeight { get { return grossPlusWstWeight; } set { grossPlusWstWeight = value; FirePropertyChanged("GrossPlusWstWeight"); } }
        public decimal Charges { get { return charges; } set { charges = value; FirePropertyChanged("Charges"); } }
        public decimal BillDisc { get { return billDisc; } set { billDisc = value; FirePropertyChanged("BillDisc"); } }
        public decimal EdCess { get { return edCess; } set { edCess = value; FirePropertyChanged("EdCess"); } }
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        public decimal Adjusted { get { return adjusted; } set { adjusted = value; FirePropertyChanged("Adjusted"); } }
        public decimal BAPendingBalalnce { get { return baPendingBalalnce; } set { baPendingBalalnce = value; FirePropertyChanged("BAPendingBalalnce"); } }
        public decimal BAPendingValue { get { return baPendingValue; } set { baPendingValue = value; FirePropertyChanged("BAPendingValue"); } }
        public decimal ChargesVAT { get { return chargesVAT; } set { chargesVAT = value; FirePropertyChanged("ChargesVAT"); } }
        public decimal ChargesCST { get { return chargesCST; } set { chargesCST = value; FirePropertyChanged("ChargesCST"); } }
        public decimal TotalCharges { get { return totalCharges; } set { totalCharges = value; FirePropertyChanged("TotalCharges"); } }
        public long FooterPendingIdForAuth { get { return footerPendingIdForAuth; } set { footerPendingIdForAuth = value; FirePropertyChanged("FooterPendingId"); } }
        public int RowCount { get { return rowCount; } set { rowCount = value; FirePropertyChanged("RowCount"); } }
        public decimal BillDiscRate { get { return billDiscRate; } set { billDiscRate = value; FirePropertyChanged("BillDiscRate"); } }
        public decimal TotalBillDisc { get { return totalBillDisc; } set { totalBillDisc = value; FirePropertyChanged("TotalBillDisc"); } }
        public decimal TotalBillValue { get { return totalBillValue; } set { totalBillValue = value; FirePropertyChanged("TotalBillValue"); } }
        /// <summary>
        /// True only while the RoundoffType branch of FirePropertyChanged runs. This stops the
        /// Roundoff value set during that calculation from recomputing BillValue a second time.
        /// </summary>
        public bool IsRoundoffTypeChanged { get { return isRoundoffTypeChanged; } set { isRoundoffTypeChanged = value; FirePropertyChanged("IsRoundoffTypeChanged"); } }
        public decimal OldGoldValue { get { return oldGoldValue; } set { oldGoldValue = value; FirePropertyChanged("OldGoldValue"); } }
        public decimal StoneCarat { get { return stoneCarat; } set { stoneCarat = value; FirePropertyChanged("StoneCarat"); } }
        public decimal OldGoldSOValue { get { return oldGoldSOValue; } set { oldGoldSOValue = value; FirePropertyChanged("OldGoldSOValue"); } }
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        public decimal GrossMinusDisc { get { return grossMinusDisc; } set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); } }

        public decimal ExchangeAmount { get { return exchangeAmount; } set { exchangeAmount = value; FirePropertyChanged("ExchangeAmount"); } }
        public string CreditVoucherNo { get { return creditVoucherNo; } set { creditVoucherNo = value; FirePropertyChanged("CreditVoucherNo"); } }
        public decimal CreditVoucherAmount { get { return creditVoucherAmount; } set { creditVoucherAmount = value; FirePropertyChanged("CreditVoucherAmount"); } }
        public decimal Deductions { get { return deductions; } set { deductions = value; FirePropertyChanged("Deductions"); } }



        decimal rawWeight = decimal.Zero;
        decimal grossWeight = decimal.Zero;
        decimal gold = decimal.Zero;
        decimal goldAmount = decimal.Zero;
        decimal wastagePercentage = decimal.Zero;
        decimal wastageGrams = decimal.Zero;
        decimal wastageAmount = decimal.Zero;
        decimal amountPlusWastageAmount = decimal.Zero;
        decimal makingCharges = decimal.Zero;
        decimal stonesWeight = decimal.Zero;
        decimal stonesCharge = decimal.Zero;
        decimal weight = decimal.Zero;
        decimal totalAmount = decimal.Zero;
        decimal totalWeight = decimal.Zero;

        decimal vat = decimal.Zero;
        decimal cst = decimal.Zero;
        decimal st = decimal.Zero;
        decimal netInCC = decimal.Zero;
        decimal vatInCC = decimal.Zero;
        decimal net = decimal.Zero;


        decimal payments = decimal.Zero;
        decimal qty = decimal.Zero;
        decimal qtyInBase = decimal.Zero;
        decimal unitWeight = decimal.Zero;
        long footerPendingId = 0;

        /// <summary>
        /// Starts as a fresh MstType rather than null, so the Name checks in the roundoff
        /// calculation have an object to read before any type is chosen.
        /// </summary>
        MstType roundoffType = new MstType();
        decimal roundoff = decimal.Zero;
        decimal billValue = decimal.Zero;
        decimal grossPlusWstWeight = decimal.Zero;
        decimal charges = decimal.Zero;
        decimal billDisc = decimal.Zero;
        decimal edCess = decimal.Zero;
        decimal balance = decimal.Zero;
        decimal adjusted = decimal.Zero;
        decimal baPendingBalalnce = decimal.Zero;
        decimal baPendingValue = decimal.Zero;
        decimal chargesVAT = decimal.Zero;
        decimal chargesCST = decimal.Zero;
        decimal totalCharges = decimal.Zero;
        long footerPendingIdForAuth = 0;
        int rowCount = 0;
        decimal billDiscRate = decimal.Zero;
        decimal totalBillDisc = decimal.Zero;
        decimal totalBillValue = decimal.Zero;
        bool isRoundoffTypeChanged = false;
        decimal oldGoldValue = decimal.Zero;
        decimal stoneCarat = decimal.Zero;
        decimal oldGoldSOValue = decimal.Zero;
        decimal disc = decimal.Zero;
        decimal grossMinusDisc = decimal.Zero;
        decimal exchangeAmount = decimal.Zero;
        string creditVoucherNo = string.Empty;
        decimal creditVoucherAmount = decimal.Zero;
        decimal deductions = decimal.Zero;
        /// <summary>
        /// Keeps the view model so the BillDiscRate branch can reach its body rows later.
        /// </summary>
        public JewellerySalesInvoicesSummaryData(JewellerySalesInvoicesViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged and then dispatches on the property name to keep the derived
        /// totals consistent. Each recalculation assigns properties through their setters, which
        /// re-enter this method for those names.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            // With no subscriber attached, nothing below runs, not even the recalculations, so
            // totals only cascade once something is bound to this object.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    // A new Net, TotalCharges or Deductions changes the unrounded base, so
                    // BillValue and Roundoff are rebuilt from the current rounding type.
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
                        // Raised before the calculation so that the Roundoff it assigns is not
                        // treated as an independent edit that recomputes BillValue.
                        isRoundoffTypeChanged = true;
                        if (RoundoffType == null)
                        {
                            // This assignment re-enters this branch for the new instance, which
                            // calculates and clears the flag. The outer call then calculates once
                            // more and clears the flag again.
                            RoundoffType = new MstType();
                        }

                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                        isRoundoffTypeChanged = false;
                    }

                    else if (propertyName == "Roundoff")
                    {
                        // Keeps the chosen roundoff and recomputes BillValue as base plus
                        // roundoff. For example, net 1000, totalCharges 50, deductions 20,
                        // billDisc 10 and the purchase option off give a base of 1020, so roundoff
                        // 0.4 yields BillValue 1020.4.
                        if (!isRoundoffTypeChanged)
                        {
                            decimal temp = 0;
                            // Unlike the roundoff calculation, this branch reads the purchase
                            // option and totalCharges when building its base.
                            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                            {
                                temp = net + totalCharges - deductions;
                            }
                            else
                            {
                                temp = net + totalCharges - deductions - billDisc;
                            }
                            BillValue = temp + roundoff;
                        }
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            // Derives the bill discount as a percentage of net. For example, net
                            // 2000 at rate 5 gives BillDisc 100. Setting BillDisc runs its own
                            // branch, which already recalculates the roundoff, so the next line
                            // repeats it with the same inputs.
                            BillDisc = (net * billDiscRate) / 100;
                            RoundoffCalculationUsingRoundoffType();
                        }
                        else
                        {
                            // With the row-wise option on, the rate is copied to every row whose
                            // product is set and has an Id above zero. Rows with no product or a
                            // non-positive Id keep their own rate.
                            foreach (JewellerySalesInvoicesBodyData bodyData in _viewModel._bodyDataSource)
                            {
                                if (bodyData.Product != null)
                                {
                                    if (bodyData.Product.Id > 0)
                                    {
                                        bodyData.DiscRate = billDiscRate;
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("BillDisc"))
                    {
                        // Under the row-wise option the discount lives in the rows, so a BillDisc
                        // change alone does not alter the bill total here.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }

                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted") || propertyName.Equals("OldGoldValue") || propertyName.Equals("CreditVoucherAmount"))
                    {
                        // TotalBillValue mirrors BillValue. Balance subtracts every settlement:
                        // 5000 billed, 3000 paid, 500 old gold, 200 exchange and 300 credit
                        // voucher leave 1000. OldGoldSOValue, ExchangeAmount and Deductions are
                        // not triggers here, so their new values show up in Balance only on the
                        // next listed change.
                        TotalBillValue = billValue;
                        Balance = billValue - adjusted - payments - OldGoldValue - OldGoldSOValue - exchangeAmount - creditVoucherAmount;
                    }
                }
            }
        }

        /// <summary>
        /// Computes the unrounded base, then sets BillValue to the rounded base and Roundoff to the
        /// difference. BillValue is assigned first because Roundoff is read back from billValue.
        /// That assignment also refreshes TotalBillValue and Balance.
        /// </summary>
        void RoundoffCalculationUsingRoundoffType()
        {
            decimal temp = 0;
            // Only the sales option decides whether billDisc is subtracted. Here the base uses
            // charges, not totalCharges.
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
            {
                temp = net + charges - deductions;
            }
            else
            {
                temp = net + charges - deductions - billDisc;
            }
            // With base 1234.50 the rules give: "Nearest Rupee" rounds half away from zero to 1235
            // with Roundoff 0.50, "Nearest Next Rupee" rounds up to 1235 with Roundoff 0.50, and
            // "Lowest Rupee" rounds down to 1234 with Roundoff -0.50.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                BillValue = Math.Round(temp, 0, MidpointRounding.AwayFromZero);
                // Assigning Roundoff re-enters FirePropertyChanged. Unless a type change is in
                // progress, its Roundoff branch then rewrites BillValue from its own base plus
                // this roundoff.
                Roundoff = billValue - temp;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                BillValue = Math.Ceiling(temp);
                Roundoff = billValue - temp;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                BillValue = Math.Floor(temp);
                Roundoff = billValue - temp;
            }
            else if (RoundoffType.Name == "None")
            {
                BillValue = temp;
                // No rounding is applied, so the bill equals the base and the roundoff is cleared
                // to zero.
                Roundoff = 0;
            }
            else
            {
                // Any other name falls back to the nearest-rupee rule, including a default MstType
                // whose Name matches none of the listed rules.
                BillValue = Math.Round(temp, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - temp;
            }
        }
    }
}
